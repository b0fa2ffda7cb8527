/*
 * A popup page that verifies a phone number by SMS code. SmsIste_Clicked normalizes the entered
 * number, requests a code through Fonksiyonlar.BilgileriKaydetSmsGet, keeps the returned code in
 * _smsKod and swaps the visible fields. Dogrula_Clicked compares the typed code with _smsKod. On a
 * match it sends the name, surname and number with the stored email and password, saves the number
 * as local record 3, resets the main page and closes all popups. The focus handlers only spin
 * icons.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Mobil.Fonksiyonlar;
using ViewModels.ViewModels;
using Mobil.Views.AnaSayfa;
using Mobil.Model;
using Rg.Plugins.Popup.Services;

namespace Mobil.Views.CepTelefonuDogrula
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CepTelefonuDogrula : PopupPage
    {
        // sms kontrolu
        private int _smsCounter { get; set; }
        // fonksiyonlar
        Fonksiyonlar.Fonksiyonlar Fonksiyonlar = new Mobil.Fonksiyonlar.Fonksiyonlar();
        // sms kodu
        private string _smsKod { get; set;}="";
        // cep telefonu
        private string _cep { get; set; } = "";
        // main
        public CepTelefonuDogrula()
        {
            InitializeComponent();
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // Waits 500 ms, then fades the Opak element to 30% opacity over 250 ms; animation
                // errors are swallowed so the page still appears.
                await Task.Delay(500);
                await Opak.FadeTo(0.3, 250, Easing.CubicInOut);

            }
            catch (Exception ex)
            {

            }
        }
        private async void SmsIste_Clicked(object sender, EventArgs e)
        {
            try
            {
                // A bounce effect: shrink to 0.8, overshoot to 1.1, then settle at 1, about 310 ms
                // in total, before the number is checked.
                await (sender as Button).ScaleTo(0.8, 80, Easing.CubicInOut);
                await (sender as Button).ScaleTo(1.1, 80, Easing.CubicInOut);
                await (sender as Button).ScaleTo(1, 150, Easing.CubicInOut);

            }
            catch (Exception ex)
            {

            }
            Mesaj.Text = "";
            // Spaces, dashes, parentheses and plus signs are stripped before counting. For
            // example, "+12 (345) 678-90-12" becomes "123456789012", which has 12 characters and
            // passes. Null text is treated as empty and fails.
            if ((Cep.Text ?? "").Replace(" ", "").Replace("-", "").Replace("(", "").Replace(")", "").Replace("+", "").Length < 12)
            {
                Mesaj.Text = Mobil.Resources.AppResources.telefonnumaranizgecerlidegil;
                // HATALI NUMARA UYARISI
            }
            else
            {
                // Limits requests to five per page instance; the counter is never reset here.
                if (_smsCounter<5)
                {
                    // The returned value becomes the expected code that Dogrula_Clicked compares
                    // against.
                    _smsKod = await new Mobil.Fonksiyonlar.Fonksiyonlar().BilgileriKaydetSmsGet(Cep.Text.Replace(" ", "").Replace("-", "").Replace("(", "").Replace(")", "").Replace("+", ""));
                    _smsCounter++;
                    await Task.Delay(1000);
                    // Replaces the number entry and example with the name, surname and code fields
                    // and the verify button.
                    cepFrame.IsVisible = false;
                    ornek.IsVisible = false;
                    isimFrame.IsVisible = true;
                    soyisimFrame.IsVisible = true;
                    DogrulamaKodu.IsVisible = true;
                    Dogrula.IsVisible = true;


                    SmsIste.IsVisible = false;


                }
                else
                {
                    Mesaj.Text = Mobil.Resources.AppResources.smslimitidoldurdunuz;
                }
             
            }
            
         }
        private async void Dogrula_Clicked(object sender, EventArgs e)
        {
            // Local records 1 and 2 are read as email and password text and sent with the update
            // below.
            Uye Email = await App.Database.GetNoteAsync(1);
            Uye Sifre = await App.Database.GetNoteAsync(2);

            // An exact, case-sensitive comparison with no trimming of the typed code.
            if (_smsKod == DogrulamaKoduText.Text)
            {
                Fonksiyonlar.BilgileriGuncelle(new UyeBilgileriViewModel { Email=Email.Text, Sifre=Sifre.Text, Cep=Cep.Text.Replace("+","").Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ",""),Isim=isimText.Text,Soyisim=soyisimText.Text });
                var LoginCheckCep = App.Database.GetNoteAsync(3);
                // Whether record 3 already exists decides the second SaveNoteAsync argument: false
                // when it exists, true otherwise.
                if (LoginCheckCep != null && LoginCheckCep.Result != null)
                {
                    await App.Database.SaveNoteAsync(new Uye { ID = 3, Date = DateTime.Now, Text = Cep.Text.Replace("+", "").Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ","") }, false);
                }
                else
                {
                    await App.Database.SaveNoteAsync(new Uye { ID = 3, Date = DateTime.Now, Text = Cep.Text.Replace("+", "").Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "") }, true);
                }
                // Clears the verification-stage flag and swaps the main page before popping every
                // popup, including this one.
                App.CepDogrulaAsamasi = false;
                App.Current.MainPage = new AnaSayfa.AnaSayfa();
                // POPUP KAPATILACAK
                await PopupNavigation.Instance.PopAllAsync();
            }
            else
            {
                // On a wrong code only a message is shown; _smsKod is kept, so the user can retry.
                await Fonksiyonlar.PopupAc("Biddi Ehki", Mobil.Resources.AppResources.dogrulakodunuzyanlis);
            }
            

           
        }
        private void isimText_Focused(object sender, FocusEventArgs e)
        {
            try
            {
                // Spins the icon one full turn over 300 ms on each focus; the animation is not
                // awaited.
                isimIkon.RelRotateTo(360, 300, Easing.SinOut);
            }
            catch (Exception)
            {

            }
        }
        private void soyisimText_Focused(object sender, FocusEventArgs e)
        {
            try
            {
                soyisimIkon.RelRotateTo(360, 300, Easing.SinOut);
            }
            catch (Exception)
            {

            }
        }

        private void Cep_Focused(object sender, FocusEventArgs e)
        {
            try
            {
                CepIkon.RelRotateTo(360, 300, Easing.SinOut);

            }
            catch (Exception)
            {

            }

        }

        private void DogrulamaKoduText_Focused(object sender, FocusEventArgs e)
          {
            try
            {
                DogrulamaKoduIkon.RelRotateTo(360, 300, Easing.SinOut);

            }
            catch (Exception)
            {

            }
        }
    }
}
