// Stand-in for Android (Mono.Android): Android.Media (MediaPlayer). Playback is simulated: position and state are real, no sound.
using System;
using Android.Content;
using Android.Runtime;

namespace Android.Media
{
    /// <summary>
    /// A value of 0 once prepared is not the track length in milliseconds that Android's
    /// MediaPlayer reports; before preparing this stub gives -1.
    /// </summary>
    public enum MediaError { Unknown = 1, ServerDied = 100, Io = -1004, Malformed = -1007, Unsupported = -1010, TimedOut = -110 }
    public enum Stream { VoiceCall = 0, System = 1, Ring = 2, Music = 3, Alarm = 4, Notification = 5 }

    public class MediaPlayer : Java.Lang.Object
    {
        public class ErrorEventArgs : EventArgs
        {
            public ErrorEventArgs(bool handled, MediaPlayer mp, MediaError what, int extra) { Handled = handled; Mp = mp; What = what; Extra = extra; }
            public bool Handled { get; set; }
            public MediaPlayer Mp { get; }
            public MediaError What { get; }
            public int Extra { get; }
        }

        string source;
        bool prepared;
        static int nextSession = 1;

        public MediaPlayer() { AudioSessionId = nextSession++; }

        public event EventHandler Prepared;
        public event EventHandler Completion;
        public event EventHandler<ErrorEventArgs> Error;

        public int AudioSessionId { get; }
        public bool IsPlaying { get; private set; }
        public int CurrentPosition { get; private set; }
        public int Duration => prepared ? 0 : -1;

        public void SetDataSource(string path) { CheckIdle(); source = path; }
        public void SetDataSource(Context context, Android.Net.Uri uri) { CheckIdle(); source = uri?.ToString(); }
        void CheckIdle() { if (source != null) throw new Java.Lang.IllegalStateException("setDataSource called in state " + (prepared ? "prepared" : "initialized")); }

        public void Prepare()
        {
            if (source == null) throw new Java.Lang.IllegalStateException("prepare called in state idle");
            prepared = true;
        }
        public void PrepareAsync()
        {
            if (source == null) throw new Java.Lang.IllegalStateException("prepareAsync called in state idle");
            Host.PostOnUi(() => { prepared = true; Prepared?.Invoke(this, EventArgs.Empty); });
        }
        public void Start()
        {
            if (!prepared) { Error?.Invoke(this, new ErrorEventArgs(false, this, MediaError.Unknown, 0)); return; }
            IsPlaying = true;
        }
        public void Pause() { IsPlaying = false; }
        public void Stop() { IsPlaying = false; prepared = false; }
        public void SeekTo(int msec) { CurrentPosition = Math.Max(0, msec); }
        public void Reset() { IsPlaying = false; prepared = false; source = null; CurrentPosition = 0; }
        /// <summary>
        /// Release only resets here, so the player can be given a new data source and used again,
        /// unlike Android, where a released MediaPlayer cannot be used again.
        /// </summary>
        public void Release() => Reset();
        // Ends playback, as reaching the end of the track would.
        public void PlayToEnd() { IsPlaying = false; Completion?.Invoke(this, EventArgs.Empty); }
    }
}
