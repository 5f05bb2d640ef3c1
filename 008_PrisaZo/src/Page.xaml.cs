using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Windows.Browser;

namespace PrisaZo
{
    [ScriptableType]
    public partial class Page : UserControl
    {
        #region Declare class members
 
        /// <summary>
        /// Runs only while the player is in the Playing state; started and stopped in
        /// ItemPlay_CurrentStateChanged.
        /// </summary>
        DispatcherTimer dispatcherTimer;
        /// <summary>
        /// Volume saved when muting and written back on unmute, so unmuting restores the level set
        /// before mute.
        /// </summary>
        double volumeValue = 0.0;
        //Mouse can adjust ItemPlayer position using a slider.
        //ItemPlayer position changes ItemPlayer position
        // and sends ValueChanged events to the slider.
        // Assume a ValueChanged event is a request 
        // to change the slider position in the UI,
        // To prevent looping,
        // lock out the ValueChanged event raised by ItemPlayer position change.
        bool IsSliderLocked = false;
        // Custom parameters
        string filePath = "nhudadauyeu.wma";
        string fileTitle = "EDUCATION.IXVAZO.COM";
        string fileType = "Music";
        string imageFile = "silverlight/";
        bool isEffect = false;
        int effectType = 0;
        #endregion

        #region Event handlers
        /// <summary>
        /// Sets up the player controls and plays the given media file.
        /// </summary>
        /// <param name="fileName">Media file to play.</param>
        /// <param name="fileTitle">Title shown above the player.</param>
        /// <param name="fileType">Media type, "Video" or another type.</param>
        /// <param name="imageFile">Folder of the pictures shown for audio.</param>
        /// <param name="isEffect">Effect flag.</param>
        /// <param name="effectType">Effect type.</param>
        public Page(string fileName, string fileTitle, string fileType, string imageFile, bool isEffect, int effectType)
        {
            
            // Must run before any named control is touched; sliderVolume, ItemPlayer and Title are
            // null until it does.
            InitializeComponent();

            //Set Volume Slider Properties
            this.sliderVolume.Maximum = 100;
            // Value is set before Minimum, so the slider starts at 50 within the 1 to 100 range.
            this.sliderVolume.Value = 50;
            this.sliderVolume.Minimum = 1;


            // MediaElement volume runs 0 to 1, so the slider's 50 is 0.5; the volume slider handler
            // later scales its 1 to 100 value the same way.
            ItemPlayer.Volume = 0.5;
            //Timer is used to update Time Display
            dispatcherTimer = new DispatcherTimer();
            // 50 ms gives about 20 refreshes a second of the time text and seek bar.
            dispatcherTimer.Interval = TimeSpan.FromMilliseconds(50);
            dispatcherTimer.Tick += new EventHandler(DispatcherTimer_Tick);

            //Set up Media Player data Source
            this.imageFile = imageFile;
            this.fileTitle = fileTitle;
            this.fileType = fileType;
            this.filePath = fileName;
            this.isEffect = isEffect;
            this.effectType = effectType;

            // RelativeOrAbsolute accepts both a bare file name next to the package and a full
            // address from the host page.
            ItemPlayer.Source = new Uri(this.filePath, UriKind.RelativeOrAbsolute);

            this.Title.Text = this.fileTitle;

            // Must follow the fileType assignment, since the picture is shown or hidden by that
            // value.
            SetImageForAdv();
        }

        /// <summary>
        /// Sets up the player controls and plays the default media file.
        /// </summary>
        public Page()
        {
            InitializeComponent();

            //Set Volume Slider Properties
            this.sliderVolume.Maximum = 100;
            this.sliderVolume.Value = 50;
            this.sliderVolume.Minimum = 1;


            ItemPlayer.Volume = 0.5;
            //Timer is used to update Time Display
            dispatcherTimer = new DispatcherTimer();
            dispatcherTimer.Interval = TimeSpan.FromMilliseconds(50);
            dispatcherTimer.Tick += new EventHandler(DispatcherTimer_Tick);

            
            ItemPlayer.Source = new Uri(filePath, UriKind.RelativeOrAbsolute);

            this.Title.Text = fileTitle;

            SetImageForAdv();
        }
        /*Set Image
         */

        void SetImageForAdv()
        {
            // Any type other than exactly "Video", including null or a different case, is treated
            // as audio and gets a picture.
            if (fileType != "Video")
            {
                int rd = GetRandomImage();
                // The picture path is the folder plus a number and ".jpg", e.g. "silverlight/" and
                // 7 give "silverlight/7.jpg".
                BitmapImage img = new BitmapImage(new Uri(imageFile+rd.ToString()+".jpg", UriKind.RelativeOrAbsolute));
                this.RCV.Source = img;
                this.RCV.Visibility = Visibility.Visible;
            }
            else
            {
                //Hide image advanture
                this.RCV.Visibility = Visibility.Collapsed;
            }
        }

        /*Set Random Image Function
         */

