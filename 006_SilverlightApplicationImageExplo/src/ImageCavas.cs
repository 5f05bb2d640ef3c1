using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SilverlightApplicationImageExplodent
{
    /// <summary>
    /// One tile of a picture: a canvas holding the full image, clipped and shifted so only one grid
    /// cell shows at the tile's origin.
    /// </summary>
    public class ImageCavas : Canvas
    {
        /// <summary>
        /// Pixels per frame, applied and changed by ImageAnimator.
        /// </summary>
        public double VelocityX = 0;
        public double VelocityY = 0;


        public ImageCavas(string url, double offsetX, double offsetY, double gridWidth, double gridHeight)
        {
            Image imageSource = new Image();
            imageSource.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(url, UriKind.Relative));
            var rectangelGeometry = new System.Windows.Media.RectangleGeometry();
            // The clip is in the image's own coordinates, so it keeps the cell at offsetX,
            // offsetY.
            rectangelGeometry.Rect = new Rect(offsetX, offsetY, gridWidth, gridHeight);
            imageSource.Clip = rectangelGeometry;
            // Shifting by the negative offset puts that cell at the tile's top-left; e.g. offset
            // 110,80 draws at 0,0.
            imageSource.SetValue(Canvas.LeftProperty, -offsetX);
            imageSource.SetValue(Canvas.TopProperty, -offsetY);

            Children.Add(imageSource);
        }
        /// <summary>
        /// X and Y read and write Canvas.Left and Canvas.Top, the tile's position in its parent
        /// canvas.
        /// </summary>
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
