/*
 * Ties the login session, locally stored credential rows and remote service calls together,
 * keeping results on static App fields that screens read. GirisYap posts the credentials and, on
 * success, stores email and password as the Text of Uye rows 1 and 2 and the token on App.Token.
 * TokenSetAsync later checks those rows and, once OneSignal reports its ids, TokenOnesignalUpdate
 * replays the same login to choose AnaSayfa or Tanitim. CikisYap blanks rows 1 and 2, clears the
 * token and image cache and goes back to Tanitim. The remaining methods are thin DefRepo GET/POST
 * wrappers that pass App.Token or App.Dil and read the reply through Result or await.
 */
using Com.OneSignal;
using Com.OneSignal.Abstractions;
using MobileFrameWork;
using Mobil.Model;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using ViewModels.Constants;
using ViewModels.ViewModels;
using Xamarin.Forms;

namespace Mobil.Fonksiyonlar
{
    public class Fonksiyonlar
    {
        /// <summary>
        /// Rows 1 and 2 are overwritten with empty Text rather than deleted, so they still exist
        /// afterwards and GirisYap takes its update path next time. Errors in the first block are
        /// swallowed, and popups are closed in a separate try so they close even when the first
        /// block threw.
        /// </summary>
        public async Task CikisYap()
        {
            try
            {
                await App.Database.SaveNoteAsync(new Uye { ID = 1, Date = DateTime.Now, Text = "" }, false);
                await App.Database.SaveNoteAsync(new Uye { ID = 2, Date = DateTime.Now, Text = "" }, false);
                App.Token = null;
                CacheTemizle();
                Application.Current.MainPage = new Views.Tanitim();
            }
            catch (Exception) { }
            try
            {
                await PopupNavigation.Instance.PopAllAsync(true);
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Returns a new result object rather than the service's, so only Sonuc and, on failure,
        /// Mesaj reach the caller; the token and counts go to App fields. A null reply or any
        /// exception becomes Sonuc = false with no message.
        /// </summary>
        public async Task<GirisSonucViewModel> GirisYap(GirisModel Model)
        {
            // This runs outside the try, so App.Dil must be set before the call.
            Model.Dil = App.Dil.ToLower();
            try
            {
                GirisSonucViewModel Rs = await new DefRepo<GirisSonucViewModel>().ServiceHttpClientPost(Constants.Servis1, Constants.GirisYapPost, Model, "", null);
                if (Rs != null)
                {
                    // Set whenever a reply arrives, on both the success and the failure path.
                    App.CepDogrulaAsamasi = Rs.CepDogrulaAsamasi;
                    if (Rs.Sonuc)
                    {
                        var Email = await App.Database.GetNoteAsync(1);
                        var Sifre = await App.Database.GetNoteAsync(2);
                        // The update path is taken only when both rows exist; if either is
                        // missing, both are inserted.
                        if (Email != null && Sifre != null)
                        {
                            await App.Database.SaveNoteAsync(new Uye { ID = 1, Date = DateTime.Now, Text = Model.Email }, false);
                            await App.Database.SaveNoteAsync(new Uye { ID = 2, Date = DateTime.Now, Text = Model.Sifre }, false);
                        }
                        else
                        {
                            await App.Database.SaveNoteAsync(new Uye { ID = 1, Date = DateTime.Now, Text = Model.Email }, true);
                            await App.Database.SaveNoteAsync(new Uye { ID = 2, Date = DateTime.Now, Text = Model.Sifre }, true);
                        }
                        App.Token = Rs.Token;
                        App.BildirimSayisi = Rs.BildirimSayisi;
                        App.SifreDegistirmeYetkisi = Rs.SifreDegistirmeYetkisi;
                        return new GirisSonucViewModel() { Sonuc = true };
                    }
                    App.SifreDegistirmeYetkisi = Rs.SifreDegistirmeYetkisi;
                    return new GirisSonucViewModel() { Sonuc = false, Mesaj = Rs.Mesaj };
                }
                else
                {
                    return new GirisSonucViewModel() { Sonuc = false };
                }
            }
            catch (Exception) { return new GirisSonucViewModel() { Sonuc = false }; }
        }
        /// <summary>
        /// A missing row 1 or row 2 sends the user to Tanitim; otherwise the re-login waits for the
        /// OneSignal callback, which may run after this method has returned. Rows blanked by
        /// CikisYap still exist, so after logout the decision falls to the server's answer in
        /// TokenOnesignalUpdate. Reading Result blocks the calling thread on the two database
        /// reads.
        /// </summary>
        public async Task TokenSetAsync()
        {
            var Email = App.Database.GetNoteAsync(1);
            var Sifre = App.Database.GetNoteAsync(2);
            if (Email.Result == null)
            {
                Application.Current.MainPage = new Views.Tanitim();
            }
            else if (Sifre.Result == null)
            {
                Application.Current.MainPage = new Views.Tanitim();

            }
            else
            {
                OneSignal.Current.IdsAvailable(async (playerID, pushToken) =>
                {
                    await TokenOnesignalUpdate(playerID, pushToken);
                });
            }
        }
        /// <summary>
        /// Shows BosSayfa while the login request is in flight, then replaces it with AnaSayfa on
        /// success or Tanitim otherwise. Row 3 supplies the phone number, and any missing row is
        /// sent as an empty string; userID is sent as OneSignalPlayerID.
        /// </summary>
        public async Task TokenOnesignalUpdate(string userID, string pushToken)
        {
            var Email = await App.Database.GetNoteAsync(1);
            Application.Current.MainPage = new Views.BosSayfa();
            var Sifre = await App.Database.GetNoteAsync(2);
            var CepNo = await App.Database.GetNoteAsync(3);
            var Sonuc = new DefRepo<GirisSonucViewModel>().ServiceHttpClientPost(Constants.Servis1, Constants.GirisYapPost, new GirisModel { Email = Email == null ? "" : Email.Text, Sifre = Sifre == null ? "" : Sifre.Text, CihazID = App.CihazId, IsMobile = true, OneSignalPlayerID = userID, CepTelefonu = CepNo == null ? "" : CepNo.Text, Dil = App.Dil }, "", null);
            try
            {
                // The request is only waited on here, inside the try, so a failed request or a
                // null reply ends in the catch and shows Tanitim.
                App.SifreDegistirmeYetkisi = Sonuc.Result.SifreDegistirmeYetkisi;
                if (Sonuc.Result.Sonuc)
                {
                    App.Token = Sonuc.Result.Token;
                    App.BildirimSayisi = Sonuc.Result.BildirimSayisi;
                    Application.Current.MainPage = new Views.AnaSayfa.AnaSayfa();
                }
                else
                {
                    Application.Current.MainPage = new Views.Tanitim();
                }
            }
            catch (Exception) { Application.Current.MainPage = new Views.Tanitim(); }
        }
        /// <summary>
        /// Email and Cep are URL-escaped before they go into the query. Any failure returns an
        /// empty string, and so does a null reply, because its ToString throws and is caught.
        /// </summary>
        public async Task<string> SmsIste(string Email, string Cep)
        {
            try
            {
                return (await new DefRepo<string>().ServiceHttpClientGet(Constants.Servis1, Constants.SmsGet, "?CihazId=" + App.CihazId, "&Email=" + Uri.EscapeDataString(Email), "&Cep=" + Uri.EscapeDataString(Cep))).ToString();
            }
            catch (Exception) { return ""; }
        }
        public async Task<string> BilgileriKaydetSmsGet(string Cep)
        {
            try
            {
                return (await new DefRepo<string>().ServiceHttpClientGet(Constants.Servis1, Constants.BilgileriKaydetSmsGet, "?Cep=" + Cep)).ToString();
            }
            catch (Exception) { return ""; }
        }
        /// <summary>
        /// Blocks on Result until the service replies; false covers both a refusal and any error,
        /// so the caller cannot tell the two apart.
        /// </summary>
        public bool SifreDegistir(string Email, string Cep, string Sifre)
        {
            try
            {
                var sc = new DefRepo<bool>().ServiceHttpClientGet(Constants.Servis1, Constants.SifreDegistirGet, "?CihazId=" + App.CihazId, "&Email=" + Uri.EscapeDataString(Email), "&Cep=" + Uri.EscapeDataString(Cep), "&Sifre=" + Uri.EscapeDataString(Sifre));
                return sc.Result;
            }
            catch (Exception) { return false; }
        }
        /// <summary>
        /// Same blocking pattern as SifreDegistir, with the model sent as the POST body.
        /// </summary>
        public bool BilgileriGuncelle(UyeBilgileriViewModel Model)
        {
            try
            {
                var sc = new DefRepo<bool>().ServiceHttpClientPost(Constants.Servis1, Constants.BilgileriKaydetPost, Model);
                return sc.Result;
            }
            catch (Exception) { return false; }
        }
        /// <summary>
        /// Waiting on Result wraps a failed request in an AggregateException, which reaches the
        /// caller because this method has no catch; the same holds for the list methods below.
        /// </summary>
        public async Task<List<GununDiyaloguListeViewModel>> GununDiyaloguTarihListesi()
        {
            var rs = new DefRepo<List<GununDiyaloguListeViewModel>>().ServiceHttpClientGet(Constants.Servis1, Constants.GununDiyaloguTarihListesiGet, "?Dil=" + App.Dil, null, null, null, App.Token);
            return rs.Result;
        }
        public async Task<List<KitapSesDosyalariViewModel>> GununDiyaloguSesDosyalari(string Tarih)
        {
            var rs = new DefRepo<List<KitapSesDosyalariViewModel>>().ServiceHttpClientGet(Constants.Servis1, Constants.GununDiyaloguSesDosyalariGet, "?Tarih=" + Tarih, null, null, null, App.Token);
            return rs.Result;
        }

        /// <summary>
        /// Cümle ses dosyalarını getir
        /// </summary>
        /// <param name="LoginGuid"></param>
        /// <param name="KitapId"></param>
        /// <returns></returns>
        public async Task<List<KitapSesDosyalariViewModel>> Cumleler(string LoginGuid, int? KitapId)
        {
            // A null KitapId is concatenated as an empty value, giving "&KitapId=".
            var rs = new DefRepo<List<KitapSesDosyalariViewModel>>().ServiceHttpClientGet(Constants.Servis1, Constants.CumlelerGet, "?LoginToken=" + LoginGuid, "&KitapId=" + KitapId, null, null, App.Token);
            return rs.Result;
        }
        /// <summary>
        /// Kitap getir
        /// </summary>
        /// <param name="LoginGuid"></param>
        /// <param name="KitapId"></param>
        /// <returns></returns>
        public async Task<List<KitapViewModel>> Kitaplar(string LoginGuid, int? KitapId, bool? SesDosyalariGetir, int? BolumID = null)
        {
            // Null arguments become empty values and booleans use their .NET text: with BolumID
            // null and SesDosyalariGetir true, the query carries
            // "&SesDosyalariGetir=True&BolumID=".
            var rs = new DefRepo<List<KitapViewModel>>().ServiceHttpClientGet(Constants.Servis1, Constants.KitaplarGet, "?LoginToken=" + LoginGuid, "&KitapId=" + KitapId, "&SesDosyalariGetir=" + SesDosyalariGetir, "&BolumID=" + BolumID, App.Token);
            return rs.Result;
        }
        /// <summary>
        /// Son eklenen cümle ses dosyaları
        /// </summary>
        /// <param name="LoginGuid"></param>
        /// <param name="KitapId"></param>
        /// <returns></returns>
        public async Task<List<KitapSesDosyalariViewModel>> SonEklenenler(string LoginGuid, int? KitapId)
        {
            var rs = new DefRepo<List<KitapSesDosyalariViewModel>>().ServiceHttpClientGet(Constants.Servis1, Constants.SonEklenenlerGet, "?LoginToken=" + LoginGuid, "&KitapId=" + KitapId, null, null, App.Token);
            return rs.Result;
        }

        /// <summary>
        /// PDF dosyalarını getir
        /// </summary>
        /// <param name="KitapId"></param>
        /// <returns></returns>
        public async Task<List<PdfViewModel>> Pdfler(int? KitapId)
        {
            var rs = new DefRepo<List<PdfViewModel>>().ServiceHttpClientGet(Constants.Servis1, Constants.PdflerGet, "?KitapId=" + KitapId, null, null, null, App.Token);
            return rs.Result;
        }

        /// <summary>
        /// Tanitim Yazılarını getirir
        /// </summary>
        /// <returns></returns>
        public async Task<List<TanitimYazilariViewModel>> TanitimYazilari()
        {
            var rs = new DefRepo<List<TanitimYazilariViewModel>>().ServiceHttpClientGet(Constants.Servis1, Constants.TanitimYazilariGet, "?Dil=" + App.Dil, null, null, null, App.Token);
            return rs.Result;
        }

        /// <summary>
        /// Exceptions give an empty view model instead of an error, but a null reply from the
        /// service is still passed through as null.
        /// </summary>
        public SosyalAglarViewModel SosyalAglar()
        {
            try
            {
                return new DefRepo<SosyalAglarViewModel>().ServiceHttpClientGet(Constants.Servis1, Constants.SosyalAglarGet).Result;
            }
            catch (Exception) { return new SosyalAglarViewModel(); }
        }

        public List<BildirimlerViewModel> Bildirimler()
        {
            try
            {
                // Here the token goes in the query string as LoginToken, not in the token argument
                // the list methods use.
                return new DefRepo<List<BildirimlerViewModel>>().ServiceHttpClientGet(Constants.Servis1, Constants.BildirimlerGet, "?LoginToken=" + App.Token).Result;

            }
            catch (Exception) { return new List<BildirimlerViewModel>(); }
        }
        public List<KitapViewModel> VitrinKitap(int? KitapId, bool? SesDosyalariGetir)
        {
            try
            {
                return new DefRepo<List<KitapViewModel>>().ServiceHttpClientGet(Constants.Servis1, Constants.VitrinKitapGet, "?LoginToken=" + App.Token, "&KitapId=" + KitapId, "&SesDosyalariGetir=" + SesDosyalariGetir).Result;
            }
            catch (Exception) { return new List<KitapViewModel>(); }
        }
        public FirmaHakkindaViewModel FirmaHakkinda()
        {
            try
            {
                // A null App.Dil throws inside the try and yields an empty model.
                return new DefRepo<FirmaHakkindaViewModel>().ServiceHttpClientGet(Constants.Servis1, Constants.FirmaHakkindaGet, "?Dil=" + App.Dil.ToLower()).Result;
            }
            catch (Exception) { return new FirmaHakkindaViewModel(); }
        }
        public IletisimViewModel Iletisim()
        {
            try
            {
                return new DefRepo<IletisimViewModel>().ServiceHttpClientGet(Constants.Servis1, Constants.IletisimGet).Result;
            }
            catch (Exception) { return new IletisimViewModel(); }
        }

        /// <summary>
        /// Deletes the top-level files of the image cache folder under the documents path and
        /// leaves subfolders. A missing folder throws and is swallowed, so the call then does
        /// nothing.
        /// </summary>
        public void CacheTemizle()
        {
            try
            {
                var files = Directory.GetFiles(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), ".config", ".isolated-storage", "ImageLoaderCache"));
                foreach (var file in files)
                {
                    File.Delete(file);
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Unlike in CikisYap, errors from closing popups are not caught here.
        /// </summary>
        public async Task PopulariKapat()
        {
            await PopupNavigation.Instance.PopAllAsync(true);
        }
        public async Task PopupAc(string Baslik, string Mesaj)
        {
            // The icon is always the warning image; only the title and message change.
            await PopupNavigation.Instance.PushAsync(new Views.PopupMesaj.PopupMesaj(new Model.PopupMesajModel() { Ikon = "Uyari.png", Baslik = Baslik, Mesaj = Mesaj }), true);
        }
    }
}
