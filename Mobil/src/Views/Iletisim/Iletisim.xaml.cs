/*
 * Shows a popup with the contact details. Each time it appears, it builds a new view model, copies
 * its contact fields into the page's labels and hides the loading indicator. For each of the four
 * social links, it either attaches a tap handler that opens the link or hides the button when the
 * link is null or empty. The constructor sets the background color once from the string form of
 * App.SayfaRenk.
 */
using Mobil.Model.PageViewModels;
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobil.Views.Iletisim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Iletisim : PopupPage
    {

        /// <summary>
        /// Assigned in OnAppearing, so it is null until the page first appears. The tap commands
        /// read the links from it at tap time, not when they are attached.
        /// </summary>
        IletisimPageViewModel _vm;
        #region Constructor
        public Iletisim()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because iletisimSayfasi exists only once the
            // XAML is loaded.
            iletisimSayfasi.BackgroundColor = Color.FromHex(App.SayfaRenk.ToString());
        }
        #endregion
        protected override async void OnAppearing()
        {
            // A new view model is built on every appearance, so the labels show whatever it holds
            // at that moment.
            _vm = new IletisimPageViewModel();
            FirmaIsmi.Text = _vm.MyItemsSource.FirmaIsmi;
            Adres.Text = _vm.MyItemsSource.Adres;
            Sehir.Text = _vm.MyItemsSource.Sehir;
            Ulke.Text = _vm.MyItemsSource.Ulke;
            Gsm.Text = _vm.MyItemsSource.Gsm;
            Email.Text = _vm.MyItemsSource.Email;
            Loading.IsVisible = false;
            if (!string.IsNullOrEmpty(_vm.MyItemsSource.Facebook))
            {
                FaceBookBtn.GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(async () =>
                {
                    try
                    {
                        if (!await Launcher.TryOpenAsync("fb://facewebmodal/f?href=" + _vm.MyItemsSource.Facebook))
                        {//Opens in mobil phone browser
                            await Browser.OpenAsync(_vm.MyItemsSource.Facebook);
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                })
                });
            }
            else
            {
                // With no link set, the button is hidden rather than left visible without a
                // handler.
                FaceBookBtn.IsVisible = false;
            }
            if (!string.IsNullOrEmpty(_vm.MyItemsSource.Twitter))
            {
                TwitterBtn.GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(async () =>
                    {
                        try
                        {
                            // new Uri throws on a malformed or relative address, and the catch
                            // below absorbs it, so tapping does nothing.
                            Device.OpenUri(new Uri(_vm.MyItemsSource.Twitter));
                        }
                        catch (Exception ex)
                        {
                        }
                    })
                });
            }
            else
            {
                TwitterBtn.IsVisible = false;
            }
            if (!string.IsNullOrEmpty(_vm.MyItemsSource.Youtube))
            {
                YoutubeBtn.GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(async () =>
                    {
                        try
                        {
                            Device.OpenUri(new Uri(_vm.MyItemsSource.Youtube));
                        }
                        catch (Exception ex)
                        {
                        }
                    })
                });
            }
            else
            {
                YoutubeBtn.IsVisible = false;
            }
            if (!string.IsNullOrEmpty(_vm.MyItemsSource.Instagram))
            {
                instagramBtn.GestureRecognizers.Add(new TapGestureRecognizer()
                {
                    Command = new Command(async () =>
                    {
                        try
                        {
                            Device.OpenUri(new Uri(_vm.MyItemsSource.Instagram));
                        }
                        catch (Exception ex)
                        {
                        }
                    })
                });
            }
            else
            {
                instagramBtn.IsVisible = false;
            }

        }


    }
}
