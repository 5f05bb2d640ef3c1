/*
 * Drives a media player page: buttons and two sliders control the ItemPlayer media element, and a
 * 50 ms timer copies the playback position into the Status clock and the position slider while
 * media plays. The position slider holds a fraction of the natural duration, which is turned back
 * into a time when the mouse is released and when play resumes. Play/pause and mute state are read
 * back from the button labels ("||"/">" and "On"/"Off"), so those labels double as state. The
 * track buttons swap Source to fixed files, and MediaOpened then refreshes the total-time text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace SilverlightApplicationCustomMediaPlayer
{
    public partial class Page : UserControl
    {
        DispatcherTimer dispatcherTimer;
        /// <summary>
        /// Volume saved when muting and written back on unmute; it starts at 0.
        /// </summary>
        double volumeValue = 0;
        /// <summary>
        /// True while the left button is held on the position slider, so timer ticks do not
        /// overwrite the user's drag.
        /// </summary>
        bool IsSliderLocked = false;
        public Page()
        {
            InitializeComponent();
            sliderVolume.Maximum = 100;
            // The 1..100 slider range maps to player volume 0.01..1 through
            // SliderVolume_ValueChanged.
            sliderVolume.Minimum = 1;
            ItemPlayer.Volume = 0.5;
            dispatcherTimer = new DispatcherTimer();
            dispatcherTimer.Interval = TimeSpan.FromMilliseconds(50);
            dispatcherTimer.Tick += new EventHandler(DispatcherTimer_Tick);
            // Keeps the slider in step with the 0.5 starting volume: 0.5 * 100 = 50.
            sliderVolume.Value = ItemPlayer.Volume * 100;
            Title.Text = "Welcome to media-portal.example";
            String uri = @"WindowsMedia.wmv";
            ItemPlayer.Source = new Uri(uri, UriKind.Relative);
        }

        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            // A zero duration skips the update, so the division below is never by zero, and a
            // locked slider is left to the user.
            if (ItemPlayer.NaturalDuration.TimeSpan.TotalSeconds > 0 && IsSliderLocked == false)
            {
                Status.Text = String.Format("{0:00}:{1:00}:{2:00}", ItemPlayer.Position.Hours, ItemPlayer.Position.Minutes, ItemPlayer.Position.Seconds);
                // Writes a fraction of the clip, e.g. 30 s into a 120 s clip gives 0.25.
                sliderPosition.Value = ItemPlayer.Position.TotalSeconds / ItemPlayer.NaturalDuration.TimeSpan.TotalSeconds;
            }
        }

        private void ItemPlay_CurrentStateChanged(object sender, RoutedEventArgs e)
        {
            if (ItemPlayer.CurrentState == System.Windows.Media.MediaElementState.Playing)
            {
                dispatcherTimer.Start();
                this.ButtonPlay.Content = "||";
            }
            else
            {
                dispatcherTimer.Stop();
                this.ButtonPlay.Content = ">";
                // Once stopped exactly at the end, the slider is reset to 0 so the next Play click
                // seeks back to the start.
                if (ItemPlayer.NaturalDuration.HasTimeSpan && ItemPlayer.Position == ItemPlayer.NaturalDuration.TimeSpan)
                {
                    sliderPosition.Value = 0;
                    ItemPlayer.Stop();
                    this.ButtonPlay.Content = ">";
                }
            }
        }

        private void ButtonSpeaker_Click(object sender, RoutedEventArgs e)
        {
            // The button label is the only record of whether sound is muted.
            if (ButtonSpeaker.Content.ToString() == "On")
            {
                ButtonSpeaker.Content = "Off";
                // The player volume is what unmuting restores.
                volumeValue = ItemPlayer.Volume;
                ItemPlayer.IsMuted = true;
            }
            else
            {
                ItemPlayer.IsMuted = false;
                ButtonSpeaker.Content = "On";
                ItemPlayer.Volume = volumeValue;
            }
        }

        private void SliderVolume_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Slider value 50 becomes volume 0.5.
            ItemPlayer.Volume = e.NewValue / 100;
        }

        private void SliderPosition_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            IsSliderLocked = true;
        }

        private void SliderPosition_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            IsSliderLocked = false;
            // Seeks to the released slider fraction, e.g. 0.25 on a 120 s clip goes to 30 s.
            if (ItemPlayer.NaturalDuration.HasTimeSpan)
                ItemPlayer.Position = TimeSpan.FromSeconds(sliderPosition.Value * ItemPlayer.NaturalDuration.TimeSpan.TotalSeconds);
        }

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
                // Resuming first seeks to the slider fraction, which restarts from 0 after the
                // end-of-media reset.
                if (ItemPlayer.NaturalDuration.HasTimeSpan)
                    ItemPlayer.Position = TimeSpan.FromSeconds(sliderPosition.Value * ItemPlayer.NaturalDuration.TimeSpan.TotalSeconds);
                ItemPlayer.Play();
            }
        }

        private void ButtonIncrement_Click(object sender, RoutedEventArgs e)
        {
            // A 0.1 step on the 1..100 scale changes player volume by only 0.001.
            sliderVolume.Value = sliderVolume.Value + 0.1;
        }

        private void ButtonDecrement_Click(object sender, RoutedEventArgs e)
        {
            sliderVolume.Value = sliderVolume.Value - 0.1;
        }

        private void ButtonFullScreen_Click(object sender, RoutedEventArgs e)
        {
            // Flips the plug-in host between full screen and embedded.
            Application.Current.Host.Content.IsFullScreen = !Application.Current.Host.Content.IsFullScreen;
        }

        private void ItemPlayer_MediaOpened(object sender, RoutedEventArgs e)
        {
            double second = ItemPlayer.NaturalDuration.TimeSpan.TotalSeconds;
            double minute = 0;
            double hour = 0;
            // Splits the duration, e.g. 3725 s gives minute 62 and second 5, then hour 1 and
            // minute 2, shown as "01:02:05".
            if (second >= 60)
            {
                minute = Math.Floor(second / 60);
                second = second % 60;
            }
            if (minute >= 60)
            {
                hour = Math.Floor(minute / 60);
                minute = minute % 60;
            }
            FullTime.Text = String.Format("{0:00}:{1:00}:{2:00}", hour, minute, Math.Floor(second));
        }

        private void ButtonNext_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                String uri;
                try
                {
                    // Builds an absolute http address on the host and port of the current Source;
                    // Uri.Host throws for a relative Source, and the catch then falls back to a
                    // relative file name.
                    uri = "http://" + ItemPlayer.Source.Host + ":" + ItemPlayer.Source.Port.ToString();
                    uri = uri + @"/ClientBin/EmNhoAnhNhieuHon.mp3";
                    ItemPlayer.Source = new Uri(uri);
                    Title.Text = "EM NHO ANH NHIEU HON-CAM LY";
                }
                catch (Exception)
                {
                    uri = "EmNhoAnhNhieuHon.mp3";
                    ItemPlayer.Source = new Uri(uri, UriKind.Relative);
                    Title.Text = "EM NHO ANH NHIEU HON-CAM LY";
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Each fixed-track button sets a relative Source and a title; the new media's MediaOpened
        /// event then updates FullTime.
        /// </summary>
        private void ButtonPrevious_Click(object sender, RoutedEventArgs e)
        {
            String uri = "NhuDaDauYeu.wma";
            ItemPlayer.Source = new Uri(uri, UriKind.Relative);
            Title.Text = "NHU DA DAU YEU-DAM VINH HUNG";
        }

        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("You will do.");
        }

        private void ButtonFirst_Click(object sender, RoutedEventArgs e)
        {
            String uri = "CreaToon.wmv";
            ItemPlayer.Source = new Uri(uri, UriKind.Relative);
            Title.Text = "HOAT HINH";
        }

        /// <summary>
        /// Same pattern as the other fixed-track buttons, with its own file and title.
        /// </summary>
        private void ButtonLast_Click(object sender, RoutedEventArgs e)
        {
            String uri = "Masks.wmv";
            ItemPlayer.Source = new Uri(uri, UriKind.Relative);
            Title.Text = "HOAT HINH MASKS";
        }

        private void ButtonRepeat_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("You will do.");
        }
    }
}
