/*
 * Runs the login screen: it slides its form and social-link buttons into view, sends the entered
 * email and password with device and push-notification details to a login call, and replaces the
 * app's main page once login succeeds. The constructor sets up tap handlers, subscribes to two App
 * messages and decides which social buttons are shown; OnAppearing then fills in the OneSignal
 * player id that the login request later sends. Entry and exit animations move the same elements
 * by the same offsets, so the slide-in in EkranYukle must start from where the exit animations
 * leave them.
 */
using ViewModels.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Mobil.Fonksiyonlar;
using Mobil.Model;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Services;
using Mobil.Views.SifremiUnuttum;
using System.Threading;
using System.Threading.Tasks;

namespace Mobil.Views.UyeGirisi
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UyeGirisi : ContentPage
    {
        /// <summary>
        /// Helper instance used for the social-link lookup, popups and the login request itself.
        /// </summary>
        Fonksiyonlar.Fonksiyonlar Fonksiyonlar = new Fonksiyonlar.Fonksiyonlar();
        /// <summary>
        /// Social link set, kept so EkranYukle can re-check which buttons should be visible.
        /// </summary>
        SosyalAglarViewModel _vm;
        /// <summary>
        /// Stays empty until the OneSignal callback in TokenOnesignalPlayerID fires, so a login
        /// sent earlier carries an empty player id.
        /// </summary>
        string PlayerId = "";
        public UyeGirisi()
        {
            InitializeComponent();

            // Runs without being awaited, so the constructor goes on wiring handlers while the
            // intro animation plays.
            EkranYukle();
            // The forgot-password control is a tap target, not a button, and opens its screen as a
            // popup on top of this page.
            SifremiHatirlatBtn.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () =>
                {
                    try
                    {
                        await PopupNavigation.Instance.PushAsync(new SifremiUnuttum.SifremiUnuttum());

                    }
                    catch (Exception)
                    {

                    }
                })
            });
            try
            {
                // Lets App trigger the same exit-and-navigate animation that a successful login
                // uses.
                MessagingCenter.Subscribe<App>(this, "Animasyon", async (sender) =>
                {
                    await Animasyon();
                });
            }
            catch (Exception)
            {
            }
            // A button whose link is empty is hidden instead of getting a handler, so no tap can
            // open an empty address.
            var sosyalrs = _vm = Fonksiyonlar.SosyalAglar();
            if (!String.IsNullOrEmpty(sosyalrs.Facebook))
            {
                FaceBookBtn.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(async () =>
                    {

                        try
                        {
                            // Tries the Facebook app first with the page address wrapped in its
                            // deep-link form; only if no app takes it does the system browser open
                            // the plain address.
                            if (await Launcher.TryOpenAsync("fb://facewebmodal/f?href=" + sosyalrs.Facebook))
                            {
                            }
                            else
                            {
                                await Browser.OpenAsync(sosyalrs.Facebook, BrowserLaunchMode.SystemPreferred);
                            }
                        }
                        catch (Exception)
                        {

                        }
                    })
                });

            }
            else
            {
                FaceBookBtn.IsVisible = false;
            }
            if (!String.IsNullOrEmpty(sosyalrs.Twitter))
            {
                TwitterBtn.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(async () =>
                    {
                        try
                        {
                            // An address that is not a valid absolute URI throws in the Uri
                            // constructor and is swallowed by the catch.
                            Device.OpenUri(new Uri(sosyalrs.Twitter));
                        }
                        catch (Exception)
                        {

                        }

                    })
                });
            }
            else
            {
                TwitterBtn.IsVisible = false;
            }
            if (!String.IsNullOrEmpty(sosyalrs.Youtube))
            {
                YoutubeBtn.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(async () =>
                    {
                        try
                        {
                            Device.OpenUri(new Uri(sosyalrs.Youtube));
                        }
                        catch (Exception)
                        {

                        }

                    })
                });
            }
            else
            {
                YoutubeBtn.IsVisible = false;
            }
            if (!String.IsNullOrEmpty(sosyalrs.Instagram))
            {
                instagramBtn.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(async () =>
                    {
                        try
                        {
                            Device.OpenUri(new Uri(sosyalrs.Instagram));
                        }
                        catch (Exception)
                        {

                        }

                    })
                });
            }
            else
            {
                instagramBtn.IsVisible = false;
            }
            try
            {
                // On this message the page first plays its reverse animation and only then swaps
                // the main page, so the exit is seen before navigation.
                MessagingCenter.Subscribe<App>(this, "TanitimaGec", async sender =>
                {
                    await EkranGeriAl();
                    Application.Current.MainPage = new Tanitim();
                });
            }
            catch (Exception)
            {

            }
            // Records on shared App state that the login page is the current screen.
            App.Sayfa = "Uyegiris";
        }


        protected override async void OnAppearing()
        {
            // The forgot-password link is shown only when App allows password changes.
            if (App.SifreDegistirmeYetkisi)
            {
                SifremiHatirlatBtn.IsVisible = true;
            }
            try
            {
                // OneSignal reports its ids through a callback, so PlayerId is filled in
                // asynchronously, not by the time this line returns.
                Com.OneSignal.OneSignal.Current.IdsAvailable(TokenOnesignalPlayerID);
            }
            catch (Exception)
            {
            }
            try
            {
                // For Arabic UI culture both entry fields are aligned to the end, so text sits at
                // the right-to-left reading edge.
                if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ar")
                {
                    KullaniciAdi.HorizontalTextAlignment = TextAlignment.End;
                    Sifre.HorizontalTextAlignment = TextAlignment.End;
                    Sifre.IsPassword = true;
                }
            }
            catch (Exception)
            {
            }
        }

        protected override async void OnDisappearing()
        {
            base.OnDisappearing();
            try
            {
                // Both App messages are unsubscribed here, and they are subscribed only in the
                // constructor.
                MessagingCenter.Unsubscribe<App>(this, "Animasyon");
            }
            catch (Exception)
            {

            }
            try
            {
                MessagingCenter.Unsubscribe<App>(this, "TanitimaGec");
            }
            catch (Exception)
            {

            }

        }
        /// <summary>
        /// Places the elements off screen with zero-duration moves, makes them visible, then
        /// animates them back to their layout positions.
        /// </summary>
        async void EkranYukle()
        {
            try
            {
                await AltResim.FadeTo(0, 0);
                // Container starts 1000 units above its place and each button 500 below;
                // EkranGeriAl moves them to the same offsets.
                await Container.TranslateTo(0, -1000, 0);
                await FaceBookBtn.TranslateTo(0, 500, 0);
                await TwitterBtn.TranslateTo(0, 500, 0);
                await YoutubeBtn.TranslateTo(0, 500, 0);
                await instagramBtn.TranslateTo(0, 500, 0);
                if (!String.IsNullOrEmpty(_vm.Facebook))
                {
                    FaceBookBtn.IsVisible = true;
                }
                if (!String.IsNullOrEmpty(_vm.Twitter))
                {
                    TwitterBtn.IsVisible = true;
                }
                if (!String.IsNullOrEmpty(_vm.Youtube))
                {
                    YoutubeBtn.IsVisible = true;
                }
                if (!String.IsNullOrEmpty(_vm.Instagram))
                {
                    instagramBtn.IsVisible = true;
                }
                Container.IsVisible = true;
                AltResim.IsVisible = true;
                // Only the container slide is awaited; the fade and the button slides that follow
                // start together, and their 500 to 650 ms durations make the buttons arrive one
                // after another.
                await Container.TranslateTo(0, 0, 500, Easing.CubicInOut);
                AltResim.FadeTo(1, 500, Easing.CubicInOut);
                FaceBookBtn.TranslateTo(0, 0, 500, Easing.CubicInOut);
                TwitterBtn.TranslateTo(0, 0, 550, Easing.CubicInOut);
                YoutubeBtn.TranslateTo(0, 0, 600, Easing.CubicInOut);
                instagramBtn.TranslateTo(0, 0, 650, Easing.CubicInOut);
            }

            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Reverse of the entry: buttons drop 500 units while staggered, the bottom image fades,
        /// then the container rises 1000 units.
        /// </summary>
        private async Task EkranGeriAl()
        {
            try
            {
                FaceBookBtn.TranslateTo(0, 500, 500, Easing.CubicInOut);
                TwitterBtn.TranslateTo(0, 500, 550, Easing.CubicInOut);
                YoutubeBtn.TranslateTo(0, 500, 600, Easing.CubicInOut);
                // Awaiting only the longest, 650 ms, button slide means all four buttons have
                // finished before the fade begins.
                await instagramBtn.TranslateTo(0, 500, 650, Easing.CubicInOut);
                await AltResim.FadeTo(0, 500, Easing.CubicInOut);
                await Container.TranslateTo(0, -1000, 600, Easing.CubicInOut);
            }
            catch (Exception)
            {
            }
        }
        public void TokenOnesignalPlayerID(string userID, string pushToken)
        {
            PlayerId = userID;
        }
        /// <summary>
        /// Plays a short press bounce, shrinking to 0.9, growing to 1.1 and settling at 1.0 (80 +
        /// 80 + 150 = 310 ms), before checking the input.
        /// </summary>
        async void GirisBtn_Clicked(object sender, EventArgs e)
        {          
            try
            {
                await ((Button)sender).ScaleTo(0.9, 80, Easing.CubicInOut);
                await ((Button)sender).ScaleTo(1.1, 80, Easing.CubicInOut);
                await ((Button)sender).ScaleTo(1.0, 150, Easing.CubicInOut);
            }
            catch (Exception)
            {

            }
            // Both fields must be non-empty; otherwise a localized prompt asks for email and
            // password and no request is sent.
            if (string.IsNullOrEmpty(KullaniciAdi.Text) || string.IsNullOrEmpty(Sifre.Text))
            {
                await Fonksiyonlar.PopupAc("Albera Telravan", Mobil.Resources.AppResources.emailadresivesifregiriniz);
            }
            else
            {
                // Reads the local record with id 3 and sends its Text as the phone number, or an
                // empty string when no such record exists.
                Uye cihaz = await App.Database.GetNoteAsync(3);
                GirisSonucViewModel gsonuc = await Fonksiyonlar.GirisYap(new GirisModel
                {
                    Email = KullaniciAdi.Text,
                    Sifre = Sifre.Text,
                    CihazID = App.CihazId,
                    IsMobile = true,
                    OneSignalPlayerID = PlayerId,
                    CepTelefonu = cihaz == null ? "" : cihaz.Text
                });
                // A null result shows nothing, and a failed result with an empty message also
                // leaves the user without feedback.
                if (gsonuc != null)
                {
                    if (gsonuc.Sonuc)
                    {
                        try
                        {
                            await Animasyon();
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(gsonuc.Mesaj))
                        {
                            await Fonksiyonlar.PopupAc("Albera Telravan", gsonuc.Mesaj);
                        }

                    }
                }
            }

        }
        /// <summary>
        /// Exit animation used after login and on the App message: buttons drop, the image fades,
        /// the container rises 1500 units over 1200 ms, and then the main page is replaced.
        /// </summary>
        async Task Animasyon()
        {

            FaceBookBtn.TranslateTo(0, 500, 500, Easing.CubicInOut);
            TwitterBtn.TranslateTo(0, 500, 550, Easing.CubicInOut);
            YoutubeBtn.TranslateTo(0, 500, 600, Easing.CubicInOut);
            instagramBtn.TranslateTo(0, 500, 650, Easing.CubicInOut);
            await AltResim.FadeTo(0, 500, Easing.CubicInOut);
            await Container.TranslateTo(0, -1500, 1200, Easing.CubicInOut);
            // Setting MainPage discards this page, so it is done only after the awaited animations
            // have finished.
            Application.Current.MainPage = new AnaSayfa.AnaSayfa();
        }

        private void KullaniciAdi_Focused(object sender, FocusEventArgs e)
        {
            try
            {
                // The rotation is relative, so each focus turns the icon one more full turn from
                // wherever it is.
                Kullaniciikonresim.RelRotateTo(360, 300, Easing.SinOut);
            }
            catch (Exception)
            {

            }

        }

        private void Sifre_Focused(object sender, FocusEventArgs e)
        {
            try
            {
                // Same relative full-turn spin as the username icon, here on the password field's
                // icon.
                Sifreikonresim.RelRotateTo(360, 300, Easing.SinOut);
            }
            catch (Exception)
            {

            }
        }
    }

}
