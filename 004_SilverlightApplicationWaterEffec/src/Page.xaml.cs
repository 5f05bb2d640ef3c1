/*
 * Builds the page from its markup, then adds one water effect control to the root layout panel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace SilverlightApplicationWaterEffect
{
    public partial class Page : UserControl
    {
        public Page()
        {
            InitializeComponent();

            LayoutRoot.Children.Add(new WaterEffect());
        }
    }
}
