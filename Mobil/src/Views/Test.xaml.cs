/*
 * Plays the audio files of one book through the shared CrossMediaManager player and shows the
 * Arabic and Turkish sentence for the track that is playing. The constructor fills two lists that
 * run in parallel, one with the texts and one with the file paths, and subscribes to the player's
 * events. When the player reports a new item, position or state, the page updates its labels and
 * slider. The play button builds the queue on its first press and toggles play and pause after
 * that. The other buttons and the slider drag pass straight through to the player.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ViewModels.ViewModels;
using Xamarin.Forms;

using System.Threading.Tasks;
using MediaManager;
using MediaManager.Library;
using MediaManager.Media;
using MediaManager.Player;
using Xamarin.Forms.Xaml;


namespace Mobil.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Test : ContentPage
    {
        Mobil.Fonksiyonlar.Fonksiyonlar Fonksiyonlar = new Mobil.Fonksiyonlar.Fonksiyonlar();
        /// <summary>
        /// Each entry here matches the entry at the same index in songList, so the index of a
        /// matched file selects its sentence.
        /// </summary>
        List<KitapSesDosyalariViewModel> songListText = new List<KitapSesDosyalariViewModel>();
        List<string> songList = new List<string>();
        public Test()
        {

            InitializeComponent();

            // Takes the first book whose KitapId is 1 and reads its audio entries, blocking on the
            // async call until it finishes.
            var kitapSesDosyalari = Fonksiyonlar.Kitaplar("YOUR_LOGIN_KEY", null, false, null).Result.Where(x => x.KitapId == 1).FirstOrDefault().SesDosyalari;
            foreach (var item in kitapSesDosyalari)
            {
                songListText.Add(new KitapSesDosyalariViewModel
                {
                    Text_Arapca = item.Text_Arapca,
                    Text_Turkce = item.Text_Turkce
                });
                songList.Add(item.Dosya);
            }

            // The handlers are attached to the single CrossMediaManager.Current instance, so they
            // also receive events for playback that started before this page existed.
            CrossMediaManager.Current.StateChanged += Current_OnStateChanged;
            CrossMediaManager.Current.PositionChanged += Current_PositionChanged;
            CrossMediaManager.Current.MediaItemChanged += Current_MediaItemChanged;
        }


        #region Override methods
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // If the player is already prepared, the item, position and state labels are rebuilt
            // from the player's current values.
            if (CrossMediaManager.Current.IsPrepared())
            {
                SetupCurrentMediaDetails(CrossMediaManager.Current.Queue.Current);
                SetupCurrentMediaPositionData(CrossMediaManager.Current.Position);
                SetupCurrentMediaPlayerState(CrossMediaManager.Current.State);
                
            }
            // Needs at least one audio entry; with an empty list, index 0 throws.
            CumleArapca.Text = songListText[0].Text_Arapca;
            CumleTurkce.Text = songListText[0].Text_Turkce;
            LabelMediaDetails.Text = "1";
        }
        #endregion


        #region Private methods
        private async Task InitPlay()
        {
            // Play with the whole path list queues every file and returns the item that starts,
            // which sets the first sentence.
            SetupCurrentMediaDetails(await CrossMediaManager.Current.Play(songList));
        }

        /// <summary>
        /// Finds the first path that contains the item's FileName as a substring and shows that
        /// index's texts. The label shows the 1-based track number, or 0 when nothing matches; for
        /// example, a match at index 2 shows "3".
        /// </summary>
        private void SetupCurrentMediaDetails(IMediaItem currentMediaItem)
        {
            var dosyaNo = 0;

            var songIndex = 0;
            foreach (string item in songList)
            {
                if (item.IndexOf(currentMediaItem.FileName) != -1)
                {
                    CumleArapca.Text = songListText[songIndex].Text_Arapca;
                    CumleTurkce.Text = songListText[songIndex].Text_Turkce;
                    dosyaNo = songIndex + 1;
                    break;
                }
                songIndex++;
            }

            LabelMediaDetails.Text = dosyaNo.ToString();
        }

        private void SetupCurrentMediaPositionData(TimeSpan currentPlaybackPosition)
        {
            // The colons are escaped because custom TimeSpan formats treat them as literals only
            // when escaped.
            var toStringFormat = "hh\\:mm\\:ss";

            // Durations under an hour drop the hour field, so 3 min 25 s with 70 s played shows
            // "01:10/03:25".
            if (CrossMediaManager.Current.Duration.Hours <= 0)
                toStringFormat = "mm\\:ss";

            var totalDuration = CrossMediaManager.Current.Duration.ToString(toStringFormat);


            LabelPositionStatus.Text = $"{currentPlaybackPosition.ToString(toStringFormat)}/{totalDuration}";

            // The slider works in whole seconds, so fractions are dropped; 1 h 2 min 5 s gives
            // 3725.
            SliderSongPlayDisplay.Value = (currentPlaybackPosition.Seconds + (currentPlaybackPosition.Minutes * 60) + (currentPlaybackPosition.Hours * 60 * 60));
        }

        private void SetupCurrentMediaPlayerState(MediaPlayerState currentPlayerState)
        {
            LabelPlayerStatus.Text = currentPlayerState.ToString().ToUpper() ?? "";

            // Loading puts the slider back to zero before the new item reports a position.
            if (currentPlayerState == MediaPlayerState.Loading)
            {
                SliderSongPlayDisplay.Value = 0;
            }
            else if (currentPlayerState == MediaPlayerState.Playing)
            {
                // The maximum is only set once the duration is known and above zero, so it stays
                // on the same seconds scale as the value.
                if (CrossMediaManager.Current.Duration.TotalSeconds > 0)
                    SliderSongPlayDisplay.Maximum = CrossMediaManager.Current.Duration.TotalSeconds;
            }
        }
        #endregion


        #region Events
        private void Current_MediaItemChanged(object sender, MediaItemEventArgs e)
        {
            SetupCurrentMediaDetails(e.MediaItem);
        }

        private void Current_PositionChanged(object sender, MediaManager.Playback.PositionChangedEventArgs e)
        {
            // Position and state events may arrive off the UI thread, so the label and slider
            // updates are posted to the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                SetupCurrentMediaPositionData(e.Position);
            });
        }

        private void Current_OnStateChanged(object sender, MediaManager.Playback.StateChangedEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                SetupCurrentMediaPlayerState(e.State);
            });
        }

        private async void PlayPauseButton_Clicked(object sender, EventArgs e)
        {
            // The first press queues the book's files; every later press only toggles play and
            // pause.
            if (!CrossMediaManager.Current.IsPrepared())
                await InitPlay();
            else
                await CrossMediaManager.Current.PlayPause();
        }

        private async void PreviousButton_Clicked(object sender, EventArgs e)
        {
            await CrossMediaManager.Current.PlayPrevious();
        }

        private async void NextButton_Clicked(object sender, EventArgs e)
        {
            await CrossMediaManager.Current.PlayNext();
        }

        private async void ForwardButton_Clicked(object sender, EventArgs e)
        {
            await CrossMediaManager.Current.StepForward();
        }

        private async void RewindButton_Clicked(object sender, EventArgs e)
        {
            await CrossMediaManager.Current.StepBackward();
        }

        private async void SliderSongPlayDisplay_DragCompleted(object sender, EventArgs e)
        {
            // The slider's value is in seconds, so it converts directly to the seek target.
            var slider = sender as Slider;

            await CrossMediaManager.Current.SeekTo(TimeSpan.FromSeconds(slider.Value));
        }
        #endregion
    }
}
