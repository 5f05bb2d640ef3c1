/*
 * Runs a repeating cycle that draws up to fifty random translucent polygons onto LayoutRoot,
 * adding one per frame tick, then holds them, clears them and starts again. A frame timer checks
 * isAddingPolygon on each tick. While that flag is set, the tick sets up the next pooled
 * PolygonImage and starts its grow animation. When the counter reaches the pool size, the flag is
 * cleared and a six-second wait timer starts. Its tick removes every polygon, then resets the
 * counter and the flag. The same PolygonImage objects are reused on every cycle.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Collections.Generic;


namespace SilverlightApplicationRandomPolygon
{
    public partial class RandomPolygon : UserControl
    {
       private int totalPolygonToDisplay = 50;
        /// <summary>
        /// minAlpha and maxAlpha bound the fill alpha byte, so the alpha falls between 0 and 127.
        /// </summary>
        private double minAlpha = 0;
        private double maxAlpha = 128;
        private double minCorner = 3;
        private double maxCorner = 10;
        private double minRadius = 20;
        private double maxRadius = 150;
        private int waitPeriod = 6000;
        private DispatcherTimer waitTimer;
        private List<PolygonImage> polygonList = new List<PolygonImage>();
        private bool isAddingPolygon = false;
        private int polygonAddedCounter = 0;
        static int framePerSecond = 24;
        // for rendering frames per second
       DispatcherTimer dispatcherTimer = new DispatcherTimer();

        public RandomPolygon()
        {
            InitializeComponent();

            for (int i = 0; i < totalPolygonToDisplay; i++)
            {
                PolygonImage polygonImage = new PolygonImage();
                polygonList.Add(polygonImage);
            }
            // Setup the DispatcherTimer for framesPerSecond
            dispatcherTimer = new DispatcherTimer();
            // 1000 / 24 uses integer division and gives 41 ms, so the timer fires about 24.4 times
            // per second.
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 1000 / framePerSecond);
            dispatcherTimer.Tick += new EventHandler(DispatcherTimer_Tick);
            dispatcherTimer.Start();
           
            // Create the timer and attach an event handler

            waitTimer = new DispatcherTimer();
            waitTimer.Interval = new TimeSpan(0, 0, 0, 0, waitPeriod);
            waitTimer.Tick += new EventHandler(WaitTimer_Tick);

            // Start adding polygon
            StartAddingPolygon();
        }

       /// <summary>
       /// The timer stops itself first so that it fires only once per cycle; after the reset, the
       /// next frame tick starts adding again.
       /// </summary>
       private void WaitTimer_Tick(Object sender, EventArgs e)
        {
            waitTimer.Stop();
            ClearAllPolygons();
            StartAddingPolygon();
        }

        private void DispatcherTimer_Tick(Object sender, EventArgs e)
        {
            if (isAddingPolygon)
            {
                if (polygonAddedCounter < totalPolygonToDisplay)
                {
                    //seed
                    int seed = (int)(DateTime.Now.Ticks);
                    // The generator is reseeded from the clock's low 32 bits on each tick. The
                    // corner count is 3 + 7·NextDouble truncated, which gives 3 to 9: 0.5 gives
                    // 6.5, which becomes 6. The alpha byte falls in 0–127 and each colour channel
                    // in 0–254.
                    Random ran = new Random(seed);
                    //  parameters
                    // alpha
                    byte alpha = (byte)(minAlpha + (maxAlpha - minAlpha) * ran.NextDouble());
                    // Number of Corner
                    int corner = (int)(minCorner + Math.Round(maxCorner - minCorner) * ran.NextDouble());
                    // Radius
                    double radius = minRadius + (maxRadius - minRadius) * ran.NextDouble();
                    // x pos
                    double left = this.Width * ran.NextDouble();
                    // y pos
                    double top = this.Height * ran.NextDouble();
                    // color
                    byte r = (byte)(255 * ran.NextDouble());
                    byte g = (byte)(255 * ran.NextDouble());
                    byte b = (byte)(255 * ran.NextDouble());

                    // The counter doubles as the index into the pool, so each tick reconfigures
                    // the next PolygonImage in the list.
                    PolygonImage polygonImage = polygonList[polygonAddedCounter];
                    polygonImage.DrawPolygon(corner, radius, Color.FromArgb(alpha,r, g, b));
                    polygonImage.Polygon.SetValue(Canvas.LeftProperty, left);
                    polygonImage.Polygon.SetValue(Canvas.TopProperty, top);
                    polygonImage.Polygon.Fill = new SolidColorBrush(Color.FromArgb(alpha, r, g, b));
                    // Polygons stay children until ClearAllPolygons runs, so this check stops the
                    // same element from being added twice.
                    if (!this.LayoutRoot.Children.Contains(polygonImage.Polygon))
                        this.LayoutRoot.Children.Add(polygonImage.Polygon);
                    polygonImage.StartAnimation();
                    polygonAddedCounter++;
                }
                else
                {
                    // All fifty polygons are now shown; adding stops and the wait timer holds them
                    // for 6000 ms.
                    isAddingPolygon = false;
                    waitTimer.Start();
                }
            }
        }


        /// <summary>
        /// Setting the counter back to 0 makes the following ticks refill the pool from index 0.
        /// </summary>
        private void StartAddingPolygon()
        {
            polygonAddedCounter = 0;
            isAddingPolygon = true;
        }
        /// <summary>
        /// Each polygon is removed from LayoutRoot only if it is present there, and the
        /// PolygonImage objects stay in polygonList to be reused.
        /// </summary>
        private void ClearAllPolygons()
        {
            for (int i = 0; i < totalPolygonToDisplay; i++)
            {
                PolygonImage polygonImage = polygonList[i];
                if (this.LayoutRoot.Children.Contains(polygonImage.Polygon))
                    this.LayoutRoot.Children.Remove(polygonImage.Polygon);
            }
        }
		
		
    }
}
