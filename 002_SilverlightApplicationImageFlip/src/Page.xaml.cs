/*
 * Cycles through a fixed list of images using two stacked animators; the front one is added later,
 * so it is drawn over the back one. Every six seconds the back animator breaks up the current
 * image and collapses it while the front one flips in the next image. The image index wraps modulo
 * the list length.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace SilverlightApplicationImageFlip
{
    public partial class Page : UserControl
    {
        private string[] IMAGES = new string[] { "images/image1.jpg", "images/image2.jpg", "images/image3.jpg" };
        private ImageAnimator _frontAnimator = new ImageAnimator();
        private ImageAnimator _backAnimator = new ImageAnimator();
        private int _counter = 0;
        private static int VIEW_SECOND = 6;
        private DispatcherTimer _timer = new DispatcherTimer();

        public Page()
        {
            InitializeComponent();
            LayoutRoot.Children.Add(_backAnimator);
            LayoutRoot.Children.Add(_frontAnimator);
            // Start calls swapImage right away, which replaces this unbroken image.
            _backAnimator.ShowImage(IMAGES[_counter], false);
            Start();
        }

        void _timer_Tick(object sender, EventArgs e)
        {
            swapImage();
        }

        private void swapImage()
        {
            _backAnimator.ShowImage(IMAGES[_counter], true);
            // With three images, _counter goes 0, 1, 2, 0. The back animator always shows the
            // outgoing image and the front the incoming one.
            _counter = (_counter + 1) % IMAGES.Length;
            _frontAnimator.ShowImage(IMAGES[_counter], true);
            _frontAnimator.Play(true);
            _backAnimator.Play(false);
        }

        public void Start()
        {
            _timer = new DispatcherTimer();
            _timer.Interval = new TimeSpan(0, 0, 0, VIEW_SECOND, 0);
            _timer.Tick += new EventHandler(_timer_Tick);
            _timer.Start();
            // Runs the first swap at once instead of waiting for the first six-second tick.
            swapImage();
        }

    }
}
