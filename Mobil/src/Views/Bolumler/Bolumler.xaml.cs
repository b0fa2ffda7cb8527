/*
 * Shows a popup list of a book's sections and filters it by a search term. The term is kept in the
 * static App.BolumAraText. Typing in AraText only stores it there, and the filter runs when the
 * Ara icon is tapped or the page appears. OnAppearing waits one second, builds the view model for
 * the book id passed to the constructor, restores the stored term, swaps the loading view for the
 * list and applies the filter, so the term carries over between openings.
 */
using System;
using Mobil.Model.PageViewModels;
using Rg.Plugins.Popup.Pages;
using System.Threading.Tasks;
using Mobil.Resources;
using System.Linq;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;
using Rg.Plugins.Popup.Animations;

namespace Mobil.Views.Bolumler
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Bolumler : PopupPage
    {
        /// <summary>
        /// Stays null until OnAppearing builds it. A tap on Ara before then makes BolumAra throw,
        /// and its catch swallows the error.
        /// </summary>
        BolumlerPageViewModel _vm;
        int _kitapID;

        public Bolumler(int KitapID, string Sayfa)
        {
            InitializeComponent();
            BolumlerSayfasi.BackgroundColor = Color.FromHex(App.SayfaRenk.ToString());

            App.Sayfa = Sayfa;


            Ara.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () =>
                {

                    #region IconAnimasyonu
                    try
                    {
                        await Ara.ScaleTo(0.8, 60, Easing.CubicInOut);
                        await Ara.ScaleTo(1.1, 60, Easing.CubicInOut);
                        await Ara.ScaleTo(1, 80, Easing.CubicInOut);
                    }
                    catch (Exception)
                    {
                    }
                    #endregion

                    #region Ara
                    try
                    {
                        BolumAra();

                    }
                    catch (Exception)
                    {

                    }
                    #endregion
                })
            });

            _kitapID = KitapID;

        }

        /// <summary>
        /// Replaces the list's source with the sections whose BolumAdiTR or BolumAdiAR contains the
        /// stored term, lowercasing both sides so case is ignored. An empty term matches every
        /// section, so the full list shows.
        /// </summary>
        async void BolumAra()
        {
            try
            {

                Container.ItemsSource = _vm.MyItemsSource.Bolumler.Where(x => x.BolumAdiTR.ToLower().Contains(App.BolumAraText.ToString().ToLower())
                                                                           || x.BolumAdiAR.ToLower().Contains(App.BolumAraText.ToString().ToLower())).ToList();



            }
            catch (Exception)
            {

            }
        }

        private void AraText_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                #region Arama

                // If Text is null, ToString throws and the stored term keeps its previous value.
                App.BolumAraText = AraText.Text.ToString();


                #endregion
            }
            catch (Exception)
            {
            }
        }

        [Obsolete]
        protected async override void OnAppearing()
        {

            // During this delay the loading view stays up and _vm is still null.
            await Task.Delay(1000);

            BindingContext = _vm = new BolumlerPageViewModel(_kitapID);

            #region Arama

            AraText.Text = App.BolumAraText;

            #endregion



            Container.IsVisible = true;
            Loading.IsVisible = false;


            BolumAra();
        }

        #region Spam Buton Engelleme
        /// <summary>
        /// Hides the tapped button for one second so repeated taps in that window can't reach it,
        /// then shows it again.
        /// </summary>
        private async void Button_Clicked(object sender, EventArgs e)
        {
            Button Buton = (Button)sender;
            Buton.IsVisible = false;
            await Task.Delay(1000);
            Buton.IsVisible = true;
        }
        #endregion
    }
}
