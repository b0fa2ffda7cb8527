/*
 * Checks the rules that the user jobs rest on: language choice at start, rejected logins and a
 * stopped service, single popups after a page reappears, input checks and the SMS limit,
 * PlayerPageViewModel's choice of source, and the SQLite save and read calls. Most tests drive the
 * app through Telefonla as the job tests do. PlayerPageViewModel and SQLiteDatabase are built
 * directly: the first after only starting the service, the second on its own temporary file.
 */
using Mobil.Data;
using Mobil.Model;
using Mobil.Model.PageViewModels;
using MediaManager;
using MediaManager.Player;
using Mobil.Views;
using MobilHost;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using ViewModels.ViewModels;
using Xunit;
using static Mobil.Tests.Telefonla;

namespace Mobil.Tests
{
    /// <summary>
    /// The rules, branches and error paths the jobs rest on.
    /// </summary>
    public class KuralTestleri
    {
        /// <summary>
        /// Each row gives the stored language (or null for none), the culture App.Dil should get
        /// and the intro's skip button text; a name the app does not know falls back to Arabic.
        /// </summary>
        [Theory]
        [InlineData(null, "ar", "تخطي التعريف")]
        [InlineData("Turkish", "tr", "TANITIMI GEÇ")]
        [InlineData("Klingonca", "ar", "تخطي التعريف")]
        public void Baslangic_KayitliDilKulturuSecer(string kayitli, string dil, string gecDugmesi)
        {
            // An empty array is passed instead of null because Baslat iterates its rows, and a
            // null array would throw there.
            Baslat(kayitli == null ? new object[0] : new object[] { new Dil { ID = 1, Lang = kayitli } });

            Assert.Equal(dil, App.Dil);
            Assert.Contains(gecDugmesi, Ekran());
        }

        [Fact]
        public void Baslangic_KayitliGirisReddedilinceVeServisYokkenTanitim()
        {
            // A stored login that the service rejects leaves the token unset and stays on the
            // intro.
            var app = Baslat(new Uye { ID = 1, Text = "ali@ornek.example" }, new Uye { ID = 2, Text = "eski" });

            Assert.IsType<Tanitim>(app.MainPage);
            Assert.Null(App.Token);
            // Even with the service stopped, a restart still reaches the intro instead of failing.
            ServisiDurdur();
            Assert.IsType<Tanitim>(YenidenBaslat().MainPage);
            Assert.Contains("TanitimiGec", Ekran());
        }

        [Fact]
        public void SayfaYenidenGorununceTekDokunusTekPopupAcar()
        {
            // Mimics a page being shown again by sending Disappearing and then Appearing on the UI
            // thread; the lambda returns 0 only because Calistir takes a function.
            void YenidenGorunur(Xamarin.Forms.Page sayfa) => Telefon.Ui.Calistir(() => { sayfa.SendDisappearing(); sayfa.SendAppearing(); return 0; });

            YenidenGorunur(Baslat().MainPage);
            Dokun("BildirimClick");
            // Appearing has run twice, yet one tap must open exactly one popup, so the tap
            // handlers must not be attached twice.
            Assert.Single(PopupNavigation.Instance.PopupStack);

            YenidenGorunur(Girisli().MainPage);
            Dokun("GununDiyalogu");
            Assert.Single(PopupNavigation.Instance.PopupStack);
            // GeriBtn closes the daily dialogue before the showcase book is tried.
            Dokun("GeriBtn");
            Dokun("EnOnemliKaliplarkitapResim");
            Assert.Single(PopupNavigation.Instance.PopupStack);
        }

        [Fact]
        public void SonEklenenler_BaskaSayfaCalarkenSecilenCumleCalar()
        {
            Girisli();
            Dokun("KitaplarCont");
            // Playback is already running from the first recent-additions page.
            Dokun("CalBtn");
            Assert.Equal(MediaPlayerState.Playing, CrossMediaManager.Current.State);

            // A second recent-additions page is pushed straight onto the stack, over the first.
            Telefon.Ui.Calistir(() => PopupNavigation.Instance.PushAsync(new Views.SonEklenenler.SonEklenenler()));
            Dokun("3");
            // Ekran is called only to wait for the UI and to fail on UI-thread errors.
            Ekran();
            // The sentence chosen on the new page must play, and its button must show the stop
            // text.
            Assert.Equal("إيقاف", App.AktifButon.Text);
            Assert.Equal("https://app.learning-service.example/ses/1-7.mp3", CrossMediaManager.Current.Queue.Current.MediaUri);
        }

