/*
 * Carries the data for adding a book: its KitapId, content and cover URLs, a list of
 * KitapDosyaTipleri strings, and a Pdf flag.
 */
using System.Collections.Generic;

namespace ViewModels.ViewModels
{
    public class KitapAdd
    {
        public int KitapId { get; set; }
        public string? IcerikURl { get; set; }
        public string? KapakUrl { get; set; }
        public List<string> KitapDosyaTipleri { get; set; }
        public bool Pdf { get; set; }
    }
}
