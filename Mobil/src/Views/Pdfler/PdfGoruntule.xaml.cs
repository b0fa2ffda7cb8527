/*
 * Popup page that shows a PDF by setting pdfView's source to a remote viewer address carrying the
 * view model's file link and the app's device id, over the app-wide page color.
 */
using Mobil.Resources;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
 
using ViewModels.ViewModels;
using Rg.Plugins.Popup.Animations; 
using Rg.Plugins.Popup.Enums;

namespace Mobil.Views.Pdfler
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PdfGoruntule : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// PdfLink and its Dosya must be non-null, since Uri.EscapeDataString throws on a null
        /// string.
        /// </summary>
        public PdfGoruntule(PdfViewModel PdfLink)
        {
            InitializeComponent();

            PdflerSayfasi.BackgroundColor = Color.FromHex(App.SayfaRenk.ToString());
            // Dosya is encoded, so a link containing a space, & or # reaches the viewer whole.
            pdfView.Source = "https://app.pdfviewer.example/pdfgoruntule?Url="+ Uri.EscapeDataString(PdfLink.Dosya) + "&CihazID=" + App.CihazId;
        }

        protected override async void OnAppearing()
        {
            await Task.Delay(1000);
        } 
    }
}
