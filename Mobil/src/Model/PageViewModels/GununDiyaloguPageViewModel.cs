/*
 * Builds the list of dates for one screen and opens an audio player for the date that is tapped.
 * The constructor blocks on GununDiyaloguTarihListesi and fills Rs, which becomes MyItemsSource.
 * CumlelerCommand loads that date's audio files into GununDiyalogu, sets App.SayfaBasligi, sends
 * "BaslikDegistir" and pushes a Player popup that receives the same collection. If any step
 * throws, the exception is caught and the command ends without opening the player.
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
using Mobil.Resources;
using ViewModels.ViewModels;
using MediaManager.Forms;

namespace Mobil.Model.PageViewModels
{
    public class GununDiyaloguPageViewModel : INotifyPropertyChanged
    {
        Fonksiyonlar.Fonksiyonlar Fonksiyonlar = new Fonksiyonlar.Fonksiyonlar();
        public ICommand CumlelerCommand { get; protected set; }

        /// <summary>
        /// Rs and MyItemsSource refer to the same instance once loading succeeds, so clearing Rs
        /// also empties the bound list.
        /// </summary>
        public ObservableCollection<GununDiyaloguListeViewModel> Rs = new ObservableCollection<GununDiyaloguListeViewModel>();
        /// <summary>
        /// Cleared and refilled on every run of the command, and passed as the collection argument
        /// to the player.
        /// </summary>
        public ObservableCollection<KitapSesDosyalariViewModel> GununDiyalogu = new ObservableCollection<KitapSesDosyalariViewModel>();
        ObservableCollection<GununDiyaloguListeViewModel> _myItemsSource;
        [Obsolete]
        public GununDiyaloguPageViewModel()
        {
            try
            {
                Rs.Clear();
                // Result blocks until the task completes; a failed task throws an
                // AggregateException, which the catch below absorbs and which leaves MyItemsSource
                // unset.
                foreach (var item in Fonksiyonlar.GununDiyaloguTarihListesi().Result)
                {
                    Rs.Add(item);
                }
                MyItemsSource = Rs;
            }
            catch (Exception)
            {
            }

            CumlelerCommand = new Command(async (e) => 
            {                                               
                // The parameter is cast to the tapped GununDiyaloguListeViewModel; its TextTarih
                // string is the key for loading that date's audio.
                var tarih = ((GununDiyaloguListeViewModel)e).TextTarih.ToString();
              
                try
                {
                    // The title is set before the message so that "BaslikDegistir" carries the new
                    // value.
                    App.SayfaBasligi = AppResources.gunundiyalogu;

                    try
                    {
                        GununDiyalogu.Clear();
                        foreach (var item1 in Fonksiyonlar.GununDiyaloguSesDosyalari(tarih).Result)
                        {
                            GununDiyalogu.Add(item1);
                        }

                        MessagingCenter.Send((App)Application.Current, "BaslikDegistir", App.SayfaBasligi);

                        await PopupNavigation.Instance.PushAsync(new Views.Player.Player(App.AktifKitapID, 999999999, GununDiyalogu,false, false), true);

                        return;
                    }
                    catch (Exception)
                    {
                    }
                }
                catch (Exception)
                {
                }
            });
        }


        public ObservableCollection<GununDiyaloguListeViewModel> MyItemsSource
        {
            get { return _myItemsSource; }
            set
            {
                _myItemsSource = value;
                // Raised on every set, even when the same instance is assigned again.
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
