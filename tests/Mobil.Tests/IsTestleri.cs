/*
 * Drives the app through one user job per test, using Telefonla: each test starts a fresh service,
 * data folder and App with Baslat, or with Girisli to start with a stored login. It then acts with
 * Dokun, Yaz and Sec, and checks the printed screen from Ekran, the top page from Ustteki, the
 * popup stack, the media player, the lines in Cikti and database rows read with Oku. App fields,
 * the popup stack, the player and the service are static and shared across tests. Baslat resets
 * them, so every test must begin with it or with Girisli, and the tests rely on the assembly-wide
 * switch that turns off parallel runs.
 */
using MediaManager;
using MediaManager.Player;
using Mobil.Model;
using Mobil.Views;
using Rg.Plugins.Popup.Services;
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;
using static Mobil.Tests.Telefonla;

namespace Mobil.Tests
{
    /// <summary>
    /// One short test a job of the app, from the page where a user meets it, on the service
    /// stand-in's data.
    /// </summary>
    public class IsTestleri
    {
        /// <summary>
        /// A file is seeded in the image-loader cache before the app starts, so the empty folder
        /// afterwards shows that starting the app clears that cache.
        /// </summary>
        [Fact]
        public void Baslangic_ResimOnbellegiSilinir_KayitliGirisleAnaSayfa()
        {
            var onbellek = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), ".config", ".isolated-storage", "ImageLoaderCache");
            Directory.CreateDirectory(onbellek);
            // The file's content does not matter: only whether any file is left in the folder is
            // checked.
            File.WriteAllText(Path.Combine(onbellek, "kapak.png"), "");

            // Girisli stores a login as two Uye rows, so this start has to log in again by itself
            // before it can open the home page.
            var app = Girisli();

