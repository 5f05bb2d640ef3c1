/*
 * Runs a slideshow over five pictures that changes every five seconds using two stacked animators.
 * The back animator shows the next picture whole. On each tick the front animator takes the
 * current picture, breaks it into tiles and lets them fall away, uncovering the next picture
 * behind it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace SilverlightApplicationImageExplodent
{
    public partial class ImageExplodent : UserControl
    {
        private static int viewSecond = 5;
        private string[] images = {
          "images/image1.jpg",
          "images/image2.jpg",
          "images/image3.jpg",
          "images/image4.jpg",
          "images/image5.jpg",
        };

        private ImageAnimator frontAnimator = new ImageAnimator();
        private ImageAnimator backAnimator = new ImageAnimator();

        private int counter = 0;
        private System.Windows.Threading.DispatcherTimer dispatcherTimer = new System.Windows.Threading.DispatcherTimer();

        public ImageExplodent()
        {
            InitializeComponent();

            dispatcherTimer = new System.Windows.Threading.DispatcherTimer();
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, viewSecond, 0);
            dispatcherTimer.Tick += new EventHandler(DispatcherTimer_Tick);
            dispatcherTimer.Start();

            // Adding order sets stacking: frontAnimator goes in last, so its tiles draw over
            // backAnimator's picture.
            LayoutRoot.Children.Add(backAnimator);
            LayoutRoot.Children.Add(frontAnimator);

            backAnimator.ShowImage(images[counter], false);

        }

        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            // The front animator gets the picture the back one has been showing, so the swap is
            // not visible until the tiles move.
            frontAnimator.ShowImage(images[counter], true);

            // The counter wraps after the last entry, so with five images 4 becomes 0.
            counter = ++counter % images.Length;

            backAnimator.ShowImage(images[counter], false);

            frontAnimator.Play();
        }
    }
}
