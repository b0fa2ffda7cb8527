/*
 * A Xamarin.Forms intro page that, each time it appears, builds its view model, fills the
 * carousel, shows a notification count and animates its logo, bottom image and container into
 * view. The constructor hides and offsets these elements so that EkranYukle can fade and slide
 * them in. Skipping the intro plays the reverse animation in EkranGeriAl before replacing
 * App.Current.MainPage with a UyeGirisi page.
 */
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Mobil.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Tanitim : ContentPage
    {
        Model.PageViewModels.TanitimPageViewModel _vm;
        Model.PageViewModels.BildirimlerPageViewModel _vmBildirimler;
        Fonksiyonlar.Fonksiyonlar Fonksiyonlar = new Fonksiyonlar.Fonksiyonlar();
        public Tanitim()
        {
            InitializeComponent();
            // A zero-length fade sets opacity to 0 at once. The logo is moved 500 units down, so
            // that EkranYukle can slide it back up to 0.
            AltResim.FadeTo(0, 0);
            Logo.IsVisible = false;
            Logo.FadeTo(0, 0);
            Logo.TranslateTo(0, 500, 250);
        }

        [Obsolete]
        protected override async void OnAppearing()
        {
            Title = "CarouselView";

            BindingContext = _vm = new Model.PageViewModels.TanitimPageViewModel();
            CarouselView.ItemsSource = _vm.MyItemsSource;
            _vmBildirimler = new Model.PageViewModels.BildirimlerPageViewModel();

            try
            {
                // FirstOrDefault gives null when Rs is empty; that exception, like any other
                // raised while reading the count, lands in the catch, which shows "0".
                BildirimSayisi.Text = _vmBildirimler.Rs.FirstOrDefault().BildirimSayisi.ToString();
            }
            catch (Exception)
            {

                BildirimSayisi.Text = "0";
            }
            // OnAppearing runs each time the page appears, so the last visit's tap recognizer is
            // cleared before it is added again.
            BildirimClick.GestureRecognizers.Clear();
            BildirimClick.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () =>
                {


                    try
                    {
                        App.SayfaBasligi = Mobil.Resources.AppResources.bildirimler;
                        // Sets the page title before pushing the notifications popup, as
                        // BildirimAc_Clicked does; any failure is swallowed and the page stays as
                        // it is.
                        await PopupNavigation.Instance.PushAsync(new Views.Bildirimler.Bildirimler(), true);

                    }
                    catch (Exception)
                    {

                    }
                    return;
                }),
            });
            EkranYukle();
        }
        void TanitimIleriButton_Clicked(object sender, EventArgs e)
        {
        }
        private async void EkranYukle()
        {
            try
            {

                Logo.IsVisible = true;
                AltResim.FadeTo(1, 1000, Easing.CubicInOut);
                // This zero-duration move puts the container 1000 units down before it becomes
                // visible, so it never shows at its final spot; it then slides up over 350 ms.
                await Container.TranslateTo(0, 1000, 0);
                Container.IsVisible = true;
                await Container.TranslateTo(0, 0, 350, Easing.CubicInOut);
                // These calls are not awaited, so the logo slide and fade run alongside the bottom
                // image fade.
                Logo.TranslateTo(0, 0, 700, Easing.CubicInOut);
                Logo.FadeTo(1, 1500, Easing.CubicInOut);
                // Resets the carousel to its first item on every visit.
                this.CarouselView.Position = 0;
            }
            catch (Exception)
            {
            }

        }

        private async Task EkranGeriAl()
        {
            try
            {
                // Only the logo fade is awaited first; the image fade and the container slide then
                // run together, so the method returns after about 1600 ms.
                await Logo.FadeTo(0, 800, Easing.CubicInOut);
                AltResim.FadeTo(0, 800, Easing.CubicInOut);
                await Container.TranslateTo(0, 1000, 800, Easing.CubicInOut);
            }
            catch (Exception)
            {
            }
        }
        private async void TanitimiGec_Clicked(object sender, EventArgs e)
        {
            await EkranGeriAl();
            App.Current.MainPage = new Mobil.Views.UyeGirisi.UyeGirisi();
        }

        public async void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            // The cast assumes this handler is attached only to Image elements.
            Image imageSender = (Image)sender;
            try
            {
                // The image squashes to 60%, overshoots to 130% and settles back at 100%, taking
                // 200 ms in all.
                await imageSender.ScaleTo(0.6, 60, Easing.CubicInOut);
                await imageSender.ScaleTo(1.3, 60, Easing.CubicInOut);
                await imageSender.ScaleTo(1, 80, Easing.CubicInOut);
            }
            catch (Exception ex)
            {
            }
        }

        private async void BildirimAc_Clicked(object sender, EventArgs e)
        {

            try
            {
                App.SayfaBasligi = Mobil.Resources.AppResources.bildirimler;
                await PopupNavigation.Instance.PushAsync(new Views.Bildirimler.Bildirimler(), true);

            }
            catch (Exception)
            {

            }
        }
    }
}
