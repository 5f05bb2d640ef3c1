/*
 * Builds the page by putting an ImageFlick control into its layout root and starting the image
 * display.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace SilverlightApplicationImageFlick
{
  public partial class Page : UserControl
  {
    private ImageFlick imageFlick;

    public Page()
    {
      InitializeComponent();
      imageFlick = new ImageFlick();
      // Index 0 puts the control first, so later children of the layout root draw on top of it.
      LayoutRoot.Children.Insert(0, imageFlick);
      imageFlick.Start();
    }
  }
}
