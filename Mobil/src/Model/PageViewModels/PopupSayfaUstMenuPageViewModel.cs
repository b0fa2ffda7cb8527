/*
 * Holds no state and never raises PropertyChanged, so bindings to it receive no updates.
 */
using Xamarin.Forms;
using System;
using Mobil.Fonksiyonlar;
using System.ComponentModel;

namespace Mobil.Model.PageViewModels
{
    public class PopupSayfaUstMenuPageViewModel : INotifyPropertyChanged
    {
        [Obsolete]
        public PopupSayfaUstMenuPageViewModel()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
