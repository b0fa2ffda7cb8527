/*
 * Holds fixed strings for calling web services: a name, base address, user name and password for
 * each of three services, plus relative endpoint paths. Every member is a static get-only
 * auto-property, so each value is set once when the class is initialized and cannot be reassigned
 * afterwards.
 */
namespace ViewModels.Constants
{
    public static class Constants
    {
        #region Web Servis Bilgileri

        public static string Servis1 { get; } = "Servis1";
        /// <summary>
        /// The environment variable is read only once, during static initialization, so setting
        /// SERVIS1_LINK after the class is first used has no effect. When the variable is unset
        /// (null), the built-in fallback address is used.
        /// </summary>
        public static string Servis1Link { get; } = System.Environment.GetEnvironmentVariable("SERVIS1_LINK") ?? "https://app.learning-service.example/api/";
        public static string Servis1KullaniciAdi { get; } = "YOUR_SERVICE_USERNAME";
        public static string Servis1Sifre { get; } = "YOUR_SERVICE_PASSWORD";

        public static string Servis2 { get; } = "Servis2";
        public static string Servis2Link { get; } = "";
        public static string Servis2KullaniciAdi { get; } = "";
        public static string Servis2Sifre { get; } = "";

        public static string Servis3 { get; } = "Servis3";
        public static string Servis3Link { get; } = "";
        public static string Servis3KullaniciAdi { get; } = "";
        public static string Servis3Sifre { get; } = "";

        #endregion

        #region Web Servisleri

        /// <summary>
        /// Relative endpoint paths in controller/action form, none starting with a slash. Some
        /// controllers expose more than one action, such as WS_Sifre and WS_BilgileriKaydet.
        /// </summary>
        public static string VitrinKitapGet { get; } = "WS_VitrinKitap/Get";
        public static string FirmaHakkindaGet { get; } = "WS_FirmaHakkinda/Get";
        public static string KitaplarGet { get; } = "WS_Kitaplar/Get";
        public static string GirisYapPost { get; } = "WS_GirisYap/Post";
        public static string CikisYapGet { get; } = "WS_CikisYap/Get";
        public static string SmsGet { get; } = "WS_Sifre/SmsGet";
        public static string SifreDegistirGet { get; } = "WS_Sifre/SifreDegistir";
        public static string SosyalAglarGet { get; } = "WS_SosyalAglar/Get";
        public static string IletisimGet { get; } = "WS_Iletisim/Get";
        public static string CumlelerGet { get; } = "WS_Cumleler/Get";
        public static string BildirimlerGet { get; } = "WS_Bildirimler/Get";
        public static string PdflerGet { get; } = "WS_Pdfler/Get";
        public static string SonEklenenlerGet { get; } = "WS_SonEklenenler/Get";
        public static string BilgileriKaydetPost { get; } = "WS_BilgileriKaydet/Post";
        public static string BilgileriKaydetSmsGet { get; } = "WS_BilgileriKaydet/SmsGet";
        public static string GununDiyaloguTarihListesiGet { get; } = "WS_GununDiyalogu/TarihListesi";
        public static string GununDiyaloguSesDosyalariGet { get; } = "WS_GununDiyalogu/GununDiyaloguSesDosyalari";
        public static string TanitimYazilariGet { get; } = "WS_TanitimYazilari/Get";
        #endregion

    }
}
