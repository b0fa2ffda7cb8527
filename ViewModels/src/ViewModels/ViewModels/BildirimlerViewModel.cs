/*
 * Carries one notification's title, subtitle and message, plus a notification count.
 */
namespace ViewModels.ViewModels
{
    public class BildirimlerViewModel
    {
        public string Baslik { get; set; }
        public string AltBaslik { get; set; }
        public string Mesaj { get; set; }
        public int BildirimSayisi { get; set; }
    }
}
