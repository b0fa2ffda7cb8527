using Mobil.Model.PageViewModels;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobil.Views.Bildirimler
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Bildirimler : Rg.Plugins.Popup.Pages.PopupPage
    {
        BildirimlerPageViewModel _vm;

        public Bildirimler()
        {
            InitializeComponent();
            BildirimlerSayfasi.BackgroundColor = Color.FromHex(App.SayfaRenk.ToString());
        }

        [Obsolete]
        protected override async void OnAppearing()
        {
            // Waits like the other lists, so the loading indicator covers the slide-in.
            await Task.Delay(1000);
            // Each row's tap runs LinkCommand through the page's BindingContext.
            BindingContext = _vm = new BildirimlerPageViewModel();
            Container.IsVisible = true;
            Loading.IsVisible = false;
            BildirimYok.IsVisible = _vm.Rs.Count == 0;
        }
    }
}
