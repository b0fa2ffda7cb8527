// Stand-in for the app's web service (Constants.Servis1Link and the WS_ paths in Constants), which
// is not part of this project and can't be had. It answers the app's requests as DefRepo builds
// them (".../api/WS_X/Get/?A=1&B=") from its own data: data.json, read at start and kept in
// memory, so password, phone and name changes last until it stops. Replies are the JSON of the
// app's view models. Start: dotnet run --project stubs/LearningService --urls http://127.0.0.1:5080
using System.Globalization;
using System.Text.Json;
using ViewModels.ViewModels;

namespace LearningService
{
    public class Servis
    {
        const string TarihBicimi = "dd.MM.yyyy";

        readonly Veri _veri;
        readonly object _kilit = new object();

        public Servis(Veri veri) => _veri = veri;

        public static void Main(string[] args) => Olustur(args).Run();

        /// <summary>
        /// Builds the service on the data beside it; the tests start it on a free loopback port.
        /// </summary>
        public static WebApplication Olustur(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            // The app reads the view models' own property names.
            builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
            // Request logs would bury the SMS lines it writes.
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            builder.Services.AddSingleton(JsonSerializer.Deserialize<Veri>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json"))));
            var app = builder.Build();
            new Servis(app.Services.GetRequiredService<Veri>()).Esle(app);
            return app;
        }

        void Esle(WebApplication app)
        {
            app.MapGet("/api/WS_TanitimYazilari/Get", (HttpRequest r) => Json(_veri.TanitimYazilari.GetValueOrDefault(Q(r, "Dil") ?? "") ?? new List<TanitimYazilariViewModel>()));
            app.MapGet("/api/WS_Bildirimler/Get", () => Json(Bildirimler()));
            app.MapGet("/api/WS_SosyalAglar/Get", () => Json(_veri.SosyalAglar));
            app.MapGet("/api/WS_Iletisim/Get", () => Json(_veri.Iletisim));
            app.MapGet("/api/WS_FirmaHakkinda/Get", (HttpRequest r) => Json(new FirmaHakkindaViewModel { FirmaHakkindaText = _veri.FirmaHakkinda.GetValueOrDefault(Q(r, "Dil") ?? "") }));
            app.MapPost("/api/WS_GirisYap/Post", (GirisModel m) => Json(GirisYap(m)));
            app.MapGet("/api/WS_VitrinKitap/Get", (HttpRequest r) => Json(VitrinKitap(Sayi(r, "KitapId"), Q(r, "SesDosyalariGetir") == "True")));
            app.MapGet("/api/WS_Kitaplar/Get", (HttpRequest r) => Json(Kitaplar(Sayi(r, "KitapId"), Q(r, "SesDosyalariGetir") == "True", Sayi(r, "BolumID"))));
            app.MapGet("/api/WS_Cumleler/Get", (HttpRequest r) => Json(Cumleler(Sayi(r, "KitapId")).OrderBy(x => x.Sira)));
            app.MapGet("/api/WS_SonEklenenler/Get", (HttpRequest r) => Json(Cumleler(Sayi(r, "KitapId")).OrderByDescending(x => x.KayitTarih).Take(_veri.SonEklenenSayisi)));
            app.MapGet("/api/WS_Pdfler/Get", (HttpRequest r) => Json(_veri.Pdfler.Where(x => x.KitapId == Sayi(r, "KitapId"))));
            app.MapGet("/api/WS_GununDiyalogu/TarihListesi", (HttpRequest r) => Json(TarihListesi(Q(r, "Dil"))));
            app.MapGet("/api/WS_GununDiyalogu/GununDiyaloguSesDosyalari", (HttpRequest r) => Json(DiyalogCumleleri(Q(r, "Tarih"))));
            app.MapGet("/api/WS_Sifre/SmsGet", (HttpRequest r) => Json(SifreSms(Q(r, "Email"), Q(r, "Cep"))));
            app.MapGet("/api/WS_Sifre/SifreDegistir", (HttpRequest r) => Json(SifreDegistir(Q(r, "Email"), Q(r, "Cep"), Q(r, "Sifre"))));
            app.MapGet("/api/WS_BilgileriKaydet/SmsGet", (HttpRequest r) => Json(SmsGonder(Q(r, "Cep"))));
            app.MapPost("/api/WS_BilgileriKaydet/Post", (UyeBilgileriViewModel m) => Json(BilgileriKaydet(m)));
        }

        static IResult Json(object deger) => Results.Json(deger);

        /// <summary>
        /// An empty query value stands for null, as DefRepo sends it.
        /// </summary>
        static string Q(HttpRequest r, string isim) => string.IsNullOrEmpty(r.Query[isim]) ? null : r.Query[isim].ToString();

        static int? Sayi(HttpRequest r, string isim) => int.TryParse(Q(r, isim), out var x) ? x : null;

        List<BildirimlerViewModel> Bildirimler() =>
            _veri.Bildirimler.Select(x => new BildirimlerViewModel { Baslik = x.Baslik, AltBaslik = x.AltBaslik, Mesaj = x.Mesaj, BildirimSayisi = _veri.Bildirimler.Count }).ToList();

        GirisSonucViewModel GirisYap(GirisModel m)
        {
            lock (_kilit)
            {
                var uye = _veri.Uyeler.FirstOrDefault(x => x.Email == m.Email && x.Sifre == m.Sifre);
                if (uye == null)
                    return new GirisSonucViewModel { Sonuc = false, Mesaj = _veri.GirisHataMesaji.GetValueOrDefault(m.Dil ?? "") ?? _veri.GirisHataMesaji["en"] };
                return new GirisSonucViewModel
                {
                    Sonuc = true,
                    Token = Guid.NewGuid().ToString(),
                    Isim = uye.Isim,
                    Soyisim = uye.Soyisim,
                    BildirimSayisi = _veri.Bildirimler.Count,
                    SifreDegistirmeYetkisi = uye.SifreDegistirmeYetkisi,
                    CepDogrulaAsamasi = string.IsNullOrEmpty(uye.Cep)
                };
            }
        }

        List<KitapViewModel> VitrinKitap(int? kitapId, bool sesDosyalari)
        {
            var kitap = kitapId == null ? _veri.Kitaplar.FirstOrDefault(x => x.Vitrin) : _veri.Kitaplar.FirstOrDefault(x => x.KitapId == kitapId);
            if (kitap == null)
                return new List<KitapViewModel>();
            var sonuc = Kitap(kitap, sesDosyalari, null);
            sonuc.OnemliGrammerKurallari = _veri.Bolumler.Where(x => x.KitapID == kitap.KitapId && x.Gramer).OrderBy(x => x.Sira).Cast<KitapBolumViewModel>().ToList();
            var bugun = _veri.GununDiyaloglari.FirstOrDefault(x => x.KitapId == kitap.KitapId && x.Tarih == DateTime.Today);
            sonuc.GununDiyalogu = bugun == null ? new List<KitapSesDosyalariViewModel>() : bugun.Cumleler;
            return new List<KitapViewModel> { sonuc };
        }

        List<KitapViewModel> Kitaplar(int? kitapId, bool sesDosyalari, int? bolumId) =>
            _veri.Kitaplar.Where(x => kitapId == null || x.KitapId == kitapId).OrderBy(x => x.Sira).Select(x => Kitap(x, sesDosyalari, bolumId)).ToList();

        /// <summary>
        /// A book with its chapters in order; its sentences only when asked, of one chapter when
        /// one is given.
        /// </summary>
        KitapViewModel Kitap(KitapVerisi k, bool sesDosyalari, int? bolumId) => new KitapViewModel
        {
            KitapId = k.KitapId,
            KitapAdi = k.KitapAdi,
            Yazar = k.Yazar,
            Resim = k.Resim,
            EnOnemliGramerKurallariResim = k.EnOnemliGramerKurallariResim,
            Sira = k.Sira,
            KayitTarih = k.KayitTarih,
            AktifPasif = true,
            Bolumler = _veri.Bolumler.Where(x => x.KitapID == k.KitapId).OrderBy(x => x.Sira).Cast<KitapBolumViewModel>().ToList(),
            SesDosyalari = sesDosyalari ? Cumleler(k.KitapId).Where(x => bolumId == null || x.BolumId == bolumId).OrderBy(x => x.Sira).ToList() : new List<KitapSesDosyalariViewModel>()
        };

        IEnumerable<KitapSesDosyalariViewModel> Cumleler(int? kitapId) => _veri.Cumleler.Where(x => x.KitapId == kitapId);

        IEnumerable<GununDiyaloguListeViewModel> TarihListesi(string dil) =>
            _veri.GununDiyaloglari.OrderByDescending(x => x.Tarih).Select(x => new GununDiyaloguListeViewModel
            {
                Tarih = x.Tarih,
                TextTarih = x.Tarih.ToString(TarihBicimi, CultureInfo.InvariantCulture),
                Text = dil == "ar" ? x.Text_AR : x.Text_TR
            });

        List<KitapSesDosyalariViewModel> DiyalogCumleleri(string tarih)
        {
            if (!DateTime.TryParseExact(tarih, TarihBicimi, CultureInfo.InvariantCulture, DateTimeStyles.None, out var gun))
                return new List<KitapSesDosyalariViewModel>();
            return _veri.GununDiyaloglari.Where(x => x.Tarih == gun).SelectMany(x => x.Cumleler).ToList();
        }

        string SifreSms(string email, string cep)
        {
            lock (_kilit)
            {
                if (!_veri.Uyeler.Any(x => x.Email == email && !string.IsNullOrEmpty(x.Cep) && x.Cep == cep))
                    return "";
            }
            return SmsGonder(cep);
        }

        /// <summary>
        /// Makes a 6-digit code and writes the SMS it would send.
        /// </summary>
        static string SmsGonder(string cep)
        {
            if (string.IsNullOrEmpty(cep))
                return "";
            var kod = Random.Shared.Next(100000, 1000000).ToString(CultureInfo.InvariantCulture);
            Console.WriteLine($"SMS to {cep}: {kod}");
            return kod;
        }

        bool SifreDegistir(string email, string cep, string sifre)
        {
            lock (_kilit)
            {
                var uye = _veri.Uyeler.FirstOrDefault(x => x.Email == email && !string.IsNullOrEmpty(x.Cep) && x.Cep == cep);
                if (uye == null || string.IsNullOrEmpty(sifre))
                    return false;
                uye.Sifre = sifre;
                return true;
            }
        }

        bool BilgileriKaydet(UyeBilgileriViewModel m)
        {
            lock (_kilit)
            {
                var uye = _veri.Uyeler.FirstOrDefault(x => x.Email == m.Email && x.Sifre == m.Sifre);
                if (uye == null || string.IsNullOrEmpty(m.Cep))
                    return false;
                uye.Cep = m.Cep;
                uye.Isim = m.Isim;
                uye.Soyisim = m.Soyisim;
                return true;
            }
        }
    }
}
