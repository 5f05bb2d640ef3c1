// Stand-in for Silverlight's MediaElement: opens the file behind Source and plays it on the virtual clock. See README.md.
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class MediaElement : FrameworkElement
    {
        readonly Alarm end;
        Uri source;
        TimeSpan position;
        TimeSpan startedAt;

        public MediaElement()
        {
            // When the end is reached, the stub pauses at NaturalDuration. It has no MediaEnded
            // event, which Silverlight raises there.
            end = new Alarm(() => { end.Due = null; position = NaturalDuration.TimeSpan; SetState(MediaElementState.Paused); });
        }

        public event RoutedEventHandler MediaOpened;
        public event RoutedEventHandler CurrentStateChanged;
        public bool AutoPlay { get => Get(true); set => Set(value); }
        public Stretch Stretch { get => Get(Stretch.Uniform); set => Set(value); }
        public double Volume { get => Get(0.5); set => Set(value); }
        public bool IsMuted { get => Get(false); set => Set(value); }
        public Duration NaturalDuration { get; private set; } = Duration.Automatic;
        public MediaElementState CurrentState { get; private set; } = MediaElementState.Closed;

        /// <summary>Setting it opens the file on the dispatcher, after the current handler returns.</summary>
        public Uri Source
        {
            get => source;
            set { source = value; Set(value.OriginalString); Deployment.Current.Dispatcher.BeginInvoke(Open); }
        }

        /// <summary>Runs with the clock while Playing; setting it seeks within 0..NaturalDuration.</summary>
        public TimeSpan Position
        {
            get
            {
                if (CurrentState != MediaElementState.Playing) return position;
                var now = position + (Plugin.Now - startedAt);
                return now < NaturalDuration.TimeSpan ? now : NaturalDuration.TimeSpan;
            }
            set
            {
                position = !NaturalDuration.HasTimeSpan || value < TimeSpan.Zero ? TimeSpan.Zero
                    : value > NaturalDuration.TimeSpan ? NaturalDuration.TimeSpan : value;
                if (CurrentState == MediaElementState.Playing) SetState(MediaElementState.Playing);
            }
        }

        public void Play()
        {
            if (NaturalDuration.HasTimeSpan) SetState(MediaElementState.Playing);
        }

        public void Pause()
        {
            position = Position;
            SetState(MediaElementState.Paused);
        }

        public void Stop()
        {
            position = TimeSpan.Zero;
            SetState(MediaElementState.Stopped);
        }

        void SetState(MediaElementState state)
        {
            end.Due = null;
            if (state == MediaElementState.Playing)
            {
                startedAt = Plugin.Now;
                end.Arm(NaturalDuration.TimeSpan - position);
            }
            if (CurrentState == state) return;
            CurrentState = state;
            CurrentStateChanged?.Invoke(this, new RoutedEventArgs());
        }

        void Open()
        {
            end.Due = null;
            position = TimeSpan.Zero;
            NaturalDuration = Duration.Automatic;
            if (source.OriginalString.Length == 0) return;
            SetState(MediaElementState.Opening);
            string path = Plugin.Resolve(source);
            if (path == null)
            {
                // A file that can't be found is printed and the state goes back to Closed. There
                // is no MediaFailed event here, though Silverlight has one.
                Plugin.Print("MediaError AG_E_NETWORK_ERROR " + source.OriginalString);
                SetState(MediaElementState.Closed);
                return;
            }
            using (var file = TagLib.File.Create(path)) NaturalDuration = file.Properties.Duration;
            MediaOpened?.Invoke(this, new RoutedEventArgs());
            if (AutoPlay) SetState(MediaElementState.Playing);
        }

        internal override string Describe()
        {
            return Plugin.Format(" State={0} Position={1:hh\\:mm\\:ss\\.fff} NaturalDuration={2}", CurrentState, Position, NaturalDuration);
        }
    }
}
