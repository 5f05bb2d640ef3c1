/*
 * Holds one tile of a picture and exposes its position on the parent canvas as X and Y. It also
 * carries the per-tick velocity that the animator applies.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SilverlightApplicationImageExplodent
{
    public class ImageCavas : Canvas
    {
        public double VelocityX = 0;
        public double VelocityY = 0;


        public ImageCavas(string url, double offsetX, double offsetY, double gridWidth, double gridHeight)
        {
            Image image = new Image();
            image.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(url, UriKind.Relative));
            var rectangleGeometry = new System.Windows.Media.RectangleGeometry();
            rectangleGeometry.Rect = new Rect(offsetX, offsetY, gridWidth, gridHeight);
            image.Clip = rectangleGeometry;
            // The clip is in the image's own coordinates, so shifting the image back by the offset
            // puts the clipped cell at 0,0. For example, the cell at 110,80 is drawn with the
            // image at -110,-80.
            image.SetValue(Canvas.LeftProperty, -offsetX);
            image.SetValue(Canvas.TopProperty, -offsetY);

            Children.Add(image);
        }
        public double X
        {
            get
            {
                return (double)GetValue(Canvas.LeftProperty);
            }
            set
            {
                SetValue(Canvas.LeftProperty, value);
            }
        }

        public double Y
        {
            get
            {
                return (double)GetValue(Canvas.TopProperty);
            }
            set
            {
                SetValue(Canvas.TopProperty, value);
            }
        }
    }
}
