/*
 * Drives an introduction carousel. The constructor blocks on TanitimYazilari, orders the items by
 * Sira and copies Sira, Baslik, AciklamaYazisi and Video into new TanitimYazilariViewModel objects
 * that become MyItemsSource. VideoOynatCommand pushes a TanitimVideosu popup built from the
 * parameter's string form. TanitimiGecCommand starts TokenSetAsync. The position and scroll
 * commands do nothing. SelectedItem is stored and reported to bindings but is not read elsewhere
 * in this class.
 */
using Xamarin.Forms;
using System;
using System.Windows.Input;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using CarouselView.FormsPlugin.Abstractions;
using Mobil.Fonksiyonlar;
using Rg.Plugins.Popup.Services;
using ViewModels.ViewModels;

namespace Mobil.Model.PageViewModels
{
    public class TanitimPageViewModel : INotifyPropertyChanged
    {
        Fonksiyonlar.Fonksiyonlar Fonksiyonlar = new Fonksiyonlar.Fonksiyonlar();
        public ICommand VideoOynatCommand { get; protected set; }


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Filled once in the constructor; MyItemsSource holds the same instance after a load
        /// succeeds.
        /// </summary>
        ObservableCollection<TanitimYazilariViewModel> TanitimContentViewList = new ObservableCollection<TanitimYazilariViewModel>();
        ObservableCollection<TanitimYazilariViewModel> _myItemsSource;
        object _selectedItem;
        public Command TanitimiGecCommand { get; protected set; }
        public TanitimPageViewModel()
        {
            try
            {
                // OrderBy is stable: Sira values 2, 1, 3 become 1, 2, 3, and items with equal Sira
                // keep their fetched order; only the four copied properties are set on the new
                // objects.
                foreach (var item in Fonksiyonlar.TanitimYazilari().Result.OrderBy(s => s.Sira))
                {
                    TanitimContentViewList.Add(new TanitimYazilariViewModel { Sira = item.Sira, Baslik = item.Baslik, AciklamaYazisi = item.AciklamaYazisi, Video = item.Video });
                }
                MyItemsSource = TanitimContentViewList;
            }
            catch (Exception)
            {
            }
            VideoOynatCommand = new Command(async (e) =>
            {
                try
                {
                    // A null parameter makes ToString throw, the catch absorbs it and no popup
                    // opens.
                    await PopupNavigation.Instance.PushAsync(new Views.TanitimVideosu.TanitimVideosu(e.ToString()), true);
                }
                catch (Exception)
                {
                }
                return;
            });

            // Both handlers are empty, so carousel events routed to them have no effect.
            PositionSelectedCommand = new Command<PositionSelectedEventArgs>((e) =>
            {
            });
            ScrolledCommand = new Command<CarouselView.FormsPlugin.Abstractions.ScrolledEventArgs>((e) =>
            {
            });
            TanitimiGecCommand = new Command((e) =>
            {                
                // Not awaited, so the command returns before the token work completes.
                Fonksiyonlar.TokenSetAsync();
                return;
            });
        }

        public ObservableCollection<TanitimYazilariViewModel> MyItemsSource
        {
            get { return _myItemsSource; }
            set
            {
                _myItemsSource = value;
                OnPropertyChanged("MyItemsSource");
            }
        }

        public object SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;
                OnPropertyChanged("SelectedItem");

            }
        }

        public Command<PositionSelectedEventArgs> PositionSelectedCommand { get; protected set; }

        public Command<CarouselView.FormsPlugin.Abstractions.ScrolledEventArgs> ScrolledCommand { get; protected set; }
        protected virtual void OnPropertyChanged(string propertyName)
        {

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
