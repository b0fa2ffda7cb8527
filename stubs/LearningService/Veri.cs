// Stand-in for the app's web service: the shape of data.json, its made-up data.
using ViewModels.ViewModels;

namespace LearningService
{
    public class Veri
    {
        public List<KitapVerisi> Kitaplar { get; set; }
        public List<BolumVerisi> Bolumler { get; set; }
        public List<KitapSesDosyalariViewModel> Cumleler { get; set; }
        public int SonEklenenSayisi { get; set; }
        public List<PdfViewModel> Pdfler { get; set; }
        public Dictionary<string, List<TanitimYazilariViewModel>> TanitimYazilari { get; set; }
        public List<BildirimlerViewModel> Bildirimler { get; set; }
        public IletisimViewModel Iletisim { get; set; }
        public SosyalAglarViewModel SosyalAglar { get; set; }
        public Dictionary<string, string> FirmaHakkinda { get; set; }
        public List<DiyalogVerisi> GununDiyaloglari { get; set; }
        public List<UyeVerisi> Uyeler { get; set; }
        public Dictionary<string, string> GirisHataMesaji { get; set; }
    }

    public class KitapVerisi
    {
        public int KitapId { get; set; }
        public string KitapAdi { get; set; }
        public string Yazar { get; set; }
        public string Resim { get; set; }
        public string EnOnemliGramerKurallariResim { get; set; }
        public int Sira { get; set; }
        public DateTime KayitTarih { get; set; }
        /// <summary>
        /// The featured book, shown on home when none is chosen.
        /// </summary>
        public bool Vitrin { get; set; }
    }

    public class BolumVerisi : KitapBolumViewModel
    {
        /// <summary>
        /// A grammar-rule chapter, listed in OnemliGrammerKurallari too.
        /// </summary>
        public bool Gramer { get; set; }
    }

    public class DiyalogVerisi
    {
        /// <summary>
        /// Days from today, so that a run on any day has today's dialogue: 0 is today.
        /// </summary>
        public int GunFarki { get; set; }
        public DateTime Tarih => DateTime.Today.AddDays(GunFarki);
        public int KitapId { get; set; }
        public string Text_TR { get; set; }
        public string Text_AR { get; set; }
        public List<KitapSesDosyalariViewModel> Cumleler { get; set; }
    }

    public class UyeVerisi
    {
        public string Email { get; set; }
        public string Sifre { get; set; }
        public string Cep { get; set; }
        public string Isim { get; set; }
        public string Soyisim { get; set; }
        public bool SifreDegistirmeYetkisi { get; set; }
    }
}
