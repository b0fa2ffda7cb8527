/*
 * View model exposing one command, ButonlarCommand, that closes every popup on the
 * Rg.Plugins.Popup navigation stack.
 */
using Mobil.Views.Pdfler;
using Rg.Plugins.Popup.Services;
using System;
using System.ComponentModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace Mobil.Model.PageViewModels
{
    public class AltMenuPageViewModel : INotifyPropertyChanged
    {
        public ICommand ButonlarCommand { get; protected set; }

        [Obsolete]
        public AltMenuPageViewModel()
        {
          
            // Any exception from closing the popups is swallowed, so running the command never
            // faults.
            ButonlarCommand = new Command(async e =>
            {
                try
                {
                    await PopupNavigation.Instance.PopAllAsync();
                }
                catch (Exception)
                {
                }
            });
        }

        /// <summary>
        /// Declared for INotifyPropertyChanged but never raised here, since the class raises no
        /// change notifications.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
