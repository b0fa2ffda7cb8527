/*
 * Describes a file for a book: its ID, the book ID, titles in _TR and _AR variants, and the file
 * value.
 */
namespace ViewModels.ViewModels
{
    public class PdfViewModel
    {
        public int DosyaId { get; set; }
        public int KitapId { get; set; }
        public string Baslik_TR { get; set; }
        public string Baslik_AR { get; set; }
        public string Dosya { get; set; }
    }
}
