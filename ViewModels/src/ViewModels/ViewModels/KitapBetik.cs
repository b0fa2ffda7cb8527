/*
 * Holds one script line of a book, with Arabic and Turkish text and a Dosya reference, linked to
 * the book through KitapId.
 */
namespace ViewModels.ViewModels
{
    public class KitapBetik
    {
        public int KitapBetikId { get; set; }

        public int KitapId { get; set; }
        public string? Text_Arapca { get; set; }
        public string? Text_Turkce { get; set; }
        public string? Dosya { get; set; }

    }
}
