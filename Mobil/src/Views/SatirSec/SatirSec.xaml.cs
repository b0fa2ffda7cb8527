/*
 * A popup page that lists the player view model's items in a carousel and lets the user filter
 * them by their Sira value. Search text typed into AraText is kept in the shared App.SiraAraText,
 * and tapping Ara plays a short pulse animation and then filters the list using that text.
 * Pressing an item's button broadcasts that item over MessagingCenter as "PlayerSet".
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ViewModels.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;
using CarouselView.FormsPlugin.Abstractions;
using Mobil.Model.PageViewModels;
using Mobil.Views.PopupSayfaUstMenu;
using MediaManager;

namespace Mobil.Views.SatirSec
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SatirSec : Rg.Plugins.Popup.Pages.PopupPage
    {
        PlayerPageViewModel _vmPlayer;
        string _sayfa;

        public SatirSec(PlayerPageViewModel PlayerModel, string Sayfa)
        {
            InitializeComponent();

            _vmPlayer = PlayerModel;

            SatirSecSayfasi.BackgroundColor = Color.FromHex(App.SayfaRenk.ToString());
            // App.Sayfa is static app-wide state, so opening this popup overwrites whatever page
            // name was stored there before.
            App.Sayfa = Sayfa;

            Ara.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(async () =>
                {
                    try
                    {
                        // The animations are awaited, so the pulse finishes before CumleAra runs.
                        await Ara.ScaleTo(0.8, 60, Easing.CubicInOut);
                        await Ara.ScaleTo(1.1, 60, Easing.CubicInOut);
                        await Ara.ScaleTo(1, 80, Easing.CubicInOut);
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                      CumleAra();
                    }
                    catch (Exception)
                    {
                    }
                })
            });
        }

        protected async override void OnAppearing()
        {
            // Binding waits one second, and if _vmPlayer is null the loading indicator stays
            // visible and the carousel stays hidden.
            await Task.Delay(1000);
            if (_vmPlayer != null)
            {
                BindingContext = _vmPlayer;
                CumlelerCarouselView.ItemsSource = _vmPlayer.MyItemsSource;
                CumlelerCarouselView.IsVisible = true;
                Loading.IsVisible = false;
            }
        }
        private async void CumleAra()
        {
            try
            {
                if (_vmPlayer != null)
                {
                    // The match is a case-insensitive substring test, so "1" matches Sira 1, 10
                    // and 21. A null source or search text throws, and the catch leaves the
                    // previous items showing.
                    CumlelerCarouselView.ItemsSource = _vmPlayer.MyItemsSource.Where(x => x.Sira.ToString().ToLower().Contains(App.SiraAraText.ToString().ToLower())).ToList();
                }
            }
            catch (Exception)
            {
            }
        }

        private void AraText_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Typing only stores the text; the list is filtered when Ara is tapped.
                App.SiraAraText = AraText.Text.ToString();
            }
            catch (Exception)
            {
            }
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            Button Buton = (Button)sender;
            try
            {
                // If CommandParameter is not a KitapSesDosyalariViewModel, the cast throws, the
                // catch swallows it, and nothing is sent.
                MessagingCenter.Send(Application.Current as App, "PlayerSet", (KitapSesDosyalariViewModel)Buton.CommandParameter);
            }
            catch (Exception)
            {
            }
        }
    }
}
