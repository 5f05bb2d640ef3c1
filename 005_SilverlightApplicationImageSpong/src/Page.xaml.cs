/*
 * Builds the page from its markup and adds one ImageSponge at (50, 50); Canvas.Left and Canvas.Top
 * only position it if LayoutRoot is a Canvas.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace SilverlightApplicationImageSponge
{
    public partial class Page : UserControl
    {
        public Page()
        {
            InitializeComponent();

            ImageSponge imageSponge = new ImageSponge();
            imageSponge.SetValue(Canvas.LeftProperty, 50.0);
            imageSponge.SetValue(Canvas.TopProperty, 50.0);
            LayoutRoot.Children.Add(imageSponge);
        }

    }
}