        int GetRandomImage()
        {
            Random rd = new Random();
            // The upper bound of Next is exclusive, so this yields 1 to 9 and never 10.
            return rd.Next(1, 10);
        }

        /// <summary>
        /// DispatcherTimer goes off every 50 ms, and updates the ItemPlayer Position slider.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">Event arguments.</param>

        void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            // NaturalDuration is zero before media opens and for live streams; skipping then keeps
            // the division below from using a zero duration.
            if (ItemPlayer.NaturalDuration.TimeSpan.TotalSeconds > 0)
            {
                // While the user holds the seek thumb, the timer leaves the slider and time text
                // alone so the drag is not overwritten.
                if (IsSliderLocked == false)
                {
                    Status.Text = ItemPlayer.Position.Hours.ToString("00") + ":" + ItemPlayer.Position.Minutes.ToString("00") + ":" + ItemPlayer.Position.Seconds.ToString("00");

                    // The seek bar runs 0 to 1, so the position is a fraction, e.g. 90 s of 360 s
                    // gives 0.25.
                    sliderPosition.Value =
                        ItemPlayer.Position.TotalSeconds /
                        ItemPlayer.NaturalDuration.TimeSpan.TotalSeconds;
                }
            }
        }

        /// <summary>
        /// Changes the Content on the play/pause button and
        /// starts/stops the DispatcherTimer to refresh ItemPlayer position slider. 
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">Event arguments.</param>
        private void ItemPlay_CurrentStateChanged(object sender, RoutedEventArgs e)
        {
            if (ItemPlayer.CurrentState == MediaElementState.Playing)
            {
                dispatcherTimer.Start();
                ButtonPlay.Content = "||";
            }
            else
            {
                dispatcherTimer.Stop();
                ButtonPlay.Content = ">";

                // Reaching the end leaves the state not Playing with Position equal to the
                // duration; resetting here makes the next Play start at zero.
                if (ItemPlayer.NaturalDuration.HasTimeSpan && ItemPlayer.Position == ItemPlayer.NaturalDuration.TimeSpan)
                {
                    sliderPosition.Value = 0;
                    ItemPlayer.Stop();
                    ButtonPlay.Content = ">";
                }
            }
        }
        /// <summary>
        /// Changes the Content on mute/unmute button to reflect the current mute property.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">Event arguments.</param>
        private void ButtonSpeaker_Click(object sender, RoutedEventArgs e)
        {
            // The button text doubles as the mute state, so its labels must stay "On" and "Off".
            if (ButtonSpeaker.Content.ToString() == "On")
            {
                ButtonSpeaker.Content = "Off";

                //Check Volume 
                volumeValue = ItemPlayer.Volume;

                ItemPlayer.IsMuted = true;
            }
            else
            {
                ItemPlayer.IsMuted = false;
                ButtonSpeaker.Content = "On";

                //Setup Volumn with new Value
                ItemPlayer.Volume = volumeValue;
            }
        }

        /// <summary>
        /// Changes the Volume property on the MediaElement.  The ValueChanged event will only 
        /// occur when the user drags the Thumb as the Slider appears in the UI. 
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">Event arguments.</param>

