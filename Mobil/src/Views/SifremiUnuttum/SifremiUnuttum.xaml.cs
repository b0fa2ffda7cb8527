/*
 * Runs a two-step popup: the first step checks an email and phone entry and asks
 * Fonksiyonlar.SmsIste for a code, and the second compares the typed code with it and sends a new
 * password through SifreDegistir. The steps share private fields, and the code, the normalized
 * phone and the email are saved only when a code comes back. After SifreDegistir returns true,
 * GirisYap is tried with the new password, and a successful login pops every popup and sends an
 * "Animasyon" message. Kapat fades the Opak backdrop and pops this page. Animation errors are
 * swallowed so they never stop the flow.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Com.OneSignal;
using Mobil.Fonksiyonlar;
using Mobil.Resources;
using Rg.Plugins.Popup.Services;
using ViewModels.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobil.Views.SifremiUnuttum
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SifremiUnuttum : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Counts requests sent to SmsIste from this page instance, whether or not a code came
        /// back; it is checked before each request, so at most five are made.
        /// </summary>
        private int _smsCounter { get; set; }
        /// <summary>
        /// Holds the code returned by the last SmsIste call, and SifreGuncelleBtn_Clicked compares
        /// the typed code against it; a request that returns nothing also overwrites it.
        /// </summary>
        private string _smsKod { get; set; } = "";
        /// <summary>
        /// Phone and email are captured only on a request that returned a code, so the second step
        /// uses the values that code was sent for.
        /// </summary>
        private string _cep { get; set; } = "";
        private string _email { get; set; } = "";

        public SifremiUnuttum()
        {
            InitializeComponent();
        }


        protected override async void OnAppearing()
        {
            base.OnAppearing();

            try
            {
                // Waits half a second, then dims the Opak overlay to 30% opacity over 250 ms;
                // Kapat later fades it to zero.
                await Task.Delay(500);
                await Opak.FadeTo(0.3, 250, Easing.CubicInOut);
            }
            catch (Exception)
            {
                // ignored
            }

            try
            {
                // For an Arabic UI culture (ISO code "ar"), the four entries align their text to
                // the end.
                if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ar")
                {
                    KullaniciAdi.HorizontalTextAlignment = TextAlignment.End;
                    Cep.HorizontalTextAlignment = TextAlignment.End;
                    DogrulamaKoduText.HorizontalTextAlignment = TextAlignment.End;
                    YeniSifreText.HorizontalTextAlignment = TextAlignment.End;
                }

            }
            catch (Exception)
            {
                // ignored
            }

        }


        private async void KapatBtn_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Press feedback of shrink, overshoot and settle; an animation error must not stop
                // the close.
                await ((Button)sender).ScaleTo(0.8, 80, Easing.CubicInOut);
                await ((Button)sender).ScaleTo(1.2, 80, Easing.CubicInOut);
                await ((Button)sender).ScaleTo(1, 150, Easing.CubicInOut);
            }
            catch (Exception)
            {
                // ignored
            }

            await Kapat();
        }

        private async void SmsIsteBtn_Clicked(object sender, EventArgs e)
        {
            try
            {
                await ((Button)sender).ScaleTo(0.8, 80, Easing.CubicInOut);
                await ((Button)sender).ScaleTo(1.1, 80, Easing.CubicInOut);
                await ((Button)sender).ScaleTo(1, 150, Easing.CubicInOut);
            }
            catch (Exception)
            {
                // ignored
            }

            // Mesaj is cleared first so an earlier error does not linger; the checks below stop at
            // the first failure, and each failure sets one message.
            Mesaj.Text = "";
            if (string.IsNullOrEmpty(KullaniciAdi.Text) || string.IsNullOrEmpty(Cep.Text))
            {
                Mesaj.Text = AppResources.emailadresiveceptelefonugiriniz;
            }
            else if (KullaniciAdi.Text.IndexOf("@") == -1 || KullaniciAdi.Text.IndexOf(".") == -1)
            {
                // The email check only requires an @ and a dot somewhere in the text.
                Mesaj.Text = AppResources.emailadresigecerlidegil;
            }
            else if (Cep.Text.Replace(" ", "").Replace("-", "").Replace("(", "").Replace(")", "").Replace("+","").Length < 12)
            {
                // Spaces, dashes, parentheses and plus are stripped before counting, so "+12 (345)
                // 678-90-12" becomes "123456789012", 12 digits, which passes, while 11 digits
                // would fail.
                Mesaj.Text = AppResources.telefonnumaranizgecerlidegil;

            }
            else if (_smsCounter < 5)
            {
                _smsKod = await new Fonksiyonlar.Fonksiyonlar().SmsIste(KullaniciAdi.Text, Cep.Text.Replace(" ", "").Replace("-", "").Replace("(", "").Replace(")", "").Replace("+", ""));
                // The counter rises even when no code is returned, so failed requests also use up
                // the five allowed.
                _smsCounter++;
                if (!string.IsNullOrEmpty(_smsKod))
                {
                    _cep = Cep.Text.Replace(" ", "").Replace("-", "").Replace("(", "").Replace(")", "").Replace("+", "");
                    _email = KullaniciAdi.Text;
                    // Switches to the second step by hiding the email and phone frames and
                    // SifreGuncelleBtn, and showing the code entry, the password field and the
                    // save button.
                    KullaniciAdiFrame.IsVisible = false;
                    cepFrame.IsVisible = false;
                    SifreGuncelleBtn.IsVisible = false;
                    YeniSifreKaydetBtn.IsVisible = true;
                    DogrulamaKodu.IsVisible = true;
                    Sifre.IsVisible = true;

                }
                else
                {
                    Mesaj.Text = AppResources.smsgonderilemesi;
                }
            }
            else
            {
                Mesaj.Text = AppResources.smslimitidoldurdunuz;
            }
        }

        private async void SifreGuncelleBtn_Clicked(object sender, EventArgs e)
        {
            try
            {
                await ((Button)sender).ScaleTo(0.8, 80, Easing.CubicInOut);
                await ((Button)sender).ScaleTo(1.1, 80, Easing.CubicInOut);
                await ((Button)sender).ScaleTo(1, 150, Easing.CubicInOut);
            }
            catch (Exception)
            {
                // ignored
            }

            // The typed code is checked locally against the one SmsIste returned, before any
            // password call is made.
            if (DogrulamaKoduText.Text != _smsKod)
            {
                Mesaj.Text = AppResources.dogrulakodunuzyanlis;
            }
            else if (string.IsNullOrEmpty(YeniSifreText.Text))
            {
                Mesaj.Text = AppResources.sifregiriniz;
            }
            else if (new Fonksiyonlar.Fonksiyonlar().SifreDegistir(_email, _cep, YeniSifreText.Text))
            {
                // Logs in with the new password and the email still in the KullaniciAdi entry,
                // with OneSignalPlayerID sent blank.
                if ((await new Fonksiyonlar.Fonksiyonlar().GirisYap(new GirisModel
                {
                    CihazID = App.CihazId,
                    Email = KullaniciAdi.Text,
                    Sifre = YeniSifreText.Text,
                    IsMobile = true,
                    OneSignalPlayerID = ""
                })).Sonuc)
                {
                

                    try
                    {
                        // On a successful login every open popup is removed, and then subscribers
                        // to "Animasyon" on the current Application are notified.
                        await PopupNavigation.Instance.PopAllAsync();
                    }
                    catch (Exception)
                    {
                        // ignored
                    }


                    try
                    {
                        MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "Animasyon");
                    }
                    catch (Exception)
                    {
                        // ignored
                    }
                }

                // Runs whether or not the login succeeded, once SifreDegistir has returned true.
                Kapat();
            }

        }

        private async Task Kapat()
        {
            try
            {
                // Fades the backdrop out before popping the page; any failure in either step is
                // ignored.
                await Opak.FadeTo(0, 250, Easing.CubicInOut);
                await PopupNavigation.Instance.PopAsync();
            }
            catch (Exception)
            {
                // ignored
            }
        }

        private void Cep_Focused(object sender, FocusEventArgs e)
        {
            try
            {
                // A relative 360 degree turn leaves the icon at its starting angle, and the
                // animation is not awaited so focus handling is not delayed.
                CepIkon.RelRotateTo(360, 600, Easing.SinOut);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        private void EmailText_Focused(object sender, FocusEventArgs e)
        {
            try
            {
                EmailIkon.RelRotateTo(360, 600, Easing.SinOut);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        private void DogrulamaKoduText_Focused(object sender, FocusEventArgs e)
        {
            try
            {
                DogrulamaKoduIkon.RelRotateTo(360, 600, Easing.SinOut);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        private void SifreText_Focused(object sender, FocusEventArgs e)
        {
            try
            {
                SifreIkon.RelRotateTo(360, 600, Easing.SinOut);
            }
            catch (Exception)
            {
                // ignored
            }
        }
    }
}
