using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace SilverlightApplicationImageFlick
{
  /// <summary>
  /// Display images and every now and then flick a new image to a random place
  /// </summary>
  public partial class ImageFlick : UserControl
  {
    private Rectangle coverImage;
    private DispatcherTimer dispatcherTimer;

    #region Private Members
    //width and height of the image. it should be the same as the zone width and heigh of the assigned to the image flick
    private double zoneWidth = 549;
    private double zoneHeight = 399;

    //number of rows and columns you want to display. please match them with your images
    private int numberOfColumns = 3;
    private int numberOfRows = 3;

    //border thickness. If you would like to have a boarder on each small image its thickness should be defined here the size which includes the border
    private int thicknessBorder = 2;

    //the border color
    private Color borderColor = Colors.White;

    private double gridWidth = 0;
    private double gridHeight = 0;

    //defines what you want to assign to each one of small image. you can have different format for each one. however the index must to be increased by 1 from left to right then from top to bottom
    private string imageFormat = "./images/image{0:D1}.jpg";

    //thes constant defines how you want to display the flicked image. this quantity will be added to the opacity of the
    //flicked image every 1/24 sec. 
    private double incrementNumber = 0.03;

    //this defines how fast you want to make the flicked image back to the original sizes. you should 
    //adjust this number base on incrementNumber. the faster you want the image back to original size the bigger it should be (maximum 1).
    private double decrementNumber = 0.2;

    //the number of frame you want to keep the flicked image in the original place before you start reducing the size. 
    private int frameWait = 20;

    //the time interval you want to keep the image flicked after making it appeare in the
    //flicked position before hiding the image and flick another one.
    private TimeSpan timeWait = new TimeSpan(0, 0, 4);
    private int counter = 0;

    private List<Image> images = new List<Image>();
    private bool reverseX = false;
    private bool reverseY = false;
    #endregion //Private Members

    public ImageFlick()
    {
      InitializeComponent();

      // Insert code required on object creation below this point.
      gridWidth = zoneWidth / numberOfColumns;
      // Cell size; with the defaults this is 549/3 = 183 by 399/3 = 133.
      gridHeight = zoneHeight / numberOfRows;
    }

    private void DispatcherTimer_Tick(object sender, EventArgs e)
    {
      Int32 tickcount = (Int32)DateTime.Now.Ticks;
      Random random = new Random(tickcount);
      // NextDouble is below 1, so pos falls in 0..8 for a 3x3 grid.
      int pos = (int)(numberOfColumns * numberOfRows * random.NextDouble());
      Image image = images[pos];
      ImageBrush brush = new ImageBrush();
      brush.ImageSource = image.Source;
      coverImage.Fill = brush;

      int posHor = pos % numberOfColumns;
      int posVer = pos / numberOfColumns;
      // The cover spans two cells from its top-left corner, so a pick in the last column or row
      // starts one cell back and is flagged to shrink toward that edge. This needs at least two
      // columns and two rows.
      if (posHor == numberOfColumns - 1)
      {
        posHor = numberOfColumns - 2;
        reverseX = true;
      }
      else
      {
        reverseX = false;
      }

      if (posVer == numberOfRows - 1)
      {
        posVer = numberOfRows - 2;
        reverseY = true;
      }
      else
      {
        reverseY = false;
      }


      // Two cells less one border: 2*183-2 = 364 by 2*133-2 = 264.
      coverImage.Width = gridWidth * 2 - thicknessBorder;
      coverImage.Height = gridHeight * 2 - thicknessBorder;
      coverImage.Opacity = 0;
      // For example, pos 4 gives posHor 1, so Left = 183 + 2 = 185.
      coverImage.SetValue(Canvas.LeftProperty, posHor * gridWidth + thicknessBorder);
      coverImage.SetValue(Canvas.TopProperty, posVer * gridHeight + thicknessBorder);
      counter = 0;
    }

    private void CompositionTarget_Rendering(object sender, EventArgs e)
    {
      if (coverImage.Opacity < 1)
      {
        // At 0.03 per frame, 34 frames (about 1.4 s at 24 fps) reach full opacity.
        coverImage.Opacity += incrementNumber;
      }
      else
      {
        // Post-increment: shrinking begins on the 22nd opaque frame, after frameWait+1 held
        // frames.
        if (counter++ > frameWait)
        {
          double targetWidth = gridWidth - thicknessBorder;
          double targetHeight = gridHeight - thicknessBorder;
          // Each frame closes 20% of the remaining gap, so a width of 364 heading to 181 becomes
          // 327.4. The size nears the cell but never exactly reaches it.
          coverImage.Width += (targetWidth - coverImage.Width) * decrementNumber;
          coverImage.Height += (targetHeight - coverImage.Height) * decrementNumber;
        }
        if (reverseX == true)
        {
          // Pins the right edge at 549 while shrinking; the final Left of 549-181 = 368 matches
          // the last column's image.
          coverImage.SetValue(Canvas.LeftProperty, gridWidth * numberOfColumns - coverImage.Width);
        }
        if (reverseY == true)
        {
          coverImage.SetValue(Canvas.TopProperty, gridHeight * numberOfRows - coverImage.Height);
        }

      }
    }

    private void AddImages()
    {
      for (int j = 0; j < numberOfRows; j++)
      {
        for (int i = 0; i < numberOfColumns; i++)
        {
          int pos = j * numberOfColumns + i;
          Image image = new Image();
          image.Source = new BitmapImage(new Uri(string.Format(imageFormat, pos), UriKind.Relative));
          image.Width = gridWidth - thicknessBorder;
          image.Height = gridHeight - thicknessBorder;
          Border border = new Border();
          border.BorderBrush = new SolidColorBrush(borderColor);
          border.BorderThickness = new Thickness(thicknessBorder);
          border.SetValue(Canvas.LeftProperty, gridWidth * i);
          border.SetValue(Canvas.TopProperty, gridHeight * j);
          border.Child = image;
          LayoutRoot.Children.Add(border);
          images.Add(image);
        }
      }

      coverImage = new Rectangle();
      coverImage.Width = gridWidth - thicknessBorder;
      coverImage.Height = gridHeight - thicknessBorder;
      coverImage.RenderTransform = new ScaleTransform { ScaleX = 1, CenterY = 1 };

      // Added last so the cover draws above every cell.
      LayoutRoot.Children.Add(coverImage);
    }
    public void Start()
    {
      // Must run first, because both handlers hooked below read coverImage and images.
      AddImages();
      // Fade and shrink steps are counted per frame, so this cap sets their speed; it applies to
      // the whole plug-in.
      Application.Current.Host.Settings.MaxFrameRate = 24;
      CompositionTarget.Rendering += new EventHandler(CompositionTarget_Rendering);
      dispatcherTimer = new DispatcherTimer();
      dispatcherTimer.Interval = timeWait;
      dispatcherTimer.Tick += new EventHandler(DispatcherTimer_Tick);
      dispatcherTimer.Start();
    }

  }
}
