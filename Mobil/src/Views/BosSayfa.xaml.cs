/*
 * Xamarin.Forms page with no logic beyond loading its compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobil.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BosSayfa : ContentPage
    {

        public BosSayfa()
        {
            // Builds the controls declared in XAML; without it the page shows nothing.
            InitializeComponent();
        }

    }
}
