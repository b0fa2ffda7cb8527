/*
 * Shows one book section as a tappable row bound to its view model, with both title labels bolded
 * for section 17. A tap plays a short bounce animation, stores the section name in the current UI
 * language as the app-wide page title, then opens a Player popup for this book and section.
 */
using System;
using System.Threading;
using Rg.Plugins.Popup.Services;
using ViewModels.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Mobil.Views.AnaSayfa
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BolumlerListe : ContentView
    {
        public BolumlerListe(KitapBolumViewModel Model)
        {
            InitializeComponent();
            BindingContext = Model;


            if (Model.BolumID==17) {
                this.BolumAdiTR.FontAttributes = FontAttributes.Bold;
                this.BolumAdiAR.FontAttributes = FontAttributes.Bold;
            }
            
            
            
            
            BolumAc.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () =>
                {
                    try
                    {

                        // Disabling the row here and re-enabling it only after the popup push
                        // returns covers the whole animation and navigation; if the animation
                        // throws, the error is ignored and navigation still proceeds.
                        BolumAc.IsEnabled = false;
                        await BolumAc.ScaleTo(0.9, 60, Easing.CubicInOut);
                        await BolumAc.ScaleTo(1.1, 60, Easing.CubicInOut);
                        await BolumAc.ScaleTo(1, 80, Easing.CubicInOut);
                    }
                    catch (Exception)
                    {
                    }

                    // Only an Arabic UI culture picks BolumAdiAR; every other language falls back
                    // to BolumAdiTR.
                    if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower()=="ar")
                    {
                        App.SayfaBasligi = Model.BolumAdiAR;
                    }
                    else
                    {
                        App.SayfaBasligi = Model.BolumAdiTR;
                    }
                    
                    await PopupNavigation.Instance.PushAsync(new Player.Player(Model.KitapID, Model.BolumID, null, false, false));
                    BolumAc.IsEnabled = true;
                }),
            });
        }
    }
}
