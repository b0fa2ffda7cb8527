/*
 * Sets up the app at launch and keeps app-wide state in static properties that pages read and
 * write directly. The constructor picks the UI culture from a stored language row and falls back
 * to Arabic. It then clears the cache, starts token setup, sets an iOS page colour and starts
 * OneSignal. Database lazily opens one shared SQLite file, which the constructor already needs for
 * the language lookup. OncekiSayfa closes the current popup and media playback when leaving a
 * page.
 */
using Mobil.Data;
using Mobil.Fonksiyonlar;
using Mobil.Model;

using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Globalization;

using Com.OneSignal;


namespace Mobil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Xamarin.Forms.Application
    {
        /// <summary>
        /// Backing field for Database; it stays null until Database is first read.
        /// </summary>
        private static SQLiteDatabase database;

        public static string Token { get; set; }
        public static string CihazId { get; set; }
        public static string Isim { get; set; }
        public static double EkranYuksekligi { get; set; }
        public static double EkranGenisligi { get; set; }
        public static string SayfaBasligi { get; set; }
        public static bool SifreDegistirmeYetkisi { get; set; }
        public static string KitapYazarAraText { get; set; }
        public static string BolumAraText { get; set; }
        public static string CumleAraText { get; set; }
        public static string SiraAraText { get; set; }
        public static int AktifKitapID { get; set; }

        public static string Dil { get; set; }
        public static string Sayfa { get; set; }
        public static string SayfaIsmi { get; set; }

        public static int SayfaTipi { get; set; } = 1;

        public static int BildirimSayisi { get; set; } = 0;
        public static string OneSignalPlayerID { get; set; } = "";

        public static Button AktifButon { get; set; }
        public static bool CepDogrulaAsamasi { get; set; }
        public static bool FiilGoster { get; set; } = true;
        /// <summary>
        /// Default page colour, replaced in the constructor when running on iOS.
        /// </summary>
        public static string SayfaRenk { get; set; } = "#000000";

        private Fonksiyonlar.Fonksiyonlar Fonksiyonlar = new Fonksiyonlar.Fonksiyonlar();

        public App()
        {
            InitializeComponent();

            {
                // The local Dil hides the static App.Dil, so the static property is written as
                // App.Dil below.
                var Dil = Database.GetDilAsync(1);

                if (Dil == null)
                {
                    Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultures(CultureTypes.NeutralCultures).ToList().First(element => element.EnglishName.Contains("Arabic"));

                    App.Dil = "ar";
                }
                else
                {
                    try
                    {
                        // Result waits synchronously for the lookup. A null row, or no neutral
                        // culture whose English name contains the stored Lang text, throws here,
                        // and the catch falls back to Arabic.
                        Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultures(CultureTypes.NeutralCultures).ToList().First(element => element.EnglishName.Contains(Dil.Result.Lang));

                        // Takes the code from whichever culture matched, e.g. a match on "Turkish"
                        // yields "tr".
                        App.Dil = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower();
                    }
                    catch (Exception)
                    {
                        Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultures(CultureTypes.NeutralCultures).ToList().First(element => element.EnglishName.Contains("Arabic"));

                        App.Dil = "ar";
                    }
                }
            }

            Fonksiyonlar.CacheTemizle();
            Fonksiyonlar.TokenSetAsync();

            if (Device.RuntimePlatform == "iOS")
            {
                SayfaRenk = "#f7b607";
            }

            OneSignal.Current.StartInit("YOUR_ONESIGNAL_APP_ID").EndInit();
        }
        public static async Task OncekiSayfa()
        {
            // Each step swallows its own exceptions, so an empty popup stack still lets media be
            // stopped and Sayfa cleared.
            try { await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true); } catch (Exception ex) { }

            try { await MediaManager.CrossMediaManager.Current.Stop(); MediaManager.CrossMediaManager.Current.Dispose(); } catch (Exception ex) { }

            Sayfa = "";
        }

        public static SQLiteDatabase Database
        {
            get
            {
                if (database == null)
                {
                    // Builds the path under the app's local data folder on first access and reuses
                    // this one instance afterwards.
                    database = new SQLiteDatabase(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UserSettingsDb.db3"));
                }

                return database;
            }
        }

        /// <summary>
        /// These lifecycle hooks are empty; all startup work runs in the constructor.
        /// </summary>
        protected override void OnStart()
        {

        }

        protected override void OnSleep()
        {

        }

        protected override void OnResume()
        {
        }
    }
}
