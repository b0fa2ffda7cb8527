/*
 * Holds one FirmaHakkindaViewModel, fetched from Fonksiyonlar.FirmaHakkinda at construction, and
 * exposes it as a bindable property.
 */
using Mobil.Fonksiyonlar;
using System;
using System.ComponentModel;
using ViewModels.ViewModels;

namespace Mobil.Model.PageViewModels
{
    public class FirmaHakkindaPageViewModel : INotifyPropertyChanged
    {
        private FirmaHakkindaViewModel _myItemsSource;

        Fonksiyonlar.Fonksiyonlar Fonksiyonlar = new Fonksiyonlar.Fonksiyonlar();

        [Obsolete]
        public FirmaHakkindaPageViewModel()
        {
            // There is no try here, unlike the other page view models, so any exception from
            // FirmaHakkinda reaches whoever constructs this view model.
            MyItemsSource = Fonksiyonlar.FirmaHakkinda();
        }

        public FirmaHakkindaViewModel MyItemsSource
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
