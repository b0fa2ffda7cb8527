/*
 * A popup that plays one video when it appears. On a tap of Kapat it animates the button, stops
 * the media player and closes itself. The video string is kept from the constructor until
 * OnAppearing passes it to CrossMediaManager.
 */
using MediaManager;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobil.Views.TanitimVideosu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TanitimVideosu : Rg.Plugins.Popup.Pages.PopupPage
    {
        string _video;

        /// <summary>
        /// Plays the intro slide's video; closing stops the player before the popup goes.
        /// </summary>
        public TanitimVideosu(string Video)
        {
            InitializeComponent();
            _video = Video;

            Kapat.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () =>
                {
                    // Each step has its own try, so a failed animation or a failed stop still lets
                    // the popup close.
                    try
                    {
                        // The bounce takes 80 + 80 + 150 = 310 ms before the player is stopped.
                        await Kapat.ScaleTo(0.6, 80, Easing.CubicInOut);
                        await Kapat.ScaleTo(1.3, 80, Easing.CubicInOut);
                        await Kapat.ScaleTo(1.0, 150, Easing.CubicInOut);
                    }
                    catch (Exception) { }
                    try
                    {
                        await CrossMediaManager.Current.Stop();
                    }
                    catch (Exception) { }
                    try
                    {
                        await PopupNavigation.Instance.PopAsync(true);
                    }
                    catch (Exception) { }
                })
            });
        }

        protected override async void OnAppearing()
        {
            try
            {
                await CrossMediaManager.Current.Play(_video);
            }
            catch (Exception) { }
        }
    }
}
