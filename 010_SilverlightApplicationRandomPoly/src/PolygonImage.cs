/*
 * Wraps a Polygon shape and gives it a spring-like grow-in effect. An empty Storyboard with a
 * short Duration acts as a frame timer. Each Completed event moves a shared ScaleTransform toward
 * scale 1 and restarts the storyboard, until the step becomes tiny. DrawPolygon builds the regular
 * shape's points and fill, and StartAnimation then collapses the scale to zero and starts the
 * loop.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace SilverlightApplicationRandomPolygon
{
    public class PolygonImage
    {
        private Storyboard storyBoard;
        private double springnessSpeed = 0.2;
        private double bounceSpeed = 0.8;
        private double limitStep = 0.005;
        private double springnessTemp = 0;


        public Polygon Polygon;
        private int framePerSecond = 24;
        /// <summary>
        /// CenterX and CenterY are left at 0, the circle centre used by DrawPolygon, so the shape
        /// grows out from its centre.
        /// </summary>
        private ScaleTransform scaleTransform = new ScaleTransform();
        public PolygonImage()
        {
            Polygon = new Polygon();
            storyBoard = new Storyboard();
            // Set the Duration on the StoryBoard
            storyBoard.Duration = TimeSpan.FromMilliseconds(1000 /framePerSecond);

            // Attach a method to be run when the storyboard completes
            storyBoard.Completed += new EventHandler(StoryBoard_Completed);
        }

        void StoryBoard_Completed(object sender, EventArgs e)
        {
            // This is a damped spring: the step keeps 80% of the previous step plus 20% of the
            // distance left to scale 1. Starting from 0, the first step is 0.2 (scale 0.2), then
            // 0.16+0.16=0.32 (scale 0.52), so the shape overshoots past 1 and bounces back.
            springnessTemp = springnessTemp * bounceSpeed + (1 - scaleTransform.ScaleX) * springnessSpeed;
            // Once a step falls below 0.005, the scale snaps to exactly 1 and the loop ends.
            if (Math.Abs(springnessTemp) < limitStep)
            {
                scaleTransform.ScaleX = 1;
                scaleTransform.ScaleY = 1;
                Polygon.RenderTransform = scaleTransform;
                storyBoard.Stop();
            }
            else
            {
                scaleTransform.ScaleX += springnessTemp;
                scaleTransform.ScaleY += springnessTemp;
                Polygon.RenderTransform = scaleTransform;
                storyBoard.Begin();
            }
        }
        public void StartAnimation()
        {
            // springnessTemp is not reset here, so a step left over from an earlier run carries
            // into this one.
            scaleTransform.ScaleX = 0;
            scaleTransform.ScaleY = 0;
            Polygon.RenderTransform = scaleTransform;
            storyBoard.Begin();
        }


        public void DrawPolygon(int corner, double radius, Color color)
        {
            Polygon.Points.Clear();
            Polygon.Fill = new SolidColorBrush(color);
            for (int i = 0; i < corner; i++)
            {
                // Vertices are spaced evenly on a circle around the local origin, with y negated
                // because screen y grows downward. With corner 4 the angles are 90°, 180°, 270°
                // and 360°, and the first point is (0, -radius).
                double angle = (2 * Math.PI / corner) * (i + 1);
                double x = Math.Cos(angle) * radius;
                double y = -Math.Sin(angle) * radius;
                System.Windows.Point newPoint = new System.Windows.Point(x, y);
                Polygon.Points.Add(newPoint);
            }

        }

    }
}
