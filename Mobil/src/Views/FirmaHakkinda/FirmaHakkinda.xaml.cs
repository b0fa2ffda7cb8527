/*
 * Popup page that sets its background colour when built and, each time it appears, fills its label
 * from a new page view model.
 */
using Mobil.Model.PageViewModels;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobil.Views.FirmaHakkinda
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FirmaHakkinda : PopupPage
    {
        public FirmaHakkinda()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the named page element; the colour's
            // text must be a hex form.
            FirmaHakkindaSayfasi.BackgroundColor = Color.FromHex(App.SayfaRenk.ToString());
        }

        protected override async void OnAppearing()
        {
            FirmaHakkindaText.Text = new FirmaHakkindaPageViewModel().MyItemsSource.FirmaHakkindaText;
            // The loading indicator gives way to the text only after the label is filled.
            FirmaHakkindaText.IsVisible = true;
            Loading.IsVisible = false;
        }
    }
}
