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
        /// Opens the given document in the embedded viewer. PdfLink must not be null, since its
        /// Dosya value is read straight into the viewer address.
        /// </summary>
        public PdfGoruntule(PdfViewModel PdfLink)
        {
            InitializeComponent();

            PdflerSayfasi.BackgroundColor = Color.FromHex(App.SayfaRenk.ToString());
            // Dosya and CihazId are joined into the query without encoding, so a value containing
            // & or # alters the query.
            pdfView.Source = "https://app.pdfviewer.example/pdfgoruntule?Url="+ PdfLink.Dosya + "&CihazID=" + App.CihazId;
        }

        protected override async void OnAppearing()
        {
            await Task.Delay(1000);
        } 
    }
}
