/*
 * Holds one introduction entry: an order, a title, description text and a video value.
 */
namespace ViewModels.ViewModels
{
    public class TanitimYazilariViewModel
    {
        public int Sira { get; set; }
        public string Baslik { get; set; }
        public string AciklamaYazisi { get; set; }
        public string Video { get; set; }
    }
}
