/*
 * Holds a login result: a token, a success flag and message, the user's name, a notification
 * count, and flags for password-change permission and the phone-verification stage, with its code.
 */
namespace ViewModels.ViewModels
{
    public class GirisSonucViewModel
    {
        public string Token { get; set; }
        public bool Sonuc { get; set; }
        public string Mesaj { get; set; }
        public string Isim { get; set; }
        public string Soyisim { get; set; }
        public int BildirimSayisi { get; set; }
        public bool SifreDegistirmeYetkisi { get; set; }
        public bool CepDogrulaAsamasi { get; set; }
        public string DogrulamaKodu { get; set; }
    }
}
