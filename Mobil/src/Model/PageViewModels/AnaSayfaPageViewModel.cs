/*
 * Builds the data for a home screen from one showcase book. The constructor calls VitrinKitapSec,
 * which asks Fonksiyonlar.VitrinKitap for a list and uses only its first entry. That entry's
 * sections, important grammar rules and daily dialogue lines are copied into three public
 * collections. Those collections are then assigned to the bindable Source properties, so each one
 * raises PropertyChanged. The chosen book's id goes into the static App.AktifKitapID, which
 * PdflerCommand reads later to open the Pdfler popup. Any failure while loading is swallowed by
 * the constructor, and the collections are left partly filled.
 */
using Mobil.Fonksiyonlar;
using Mobil.Resources;
using Mobil.Views.AnaSayfa;
using Mobil.Views.Pdfler;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using ViewModels.ViewModels;
using Xamarin.Forms;

namespace Mobil.Model.PageViewModels
{
    public class AnaSayfaPageViewModel : INotifyPropertyChanged
    {
        private ObservableCollection<KitapViewModel> _myItemsSource;
        private ObservableCollection<View> _SourceBolumler;
        private ObservableCollection<View> _SourceOnemliGrammerKurallari;
        private ObservableCollection<KitapSesDosyalariViewModel> _SourceGununDiyalogu;

        public ICommand PdflerCommand { get; protected set; }

        private Fonksiyonlar.Fonksiyonlar Fonksiyonlar = new Fonksiyonlar.Fonksiyonlar();

        public ObservableCollection<KitapViewModel> Rs = new ObservableCollection<KitapViewModel>();
        public ObservableCollection<View> Bolumler = new ObservableCollection<View>();
        public ObservableCollection<View> OnemliGrammerKurallari = new ObservableCollection<View>();
        public ObservableCollection<KitapSesDosyalariViewModel> GununDiyalogu = new ObservableCollection<KitapSesDosyalariViewModel>();

        /// <summary>
        /// KitapID may be null; it is forwarded as-is to VitrinKitap.
        /// </summary>
        public AnaSayfaPageViewModel(int? KitapID)
        {
            try
            {
                VitrinKitapSec(KitapID);
            }
            catch (Exception)
            {
            }
        }

        public void VitrinKitapSec(int? KitapID)
        {
            // False is passed as VitrinKitap's second argument; only the first item of the
            // returned list is used below.
            List<KitapViewModel> VitrinKitaplari = Fonksiyonlar.VitrinKitap(KitapID, false);

            // If the list is empty, FirstOrDefault adds null to Rs and the next line throws
            // NullReferenceException. That ends the method before any other collection is filled,
            // and the constructor's catch hides it.
            Rs.Add(VitrinKitaplari.FirstOrDefault());

            // PdflerCommand reads this static value when tapped, not a local copy, so a later
            // change to App.AktifKitapID changes which PDFs open.
            App.AktifKitapID = VitrinKitaplari.FirstOrDefault().KitapId;
            foreach (var item in VitrinKitaplari.FirstOrDefault().Bolumler)
            {
                // Each section is copied into a new KitapBolumViewModel and wrapped in a
                // BolumlerListe view, so the collection holds views rather than raw data.
                Bolumler.Add(new BolumlerListe(new KitapBolumViewModel { KitapID = item.KitapID, BolumAdiTR = item.BolumAdiTR, BolumAdiAR = item.BolumAdiAR, BolumID = item.BolumID }));
            }
            foreach (var item in VitrinKitaplari.FirstOrDefault().OnemliGrammerKurallari)
            {
                // Grammar rules use the same field copy and the same BolumlerListe wrapper as
                // sections.
                OnemliGrammerKurallari.Add(new BolumlerListe(new KitapBolumViewModel { KitapID = item.KitapID, BolumAdiTR = item.BolumAdiTR, BolumAdiAR = item.BolumAdiAR, BolumID = item.BolumID }));
            }
            foreach (var item in VitrinKitaplari.FirstOrDefault().GununDiyalogu)
            {
                // Dialogue lines are copied field by field into new KitapSesDosyalariViewModel
                // objects instead of being added directly.
                GununDiyalogu.Add(new KitapSesDosyalariViewModel
                {
                    KitapId = item.KitapId,
                    Sira = item.Sira,
                    Text_Turkce = item.Text_Turkce,
                    Text_Arapca = item.Text_Arapca,
                    Dosya = item.Dosya
                });
            }
            // Assigned only after filling, so each property raises PropertyChanged once with a
            // complete collection; the public fields and the properties then refer to the same
            // instances.
            SourceBolumler = Bolumler;
            SourceGununDiyalogu = GununDiyalogu;
            SourceOnemliGrammerKurallari = OnemliGrammerKurallari;
            MyItemsSource = Rs;

            // Created at the end of VitrinKitapSec, so if loading throws earlier, PdflerCommand
            // stays null.
            PdflerCommand = new Command(async e =>
            {
                // The command parameter is cast to Image before either try block, so it must be an
                // Image.
                var Image = (Image)e;
                try
                {
                    // Press animation: shrink to 0.9, overshoot to 1.1, then settle at 1, taking
                    // 60+60+80 = 200 ms before the popup opens.
                    await Image.ScaleTo(0.9, 60, Easing.CubicInOut);
                    await Image.ScaleTo(1.1, 60, Easing.CubicInOut);
                    await Image.ScaleTo(1, 80, Easing.CubicInOut);
                }
                catch (Exception)
                {
                }
                // A separate try, so a failed animation does not stop the popup from opening.
                try
                {
                    // The static page title is set before the popup is pushed.
                    App.SayfaBasligi = AppResources.pdfler;
                    await PopupNavigation.Instance.PushAsync(new Pdfler(App.AktifKitapID));
                }
                catch (Exception)
                {
                }
            });
        }

        /// <summary>
        /// Each Source setter raises PropertyChanged under its own name, even when the same
        /// collection is assigned again.
        /// </summary>
        public ObservableCollection<KitapViewModel> MyItemsSource
        {
            get => _myItemsSource;
            set
            {
                _myItemsSource = value;
                OnPropertyChanged(nameof(MyItemsSource));
            }
        }
        public ObservableCollection<View> SourceBolumler
        {
            get => _SourceBolumler;
            set
            {
                _SourceBolumler = value;
                OnPropertyChanged(nameof(SourceBolumler));
            }
        }
        public ObservableCollection<View> SourceOnemliGrammerKurallari
        {
            get => _SourceOnemliGrammerKurallari;
            set
            {
                _SourceOnemliGrammerKurallari = value;
                OnPropertyChanged(nameof(SourceOnemliGrammerKurallari));
            }
        }
        public ObservableCollection<KitapSesDosyalariViewModel> SourceGununDiyalogu
        {
            get => _SourceGununDiyalogu;
            set
            {
                _SourceGununDiyalogu = value;
                OnPropertyChanged(nameof(SourceGununDiyalogu));
            }
        }
        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
