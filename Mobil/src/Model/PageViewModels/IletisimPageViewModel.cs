/*
 * Fetches contact data once, by calling Fonksiyonlar.Iletisim() in the constructor, and exposes it
 * as MyItemsSource. The setter raises PropertyChanged through the usual null check.
 */
using Mobil.Fonksiyonlar;
using System;
using System.ComponentModel;
using ViewModels.ViewModels;

namespace Mobil.Model.PageViewModels
{
    public class IletisimPageViewModel
    {
        private IletisimViewModel _myItemsSource;
        Fonksiyonlar.Fonksiyonlar Fonksiyonlar = new Fonksiyonlar.Fonksiyonlar();
        [Obsolete]
        public IletisimPageViewModel()
        {
            // Iletisim() returns an IletisimViewModel directly, with no task to wait on.
            MyItemsSource = new Fonksiyonlar.Fonksiyonlar().Iletisim();
        }
        public IletisimViewModel MyItemsSource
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
