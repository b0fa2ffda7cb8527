/*
 * Describes one content item of a book, with Kapak and Dosya strings and an optional Tip, keyed by
 * KitapId.
 */
namespace ViewModels.ViewModels
{
    public class KitapIcerikler
    {
        public int KitapIcerikId { get; set; }

        public int KitapId { get; set; }
        public string Kapak { get; set; }
        public string Dosya { get; set; }
        public string? Tip { get; set; }
    }
}
