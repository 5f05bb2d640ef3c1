/*
 * Adds a single ImageElastic control to the layout root after the XAML is initialised.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace SilverlightApplicationImageElastic
{
    public partial class Page : UserControl
    {
        public Page()
        {
            InitializeComponent();

            LayoutRoot.Children.Add(new ImageElastic());
        }
    }
}
