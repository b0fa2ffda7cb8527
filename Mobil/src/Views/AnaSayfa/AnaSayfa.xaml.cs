/*
 * Runs the home page: the constructor builds the view model and subscribes to two MessagingCenter
 * messages. OnAppearing wires tap handlers that open popups, then plays the entry animation.
 * "AnaSayfaEkranGeriAl" plays the exit animation and may log out, while "KitapGoster" rebuilds the
 * view model from an int and resets both carousels. EkranYukle slides the menus and Container onto
 * the screen and EkranGeriAl slides them off, so the exit animation always comes before a logout.
 */
using CarouselView.FormsPlugin.Abstractions;
using Mobil.Fonksiyonlar;
using Mobil.Model.PageViewModels;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ViewModels.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobil.Views.AnaSayfa
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AnaSayfa : ContentPage
    {
        /// <summary>
        /// Replaced whenever "KitapGoster" arrives; OnAppearing reads whichever instance is
        /// current.
        /// </summary>
        private AnaSayfaPageViewModel _vm;
        /// <summary>
        /// Used by the logout button, while the message handler creates its own instance.
        /// </summary>
        Fonksiyonlar.Fonksiyonlar Fonksiyonlar = new Mobil.Fonksiyonlar.Fonksiyonlar();

        public AnaSayfa()
        {
            InitializeComponent();

            if (App.CepDogrulaAsamasi == true)
            {
                // Fires once, 2 seconds after construction, because the callback returns false.
                Device.StartTimer(new TimeSpan(0, 0, 0, 2, 0), () =>
                {
                    PopupNavigation.Instance.PushAsync(new Mobil.Views.CepTelefonuDogrula.CepTelefonuDogrula(), true);
                    return false;
                });
            }

            // Stores the lowercased two-letter UI culture code, such as "tr"; on failure App.Dil
            // keeps its previous value.
            try { App.Dil = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower(); } catch (Exception) { }
            // Built with null here; "KitapGoster" later rebuilds it with the int it carries.
            this.BindingContext = this._vm = new AnaSayfaPageViewModel(null);

            // Checked only once here, against the first view model.
            if (_vm.SourceGununDiyalogu.Count() == 0)
            {
                GununDiyaloguContainer.IsVisible = false;
            }

            try
            {
                // The bool payload chooses whether a logout follows the exit animation.
                MessagingCenter.Subscribe<App, bool>(this, "AnaSayfaEkranGeriAl", async (sender, args) =>
                {
                    await EkranGeriAl();

                    if (args == true)
                        await new Mobil.Fonksiyonlar.Fonksiyonlar().CikisYap();
                });
            }
            catch (Exception) { }

            try
            {
                MessagingCenter.Subscribe<App, int>(this, "KitapGoster", async (sender, args) =>
                {
                    this.BindingContext = this._vm = new AnaSayfaPageViewModel(args);

                    #region Bölüm ve Gramer carousel scroll position düzeltme

                    // Each carousel has its own try, so a failure on one still resets the other.
                    try { Bolumler.Position = 0; Bolumler.ShowIndicators = false; } catch (Exception) { }
                    try { OnemliGramerKurallari.Position = 0; OnemliGramerKurallari.ShowIndicators = false; } catch (Exception) { }

                    #endregion
                });
            }
            catch (Exception) { }
        }

        protected override async void OnAppearing()
        {
            #region Resim, tıklandığında id'ye göre sayfa açma işlemleri

            // The image comes from the first item of MyItemsSource, cast to KitapViewModel.
            EnOnemliKaliplarkitapResim.Source = (_vm.MyItemsSource.FirstOrDefault() as KitapViewModel).EnOnemliGramerKurallariResim;
            // OnAppearing runs every time the page shows, so the recognizers of the last visit
            // are cleared before each is added again.
            this.GununDiyalogu.GestureRecognizers.Clear();
            this.GununDiyalogu.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () =>
                {
                    // Press effect of 0.9, then 1.1, then 1 over 200 ms in total; a failed
                    // animation is ignored and the popup still opens.
                    try { await this.GununDiyalogu.ScaleTo(0.9, 60, Easing.CubicInOut); await this.GununDiyalogu.ScaleTo(1.1, 60, Easing.CubicInOut); await this.GununDiyalogu.ScaleTo(1, 80, Easing.CubicInOut); }
                    catch (Exception) { }

                    try
                    {
                        // Static App values are set before the push.
                        App.SayfaTipi = 2;
                        App.SayfaBasligi = Mobil.Resources.AppResources.gunundiyalogu;
                        await PopupNavigation.Instance.PushAsync(new Mobil.Views.GununDiyalogu.GununDiyalogu(""), true);
                    }
                    catch (Exception) { }
                }),
            });

            EnOnemliKaliplarkitapResim.GestureRecognizers.Clear();
            EnOnemliKaliplarkitapResim.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () =>
                {
                    try { await EnOnemliKaliplarkitapResim.ScaleTo(0.9, 60, Easing.CubicInOut); await EnOnemliKaliplarkitapResim.ScaleTo(1.1, 60, Easing.CubicInOut); await EnOnemliKaliplarkitapResim.ScaleTo(1, 80, Easing.CubicInOut); }
                    catch (Exception) { }

                    try
                    {
                        App.SayfaBasligi = Mobil.Resources.AppResources.pdfler;
                        // The same press effect runs first, then the Pdfler popup opens with
                        // argument 2.
                        await PopupNavigation.Instance.PushAsync(new Mobil.Views.Pdfler.Pdfler(2), true);
                    }
                    catch (Exception) { }
                }),
            });

            #endregion

            await EkranYukle();
        }

        #region Ekran Yukle

        private async Task EkranYukle()
        {
            #region Animasyon işlemleri

            try
            {
                // Duration 0 moves Container 1200 units up at once, off screen, before it is made
                // visible, so it can slide in.
                await Container.TranslateTo(0, -1200, 0);
                Container.Opacity = 1;
                this.Bolumler.Opacity = 1;
                this.OnemliGramerKurallari.Opacity = 1;

                // Each carousel is set to 1 and then back to 0, so it ends on its first item.
                this.Bolumler.Position = 1;
                this.OnemliGramerKurallari.Position = 1;

                this.Bolumler.Position = 0;
                this.OnemliGramerKurallari.Position = 0;

                await this.UstMenu.TranslateTo(0, -200, 0);
                await this.AltMenu.TranslateTo(0, 200, 0);
                this.UstMenu.IsVisible = true;
                Container.IsVisible = true;
                this.AltMenu.IsVisible = true;

                // Not awaited, so the bottom menu slides in at the same time as Container's 500 ms
                // slide. The top menu starts only after that slide ends and is also not awaited.
                this.AltMenu.TranslateTo(0, 0, 300, Easing.CubicInOut);
                await Container.TranslateTo(0, 0, 500, Easing.CubicInOut);
                this.UstMenu.TranslateTo(0, 0, 300, Easing.CubicInOut);
            }
            catch (Exception) { }

            #endregion
        }

        #endregion

        #region Ekran Geri Al

        private async Task EkranGeriAl()
        {
            #region Animasyon işlemleri

            try
            {
                // The steps are awaited one after another: bottom menu down, top menu up, then
                // Container 1500 up over 900 ms, about 1.3 seconds in total.
                await this.AltMenu.TranslateTo(0, 200, 200, Easing.CubicInOut);
                await this.UstMenu.TranslateTo(0, -200, 200, Easing.CubicInOut);
                await Container.TranslateTo(0, -1500, 900, Easing.CubicInOut);
            }
            catch (Exception) { }

            #endregion
        }

        #endregion

        #region Button Events

        async void Cikis_Clicked(object sender, System.EventArgs e)
        {
            // Waits for the exit animation to finish before logging out.
            await EkranGeriAl();
            await Fonksiyonlar.CikisYap();
        }

        private void text_Clicked(object sender, System.EventArgs e)
        {

        }

        #endregion
    }
}
