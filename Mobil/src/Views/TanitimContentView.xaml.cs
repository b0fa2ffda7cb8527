/*
 * Shows a Banner through data binding and removes the stack layout's padding on every device idiom
 * except Tablet.
 */
using ViewModels.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobil.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TanitimContentView : ContentView
    {
        public TanitimContentView(Banner Model)
        {
            // Must run first so that TanitimStackLayout exists before its padding is set below.
            InitializeComponent();
            this.BindingContext = Model;
            if (DeviceInfo.Idiom != DeviceIdiom.Tablet)
            {
                TanitimStackLayout.Padding = 0;
            }
        }
    }
}
