/*
 * Loads one book's data into MyItemsSource and provides CumlelerCommand for opening a section. The
 * command either pushes a new Player popup or, when App.Sayfa says the player is showing, sends it
 * the section through MessagingCenter. The constructor blocks on the loading task with .Result.
 */
using Mobil.Fonksiyonlar;
using Rg.Plugins.Popup.Services;
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Input;
using ViewModels.ViewModels;
using Xamarin.Forms;

namespace Mobil.Model.PageViewModels
{
    public class BolumlerPageViewModel : INotifyPropertyChanged
    {
        private KitapViewModel _myItemsSource;

        public ICommand CumlelerCommand { get; protected set; }
        Fonksiyonlar.Fonksiyonlar Fonksiyonlar = new Fonksiyonlar.Fonksiyonlar();

        [Obsolete]
        public BolumlerPageViewModel(int? KitapID)
        {
            try
            {
                // Blocks on the task. If several items come back, each assignment overwrites the
                // previous one and raises PropertyChanged, so only the last item stays. Failures
                // arrive wrapped in AggregateException and are swallowed.
                foreach (var item in Fonksiyonlar.Kitaplar(App.Token, KitapID, false).Result)
                {
                    MyItemsSource = item;
                }
            }
            catch (Exception)
            {
            }
            CumlelerCommand = new Command(async e =>
            {
                try
                {
                    // The title follows the UI culture: an Arabic culture such as ar-SA uses
                    // BolumAdiAR, and any other, such as tr-TR or en-US, uses BolumAdiTR.
                    if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ar")
                    {
                        App.SayfaBasligi = ((KitapBolumViewModel)e).BolumAdiAR;
                    }
                    else
                    {
                        App.SayfaBasligi = ((KitapBolumViewModel)e).BolumAdiTR;
                    }
                    // When App.Sayfa is "Player", no popup is pushed; the title and the section's
                    // BolumID are sent as messages instead, and only subscribers to those message
                    // names react.
                    if (App.Sayfa == "Player")
                    {
                        try
                        {
                            // The title message is sent before the filter message. Both use the
                            // current App instance as sender, so subscribers must register with
                            // the App sender type.
                            MessagingCenter.Send(((Mobil.App)Application.Current), "BaslikDegistir", App.SayfaBasligi);
                            MessagingCenter.Send(((Mobil.App)Application.Current), "PlayerFilitre", ((KitapBolumViewModel)e).BolumID);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        // The Player popup receives KitapID and BolumID, followed by null and two
                        // false arguments.
                        await PopupNavigation.Instance.PushAsync(new Views.Player.Player(((KitapBolumViewModel)e).KitapID, ((KitapBolumViewModel)e).BolumID, null, false, false));
                    }
                }
                catch (Exception)
                {
                }
            });
        }

        public KitapViewModel MyItemsSource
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
