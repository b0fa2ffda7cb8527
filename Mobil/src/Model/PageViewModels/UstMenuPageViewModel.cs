/*
 * Holds no state and never raises PropertyChanged, so bindings to it receive no updates.
 */
using System;
using System.ComponentModel;
using Mobil.Fonksiyonlar;
using Xamarin.Forms;

namespace Mobil.Model.PageViewModels
{
    public class UstMenuPageViewModel : INotifyPropertyChanged
    {
        [Obsolete]
        public UstMenuPageViewModel()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
