/*
 * Popup page that marks itself in App.Sayfa while shown, then after a one-second pause builds its
 * view model for App.AktifKitapID, fills Container and hides Loading.
 */
using Mobil.Model.PageViewModels;
using Rg.Plugins.Popup.Pages;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobil.Views.SonEklenenler
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SonEklenenler : PopupPage
    {
        SonEklenenlerPageViewModel _vm;

        public SonEklenenler()
        {
            InitializeComponent();
            SoneklenenlerSayfasi.BackgroundColor = Color.FromHex(App.SayfaRenk.ToString());
            App.Sayfa = "SonEklenenler";
        }

        [Obsolete]
        protected override async void OnAppearing()
        {
            // Loading stays visible through this pause and while the view model is built.
            await Task.Delay(1000);
            BindingContext = _vm = new SonEklenenlerPageViewModel(App.AktifKitapID);
            Container.ItemsSource = _vm.MyItemsSource;
            Container.IsVisible = true;
            Loading.IsVisible = false;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Clears the page marker set in the constructor.
            App.Sayfa = "";
        }

        private void CumleOku_Clicked(object sender, EventArgs e)
        {
            // Stores the tapped button in App.AktifButon.
            App.AktifButon = (Button)sender;
        }
    }
}
