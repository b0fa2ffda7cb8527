/*
 * A popup page that lists books and filters them by title or author using the search text kept in
 * the static App.KitapYazarAraText. When it appears, it waits one second, builds the view model,
 * copies the stored search text into the entry, swaps the loading indicator for the list and
 * applies the filter. Typing only updates the stored text, and the filter runs again when the
 * search control is tapped.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Mobil.Model;
using Mobil.Model.PageViewModels;
using Rg.Plugins.Popup.Services;

namespace Mobil.Views.Kitaplar
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Kitaplar : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Null until OnAppearing assigns it, so a tap before then throws inside KitapAra and the
        /// list stays as it was.
        /// </summary>
        KitaplarPageViewModel _vm;

        public Kitaplar()
        {
            InitializeComponent();

            KitaplarSayfasi.BackgroundColor = Color.FromHex(App.SayfaRenk.ToString());

            Ara.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(async () =>
                {
                    try
                    {
                      // Shrinks to 0.8, overshoots to 1.1 and settles at 1, about 200 ms in all,
                      // before filtering.
                      await Ara.ScaleTo(0.8, 60, Easing.CubicInOut);
                      await Ara.ScaleTo(1.1, 60, Easing.CubicInOut);
                      await Ara.ScaleTo(1, 80, Easing.CubicInOut);
                    }
                    catch (Exception)
                    {

                    }

                    try 
                    { 
                       KitapAra();             
                    }
                    catch (Exception)
                    {

                    }
                })
            });
        }


        async void KitapAra()
        {
            try
            {                
                // Both sides are lowercased, so search "ali" keeps a book whose author is "Ali" or
                // whose title contains "Kalin".
                Container.ItemsSource = _vm.MyItemsSource.Where(x => x.KitapAdi.ToLower().Contains(App.KitapYazarAraText.ToString().ToLower()) || x.Yazar.ToLower().Contains(App.KitapYazarAraText.ToString().ToLower())).ToList();
            }
            catch (Exception)
            {

            }
        }

        protected override async void OnAppearing()
        {
            // The loading indicator stays visible during this wait.
            await Task.Delay(1000);
            BindingContext = _vm = new KitaplarPageViewModel();

            AraText.Text = App.KitapYazarAraText;

            Container.IsVisible = true;
            Loading.IsVisible = false;

            KitapAra();

            try 
            { 
                if( System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ar") 
                {
                    AraText.HorizontalTextAlignment = TextAlignment.End; 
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
                // Stores the text only; the list is filtered again on the next tap or appearance.
                App.KitapYazarAraText = AraText.Text.ToString();
            }
            catch (Exception)
            {

            }           
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {

        }

    }
}
