/*
 * Each GridImage shows one rectangular tile of a larger image at its own top-left corner. The
 * constructor loads the whole image, clips it to the tile's rectangle in image coordinates, then
 * shifts it left and up by the same offset so the visible part starts at (0, 0). X and Y read and
 * write Canvas.Left and Canvas.Top. The three public fields are set and read by ImageSponge to
 * move tiles and spring them back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace SilverlightApplicationImageSponge
{
    public class GridImage : Canvas
    {

        /// <summary>
        /// Last per-tick step written by ImageSponge's timer, which also uses it as the tile's
        /// rotation angle.
        /// </summary>
        public double Decay = 0;
        public double OriginalX = 0;
        public double OriginalY = 0;

        public GridImage(string url, double offsetX, double offsetY, double gridWidth, double gridHeight)
        {
            Image image = new Image();
            image.Source = new BitmapImage(new Uri(url, UriKind.Relative));

            RectangleGeometry rg = new RectangleGeometry();
            rg.Rect = new Rect(offsetX, offsetY, gridWidth, gridHeight);
            image.Clip = rg;

            // With offsetX 92 the clip starts at x 92 and the image sits at -92, so the clipped
            // part lands at the canvas origin.
            image.SetValue(Canvas.LeftProperty, -offsetX);
            image.SetValue(Canvas.TopProperty, -offsetY);

            Children.Add(image);
        }

        public double X
        {
            set { SetValue(Canvas.LeftProperty, value); }
            get { return (double)GetValue(Canvas.LeftProperty); }
        }

        public double Y
        {
            set { SetValue(Canvas.TopProperty, value); }
            get { return (double)GetValue(Canvas.TopProperty); }
        }
    }
}
