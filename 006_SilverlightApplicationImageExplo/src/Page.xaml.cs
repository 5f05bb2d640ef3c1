/*
 * Root page that puts one ImageExplodent slideshow into its layout root when it is constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace SilverlightApplicationImageExplodent
{
    public partial class Page : UserControl
    {
        public Page()
        {
            InitializeComponent();

            ImageExplodent explodent = new ImageExplodent();

            LayoutRoot.Children.Add(explodent);
        }
    }
}
