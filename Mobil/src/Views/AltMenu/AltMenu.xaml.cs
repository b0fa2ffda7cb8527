/*
 * A bottom menu view whose four containers slide up from below when it is created. Three of them,
 * when tapped, spin their icon, disable themselves and push a popup for App.AktifKitapID. Before
 * each push they set the shared App.SayfaTipi and App.SayfaBasligi fields. The fourth container
 * focuses a language picker. Confirming a language sets the UI culture, stores it in row 1 of the
 * database and rebuilds the main page.
 */
using Mobil.Model.PageViewModels;
using Mobil.Resources;
using Mobil.Views.AnaSayfa;
using Mobil.Views.Player;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Pages;
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading;
using Mobil.Model;
using System.Threading.Tasks;

namespace Mobil.Views.AltMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AltMenu : ContentView
    {
        AltMenuPageViewModel _vm;
        public AltMenu()
        {
            InitializeComponent();
            // The same instance is kept in _vm and used as the binding context.
            this.BindingContext = _vm = new AltMenuPageViewModel();

            // Because this is an async void call, the constructor continues once the first await
            // yields, so the tap handlers are attached while the slide-in runs.
            EkranYukle();

            KitaplarCont.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(async () =>
                {
                    try
                    {
                        // Disabling the container ignores further taps until the popup push has
                        // completed.
                        KitaplarCont.IsEnabled = false;
                        App.SayfaTipi = 2;
                        App.SayfaBasligi = AppResources.soneklenen;
                        await KitaplarBtn.RelRotateTo(360, 250, Easing.SinOut);
                        // This is the same player popup as the sentences tab, but with true for
                        // the last two arguments instead of false.
                        await PopupNavigation.Instance.PushAsync(new Player.Player(App.AktifKitapID,0,null, true, true), true);
                        KitaplarCont.IsEnabled = true;
                    }
                    catch (Exception ex) { }
                })
            });

            BolumlerCont.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(async () =>
                {
                    try
                    {
                        App.SayfaTipi = 1;
                        BolumlerCont.IsEnabled = false;
                        App.SayfaBasligi = AppResources.bolumlar;
                        await BolumlerBtn.RelRotateTo(360, 250, Easing.SinOut);
                        // The empty string is passed as the second argument, alongside the active
                        // book ID.
                        await PopupNavigation.Instance.PushAsync(new Views.Bolumler.Bolumler(App.AktifKitapID,""), true);
                        BolumlerCont.IsEnabled = true;
                    }
                    catch (Exception ex) { }
                })
            });

            CumlelerCont.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(async () =>
                {
                    try
                    {
                        CumlelerCont.IsEnabled = false;
                        App.SayfaTipi = 2;
                        App.SayfaBasligi = AppResources.cumleler;
                        await CumlelerBtn.RelRotateTo(360, 250, Easing.SinOut);
                        await PopupNavigation.Instance.PushAsync(new Player.Player(App.AktifKitapID,0,null, false,false), true);
                        CumlelerCont.IsEnabled = true;
                    }
                    catch (Exception ex) { }
                })
            });

            DilDegistirBtn.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(async () =>
                {
                    try
                    {
                        await DilDegistirBtn.RelRotateTo(360, 250, Easing.SinOut);
                    }
                    catch (Exception ex) { }

                    // This runs outside the try, so the picker still gets focus if the rotation
                    // throws.
                    DilSec.Focus();
                })
            });


        }

        private void DilDegistirClicked(object sender, EventArgs e)
        {
            if (DilSec.SelectedItem != null)
            {
                // This picks the first neutral culture whose EnglishName contains the picker text;
                // for example, "French" matches the culture named "French". First throws if
                // nothing matches.
                CultureInfo dil = CultureInfo.GetCultures(CultureTypes.NeutralCultures).ToList().First(element => element.EnglishName.Contains(DilSec.SelectedItem.ToString()));
                Thread.CurrentThread.CurrentUICulture = dil;
                AppResources.Culture = dil;

                Task<Model.Dil> kayitliDil = App.Database.GetDilAsync(1);

                // Result blocks until the lookup finishes. A row that already exists is saved with
                // false, and a missing row is saved with true.
                if (kayitliDil != null && kayitliDil.Result != null)
                {
                    App.Database.SaveDilAsync(new Model.Dil() { ID = 1, Lang = DilSec.SelectedItem.ToString() }, false);
                }
                else
                {
                    App.Database.SaveDilAsync(new Model.Dil() { ID = 1, Lang = DilSec.SelectedItem.ToString() }, true);
                }

                // Replacing the main page builds new views after AppResources.Culture has changed.
                App.Current.MainPage = new AnaSayfa.AnaSayfa();
            }
        }

        private async void EkranYukle()
        {
            try
            {
                // A zero duration moves each container 300 units down at once, before it becomes
                // visible.
                await KitaplarCont.TranslateTo(0, 300, 0);
                await BolumlerCont.TranslateTo(0, 300, 0);
                await CumlelerCont.TranslateTo(0, 300, 0);
                await DilDegistirCont.TranslateTo(0, 300, 0);

                KitaplarCont.IsVisible = true;
                BolumlerCont.IsVisible = true;
                CumlelerCont.IsVisible = true;
                DilDegistirCont.IsVisible = true;

                // These animations are not awaited, so they run together. Their durations of 1200
                // to 1500 ms make the containers land one after another.
                KitaplarCont.TranslateTo(0,0, 1200, Easing.CubicInOut);
                BolumlerCont.TranslateTo(0, 0, 1300, Easing.CubicInOut);
                CumlelerCont.TranslateTo(0, 0, 1400, Easing.CubicInOut);
                DilDegistirCont.TranslateTo(0, 0, 1500, Easing.CubicInOut);
            }
            catch (Exception ex)
            {

            }
        }
    }
}
