using LearningService;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Mobil;
using Mobil.Model;
using MobilHost;
using Rg.Plugins.Popup.Services;
using SQLite;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Mobil.Tests
{
    /// <summary>
    /// Drives the app as a user would: the service stand-in in-process, the phone stand-in's own
    /// platform part, a fresh app data folder, App and popup stack for each test.
    /// </summary>
    static class Telefonla
    {
        static readonly string Url;
        static readonly StringWriter Yazilanlar = new StringWriter();
        static readonly Ekran Ekrani = new Ekran();
        static WebApplication _servis;

        static Telefonla()
        {
            var dinleyici = new TcpListener(IPAddress.Loopback, 0);
            dinleyici.Start();
            Url = $"http://127.0.0.1:{((IPEndPoint)dinleyici.LocalEndpoint).Port}";
            dinleyici.Stop();
            // Read once, when the app first touches Constants.
            Environment.SetEnvironmentVariable("SERVIS1_LINK", Url + "/api/");
            Environment.SetEnvironmentVariable("HOME", Directory.CreateTempSubdirectory("mobil-home").FullName);
            Console.SetOut(Yazilanlar);
            // The app blocks on .Result while the service and the database work on pool threads;
            // a starved pool would make a list's one-second wait end late.
            ThreadPool.SetMinThreads(32, 32);
            Telefon.Kur();
        }

        /// <summary>
        /// A fresh service (its data as shipped), an empty app folder holding the rows given, and
        /// a new App on the phone.
        /// </summary>
        public static App Baslat(params object[] satirlar)
        {
            ServisiBaslat();
            Telefon.Ui.Calistir(() => PopupNavigation.Instance.PopAllAsync());
            MediaManager.CrossMediaManager.Current.Dispose();
            Yazilanlar.GetStringBuilder().Clear();
            Telefon.Ui.Hatalar.Clear();
            App.Token = null;
            App.Sayfa = null;
            App.KitapYazarAraText = App.BolumAraText = App.SiraAraText = null;
            App.CepDogrulaAsamasi = App.SifreDegistirmeYetkisi = false;

            var klasor = Directory.CreateTempSubdirectory("mobil-data").FullName;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", klasor);
            typeof(App).GetField("database", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            App.Database.GetNotesAsync().Wait();
            using (var baglanti = new SQLiteConnection(Path.Combine(klasor, "UserSettingsDb.db3")))
                foreach (var satir in satirlar)
                    baglanti.Insert(satir);
            return YenidenBaslat();
        }

        /// <summary>
        /// Starts with Ali's login stored, so the app logs in again and opens home.
        /// </summary>
        public static App Girisli() => Baslat(new Uye { ID = 1, Text = "ali@ornek.example" }, new Uye { ID = 2, Text = "ali123" });

        /// <summary>
        /// A new start of the app on the same data, as after quitting it.
        /// </summary>
        public static App YenidenBaslat()
        {
            typeof(App).Assembly.GetType("Mobil.Resources.AppResources").GetProperty("Culture", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            var app = Telefon.Baslat();
            Sessiz();
            return app;
        }

        public static void ServisiBaslat(Action<WebApplication> ekle = null)
        {
            ServisiDurdur();
            _servis = Servis.Olustur(new[] { "--urls", Url });
            ekle?.Invoke(_servis);
            _servis.Start();
        }

        /// <summary>
        /// The data the running service answers from.
        /// </summary>
        public static Veri ServisVerisi => _servis.Services.GetRequiredService<Veri>();

        public static void ServisiDurdur()
        {
            _servis?.StopAsync().Wait();
            _servis = null;
        }

        /// <summary>
        /// Waits until the UI thread has been idle longer than the lists' one-second wait.
        /// </summary>
        public static void Sessiz() => Telefon.Ui.Sessizlik(TimeSpan.FromSeconds(1.25), TimeSpan.FromSeconds(10));

        /// <summary>
        /// What the screen shows, as the phone stand-in prints it; an exception no code caught on
        /// the UI thread, which would crash a phone, fails the test.
        /// </summary>
        public static string Ekran()
        {
            Sessiz();
            Assert.Empty(Telefon.Ui.Hatalar);
            return Telefon.Ui.Calistir(Ekrani.Oku);
        }

        public static void Dokun(string ad) => Parmak(() => Ekrani.Dokun(ad));

        public static void Yaz(string ad, string metin) => Parmak(() => Ekrani.Yazi(ad, metin));

        public static void Sec(string ad, string oge) => Parmak(() => Ekrani.Sec(ad, oge));

        static void Parmak(Func<string> hareket)
        {
            Ekran();
            Assert.Null(Telefon.Ui.Calistir(hareket));
            Sessiz();
        }

        /// <summary>
        /// The lines the phone and the service wrote: SMS, calls, opened addresses, media.
        /// </summary>
        public static string Cikti => Yazilanlar.ToString();

        public static string SonSmsKodu => Regex.Match(Cikti, @"SMS to \d+: (\d{6})", RegexOptions.RightToLeft).Groups[1].Value;

        public static Xamarin.Forms.Page Ustteki => Telefon.Ui.Calistir(() => MobilHost.Ekran.Ustteki);

        public static T Oku<T>(Func<SQLiteConnection, T> sorgu)
        {
            using (var baglanti = new SQLiteConnection(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UserSettingsDb.db3")))
                return sorgu(baglanti);
        }
    }
}
