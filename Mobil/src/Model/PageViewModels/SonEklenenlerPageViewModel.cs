/*
 * Lists recently added audio entries and toggles playback of one entry through CrossMediaManager.
 * The constructor blocks on SonEklenenler(App.Token, KitapID) to fill Rs, which becomes
 * MyItemsSource. CumlelerOku stops any current playback and resets the button it stored earlier. A
 * tap on the file that is already playing only stops it; any other file starts playing, and
 * App.AktifButon is stored and switched to the "durdur" look. Every tap then starts a one-second
 * timer that resets App.AktifButon to "dinle" once the player is no longer Playing. App.AktifButon
 * must be non-null whenever a new file starts.
 */
using Xamarin.Forms;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using MediaManager;
using Mobil.Fonksiyonlar;
using ViewModels.ViewModels;
using System.Threading.Tasks;

namespace Mobil.Model.PageViewModels
{
    public class SonEklenenlerPageViewModel : INotifyPropertyChanged
    {
        Fonksiyonlar.Fonksiyonlar Fonksiyonlar = new Fonksiyonlar.Fonksiyonlar();
        public ICommand CumlelerOku { get; protected set; }

        public ObservableCollection<KitapSesDosyalariViewModel> Rs = new ObservableCollection<KitapSesDosyalariViewModel>();
        ObservableCollection<KitapSesDosyalariViewModel> _myItemsSource;
        /// <summary>
        /// Return value of the timer; true keeps it ticking.
        /// </summary>
        bool _isRunning;
        /// <summary>
        /// File path of the last started playback, compared with the tapped file to detect a second
        /// tap.
        /// </summary>
        string _sesDosyasi;
        /// <summary>
        /// Button switched to the stop look by the last playback started here.
        /// </summary>
        Button _buton;

        [Obsolete]
        public SonEklenenlerPageViewModel(int? KitapID)
        {
            try
            {
                foreach (var item in Fonksiyonlar.SonEklenenler(App.Token, KitapID).Result)
                {
                    Rs.Add(item);
                }
                MyItemsSource = Rs;
            }
            catch (Exception)
            {
            }
            CumlelerOku = new Command(async (e) =>
            {
                bool ayniDosya = false;

                if (CrossMediaManager.Current.State == MediaManager.Player.MediaPlayerState.Playing)
                {
                    await CrossMediaManager.Current.Stop();

                    // _buton is null until the first play from this view model; another page's
                    // playback has no button here to reset.
                    if (_buton != null)
                    {
                        _buton.Text = Resources.AppResources.dinle;
                        _buton.BackgroundColor = Xamarin.Forms.Color.Black;
                    }
                    _isRunning = false;
                    // A match means the tap was on the file that was playing, so it is left
                    // stopped rather than restarted.
                    if (_sesDosyasi == ((KitapSesDosyalariViewModel)e).Dosya)
                        ayniDosya = true;
                }

                if (!ayniDosya)
                {
                    await CrossMediaManager.Current.Play(((KitapSesDosyalariViewModel)e).Dosya);
                    _buton = App.AktifButon;

                    // The button's text and colour change half a second after Play returns.
                    await Task.Delay(500);
                    App.AktifButon.Text = Resources.AppResources.durdur;
                    App.AktifButon.BackgroundColor = Color.Green;

                    _sesDosyasi = ((KitapSesDosyalariViewModel)e).Dosya;
                    _isRunning = true;
                }

                // Each tap starts its own timer, including a tap that only stops playback, where
                // the first tick resets the button and returns false; while playback continues,
                // every running timer keeps ticking.
                Device.StartTimer(new TimeSpan(0, 0, 0, 1), () =>
                {
                if (CrossMediaManager.Current.State == MediaManager.Player.MediaPlayerState.Playing)
                {
                        _isRunning = true;
                    }
                else
                {
                    App.AktifButon.BackgroundColor = Color.Black;
                    App.AktifButon.Text = Resources.AppResources.dinle;
                    _isRunning = false;
                    }

                    return _isRunning; 
                });

                return;
            });
        }

        public ObservableCollection<KitapSesDosyalariViewModel> MyItemsSource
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
