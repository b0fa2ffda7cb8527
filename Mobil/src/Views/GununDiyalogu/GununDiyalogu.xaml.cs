/*
 * Shows a popup whose background follows App.SayfaRenk and which stores its page argument in
 * App.Sayfa; on appearing it waits one second, then sets a new view model as binding context and
 * swaps the loading view for the content.
 */
using Mobil.Model.PageViewModels;
using Rg.Plugins.Popup.Pages;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobil.Views.GununDiyalogu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GununDiyalogu : PopupPage
    {
        GununDiyaloguPageViewModel _vm;
        int _kitapID;

        public GununDiyalogu(string Sayfa)
        {
            InitializeComponent();

            GununDiyaloguSayfasi.BackgroundColor = Color.FromHex(App.SayfaRenk.ToString());

            App.Sayfa = Sayfa;            
        }

        [Obsolete]
        protected async override void OnAppearing()
        {
            await Task.Delay(1000);

            BindingContext = _vm = new GununDiyaloguPageViewModel();

            Container.IsVisible = true;
            Loading.IsVisible = false;
        }

        async void Button_Clicked(object sender, EventArgs e)
        {
            var Buton = (Button)sender;

            // Hiding the tapped button for a second keeps it from being tapped again meanwhile.
            Buton.IsVisible = false;

            await Task.Delay(1000);

            Buton.IsVisible = true;
        }
    }
}
