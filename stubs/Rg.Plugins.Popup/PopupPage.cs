// Stand-in for Rg.Plugins.Popup (not served by any registry here): a popup page is a ContentPage
// that PopupNavigation shows above MainPage, with the move animation its XAML sets.
using Rg.Plugins.Popup.Animations;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public MoveAnimation Animation { get; set; }
    }
}
