using Mobil.Model;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobil.Views.PopupMesaj
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupMesaj : PopupPage
    {
        public PopupMesaj(PopupMesajModel Model)
        {
            InitializeComponent();

            // Zero-length animations place Container 500 units down and make Opak transparent at
            // once, giving OnAppearing its starting point to slide and fade in from.
            Container.TranslateTo(0, 500, 0);
            Opak.FadeTo(0, 0);

            // Tapping the Opak overlay closes the popup through the same PopupKapat path as the
            // close button.
            Opak.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(async () => { await PopupKapat(); }) });

            BindingContext = Model;
        }

        protected override async void OnAppearing()
        {
            try
            {
                // The overlay dims to 0.3 opacity first, then the container slides back to its
                // resting place.
                await Opak.FadeTo(0.3, 100, Easing.SinIn);
                await Container.TranslateTo(0, 0, 250, Easing.CubicInOut);
            }
            catch (Exception) { }
        }

        async void CloseClickPopup(object sender, EventArgs e)
        {
            try
            {
                Button Buton = (Button)sender;
                // Shrinks the button to 0.9, swells it to 1.1, then settles at 1; any animation
                // failure still lets the popup close.
                await Buton.ScaleTo(0.9, 80, Easing.CubicInOut);
                await Buton.ScaleTo(1.1, 80, Easing.CubicInOut);
                await Buton.ScaleTo(1, 150, Easing.CubicInOut);
            }catch (Exception) { }

            await PopupKapat();
        }

        async Task PopupKapat()
        {
            try
            {
                await Opak.FadeTo(0, 100, Easing.SinIn);
            }
            catch (Exception) { }

            // Separate try blocks mean a failed fade does not stop the popup from being popped.
            try
            {
                await PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception) { }
        }
    }
}
