/*
 * A popup menu that slides in from the top-left over a dimmed overlay and turns taps on its items
 * into short icon animations followed by navigation. The constructor hides the container, starts
 * the entrance animation without awaiting it, and attaches every tap handler. Closing always runs
 * MenuKapat first, then usually PopAllAsync to clear the popup stack. DilDegistirClicked switches
 * the UI culture, stores the chosen language in row 1, and rebuilds the main page.
 */
using Mobil.Views.FirmaHakkinda;
using Mobil.Views.Iletisim;
using Mobil.Views.SifremiUnuttum;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobil.Views.Menu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Menu : PopupPage
    {
        public Menu()
        {
            InitializeComponent();
            // Hidden so the container is not seen at its XAML position before Animasyon moves it
            // off-screen and reveals it.
            MenuContainer.IsVisible = false;
            Animasyon();

            // Tapping the dimmed overlay closes the menu; errors are swallowed so a failed
            // animation or pop does not crash.
            Opak.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () =>
                {
                    try
                    {
                        await MenuKapat();
                        await PopupNavigation.Instance.PopAllAsync();
                    }
                    catch (Exception) { }
                })
            });

            MenuKapatikon.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () =>
                {
                    try
                    {
                        // Disabled during the 310 ms bounce (0.6, 1.3, 1.0) so repeated taps
                        // cannot stack animations.
                        MenuKapatikon.IsEnabled = false;
                        await MenuKapatikon.ScaleTo(0.6, 80, Easing.CubicInOut);
                        await MenuKapatikon.ScaleTo(1.3, 80, Easing.CubicInOut);
                        await MenuKapatikon.ScaleTo(1.0, 150, Easing.CubicInOut);
                        MenuKapatikon.IsEnabled = true;
                    }
                    catch (Exception) { }
                    // A separate try block, so the menu still closes even if the bounce animation
                    // threw.
                    try
                    {
                        await MenuKapat();
                        await PopupNavigation.Instance.PopAllAsync();
                    }
                    catch (Exception) { }
                })
            });
            IletisimBtn.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () =>
                {
                    try
                    {
                        IletisimBtn.IsEnabled = false;
                        // The title is set before the page is created, and before the menu closes.
                        App.SayfaBasligi = Mobil.Resources.AppResources.iletisim;
                        await iletisimikon.RelRotateTo(360, 250, Easing.SinOut);
                        await MenuKapat();
                        await PopupNavigation.Instance.PopAllAsync();
                        // PopAllAsync has already removed this menu, so Iletisim becomes the only
                        // popup.
                        await PopupNavigation.Instance.PushAsync(new Iletisim.Iletisim(), true);
                        IletisimBtn.IsEnabled = true;
                    }
                    catch (Exception) { }
                })
            });
            SifreDegistirBtn.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () =>
                {
                    try
                    {
                        SifreDegistirBtn.IsEnabled = false;
                        await SifreDegistirikon.RelRotateTo(360, 250, Easing.SinOut);
                        // Unlike the other items, the menu is neither animated closed nor popped;
                        // SifremiUnuttum is pushed on top of it.
                        await PopupNavigation.Instance.PushAsync(new SifremiUnuttum.SifremiUnuttum(), true);
                        SifreDegistirBtn.IsEnabled = true;
                    }
                    catch (Exception) { }
                })
            });
            SistemHakkindaBtn.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () =>
                {
                    try
                    {
                        SistemHakkindaBtn.IsEnabled = false;
                        App.SayfaBasligi = Mobil.Resources.AppResources.sistemhakkinda;
                        await SistemHakkindaikon.RelRotateTo(360, 250, Easing.SinOut);
                        await MenuKapat();
                        await PopupNavigation.Instance.PopAllAsync();
                        await PopupNavigation.Instance.PushAsync(new FirmaHakkinda.FirmaHakkinda(), true);
                        SistemHakkindaBtn.IsEnabled = true;
                    }
                    catch (Exception) { }
                })
            });
            CikisBtn.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () =>
                {
                    try
                    {
                        //Animate icon
                        CikisBtn.IsEnabled = false;
                        await CikisYapikon.RelRotateTo(360, 250, Easing.SinOut);

                        await MenuKapat();

                        
                        // Exit only plays the closing animation and sends "AnaSayfaEkranGeriAl"
                        // with the App as sender; the menu is not popped here. The inner try still
                        // re-enables the button if Send throws.
                        try { MessagingCenter.Send<App, Boolean>((App)Application.Current, "AnaSayfaEkranGeriAl", true); } catch (Exception) { }
                        CikisBtn.IsEnabled = true;
                    }
                    catch (Exception) { }
                })
            });
        }
        void DilDegistirClicked(object sender, System.EventArgs e)
        {
            if (DilSec.SelectedItem != null)
            {

                // Picks the first neutral culture whose EnglishName contains the selected text,
                // for example "English" for a selection of "English". First throws if nothing
                // matches, and nothing here catches it.
                var dil = CultureInfo.GetCultures(CultureTypes.NeutralCultures).ToList().First(element => element.EnglishName.Contains(DilSec.SelectedItem.ToString()));

                // Both are set so that the thread's UI culture and resource lookups use the new
                // language.
                Thread.CurrentThread.CurrentUICulture = dil;
                Mobil.Resources.AppResources.Culture = dil;
                var res = App.Database.GetDilAsync(1);
                // Reading Result blocks until the lookup finishes. The second SaveDilAsync
                // argument is false when row 1 exists and true when it does not.
                if (res != null && res.Result != null)
                {
                    App.Database.SaveDilAsync(new Model.Dil() { ID = 1, Lang = DilSec.SelectedItem.ToString() }, false);
                }
                else
                {
                    App.Database.SaveDilAsync(new Model.Dil() { ID = 1, Lang = DilSec.SelectedItem.ToString() }, true);
                }
                PopupNavigation.Instance.PopAllAsync();

                // A fresh AnaSayfa is created so that its strings are read under the new culture.
                Application.Current.MainPage = new AnaSayfa.AnaSayfa();
            }
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
        }
        private async void Animasyon()
        {
            // Fully off-screen first, then shifted a further -350, -350 instantly. Only after that
            // are the margin set to -62 and the container made visible, so the 600 ms slide
            // carries it from an effective -412 to -62.
            MenuContainer.Margin = new Thickness(-410, -410, 0, 0);
            //Opak ekranının kararması
            try { await Opak.FadeTo(0.3, 150, Easing.SinIn); } catch (Exception) { }
            //menü konumunu sola sabitle ve ekranınuzaklaştır
            await MenuContainer.TranslateTo(-350, -350, 0);
            MenuContainer.Margin = new Thickness(-62, -62, 0, 0);
            MenuContainer.IsVisible = true;
            //menü animasyon ile gözüksün ve konumunu sağaçek
            await MenuContainer.TranslateTo(0, 0, 600, Easing.CubicInOut);
        }
        /// <summary>
        /// Reverses the entrance: the overlay fades out over 100 ms, then the container slides back
        /// to -350 over 300 ms. Errors are swallowed so callers always go on to pop.
        /// </summary>
        private async Task MenuKapat()
        {
            try
            {
                //Opak ekranının aydınlanması
                await Opak.FadeTo(0, 100, Easing.SinIn);
                //Menü konumunun sola kaydırrılması
                await MenuContainer.TranslateTo(-350, -350, 300, Easing.CubicInOut);
            }
            catch (Exception) { }
        }
    }
}
