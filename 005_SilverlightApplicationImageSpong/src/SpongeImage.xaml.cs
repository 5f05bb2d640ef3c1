/*
 * Splits a 460 by 460 photo into a 5 by 5 grid of GridImage tiles, scatters them on a left click
 * and springs them back on a timer. breakImage needs LayoutRoot, so it runs after
 * InitializeComponent. Each timer tick moves every tile toward its home by a spring term plus a
 * damped share of its previous step, and snaps it home once that step falls below LIMIT. A click
 * only sets positions, and the timer does all of the return motion.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace SilverlightApplicationImageSponge
{
    public partial class ImageSponge : UserControl
    {
        private static string IMAGE = "./photo/silverlight.jpg";

        private static double IMAGE_WIDTH = 460.0;
        private static double IMAGE_HEIGHT = 460.0;

        private static int NUM_COLUMN = 5;
        private static int NUM_ROW = 5;

        private static double SPRINESS = 0.4;
        private static double DECAY = 0.7;

        private static double SPONGE_MIN = 80.0;
        private static double SPONGE_MAX = 400.0;

        private static double LIMIT = 0.1;

        private static int FPS = 24;

        /// <summary>
        /// 460 / 5 gives tiles 92 pixels wide and high.
        /// </summary>
        double _gridWidth = IMAGE_WIDTH / NUM_COLUMN;
        double _gridHeight = IMAGE_HEIGHT / NUM_ROW;

        System.Windows.Threading.DispatcherTimer _timer = new System.Windows.Threading.DispatcherTimer();
        List<GridImage> _gridImages = new List<GridImage>();

        public ImageSponge()
        {
            InitializeComponent();

            breakImage(IMAGE);

            this.MouseLeftButtonDown += new MouseButtonEventHandler(ImageSponge_MouseLeftButtonDown);

            _timer = new System.Windows.Threading.DispatcherTimer();
            // Integer division gives 41 ms, so ticks run at just over 24 per second.
            _timer.Interval = new TimeSpan(0, 0, 0, 0, 1000 / FPS);
            _timer.Tick += new EventHandler(_timer_Tick);
            _timer.Start();
        }

        void _timer_Tick(object sender, EventArgs e)
        {
            for (int i = 0; i < _gridImages.Count; i++)
            {
                GridImage gridImage = _gridImages[i];
                // Only the X offset drives the step, and Y gets the same step, which works because
                // a click moves X and Y by the same amount. Example: X is 100 past home with Decay
                // 0, so theta is -40 and X ends 60 past home; on the next tick theta is -24 + (-40
                // * 0.7) = -52.
                double theta = (gridImage.OriginalX - gridImage.X) * SPRINESS + gridImage.Decay * DECAY;

                // Snapping to the exact home and clearing Decay stops tiles from settling slightly
                // off their place.
                if (Math.Abs(theta) < LIMIT)
                {
                    gridImage.X = gridImage.OriginalX;
                    gridImage.Y = gridImage.OriginalY;
                    gridImage.Decay = 0;
                }
                else
                {
                    gridImage.X += theta;
                    gridImage.Y += theta;
                    gridImage.Decay = theta;
                }

                // Decay is used as an angle in degrees around the tile's top-left corner, so a -40
                // step tilts the tile by -40 degrees.
                RotateTransform rotate = new RotateTransform();
                rotate.Angle = gridImage.Decay;
                gridImage.RenderTransform = rotate;
            }
        }

        void ImageSponge_MouseLeftButtonDown(object sender, MouseEventArgs e)
        {
            // The seed is summed once per tile, so each new Random gets a different seed even if
            // the clock reading does not change inside the loop.
            int ticks = (int)DateTime.Now.Ticks;
            for (int i = 0; i < _gridImages.Count; i++)
            {
                GridImage gridImage = _gridImages[i];

                ticks += (int)DateTime.Now.Ticks;
                System.Random ran = new System.Random(ticks);

                // A random sign times a size from 80 up to 400. Draws of 0.3 and 0.5 give +1 * (80
                // + 320 * 0.5) = +240, which moves the tile 240 pixels right and down.
                double sponge = ((ran.NextDouble() < 0.5) ? 1 : -1) * (SPONGE_MIN + (SPONGE_MAX - SPONGE_MIN) * ran.NextDouble());
                gridImage.X = gridImage.OriginalX + sponge;
                gridImage.Y = gridImage.OriginalY + sponge;

            }
        }

        private void breakImage(string url)
        {
            for (int i = 0; i < NUM_COLUMN; i++)
            {
                for (int j = 0; j < NUM_ROW; j++)
                {
                    // i is the column and j is the row, so tile (2, 1) starts at (184, 92).
                    double originalX = i * _gridWidth;
                    double originalY = j * _gridHeight;

                    GridImage gridImage = new GridImage(url, originalX, originalY, _gridWidth, _gridHeight);
                    gridImage.X = originalX;
                    gridImage.Y = originalY;

                    gridImage.OriginalX = originalX;
                    gridImage.OriginalY = originalY;

                    _gridImages.Add(gridImage);

                    LayoutRoot.Children.Add(gridImage);
                }
            }
        }
    }
}
