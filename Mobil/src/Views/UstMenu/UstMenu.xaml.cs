/*
 * A header view whose three tap targets each spin their icon once and then push a popup: the menu,
 * the book list or the notifications. It binds a new UstMenuPageViewModel and shows the
 * notification count from App as read when the view is built.
 */
using Mobil.Model.PageViewModels;
using Mobil.Resources;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobil.Views.UstMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UstMenu : ContentView
    {
        UstMenuPageViewModel _vm;

        public UstMenu()
        {
            InitializeComponent();
            this.BindingContext = _vm = new UstMenuPageViewModel();

            // The count comes from the login result, kept on App.
            BildirimSayisi.Text = App.BildirimSayisi.ToString();

            MenuBtn.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(async () =>
                {
                    try
                    {
                        // The rotation is relative, so each tap adds a full turn and ends at the
                        // same angle; the push waits for the 250 ms spin.
                        await MenuBtn.RelRotateTo(360, 250, Easing.SinOut);
                        await PopupNavigation.Instance.PushAsync(new Menu.Menu(), true);
                    }
                    catch (Exception) { }
                })
            });

            KitaplarBtn.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(async () =>
                {
                    try
                    {
                        // The title is set before the push so the popup header can read it.
                        App.SayfaBasligi = AppResources.kitaplar;
                        await KitaplarBtn.RelRotateTo(360, 250, Easing.SinOut);
                        await PopupNavigation.Instance.PushAsync(new Kitaplar.Kitaplar(), true);
                    }
                    catch (Exception) { }
                })
            });

            // The tap target is the BildirimCont container, while the BildirimBtn icon inside it
            // is the one that spins.
            BildirimCont.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                Command = new Command(async () =>
                {
                    try
                    {
                        App.SayfaBasligi = AppResources.bildirimler;
                        await BildirimBtn.RelRotateTo(360, 250, Easing.SinOut);
                        await PopupNavigation.Instance.PushAsync(new Bildirimler.Bildirimler(), true);
                    }
                    catch (Exception) { }
                })
            });
        }
    }
}