            // The cache folder should be empty and the home page open, with a token set.
            Assert.Empty(Directory.GetFiles(onbellek));
            Assert.IsType<Views.AnaSayfa.AnaSayfa>(app.MainPage);
            Assert.NotNull(App.Token);
            Assert.Contains("التحية", Ekran());
        }

        [Fact]
        public void Tanitim_YazilarSirayla_BildirimSayisi_GecGirisSayfasi()
        {
            // Baslat with no rows stores no login, so the app opens the intro page rather than the
            // home page.
            var app = Baslat();

            var ekran = Ekran();
            Assert.IsType<Tanitim>(app.MainPage);
            // The notification count is on screen even before login.
            Assert.Contains("label BildirimSayisi \"2\"", ekran);
            // The [\s\S]* between the two texts makes the pattern check their order, with any
            // lines between them.
            Assert.Matches("أهلا وسهلا[\\s\\S]*تعلم بالاستماع", ekran);
            // Skipping the intro replaces MainPage itself; it does not push a popup.
            Dokun("TanitimiGec");
            Assert.IsType<Views.UyeGirisi.UyeGirisi>(app.MainPage);
        }

        [Fact]
        public void Bildirimler_ListeVeBaglantiAcilir()
        {
            Baslat();
            // The notifications list can be opened from the intro, before any login.
            Dokun("BildirimClick");

            var ekran = Ekran();
            Assert.Contains("Zamirler bölümü eklendi.", ekran);
            Assert.Contains("Her gün yeni bir diyalog", ekran);
            Dokun("3");
            // Cikti holds only what was written since Baslat cleared it, so this line can only
            // come from the tap on entry 3 opening its link.
            Assert.Contains("opened: https://app.learning-service.example/gunun-diyalogu", Cikti);
        }

        [Fact]
        public void TanitimVideosu_OynarVeKapatinceDurur()
        {
            Baslat();
            // Baslat disposed the player, so the state checked below comes from this tap alone.
            Dokun("VideoOynat");

            // Ustteki is the topmost page, here the popup the video tap pushed.
            Assert.IsType<Views.TanitimVideosu.TanitimVideosu>(Ustteki);
            Assert.Equal("https://app.learning-service.example/video/tanitim-ar.mp4", CrossMediaManager.Current.Queue.Current.MediaUri);
            Assert.Equal(MediaPlayerState.Playing, CrossMediaManager.Current.State);
            Dokun("Kapat");
            // Closing has to do two things: stop playback and pop the popup.
            Assert.Equal(MediaPlayerState.Stopped, CrossMediaManager.Current.State);
            Assert.Empty(PopupNavigation.Instance.PopupStack);
        }

        [Fact]
        public void UyeGirisi_SosyalIkonlar_DogruGirisKaydedilirAnaSayfa()
        {
            var app = Baslat();
            Dokun("TanitimiGec");

            var ekran = Ekran();
            Assert.Contains("FaceBookBtn", ekran);
            // Only some of the social login icons are shown, and the test fixes which ones.
            Assert.DoesNotContain("TwitterBtn", ekran);
            Yaz("KullaniciAdi", "ali@ornek.example");
            Yaz("Sifre", "ali123");
            // The password entry prints masked, with one asterisk for each of its six characters.
            Assert.Contains("entry Sifre \"******\"", Ekran());
            // A correct login is expected to save the credentials and swap MainPage for the home
            // page.
            Dokun("GirisBtn");

            Assert.IsType<Views.AnaSayfa.AnaSayfa>(app.MainPage);
            Assert.NotNull(App.Token);
            // Rows ordered by ID give the e-mail first and the password second, the same two-row
            // shape that Girisli seeds.
            Assert.Equal(new[] { "ali@ornek.example", "ali123" }, Oku(db => db.Table<Uye>().OrderBy(x => x.ID).Select(x => x.Text).ToArray()));
        }

        [Fact]
        public void SifreDegistirme_SmsKoduylaDegisirGirisYapilirAnaSayfa()
        {
            var app = Girisli();
            // The password change is reached from the menu while already logged in.
            Dokun("MenuBtn");
            Dokun("SifreDegistirBtn");

            Yaz("KullaniciAdi", "ali@ornek.example");
            Yaz("Cep", "90 500 111 22 33");
            Dokun("SifreGuncelleBtn");
            // SonSmsKodu scans Cikti right to left, so it takes the six-digit code of the latest
            // SMS, the one this request sent.
            Yaz("DogrulamaKoduText", SonSmsKodu);
            // The new password contains + and &, which change meaning in a query string or form
            // body unless encoded, so reading it back unchanged shows it survived the trip.
            Yaz("YeniSifreText", "yeni+789&x");
            Dokun("YeniSifreKaydetBtn");

            // After saving, the test expects every popup closed, the home page as MainPage and Uye
            // row 2 (the stored password) rewritten.
            Assert.Empty(PopupNavigation.Instance.PopupStack);
            Assert.IsType<Views.AnaSayfa.AnaSayfa>(app.MainPage);
            Assert.Equal("yeni+789&x", Oku(db => db.Get<Uye>(2).Text));
        }

        [Fact]
        public void CepDogrulama_GiristenSonraAcilir_KodlaKaydedilir()
        {
            var app = Baslat();
            Dokun("TanitimiGec");
            Yaz("KullaniciAdi", "ayse@ornek.example");
            Yaz("Sifre", "ayse123");
            // For this account a successful login does not go straight home: the phone
            // verification popup comes up on top.
            Dokun("GirisBtn");

            Assert.IsType<Views.CepTelefonuDogrula.CepTelefonuDogrula>(Ustteki);
            Yaz("Cep", "90 532 555 55 55");
            Dokun("SmsIste");
            // The name fields are filled after the SMS request and before the code is entered.
            Yaz("isimText", "Ayşe");
            Yaz("soyisimText", "Çelik");
            Yaz("DogrulamaKoduText", SonSmsKodu);
            Dokun("Dogrula");

            // The phone is stored in row 3 with its spaces removed: "90 532 555 55 55" becomes
            // "905325555555".
            Assert.Equal("905325555555", Oku(db => db.Get<Uye>(3).Text));
            Assert.Empty(PopupNavigation.Instance.PopupStack);
            Assert.IsType<Views.AnaSayfa.AnaSayfa>(app.MainPage);
            // A second login with the same credentials, called directly, must no longer set
            // App.CepDogrulaAsamasi, so the verification is expected to have reached the service.
            new Fonksiyonlar.Fonksiyonlar().GirisYap(new ViewModels.ViewModels.GirisModel { Email = "ayse@ornek.example", Sifre = "ayse123" }).Wait();
            Assert.False(App.CepDogrulaAsamasi);
        }

        [Fact]
        public void AnaSayfa_VitrinKitabi_BolumPlayeriAcar()
        {
            Girisli();

            var ekran = Ekran();
            // The showcase, the sections, the grammar carousel and the daily dialogue card all
            // load on the home page.
            Assert.Contains("kitap1.jpg", ekran);
            Assert.Contains("التعارف", ekran);
            // The exact indented print is matched, so the carousel's first item must be current
            // and tappable under BolumAc.
            Assert.Contains("carousel OnemliGramerKurallari\n    item 1 (current)\n      [12] tap BolumAc\n        label BolumAdiAR \"تصريف الفعل\"", ekran);
            Assert.Contains("حوار اليوم", ekran);
            // Tapping a showcase book image opens a list of its PDFs; GeriBtn closes it again
            // before entry 8 is tapped.
            Dokun("EnOnemliKaliplarkitapResim");
            Assert.Contains("Fiil Çekim Tablosu", Ekran());
            Dokun("GeriBtn");
            Dokun("8");
            // The player opens on top with that section's title and sentences.
            Assert.IsType<Views.Player.Player>(Ustteki);
            Assert.Contains("label Baslik \"التعارف\"", Ekran());
            Assert.Contains("من أين أنت؟", Ekran());
        }

        [Fact]
        public void AnaSayfa_BugunDiyalogYokkenKartGizlenir()
        {
            Girisli();
            // ServisVerisi is the live data of the running service, so removing today's entries
            // (day offset 0) changes what the next start receives.
            ServisVerisi.GununDiyaloglari.RemoveAll(x => x.GunFarki == 0);

            // YenidenBaslat keeps the service and the data folder and only builds a new App, so
            // the login is still stored.
            YenidenBaslat();
            // With no dialogue for today, the card is not on screen at all.
            Assert.DoesNotContain("GununDiyalogu", Ekran());
        }

        [Fact]
        public void UstMenu_MenuKitaplarBildirimler()
        {
            Girisli();

            // The notification count is also shown in the header after login.
            Assert.Contains("label BildirimSayisi \"2\"", Ekran());
            Dokun("MenuBtn");
            Assert.IsType<Views.Menu.Menu>(Ustteki);
            // The menu popup is closed before the books and notifications buttons are tried.
            Dokun("MenuKapatikon");
            Dokun("KitaplarBtn");
            Assert.IsType<Views.Kitaplar.Kitaplar>(Ustteki);
            // GeriBtn closes the books popup so that BildirimCont can be tapped next.
            Dokun("GeriBtn");
            Dokun("BildirimCont");
            Assert.IsType<Views.Bildirimler.Bildirimler>(Ustteki);
        }

        [Fact]
        public void Menu_SimgeVeArkaPlanlaKapanir()
        {
            Girisli();

            Dokun("MenuBtn");
            Assert.Contains("SistemHakkindaBtn", Ekran());
            // Tapping the background Opak closes the menu, and so does its close icon; both must
            // leave the popup stack empty.
            Dokun("Opak");
            Assert.Empty(PopupNavigation.Instance.PopupStack);
            Dokun("MenuBtn");
            Dokun("MenuKapatikon");
            Assert.Empty(PopupNavigation.Instance.PopupStack);
        }

        [Fact]
        public void AltMenu_SonEklenenlerCumlelerBolumler()
        {
            Girisli();

            Dokun("KitaplarCont");
            var ekran = Ekran();
            // Recent additions list the newest sentences in this order, along with verb forms such
            // as the pair checked next.
            Assert.Matches("يذهب الولد إلى المدرسة[\\s\\S]*كتب الطالب الدرس", ekran);
            Assert.Contains("ذهب - يذهب", ekran);
            Dokun("GeriBtn");
            Dokun("CumlelerCont");
            // Split gives one more piece than there are matches, so Length - 1 counts the order
            // labels, and 10 sentences are expected.
            Assert.Equal(10, Ekran().Split("label \"الترتيب").Length - 1);
            Dokun("GeriBtn");
            Dokun("BolumlerCont");
            // The sections list comes up as a popup showing a Turkish section name.
            Assert.IsType<Views.Bolumler.Bolumler>(Ustteki);
            Assert.Contains("Zamirler", Ekran());
        }

        [Fact]
        public void Dil_TurkceSecilirSaklanirMenudenArapcayaDoner()
        {
            Girisli();

            // Choosing Turkish relabels the screen right away and writes the choice to Dil row 1.
            Sec("DilSec", "Turkish");
            Assert.Contains("CÜMLELER", Ekran());
            Assert.Equal("Turkish", Oku(db => db.Get<Dil>(1).Lang));
            // After a restart the stored language still applies, both to labels and to data from
            // the service.
            YenidenBaslat();
            Assert.Contains("CÜMLELER", Ekran());
            Assert.Contains("Selamlaşma", Ekran());
            Dokun("MenuBtn");
            // Choosing Arabic from the menu reverses both the screen and the stored row.
            Sec("DilSec", "Arabic");
            Assert.Contains("الجمل", Ekran());
            Assert.Equal("Arabic", Oku(db => db.Get<Dil>(1).Lang));
        }

        [Fact]
        public void Kitaplar_YazaraGoreAra_IncelenenKitapAnaSayfada()
        {
            Girisli();
            Dokun("KitaplarBtn");

            // The search text is lower case while the author name is capitalised, so the search is
            // expected to ignore case.
            Yaz("AraText", "demir");
            Dokun("Ara");
            var ekran = Ekran();
            Assert.Contains("Fatma Demir", ekran);
            Assert.DoesNotContain("Ahmet Yılmaz", ekran);
            // Picking a book is expected to set App.AktifKitapID, close the list and show that
            // book's content on the home page.
            Dokun("4");
            Assert.Equal(2, App.AktifKitapID);
            Assert.Empty(PopupNavigation.Instance.PopupStack);
            Assert.Contains("في السوق", Ekran());
        }

        [Fact]
        public void Bolumler_ArapcaAra_PlayerdanAcilincaBolumDegistirir()
        {
            Girisli();
            Dokun("BolumlerCont");

            Yaz("AraText", "التعارف");
            Dokun("Ara");
            Assert.DoesNotContain("Selamlaşma", Ekran());
            // A section picked from the home-page list opens its sentences.
            Dokun("4");
            Assert.Contains("اسمي أحمد", Ekran());
            // Opened from inside the player, the sections list stacks on it, and picking a section
            // there changes the player in place.
            Dokun("BolumlerBtn");
            Yaz("AraText", "Zamir");
            Dokun("Ara");
            Dokun("4");
            Assert.IsType<Views.Player.Player>(Ustteki);
            // Two popups remain: the player and the one under it, with no second player added.
            Assert.Equal(2, PopupNavigation.Instance.PopupStack.Count);
            var ekran = Ekran();
            Assert.Contains("هي معلمة", ekran);
            Assert.Contains("label Baslik \"الضمائر\"", ekran);
        }

        [Fact]
        public void Player_CalIleriHizDurdur_KonumVeHizSaklanir()
        {
            Girisli();
            // Entry 7 opens the player for book 1, section 1.
            Dokun("7");

            Dokun("CalBtn");
            Dokun("SonrakiBtn");
            // Next moves playback to the second sentence's audio.
            Assert.Equal("https://app.learning-service.example/ses/1-2.mp3", CrossMediaManager.Current.Queue.Current.MediaUri);
            Assert.Contains("\"قيد التشغيل\"", Ekran());
            Dokun("HizlandirBtn");
            // The faster speed is applied to the player and saved in PlayerAyarlari row 1.
            Assert.Equal(1.25f, CrossMediaManager.Current.Speed);
            Assert.Equal(1.25f, Oku(db => db.Get<PlayerAyarlari>(1).Hiz));
            // The saved carousel position starts at zero: position 1 is the second sentence, and
            // it prints as "item 2" once the player is reopened below.
            Assert.Equal(1, Oku(db => db.Table<Kitap>().Single(x => x.KitapID == 1 && x.BolumID == 1).CarouselPosition));
            Dokun("DurdurBtn");
            Assert.Equal(MediaPlayerState.Stopped, CrossMediaManager.Current.State);
            // Stopping sets the player to Stopped and changes the status label to the finished
            // text.
            Assert.Contains("انتهى", Ekran());
            Dokun("GeriBtn");
            Dokun("7");
            Assert.Contains("item 2 (current)", Ekran());
        }

        [Fact]
        public void SatirSec_SiraylaAraSecilenSatiraGider()
        {
            Girisli();
            Dokun("7");
            // SatirSecBtn opens a list for jumping to a sentence by its number.
            Dokun("SatirSecBtn");

            // Searching "3" is expected to narrow the list so the first sentence's text is gone.
            Yaz("AraText", "3");
            Dokun("Ara");
            Assert.DoesNotContain("Günaydın", Ekran());
            Dokun("4");
            Assert.IsType<Views.Player.Player>(Ustteki);
            // The chosen line becomes the current carousel item when the player opens.
            Assert.Contains("item 3 (current)", Ekran());
        }

        [Fact]
        public void GununDiyalogu_TarihlerVeSecilenGununCumleleri()
        {
            Girisli();
            Dokun("GununDiyalogu");

            var ekran = Ekran();
            // Today's date is printed as dd.MM.yyyy, so this check follows the machine clock.
            Assert.Contains(System.DateTime.Today.ToString("dd.MM.yyyy"), ekran);
            Assert.Contains("في الفندق", ekran);
            Dokun("3");
            Assert.IsType<Views.Player.Player>(Ustteki);
            ekran = Ekran();
            // Picking a date opens the player on that day's sentences.
            Assert.Contains("عندي حجز", ekran);
            Assert.Contains("شكرا جزيلا", ekran);
        }

        [Fact]
        public void Pdfler_KitabinPdfleri_GoruntuleyiciAcar()
        {
            Girisli();
            // The link contains a space, &, and a non-ASCII letter, so it only comes back equal if
            // the viewer address encodes it.
            var link = "https://app.learning-service.example/pdf/1 özet & notlar.pdf";
            // Only the first PDF's file is replaced; its title stays as served.
            ServisVerisi.Pdfler[0].Dosya = link;
            Dokun("kitapResim");

            Assert.Contains("Kelime Listesi", Ekran());
            Dokun("2");
            var ekran = Ekran();
            Assert.Contains("label Baslik \"ملخص دليل المحادثة\"", ekran);
            // Takes the address printed after "web view pdfView" and parses its query string,
            // which undoes the escaping.
            var adres = HttpUtility.ParseQueryString(new Uri(Regex.Match(ekran, @"web view pdfView (\S+)").Groups[1].Value).Query);
            Assert.Equal(link, adres["Url"]);
            // The viewer address also carries App.CihazId as CihazID.
            Assert.Equal(App.CihazId, adres["CihazID"]);
        }

        [Fact]
        public void Iletisim_BilgilerVeDoluBaglantilarinSimgeleri()
        {
            Girisli();
            Dokun("MenuBtn");
            Dokun("IletisimBtn");

            var ekran = Ekran();
            Assert.Contains("Atatürk Caddesi No: 1", ekran);
            Assert.Contains("Ankara / Türkiye", ekran);
            Assert.Contains("iletisim@learning-service.example", ekran);
            Assert.Contains("+90 500 000 00 00", ekran);
            // Only links that have a value get an icon, so Twitter has none while YouTube opens
            // its address.
            Assert.DoesNotContain("TwitterBtn", ekran);
            Dokun("YoutubeBtn");
            Assert.Contains("opened: https://youtube.example/ornekdil", Cikti);
        }

        [Fact]
        public void FirmaHakkinda_ArayuzDilindeMetin()
        {
            Girisli();
            Dokun("MenuBtn");
            Dokun("SistemHakkindaBtn");

            // The about text appears in the interface language, Arabic by default.
            Assert.Contains("تطبيق لتعليم اللغة العربية", Ekran());
        }

        [Fact]
        public void CikisYap_GirisSilinirTanitimAcilir()
        {
            var app = Girisli();
            Dokun("MenuBtn");
            Dokun("CikisBtn");

            // Logging out returns to the intro, closes every popup and clears the token.
            Assert.IsType<Tanitim>(app.MainPage);
            Assert.Empty(PopupNavigation.Instance.PopupStack);
            Assert.Null(App.Token);
            // Both Uye rows are kept, but their texts are emptied rather than deleted.
            Assert.Equal(new[] { "", "" }, Oku(db => db.Table<Uye>().Select(x => x.Text).ToArray()));
        }

        [Fact]
        public void PopupMesaj_BaslikMetin_DugmeVeArkaPlanlaKapanir()
        {
            Baslat();
            Dokun("TanitimiGec");
            // Logging in with both fields empty shows a message popup with a title and a text.
            Dokun("GirisBtn");

            var ekran = Ekran();
            Assert.Contains("Albera Telravan", ekran);
            Assert.Contains("يرجى إدخال البريد الإلكتروني", ekran);
            // Tapping entry 2 closes the message; the background Opak does the same the second
            // time.
            Dokun("2");
            Assert.Empty(PopupNavigation.Instance.PopupStack);
            Dokun("GirisBtn");
            Dokun("Opak");
            Assert.Empty(PopupNavigation.Instance.PopupStack);
        }
    }
}
