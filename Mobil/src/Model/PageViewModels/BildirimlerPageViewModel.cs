/*
 * Loads notifications from Fonksiyonlar.Bildirimler into Rs and exposes them through the bindable
 * MyItemsSource. It also offers LinkCommand, which opens the tapped notification's Mesaj text as a
 * URI with the device's handler.
 */
using Mobil.Fonksiyonlar;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using ViewModels.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Mobil.Model.PageViewModels
{
    public class BildirimlerPageViewModel: INotifyPropertyChanged
    {
        private ObservableCollection<BildirimlerViewModel> _myItemsSource;

        public ObservableCollection<BildirimlerViewModel> Rs = new ObservableCollection<BildirimlerViewModel>();
        public ICommand LinkCommand { get; protected set; }
        Fonksiyonlar.Fonksiyonlar Fonksiyonlar = new Fonksiyonlar.Fonksiyonlar();

        [Obsolete]
        public BildirimlerPageViewModel()
        {
            // If Bildirimler throws, MyItemsSource stays null and any items already added to Rs
            // are not exposed.
            try
            {
                foreach (var item in Fonksiyonlar.Bildirimler())
                {
                    Rs.Add(item);
                }
                // Assigned after the loop, so bound views get one PropertyChanged for the full
                // list.
                MyItemsSource = Rs;
            }
            catch (Exception)
            {
            }

            LinkCommand = new Command(async e =>
            {
                try
                {
                    // The parameter must be a BildirimlerViewModel whose Mesaj is an absolute URI;
                    // otherwise the cast or the Uri constructor throws and the tap is silently
                    // ignored.
                    Device.OpenUri(new Uri(((BildirimlerViewModel)e).Mesaj));
                }
                catch (Exception)
                {
                }
            });
        }

        public ObservableCollection<BildirimlerViewModel> MyItemsSource
        {
            get => _myItemsSource;
            set
            {
                _myItemsSource = value;
                OnPropertyChanged(nameof(MyItemsSource));
            }
        }
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
