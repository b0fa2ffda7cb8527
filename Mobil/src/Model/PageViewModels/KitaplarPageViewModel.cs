/*
 * Lists books and reacts when one is chosen. Listele runs in the constructor and may be called
 * again to reload. It clears Rs, fills it from Kitaplar(App.Token, null, false, null) and
 * reassigns MyItemsSource. KitapCommand stores the chosen book's id in App.AktifKitapID, sends
 * "KitapGoster" with that id, waits half a second and then awaits PopulariKapat.
 */
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Xamarin.Forms;
using Mobil.Fonksiyonlar;
using Mobil.Views;
using System.Threading.Tasks;
using CarouselView.FormsPlugin.Abstractions;
using MediaManager;
using Mobil.Resources;
using ViewModels.ViewModels;
using MediaManager.Forms;

namespace Mobil.Model.PageViewModels
{
    public class KitaplarPageViewModel : INotifyPropertyChanged
    {
        Fonksiyonlar.Fonksiyonlar Fonksiyonlar = new Fonksiyonlar.Fonksiyonlar();
        public ICommand KitapCommand { get; protected set; }

        public ObservableCollection<KitapViewModel> Rs = new ObservableCollection<KitapViewModel>();
        ObservableCollection<KitapViewModel> _myItemsSource;
        [Obsolete]
        public KitaplarPageViewModel()
        {
            Listele();
            KitapCommand = new Command(async (e) =>
            {
                try
                {
                    // The global id is set before the message, so handlers of "KitapGoster" can
                    // read it.
                    App.AktifKitapID = ((KitapViewModel)e).KitapId;

                    MessagingCenter.Send((App)Application.Current, "KitapGoster", ((KitapViewModel)e).KitapId);

                }
                catch (Exception)
                {
                }
                // The pause and the close still run when the first block throws.
                await Task.Delay(500);

                try
                {
                    await Fonksiyonlar.PopulariKapat();
                }
                catch (Exception)
                {
                }

            });
        }

        public void Listele()
        {
            // Clear runs outside the try; after the first load Rs is the bound list, so a failed
            // reload leaves it empty or partly filled.
            Rs.Clear();
            try
            {
                foreach (var item in Fonksiyonlar.Kitaplar(App.Token, null, false, null).Result)
                {
                    Rs.Add(item);
                }
                MyItemsSource = Rs;
            }
            catch (Exception)
            {
            }
        }

        public ObservableCollection<KitapViewModel> MyItemsSource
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
