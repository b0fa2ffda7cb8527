/*
 * Describes a book section: the book and section IDs, its order, names in TR and AR variants, and
 * a showcase flag.
 */
namespace ViewModels.ViewModels
{
    public class KitapBolumViewModel
    {
        public int KitapID { get; set; }
        public int BolumID { get; set; }
        public int Sira { get; set; }
        public string BolumAdiTR { get; set; }
        public string BolumAdiAR { get; set; }
        public bool Vitrin { get; set; }
    }
}