        [Fact]
        public void UyeGirisi_YanlisSifreServisinMesajiniGosterir()
        {
            var app = Baslat();
            Dokun("TanitimiGec");
            Yaz("KullaniciAdi", "ali@ornek.example");
            Yaz("Sifre", "yanlis");
            Dokun("GirisBtn");

            // The service's message is shown, the login page stays as MainPage and no Uye rows are
            // written.
            Assert.Contains("البريد الإلكتروني أو كلمة المرور غير صحيحة.", Ekran());
            Assert.IsType<Views.UyeGirisi.UyeGirisi>(app.MainPage);
            Assert.Empty(Oku(db => db.Table<Uye>().ToList()));
        }

        [Fact]
        public void SifremiUnuttum_EksikVeHataliGirisler()
        {
            Girisli();
            Dokun("MenuBtn");
            Dokun("SifreDegistirBtn");

            // Each case fixes one input and moves on: both fields empty, an e-mail without @, a
            // phone without the 90 prefix, a wrong code, and finally no new password.
            Dokun("SifreGuncelleBtn");
            Assert.Contains("label Mesaj \"يرجى إدخال بريدك الإلكتروني ورقم هاتفك المحمول\"", Ekran());
            Yaz("KullaniciAdi", "aliornek");
            Yaz("Cep", "90 500 111 22 33");
            Dokun("SifreGuncelleBtn");
            Assert.Contains("label Mesaj \"البريد الإلكتروني غير صالح\"", Ekran());
            Yaz("KullaniciAdi", "ali@ornek.example");
            Yaz("Cep", "500 111 22 33");
            Dokun("SifreGuncelleBtn");
            Assert.Contains("label Mesaj \"رقم الهاتف غير صالح\"", Ekran());
            Yaz("Cep", "90 500 111 22 33");
            Dokun("SifreGuncelleBtn");
            // A wrong code is rejected before the new password is even checked.
            Yaz("DogrulamaKoduText", "000000");
            Dokun("YeniSifreKaydetBtn");
            Assert.Contains("label Mesaj \"تم إدخال رمز تحقق غير صحيح\"", Ekran());
            Yaz("DogrulamaKoduText", SonSmsKodu);
            Dokun("YeniSifreKaydetBtn");
            Assert.Contains("label Mesaj \"يرجى إدخال كلمة المرور\"", Ekran());
        }

        [Fact]
        public void SifremiUnuttum_BesSmsdenSonraSinir()
        {
            Girisli();
            Dokun("MenuBtn");
            Dokun("SifreDegistirBtn");
            // This e-mail has no account, so every send attempt fails.
            Yaz("KullaniciAdi", "kimse@ornek.example");
            Yaz("Cep", "90 500 111 22 33");

            // The first five attempts each show the send failure message; the sixth shows the
            // 24-hour limit instead.
            for (var i = 0; i < 5; i++)
            {
                Dokun("SifreGuncelleBtn");
                Assert.Contains("label Mesaj \"تعذر إرسال رمز التحقق، يرجى التحقق من رقم هاتفك والمحاولة مرة أخرى\"", Ekran());
            }
            Dokun("SifreGuncelleBtn");
            Assert.Contains("label Mesaj \"لقد بلغت حد الرسائل النصية. 24 ساعة. يرجى المحاولة لاحقا\"", Ekran());
        }

        [Fact]
        public void CepDogrulama_KisaNumaraVeYanlisKod()
        {
            Baslat();
            Dokun("TanitimiGec");
            Yaz("KullaniciAdi", "ayse@ornek.example");
            Yaz("Sifre", "ayse123");
            Dokun("GirisBtn");

            // A short number is rejected before any SMS is sent.
            Yaz("Cep", "532 555");
            Dokun("SmsIste");
            Assert.Contains("label Mesaj \"رقم الهاتف غير صالح\"", Ekran());
            Yaz("Cep", "90 532 555 55 55");
            Dokun("SmsIste");
            Yaz("DogrulamaKoduText", "000000");
            Dokun("Dogrula");
            var ekran = Ekran();
            Assert.Contains("Biddi Ehki", ekran);
            Assert.Contains("تم إدخال رمز تحقق غير صحيح", ekran);
            // After a wrong code no phone row is saved, so Find returns null for row 3.
            Assert.Null(Oku(db => db.Find<Uye>(3)));
        }

        [Fact]
        public void Bildirimler_ServisYokkenBosListeyiSoyler()
        {
            Girisli();
            // The service stops after login, so only the notifications request fails.
            ServisiDurdur();
            Dokun("BildirimCont");

            // With no answer from the service, the empty-list text is shown instead of an error.
            Assert.Contains("لا توجد إشعارات", Ekran());
        }

