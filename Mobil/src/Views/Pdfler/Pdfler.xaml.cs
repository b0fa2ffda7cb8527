/*
 * Popup page that lists items for one book ID: the constructor stores the ID, and each appearance
 * builds a view model from it, then swaps the loading indicator for the list.
 */
using Mobil.Model.PageViewModels;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobil.Views.Pdfler
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Pdfler : Rg.Plugins.Popup.Pages.PopupPage
    {
        PdflerPageViewModel _vm;
        int _kitapID = 0;
        public Pdfler(int KitapID)                                                              
        {
            InitializeComponent();
            // App.SayfaRenk is turned into text and parsed as a hex colour string.
            this.PdflerSayfasi.BackgroundColor = Color.FromHex(App.SayfaRenk.ToString());
            _kitapID = KitapID;
        }
        protected override async void OnAppearing()
        {
            await Task.Delay(1000);
            // A new view model is built on every appearance and replaces the previous one.
            BindingContext = _vm = new PdflerPageViewModel(_kitapID);
            Container.ItemsSource = _vm.MyItemsSource;
            Container.IsVisible = true;
            Loading.IsVisible = false;
        }


    }
}
