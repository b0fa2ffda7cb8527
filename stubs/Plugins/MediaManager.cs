// Stand-in for Plugin.MediaManager and Plugin.MediaManager.Forms (not served by any registry
// here): a player that keeps its queue, current item, position, speed and state and raises their
// events, as a phone's player would, but makes no sound; it writes one line for each item it plays.
using MediaManager.Library;
using MediaManager.Media;
using MediaManager.Playback;
using MediaManager.Player;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace MediaManager
{
    public static class CrossMediaManager
    {
        public static MediaManagerImplementation Current { get; } = new MediaManagerImplementation();
    }

    public class MediaManagerImplementation : IDisposable
    {
        static readonly TimeSpan Step = TimeSpan.FromSeconds(10);
        MediaPlayerState _state = MediaPlayerState.Stopped;

        public MediaQueue Queue { get; } = new MediaQueue();
        public MediaPlayerState State => _state;
        /// <summary>
        /// Moves only through SeekTo, StepForward, StepBackward, Stop and a new item. A real player
        /// moves it forward and raises PositionChanged while it plays, which this stub never does.
        /// </summary>
        public TimeSpan Position { get; private set; }
        /// <summary>
        /// The length of a file is not known without playing it, so it stays zero.
        /// </summary>
        public TimeSpan Duration { get; private set; }
        /// <summary>
        /// Only printed when an item starts; unlike the real player, it changes no playback rate.
        /// </summary>
        public float Speed { get; set; } = 1.0f;

        public event StateChangedEventHandler StateChanged;
        public event PositionChangedEventHandler PositionChanged;
        public event MediaItemEventHandler MediaItemChanged;

        public Task<IMediaItem> Play(string uri) => Play(new[] { uri });

        public async Task<IMediaItem> Play(IEnumerable<string> items)
        {
            Queue.Items = items.Select(x => (IMediaItem)new MediaItem(x)).ToList();
            Queue.CurrentIndex = 0;
            await PlayCurrent();
            return Queue.Current;
        }

        public bool IsPrepared() => Queue.Current != null && _state != MediaPlayerState.Stopped;

        public Task Stop()
        {
            if (Queue.Current != null)
                Console.WriteLine("media: stopped");
            SetPosition(TimeSpan.Zero);
            SetState(MediaPlayerState.Stopped);
            return Task.CompletedTask;
        }

        public Task PlayPause()
        {
            if (Queue.Current != null)
                SetState(_state == MediaPlayerState.Playing ? MediaPlayerState.Paused : MediaPlayerState.Playing);
            return Task.CompletedTask;
        }

        public async Task<bool> PlayNext()
        {
            if (Queue.CurrentIndex + 1 >= Queue.Items.Count)
                return false;
            Queue.CurrentIndex++;
            await PlayCurrent();
            return true;
        }

        public async Task<bool> PlayPrevious()
        {
            if (Queue.CurrentIndex <= 0)
                return false;
            Queue.CurrentIndex--;
            await PlayCurrent();
            return true;
        }

        public Task StepForward() => SeekTo(Position + Step);

        public Task StepBackward() => SeekTo(Position > Step ? Position - Step : TimeSpan.Zero);

        public Task SeekTo(TimeSpan position)
        {
            SetPosition(position);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Empties the queue; the player can play again afterwards.
        /// </summary>
        public void Dispose()
        {
            Queue.Items = new List<IMediaItem>();
            Queue.CurrentIndex = -1;
            Position = TimeSpan.Zero;
            _state = MediaPlayerState.Stopped;
        }

        Task PlayCurrent()
        {
            Console.WriteLine($"media: playing {Queue.Current.MediaUri} at speed {Speed}");
            MediaItemChanged?.Invoke(this, new MediaItemEventArgs(Queue.Current));
            SetPosition(TimeSpan.Zero);
            // Goes straight to Playing and skips the Loading and Buffering states a real player
            // passes through, so StateChanged fires once for each item.
            SetState(MediaPlayerState.Playing);
            return Task.CompletedTask;
        }

        void SetState(MediaPlayerState state)
        {
            _state = state;
            StateChanged?.Invoke(this, new StateChangedEventArgs(state));
        }

        void SetPosition(TimeSpan position)
        {
            Position = position;
            PositionChanged?.Invoke(this, new PositionChangedEventArgs(position));
        }
    }

    public class MediaQueue
    {
        internal List<IMediaItem> Items { get; set; } = new List<IMediaItem>();
        internal int CurrentIndex { get; set; } = -1;

        public IMediaItem Current => CurrentIndex >= 0 && CurrentIndex < Items.Count ? Items[CurrentIndex] : null;
    }
}

namespace MediaManager.Library
{
    public interface IMediaItem
    {
        string MediaUri { get; }
        string FileName { get; }
    }

    public class MediaItem : IMediaItem
    {
        public MediaItem(string uri)
        {
            MediaUri = uri;
            FileName = Path.GetFileName(uri);
        }

        public string MediaUri { get; }
        public string FileName { get; }
    }
}

namespace MediaManager.Player
{
    public enum MediaPlayerState
    {
        Stopped,
        Loading,
        Buffering,
        Playing,
        Paused,
        Failed
    }
}

namespace MediaManager.Media
{
    public delegate void MediaItemEventHandler(object sender, MediaItemEventArgs e);

    public class MediaItemEventArgs : EventArgs
    {
        public MediaItemEventArgs(IMediaItem mediaItem) => MediaItem = mediaItem;
        public IMediaItem MediaItem { get; }
    }
}

namespace MediaManager.Playback
{
    public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs e);
    public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);

    public class StateChangedEventArgs : EventArgs
    {
        public StateChangedEventArgs(MediaPlayerState state) => State = state;
        public MediaPlayerState State { get; }
    }

    public class PositionChangedEventArgs : EventArgs
    {
        public PositionChangedEventArgs(TimeSpan position) => Position = position;
        public TimeSpan Position { get; }
    }
}

namespace MediaManager.Forms
{
    /// <summary>
    /// The surface a video plays on; with no renderer it shows nothing.
    /// </summary>
    public class VideoView : Xamarin.Forms.View
    {
    }
}