        private void SliderVolume_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Scales the slider's 1 to 100 value into Volume, whose range is 0 to 1.
            ItemPlayer.Volume = e.NewValue / 100;
        }
        /// <summary>
        /// While the mouse is down (and only while the mouse is down), the ItemPlayer Position slider 
        /// stays locked.  This locking prevents a previously existing ItemPlayer.Position
        /// value from changing the slider position in the UI before the user has had a chance to react to the existing
        /// ItemPlayer Position.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">Event arguments.</param>

        private void SliderPosition_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            IsSliderLocked = true;
        }
        /// <summary>
        /// ItemPlayer position is seeked to the location of sliderPosition when
        /// the mouse goes up.  The ValueChanged event also fires as the thumb is dragged on the Slider.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">Event arguments.</param>

        private void SliderPosition_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            IsSliderLocked = false;
            // Converts the 0 to 1 slider fraction back to seconds, e.g. 0.5 of a 200 s track seeks
            // to 100 s.
            if (ItemPlayer.NaturalDuration.HasTimeSpan)
                ItemPlayer.Position =
                    TimeSpan.FromSeconds(sliderPosition.Value *
                    ItemPlayer.NaturalDuration.TimeSpan.TotalSeconds);
        }

        /// <summary>
        /// Changes the Content on the play/pause button, and changes the ItemPlayer Play/Pause state.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">Event arguments.</param>

        private void ButtonPlay_Click(object sender, RoutedEventArgs e)
        {
            if (ButtonPlay.Content.ToString() == "||")
            {
                ButtonPlay.Content = ">";
                ItemPlayer.Pause();
            }
            else
            {
                ButtonPlay.Content = "||";

                // Play resumes from the seek bar position, so a seek made while paused takes
                // effect here.
                if (ItemPlayer.NaturalDuration.HasTimeSpan)
                    ItemPlayer.Position =
                        TimeSpan.FromSeconds(sliderPosition.Value *
                        ItemPlayer.NaturalDuration.TimeSpan.TotalSeconds);

                ItemPlayer.Play();
            }
        }

        /// <summary>
        /// Increment value of <see cref="Slider"/> when the Increase <see cref="RepeatButton"/> is clicked.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">Event arguments.</param>
        void ButtonIncrement_Click(object sender, RoutedEventArgs e)
        {
            // Steps of 0.1 on a 1 to 100 slider; each click changes the level only slightly.
            this.sliderVolume.Value += 0.1;
        }

        /// <summary>
        /// Decrement volume of Media Element when the decrease <see cref="RepeatButton"/> is clicked.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">Event arguments.</param>
        void ButtonDecrement_Click(object sender, RoutedEventArgs e)
        {
            this.sliderVolume.Value -= 0.1;
        }

        /// <summary>
        /// Full Screen ItemPlayer Player.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">Event arguments.</param>
        private void ButtonFullScreen_Click(object sender, RoutedEventArgs e)
        {
            // Silverlight allows entering full screen only from a user action such as this click.
            App.Current.Host.Content.IsFullScreen = !App.Current.Host.Content.IsFullScreen;
        }

        /// <summary>
        /// Converting TotalSeconds of Media ItemPlayer to time string
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">Event arguments.</param>
        private void ItemPlayer_MediaOpened(object sender, RoutedEventArgs e)
        {
            // Seconds, minutes and hours are split by hand; the seconds' fraction is dropped, so
            // 59.6 seconds shows as "59".
            double TotalSeconds = ItemPlayer.NaturalDuration.TimeSpan.TotalSeconds;
            double Minutes = 0;
            double hours = 0;

            // Splits from 60 up, so exactly 60 seconds shows as 00:01:00 and exactly 60 minutes
            // as 01:00:xx.
            if (TotalSeconds >= 60)
            {
                Minutes = Math.Floor(TotalSeconds / 60);
                TotalSeconds = TotalSeconds % 60;
            }

            if (Minutes >= 60)
            {
                hours = Math.Floor(Minutes / 60);
                Minutes = Minutes % 60;
            }
            FullTime.Text = hours.ToString("00") + ":" + Minutes.ToString("00") + ":" + Math.Floor(TotalSeconds).ToString("00");
        }

        /// <summary>
        /// Next ItemPlayer Music or Video.
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">Event arguments.</param>
        void ButtonNext_Click(object sender, RoutedEventArgs e)
        {
            if (!ItemPlayer.NaturalDuration.HasTimeSpan)
                return;
            //If Last x Seconds, Set to Player Position end in Video.
            if (ItemPlayer.Position < TimeSpan.FromSeconds(ItemPlayer.NaturalDuration.TimeSpan.TotalSeconds - 10))
            {
                // Skips 10 s forward; within the last 10 s it jumps to the end, which the state
                // handler then treats as finished.
                ItemPlayer.Position = ItemPlayer.Position + TimeSpan.FromSeconds(10);
            }
            else
                ItemPlayer.Position = TimeSpan.FromSeconds(ItemPlayer.NaturalDuration.TimeSpan.TotalSeconds);

        }

        /// <summary>
        /// Previous Media ItemPlayer 
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">Event arguments.</param>
        void ButtonPrevious_Click(object sender, RoutedEventArgs e)
        {
            //If Last x Seconds, Set to Player from Start.
            if (ItemPlayer.Position > TimeSpan.FromSeconds(10))
                ItemPlayer.Position = ItemPlayer.Position - TimeSpan.FromSeconds(10);
            else
                ItemPlayer.Position = TimeSpan.FromSeconds(0);
        }

        /// <summary>
        /// Show message
        /// </summary>

        void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("You will do.");
        }

        /// <summary>
        /// Play First Track in Play list
        /// </summary>

        void ButtonFirst_Click(object sender, RoutedEventArgs e)
        {

            // fileType is set before SetImageForAdv so the audio picture is shown for this preset.
            this.fileType = "Music";
            SetImageForAdv();
            this.filePath = "NhuDaDauYeu.wma";
            // UriKind.Relative resolves the file against the package location; an absolute address
            // would throw here.
            ItemPlayer.Source = new Uri(filePath, UriKind.Relative);
            this.Title.Text = "MR. DAM VINH HUNG";
        }

        /// <summary>
        /// Play Last Track in Play List
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">Event arguments.</param>
        void ButtonLast_Click(object sender, RoutedEventArgs e)
        {
            this.fileType = "Music";
            SetImageForAdv();
            this.filePath = "EmNhoAnhNhieuHon.mp3";
            ItemPlayer.Source = new Uri(filePath, UriKind.Relative);
            this.Title.Text = "MRS. CAM LY";
        }

        /// <summary>
        /// Show message
        /// </summary>
        /// <param name="sender">Sender of this event.</param>
        /// <param name="e">Event arguments.</param>
        void ButtonRepeat_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("You will do.");
        }
       
        #endregion
    }
}
