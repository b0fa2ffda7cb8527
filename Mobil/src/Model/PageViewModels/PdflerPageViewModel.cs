/*
 * Lists the PDFs for one book and opens the one that is tapped. The constructor blocks on
 * Pdfler(KitapID) and fills a local collection. It assigns that collection to MyItemsSource even
 * when loading fails, so the list may be empty or partial. PdfCommand picks a title by UI language
 * into App.SayfaBasligi and pushes a PdfGoruntule popup for the item.
 */
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Xamarin.Forms;
using Mobil.Fonksiyonlar;
using Mobil.Views;
using CarouselView.FormsPlugin.Abstractions;
using MediaManager;
using System.Threading;
using Mobil.Resources;
using ViewModels.ViewModels;
using MediaManager.Forms;
using Mobil.Views.Pdfler;

namespace Mobil.Model.PageViewModels
{
    public class PdflerPageViewModel : INotifyPropertyChanged
    {
        Fonksiyonlar.Fonksiyonlar Fonksiyonlar = new Fonksiyonlar.Fonksiyonlar();
        public ICommand PdfCommand { get; protected set; }
        ObservableCollection<PdfViewModel> _myItemsSource;
        [Obsolete]
        public PdflerPageViewModel(int? KitapID)
        {
            // Local, unlike the public Rs fields in the other view models, so the only reference
            // kept is through MyItemsSource.
            var Rs = new ObservableCollection<PdfViewModel>();
            try
            {                
                foreach (var item in Fonksiyonlar.Pdfler(KitapID).Result)
                {
                    Rs.Add(item);
                }
                
            }
            catch (Exception)
            {
            }
            // Outside the try, so MyItemsSource is never left null.
            MyItemsSource = Rs;
            PdfCommand = new Command(async (e) =>
            {
                try
                {
                    // TwoLetterISOLanguageName of "ar-SA" is "ar", which selects Baslik_AR;
                    // "tr-TR", "en-US" and any other culture select Baslik_TR.
                    if (System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ar")
                    {
                        App.SayfaBasligi = ((PdfViewModel)e).Baslik_AR; 

                    }
                    else
                    {
                        App.SayfaBasligi = ((PdfViewModel)e).Baslik_TR;
                    }

                    // The cast throws for a parameter that is not a PdfViewModel, and the catch
                    // then skips the popup.
                    await PopupNavigation.Instance.PushAsync(new PdfGoruntule((PdfViewModel)e), true);
                }
                catch (Exception)
                {
                }
                
            });
        }


        public ObservableCollection<PdfViewModel> MyItemsSource
        {
            get { return _myItemsSource; }
            set
            {
                _myItemsSource = value;
                OnPropertyChanged("MyItemsSource");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
