// Stand-in for the phone (the Android head and Xamarin.Forms' Android platform, which can't run
// here): the platform services shared code reads, one UI thread, a phone screen, and the start
// of the app as the head would do it. The tests use this same part.
using Mobil;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace MobilHost
{
    public static class Telefon
    {
        public const double EkranGenisligi = 360;
        public const double EkranYuksekligi = 760;

        public static UiDongusu Ui { get; private set; }

        /// <summary>
        /// Gives Xamarin.Forms its platform once per process.
        /// </summary>
        public static void Kur()
        {
            if (Ui != null)
                return;
            Ui = new UiDongusu();
            Device.PlatformServices = new PlatformHizmetleri(Ui);
            Device.Info = new TelefonBilgisi();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SistemKaynaklari>();
        }

        /// <summary>
        /// What the head sets before the app starts, then the app itself, its start signal and its
        /// first page; Appearing and Disappearing follow MainPage as on a phone.
        /// </summary>
        public static App Baslat()
        {
            Kur();
            return Ui.Calistir(() =>
            {
                var klasor = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify);
                Directory.CreateDirectory(klasor);
                App.CihazId = CihazId(klasor);
                App.EkranGenisligi = EkranGenisligi;
                App.EkranYuksekligi = EkranYuksekligi;

                var app = new App();
                app.PropertyChanging += (s, e) => { if (e.PropertyName == nameof(Application.MainPage)) app.MainPage?.SendDisappearing(); };
                app.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(Application.MainPage)) app.MainPage?.SendAppearing(); };
                app.SendStart();
                app.MainPage?.SendAppearing();
                return app;
            });
        }

        /// <summary>
        /// A device id made once per install, kept beside the app's database.
        /// </summary>
        static string CihazId(string klasor)
        {
            var dosya = Path.Combine(klasor, "CihazId.txt");
            if (!File.Exists(dosya))
                File.WriteAllText(dosya, Guid.NewGuid().ToString("N"));
            return File.ReadAllText(dosya).Trim();
        }
    }

    class PlatformHizmetleri : IPlatformServices
    {
        readonly UiDongusu _ui;

        public PlatformHizmetleri(UiDongusu ui) => _ui = ui;

        public bool IsInvokeRequired => Thread.CurrentThread != _ui.Thread;
        public string RuntimePlatform => Device.Android;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => _ui.Post(_ => action(), null);
        public Ticker CreateTicker() => new Saat(_ui);
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));
        public Color GetNamedColor(string name) => Color.Default;
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(Size.Zero);
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new HttpClient().GetStreamAsync(uri, cancellationToken);
        public IIsolatedStorageFile GetUserStoreForApplication() => new UygulamaDeposu();
        public void OpenUriAction(Uri uri) => Console.WriteLine($"opened: {uri}");
        public void QuitApplication() => Console.WriteLine("app asked to quit");
        public void StartTimer(TimeSpan interval, Func<bool> callback) => _ui.Zamanlayici(interval, callback);

        /// <summary>
        /// Android's sizes for the named font sizes, in the units pages use.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            var boyutlar = new Dictionary<NamedSize, double>
            {
                [NamedSize.Default] = 14, [NamedSize.Micro] = 10, [NamedSize.Small] = 14, [NamedSize.Medium] = 17, [NamedSize.Large] = 22,
                [NamedSize.Body] = 16, [NamedSize.Header] = 96, [NamedSize.Title] = 24, [NamedSize.Subtitle] = 16, [NamedSize.Caption] = 12
            };
            return boyutlar[size];
        }
    }

    /// <summary>
    /// Every frame is one large time step, so each running animation completes on the next frame,
    /// later than the call that started it and with no real wait.
    /// </summary>
    class Saat : Ticker
    {
        readonly UiDongusu _ui;
        bool _acik;
        bool _kareBekliyor;

        public Saat(UiDongusu ui) => _ui = ui;

        protected override void EnableTimer()
        {
            _acik = true;
            SonrakiKare();
        }

        protected override void DisableTimer() => _acik = false;

        void SonrakiKare()
        {
            if (_kareBekliyor)
                return;
            _kareBekliyor = true;
            _ui.Post(_ =>
            {
                _kareBekliyor = false;
                if (!_acik)
                    return;
                SendSignals(100000);
                if (_acik)
                    SonrakiKare();
            }, null);
        }
    }

    /// <summary>
    /// The app's own storage, where Android keeps it: the image cache lies in its
    /// ImageLoaderCache folder, which Fonksiyonlar.CacheTemizle empties.
    /// </summary>
    class UygulamaDeposu : IIsolatedStorageFile
    {
        static readonly string Kok = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.DoNotVerify), ".config", ".isolated-storage");

        static string Yol(string path) => Path.Combine(Kok, path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Yol(path)));
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Yol(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Yol(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Yol(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(File.Open(Yol(path), mode, access));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(File.Open(Yol(path), mode, access, share));
    }

    class TelefonBilgisi : Xamarin.Forms.Internals.DeviceInfo
    {
        public override Size PixelScreenSize => new Size(Telefon.EkranGenisligi * 3, Telefon.EkranYuksekligi * 3);
        public override Size ScaledScreenSize => new Size(Telefon.EkranGenisligi, Telefon.EkranYuksekligi);
        public override double ScalingFactor => 3;
    }

    public class SistemKaynaklari : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