        /// <summary>
        /// Marking the test Obsolete stops the compiler warning about calling the obsolete
        /// constructor inside it.
        /// </summary>
        [Fact]
        [Obsolete("PlayerPageViewModel's constructor is marked obsolete.")]
        public void PlayerPageViewModel_KaynakSecimi()
        {
            // Only the service is needed; no App is built.
            ServisiBaslat();
            int[] Siralar(PlayerPageViewModel vm) => vm.MyItemsSource.Select(x => x.Sira).ToArray();
            var verilen = new ObservableCollection<KitapSesDosyalariViewModel> { new KitapSesDosyalariViewModel { Sira = 1 } };

            // Expected orders by arguments: (1, 0, null, true) gives 8, 7, 10, (1, 0, null, false)
            // gives 1 to 10 and (1, 2, null, false) gives 4, 5, 6. A collection passed in is
            // returned as the same instance, even with an id that matches nothing.
            Assert.Equal(new[] { 8, 7, 10 }, Siralar(new PlayerPageViewModel(1, 0, null, true)));
            Assert.Same(verilen, new PlayerPageViewModel(0, 999999999, verilen, false).MyItemsSource);
            Assert.Equal(Enumerable.Range(1, 10), Siralar(new PlayerPageViewModel(1, 0, null, false)));
            Assert.Equal(new[] { 4, 5, 6 }, Siralar(new PlayerPageViewModel(1, 2, null, false)));
        }

        [Fact]
        public void Player_UzunListedenKalanKonumKisaListedeIlkCumleyeDoner()
        {
            Girisli();
            Dokun("CumlelerCont");
            Dokun("SatirSecBtn");
            Yaz("AraText", "8");
            Dokun("Ara");
            Dokun("4");
            Dokun("GeriBtn");

            Dokun("KitaplarCont");
            Dokun("CalBtn");
            // The short list starts at its first item again, and that item is sentence 8, matching
            // the 8, 7, 10 order checked in the source-choice test.
            Assert.Contains("item 1 (current)", Ekran());
            Assert.Equal("https://app.learning-service.example/ses/1-8.mp3", MediaManager.CrossMediaManager.Current.Queue.Current.MediaUri);
        }

        [Fact]
        public void Aramalar_KitapAdinaVeTurkceBolumAdina()
        {
            Girisli();
            Dokun("KitaplarBtn");
            Yaz("AraText", "konuşma");
            Dokun("Ara");

            var ekran = Ekran();
            Assert.Contains("Ahmet Yılmaz", ekran);
            Assert.DoesNotContain("Fatma Demir", ekran);
            Dokun("GeriBtn");
            Dokun("BolumlerCont");
            Yaz("AraText", "fiil");
            Dokun("Ara");
            ekran = Ekran();
            Assert.Contains("Fiil Çekimi", ekran);
            Assert.DoesNotContain("Zamirler", ekran);
        }

        [Fact]
        public void Veritabani_TablolaraYeniSatirVeGuncelleme()
        {
            // Uses its own temporary file, apart from the app's data folder.
            var db = new SQLiteDatabase(Path.Combine(Directory.CreateTempSubdirectory("mobil-db").FullName, "t.db3"));

            // True adds a row and false updates the row with the same key; each table is written
            // once of each kind, so the reads below must see the second values.
            db.SaveNoteAsync(new Uye { ID = 1, Text = "a" }, true).Wait();
            db.SaveNoteAsync(new Uye { ID = 1, Text = "b" }, false).Wait();
            db.SaveDilAsync(new Dil { ID = 1, Lang = "Arabic" }, true).Wait();
            db.SaveDilAsync(new Dil { ID = 1, Lang = "Turkish" }, false).Wait();
            db.KitapSaveNoteAsync(new Kitap { KitapID = 1, BolumID = 2, CarouselPosition = 3 }, true).Wait();
            db.KitapSaveNoteAsync(new Kitap { KitapID = 1, BolumID = 2, CarouselPosition = 5 }, false).Wait();
            db.PlayerAyariSaveNoteAsync(new PlayerAyarlari { ID = 1, Hiz = 1.25f }, true).Wait();
            db.PlayerAyariSaveNoteAsync(new PlayerAyarlari { ID = 1, Hiz = 0.75f }, false).Wait();

            // Single shows that the update replaced the row instead of adding a second one.
            Assert.Equal("b", Assert.Single(db.GetNotesAsync().Result).Text);
            Assert.Equal("Turkish", db.GetDilAsync(1).Result.Lang);
            Assert.Equal(5, db.KitapGetNoteAsync(1, 2).Result.CarouselPosition);
            // A key pair with no row gives null rather than throwing.
            Assert.Null(db.KitapGetNoteAsync(1, 3).Result);
            Assert.Equal(0.75f, db.PlayerAyariGetNoteAsync(1).Result.Hiz);
        }
    }
}
