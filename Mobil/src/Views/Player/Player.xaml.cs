/*
 * A popup that shows a book's sentences one per page in the Cumleler carousel and plays each
 * sentence's file through CrossMediaManager. The constructor only keeps the book, chapter,
 * handed-over list and grammar flag. OnAppearing subscribes to two App messages, restores the
 * saved speed and calls Listele, which builds PlayerPageViewModel and moves the carousel to the
 * position kept in App.Database. Cumleler_PositionChanged writes each new position back under the
 * same book and chapter, and OnDisappearing removes both subscriptions that OnAppearing adds each
 * time.
 */
using MediaManager;
using Mobil.Model;
using Mobil.Model.PageViewModels;
using Mobil.Resources;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using ViewModels.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mobil.Views.Player
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Player : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Rebuilt by every Listele call; the handlers below index its MyItemsSource with
        /// Cumleler.Position, so the carousel and these handlers must read the same list.
        /// </summary>
        PlayerPageViewModel _vm;
        /// <summary>
        /// Null means no book: database keys then use 0, and Bolumler_Clicked falls back to
        /// App.AktifKitapID.
        /// </summary>
        int? _kitapID;
        int _bolumID;
        /// <summary>
        /// Non-null means the caller handed the sentences over, so Listele passes book id 0; a
        /// PlayerFilitre message clears it.
        /// </summary>
        ObservableCollection<KitapSesDosyalariViewModel> _gununDiyalogu;
        bool _gramer;
        /// <summary>
        /// Starts at normal speed and is replaced by the saved value in OnAppearing.
        /// </summary>
        float _hiz = 1.0f;

        /// <summary>
        /// Shows each sentence's verb line; only the recent additions ask for it, and App.FiilGoster
        /// can turn it off.
        /// </summary>
        public bool FiilGoster { get; }

        public Player(int? KitapID, int BolumID, ObservableCollection<KitapSesDosyalariViewModel> GununDiyalogu, bool Gramer, bool FiilGoster)
        {
            // Both must be true; for example true from the caller with App.FiilGoster false gives
            // false. It is set before InitializeComponent because the property is get-only and
            // raises no change notice.
            this.FiilGoster = FiilGoster && App.FiilGoster;
            InitializeComponent();

            PlayerSayfasi.BackgroundColor = Color.FromHex(App.SayfaRenk.ToString());
            // BolumlerPageViewModel reads this to switch the open player's chapter instead of
            // opening a second player.
            App.Sayfa = "Player";

            _kitapID = KitapID;
            _bolumID = BolumID;
            _gununDiyalogu = GununDiyalogu;
            _gramer = Gramer;
        }

        [Obsolete]
        protected override async void OnAppearing()
        {
            try
            {
                MessagingCenter.Subscribe<App, KitapSesDosyalariViewModel>(this, "PlayerSet", async (sender, args) =>
                {
                    try
                    {
                        // IndexOf matches with Equals, so the message must carry an item of this
                        // list; PopAsync then closes the topmost popup, which is the SatirSec
                        // picker when that is the one on top.
                        Cumleler.Position = _vm.MyItemsSource.IndexOf(args);
                        await PopupNavigation.Instance.PopAsync(true);
                    }
                    catch (Exception) { }
                });
            }
            catch (Exception) { }
            try
            {
                MessagingCenter.Subscribe<App, int>(this, "PlayerFilitre", async (sender, args) =>
                {
                    try
                    {
                        // The chosen chapter replaces whatever list the player was opened with.
                        _bolumID = args;
                        // Clearing the list and the grammar flag makes Listele pass _kitapID and
                        // the new chapter instead of book id 0.
                        _gununDiyalogu = null;
                        _gramer = false;
                        await Listele();
                        await PopupNavigation.Instance.PopAsync(true);
                    }
                    catch (Exception) { }
                });
            }
            catch (Exception) { }

            // Waits like the lists, so the loading indicator covers the slide-in.
            await Task.Delay(1000);

            try
            {
                // Row 1 holds the only speed setting; with no row saved yet the speed stays 1.0.
                var ayar = await App.Database.PlayerAyariGetNoteAsync(1);
                _hiz = ayar == null ? 1.0f : ayar.Hiz;
                CrossMediaManager.Current.Speed = _hiz;
            }
            catch (Exception) { }

            // Runs after the delay and after the speed is set, so the list appears while the
            // loading indicator still covers the page.
            await Listele();
            Cumleler.IsVisible = true;
            Loading.IsVisible = false;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            try
            {
                // The type arguments must match the ones given to Subscribe, or that handler stays
                // registered.
                MessagingCenter.Unsubscribe<App, KitapSesDosyalariViewModel>(this, "PlayerSet");
                MessagingCenter.Unsubscribe<App, int>(this, "PlayerFilitre");
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Builds the sentence list and moves to the position kept for this book and chapter, or to the
        /// first sentence when the kept position lies past this list.
        /// </summary>
        [Obsolete]
        async Task Listele()
        {
            // Book id 0 tells the view model that the caller handed the list over.
            _vm = new PlayerPageViewModel(_gununDiyalogu != null ? 0 : _kitapID, _bolumID, _gununDiyalogu, _gramer);
            BindingContext = _vm;
            Cumleler.ItemsSource = _vm.MyItemsSource;
            try
            {
                var kayit = await App.Database.KitapGetNoteAsync(_kitapID ?? 0, _bolumID);
                // For example, a kept position of 12 on a 10-sentence list gives 0; a list without
                // a book id is keyed under book 0.
                Cumleler.Position = kayit == null || kayit.CarouselPosition >= _vm.MyItemsSource.Count ? 0 : kayit.CarouselPosition;
            }
            catch (Exception) { }
        }

        private async void Cumleler_PositionChanged(object sender, PositionChangedEventArgs e)
        {
            try
            {
                var kayit = await App.Database.KitapGetNoteAsync(_kitapID ?? 0, _bolumID);
                // The lookup only decides the second argument, which is true when no row exists
                // yet for this book and chapter.
                await App.Database.KitapSaveNoteAsync(new Kitap { KitapID = _kitapID ?? 0, BolumID = _bolumID, CarouselPosition = e.CurrentPosition }, kayit == null);
            }
            catch (Exception) { }
        }

        private async void Cal_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Durum changes only when Play returns without throwing; any failure leaves the
                // old status text.
                await CrossMediaManager.Current.Play(_vm.MyItemsSource[Cumleler.Position].Dosya);
                Durum.Text = AppResources.caliyor;
            }
            catch (Exception) { }
        }

        private async void Durdur_Clicked(object sender, EventArgs e)
        {
            try
            {
                await CrossMediaManager.Current.Stop();
                Durum.Text = AppResources.bitti;
            }
            catch (Exception) { }
        }

        private void Onceki_Clicked(object sender, EventArgs e) => Git(-1);

        private void Sonraki_Clicked(object sender, EventArgs e) => Git(1);

        /// <summary>
        /// Moves one sentence and, while playing, plays the sentence it lands on.
        /// </summary>
        private async void Git(int adim)
        {
            try
            {
                var yeni = Cumleler.Position + adim;
                // At either end nothing moves: on the last of 10 sentences, position 9, Sonraki
                // gives 10 and the method returns.
                if (yeni < 0 || yeni >= _vm.MyItemsSource.Count)
                    return;
                Cumleler.Position = yeni;
                // A stopped player only moves the carousel, so browsing does not start playback.
                if (CrossMediaManager.Current.State == MediaManager.Player.MediaPlayerState.Playing)
                    await CrossMediaManager.Current.Play(_vm.MyItemsSource[yeni].Dosya);
            }
            catch (Exception) { }
        }

        private void Yavaslat_Clicked(object sender, EventArgs e) => HizAyarla(-0.25f);

        private void Hizlandir_Clicked(object sender, EventArgs e) => HizAyarla(0.25f);

        /// <summary>
        /// Steps the speed within 0.5 to 2.0 and keeps it in row 1 of PlayerAyarlari.
        /// </summary>
        private async void HizAyarla(float adim)
        {
            try
            {
                // For example, 1.75 + 0.25 gives 2.0, and a further step stays at 2.0. The speed
                // is applied before the save, so a failed save still changes it for this session.
                _hiz = Math.Max(0.5f, Math.Min(2.0f, _hiz + adim));
                CrossMediaManager.Current.Speed = _hiz;
                var ayar = await App.Database.PlayerAyariGetNoteAsync(1);
                await App.Database.PlayerAyariSaveNoteAsync(new PlayerAyarlari { ID = 1, Hiz = _hiz }, ayar == null);
            }
            catch (Exception) { }
        }

        private async void SatirSec_Clicked(object sender, EventArgs e)
        {
            try
            {
                await PopupNavigation.Instance.PushAsync(new SatirSec.SatirSec(_vm, "Player"), true);
            }
            catch (Exception) { }
        }

        private async void Bolumler_Clicked(object sender, EventArgs e)
        {
            try
            {
                await PopupNavigation.Instance.PushAsync(new Bolumler.Bolumler(_kitapID ?? App.AktifKitapID, "Player"), true);
            }
            catch (Exception) { }
        }
    }
}
