/*
 * Chooses and loads the audio files for the player from its constructor arguments. If Gramer is
 * true it loads SonEklenenler(App.Token, KitapID). Otherwise a KitapID of 0 uses the caller's
 * collection as it is, a BolumID of 0 loads Cumleler, and any other BolumID loads Kitaplar(...,
 * true, BolumID) and flattens each book's SesDosyalari. MyItemsSource is assigned only after a
 * load succeeds, so it stays null when a load throws.
 */
using Xamarin.Forms;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using MediaManager;
using Rg.Plugins.Popup.Services;
using Mobil.Fonksiyonlar;
using Mobil.Resources;
using MediaManager.Forms;
using ViewModels.ViewModels;

namespace Mobil.Model.PageViewModels
{
    public class PlayerPageViewModel : INotifyPropertyChanged
    {
        Fonksiyonlar.Fonksiyonlar Fonksiyonlar = new Fonksiyonlar.Fonksiyonlar();

        ObservableCollection<KitapSesDosyalariViewModel> _myItemsSource;

        public ObservableCollection<KitapSesDosyalariViewModel> Rs = new ObservableCollection<KitapSesDosyalariViewModel>();
        [Obsolete]
        public PlayerPageViewModel(int? KitapID, int BolumID, ObservableCollection<KitapSesDosyalariViewModel> GununDiyalogu, bool Gramer)
        {


            Rs.Clear();
            // Example: Gramer false, KitapID 3 and BolumID 0 reach Cumleler; KitapID 3 and BolumID
            // 5 reach the Kitaplar branch.
            if (Gramer)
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
            }
            else
            {
                // A null KitapID is not equal to 0, so null goes on to the BolumID checks.
                if (KitapID == 0)
                {
                    // Rs now refers to the caller's collection itself, so later changes the caller
                    // makes to it show here.
                    Rs = GununDiyalogu;
                    MyItemsSource = Rs;
                }
                else
                {
                    if (BolumID == 0)
                    {
                        try
                        {
                            foreach (var item in Fonksiyonlar.Cumleler(App.Token, KitapID).Result)
                            {
                                Rs.Add(item);
                            }
                            MyItemsSource = Rs;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        try
                        {
                            foreach (var item in Fonksiyonlar.Kitaplar(App.Token, KitapID, true, BolumID).Result)
                            {
                                // Flattening keeps order: two books with 3 and 2 files give 5
                                // items, the first book's files first.
                                foreach (var item1 in item.SesDosyalari)
                                {
                                    Rs.Add(item1);
                                }
                            }
                            MyItemsSource = Rs;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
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
