/*
 * Shows an image either whole or cut into a 5 by 5 grid of tiles, and flips the tiles one after
 * another on a timer. ShowImage stops any running animation, clears the canvas and tile list, and
 * rebuilds them. Play resets the shared counter and starts the timer. Each tick advances that
 * counter and updates every tile whose turn has come. Play and the ticks index the tile list, so
 * ShowImage with breakApart true must be called first.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace SilverlightApplicationImageFlip
{
    public class ImageAnimator : Canvas
    {
        private double imageWidth = 550;
        private double imageHeight = 400;

        private int numberOfColumns = 5;
        private int numberOfRows = 5;

        /// <summary>
        /// Tile size, set in the constructor: 550/5 = 110 wide by 400/5 = 80 high.
        /// </summary>
        private double gridWidth = 0;
        private double gridHeight = 0;

        private static double moveSpeed = 5;
        /// <summary>
        /// Delay, in counter units, between one tile starting and the next: tile n starts when
        /// counter reaches 10n.
        /// </summary>
        private static double differenceMove = 10;

        private static int framePerSecond = 24;
        /// <summary>
        /// Flip angle in degrees; it grows by moveSpeed each tick.
        /// </summary>
        private double counter = 0;
        private bool reverse = false;

        private DispatcherTimer dispatcherTimer = new DispatcherTimer();
        private List<Rectangle> gridImages = new List<Rectangle>();

        public ImageAnimator()
        {
            gridWidth = imageWidth / numberOfColumns;
            gridHeight = imageHeight / numberOfRows;

            dispatcherTimer = new DispatcherTimer();
            // Integer division gives 41 ms, roughly 24 ticks per second.
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 1000 / framePerSecond);
            dispatcherTimer.Tick += new EventHandler(DispatcherTimer_Tick);
        }

        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            for (int i = 0; i < numberOfColumns; i++)
            {
                for (int index = 0; index < numberOfRows; index++)
                {
                    // Uses the same column-major order that BreakImage adds tiles in, so the index
                    // matches the tile's grid position.
                    int currentIndex = i * numberOfRows + index;
                    Rectangle rect = gridImages[currentIndex];
                    if (reverse)
                    {
                        // Reverse turns each tile through 180 degrees. ScaleX = -cos runs from -1
                        // (mirrored) through 0 at 90 to 1 at 180. For example, tile 3 starts at
                        // counter 30, is edge-on at 120 and done at 210. Tile 24 finishes at 420,
                        // which is 84 ticks or about 3.4 s.
                        if (counter - differenceMove * currentIndex >= 0 && counter - differenceMove * currentIndex <= 180)
                        {
                            double degree = -Math.Cos((counter - differenceMove * currentIndex) / 180 * Math.PI);
                            ScaleTransform transform = new ScaleTransform();
                            transform.CenterX = rect.Width / 2;
                            transform.ScaleX = degree;
                            rect.RenderTransform = transform;
                            rect.Opacity = degree;
                        }
                    }
                    else
                    {
                        // Forward covers only 90 degrees, so each tile shrinks from full width and
                        // opacity to zero. Tile 24 ends at counter 330.
                        if (counter >= differenceMove * currentIndex && counter - differenceMove * currentIndex <= 90)
                        {
                            double degree = Math.Cos((counter - differenceMove * currentIndex) / 180 * Math.PI);
                            ScaleTransform transform = new ScaleTransform();
                            transform.CenterX = rect.Width / 2;
                            transform.ScaleX = degree;
                            rect.RenderTransform = transform;
                            rect.Opacity = degree;
                        }
                    }
                }
            }
            // The timer is not stopped here. Once every tile is past its window, ticks change
            // nothing until ShowImage stops the timer.
            counter += moveSpeed;
        }

        public void Play(bool reverse)
        {
            counter = 0;
            this.reverse = reverse;
            // Hides all tiles so the ones not yet reached stay invisible until their window
            // begins.
            if (reverse)
            {
                for (int i = 0; i < numberOfColumns; i++)
                {
                    for (int index = 0; index < numberOfRows; index++)
                    {
                        Rectangle rect = gridImages[i * numberOfRows + index];
                        rect.Opacity = 0;
                    }
                }
            }
            dispatcherTimer.Start();
        }

        public void ShowImage(string url, bool breakApart)
        {
            // Stopped before clearing so that a tick cannot index the emptied tile list.
            dispatcherTimer.Stop();
            RemoveAllChildren();
            if (breakApart)
            {
                BreakImage(url);
            }
            else
            {
                System.Windows.Controls.Image imageClip = new System.Windows.Controls.Image();
                imageClip.Source = new BitmapImage(new Uri(url, UriKind.Relative));
                this.Children.Add(imageClip);
            }
        }

        private void BreakImage(string url)
        {
            for (int i = 0; i < numberOfColumns; i++)
            {
                for (int index = 0; index < numberOfRows; index++)
                {
                    double x = i * gridWidth;
                    double y = index * gridHeight;
                    Rectangle rect = new Rectangle();
                    rect.Width = gridWidth;
                    rect.Height = gridHeight;
                    rect.SetValue(Canvas.LeftProperty, x);
                    rect.SetValue(Canvas.TopProperty, y);
                    ImageBrush imgBrush = new ImageBrush();
                    imgBrush.ImageSource = new BitmapImage(new Uri(url, UriKind.Relative));
                    TranslateTransform translateTransform = new TranslateTransform();
                    // RelativeTransform works in units of the tile's size. Shifting by -i, -index
                    // moves the unstretched, top-left-aligned image back by i tile widths and
                    // index tile heights. For example, tile (2,1) sits at (220,80) and shows the
                    // image region starting at (220,80).
                    translateTransform.X = -i;
                    translateTransform.Y = -index;
                    imgBrush.RelativeTransform = translateTransform;
                    imgBrush.AlignmentX = AlignmentX.Left;
                    imgBrush.AlignmentY = AlignmentY.Top;
                    imgBrush.Stretch = Stretch.None;
                    rect.Fill = imgBrush;
                    gridImages.Add(rect);
                    this.Children.Add(rect);
                }
            }
        }

        private void RemoveAllChildren()
        {
            while (this.Children.Count > 0)
            {
                this.Children.RemoveAt(0);
            }
            while (gridImages.Count > 0)
            {
                gridImages.RemoveAt(0);
            }
        }
    }
}
