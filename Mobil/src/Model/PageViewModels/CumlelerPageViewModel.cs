/*
 * Fetches entries from Fonksiyonlar.Cumleler for App.Token and the given KitapID, copies them into
 * Rs, and exposes Rs as the bindable MyItemsSource.
 */
using Mobil.Fonksiyonlar;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using ViewModels.ViewModels;

namespace Mobil.Model.PageViewModels
{
    public class CumlelerPageViewModel: INotifyPropertyChanged
    {
        private ObservableCollection<KitapSesDosyalariViewModel> _myItemsSource;

        public ObservableCollection<KitapSesDosyalariViewModel> Rs = new ObservableCollection<KitapSesDosyalariViewModel>();
        Fonksiyonlar.Fonksiyonlar Fonksiyonlar = new Fonksiyonlar.Fonksiyonlar();

        [Obsolete]
        public CumlelerPageViewModel(int? KitapID)
        {
            try
            {
                // Blocks the constructor on the task with .Result. A failure arrives wrapped in
                // AggregateException, is swallowed, and leaves MyItemsSource null.
                foreach (var item in Fonksiyonlar.Cumleler(App.Token, KitapID).Result)
                {
                    Rs.Add(item);
                }
                // Set once after all items are added, so bindings refresh a single time.
                MyItemsSource = Rs;
            }
            catch (Exception)
            {
            }
        }

        public ObservableCollection<KitapSesDosyalariViewModel> MyItemsSource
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
