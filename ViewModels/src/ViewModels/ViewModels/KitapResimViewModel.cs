/*
 * Holds one image record for a book: its id, the KitapId, an optional Kapak and a Url.
 */
namespace ViewModels.ViewModels
{
    public class KitapResimViewModel
    {
        public int KitapResimId { get; set; }
        public int KitapId { get; set; }
        public string? Kapak { get; set; }
        public string Url { get; set; }
    }
}
