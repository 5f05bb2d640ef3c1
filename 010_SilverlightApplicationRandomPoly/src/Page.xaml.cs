/*
 * Sets up the page and puts one RandomPolygon control into its LayoutRoot, where that control
 * draws and animates everything itself.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;

namespace SilverlightApplicationRandomPolygon
{
    public partial class Page : UserControl
    {
        public Page()
        {
            InitializeComponent();

            RandomPolygon randomPolygon = new RandomPolygon();
            this.LayoutRoot.Children.Add(randomPolygon);

        }
    }
}
