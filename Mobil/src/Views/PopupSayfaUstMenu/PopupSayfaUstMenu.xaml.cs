/*
 * Shows a popup's top bar with the current page title from App.SayfaBasligi, sets font size 18 for
 * short titles, and replaces the title whenever App sends a "BaslikDegistir" message. The back
 * button pulses, stops and disposes the media player (again two seconds later), closes the top
 * popup and clears App.Sayfa.
 */
using System;
using Mobil.Model.PageViewModels;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Mobil.Views.PopupSayfaUstMenu
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PopupSayfaUstMenu : ContentView
	{
        public PopupSayfaUstMenuPageViewModel _vm;
        public PopupSayfaUstMenu ()
		{
			InitializeComponent ();

            // The binding context and _vm refer to the same view model instance.
            BindingContext = _vm = new PopupSayfaUstMenuPageViewModel();
            try
            {
                Baslik.Text = App.SayfaBasligi.ToString();
            }
            catch (Exception)
            {
                
            }
            try
            {
                // Titles under 26 characters get size 18; a null title throws here and is
                // swallowed, keeping the default size.
                if (App.SayfaBasligi.Length < 26)
                {
                    Baslik.FontSize = 18;
                }
            }
            catch (Exception)
            {
               
            }
            try
            {
                MessagingCenter.Subscribe<App, string>(this, "BaslikDegistir", async (sender, args) =>
                {
                    Baslik.Text = args;
                });
            }
            catch (Exception)
            {
                
            }
           
        }

        private async void GeriBtn_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Three-step pulse of 80, 80 and 150 ms, all awaited before the media is stopped.
                await GeriBtn.ScaleTo(0.6, 80, Easing.CubicInOut);
                await GeriBtn.ScaleTo(1.2, 80, Easing.CubicInOut);
                await GeriBtn.ScaleTo(1, 150, Easing.CubicInOut);
                try
                {
                    await MediaManager.CrossMediaManager.Current.Stop(); MediaManager.CrossMediaManager.Current.Dispose();
                    // Returning false makes this timer fire only once, repeating the stop and
                    // dispose after two seconds.
                    Xamarin.Forms.Device.StartTimer(new TimeSpan(0, 0, 0, 2), () =>
                    {
                        MediaManager.CrossMediaManager.Current.Stop(); MediaManager.CrossMediaManager.Current.Dispose();
                        return false;
                    });
                }
                catch (Exception) { }              
            }
            catch (Exception)
            {
              
            }
            try
            {
                await PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception)
            {
               
            }
            // Runs even when closing the popup failed, because that exception is swallowed.
            App.Sayfa = "";
        }
    }
}
