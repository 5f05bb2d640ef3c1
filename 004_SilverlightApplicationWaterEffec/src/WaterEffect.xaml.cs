/*
 * Stacks fifteen enlarged copies of one image above an unclipped base copy, each shown only
 * through a circular clip. The constructor builds the layers and records pointer moves as a target
 * point; each rendered frame, capped at 24 per second, pans every layer and eases its circle
 * toward that point, outer layers trailing more.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Browser;
using System.Windows.Resources;

namespace SilverlightApplicationWaterEffect
{
    public partial class WaterEffect : UserControl
    {
        string imagePath = "images/image1.jpg";
        double imageWidth = 550;
        double imageHeight = 400;
        /// <summary>
        /// Layer i has scale 1 + 0.05i and clip radius 5 + 4i, so the last of 15 is 1.7 times size
        /// with radius 61.
        /// </summary>
        double initialRadius = 5;
        double radiusIncrement = 4;
        int layerCount = 15;
        double layerScale = 0.05;
        /// <summary>
        /// Layer i moves its circle a 0.85^i fraction of the way each frame: all of it for layer 0,
        /// about 0.10 for the last.
        /// </summary>
        double springMovement = 1;
        double springDrag = 0.85;
        int framePerSecond = 24;
        Point targetPoint;
        Image[] images = null;

        public WaterEffect()
        {
            InitializeComponent();
            images = new Image[layerCount];
            targetPoint = new System.Windows.Point(imageWidth / 2, imageHeight / 2);
            AddImages();
            this.MouseMove += new MouseEventHandler(WaterEffect_MouseMove);
            Application.Current.Host.Settings.MaxFrameRate = this.framePerSecond;
            CompositionTarget.Rendering +=new EventHandler(CompositionTarget_Rendering);
        }

        void WaterEffect_MouseMove(object sender, MouseEventArgs e)
        {
            targetPoint.X = e.GetPosition(this).X;
            targetPoint.Y = e.GetPosition(this).Y;
        }

        void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            double spring = this.springMovement;
            for (int i = 0; i < images.Length; i++)
            {
                Image image = images[i];
                // Pans by (scale - 1) times the pointer, keeping edges aligned with the base
                // image; scale 1.05 at X = 275 gives -13.75, matching the initial centring.
                double left = -(image.Width - imageWidth) / imageWidth * targetPoint.X;
                double top = -(image.Height - imageHeight) / imageHeight * targetPoint.Y;
                image.SetValue(Canvas.LeftProperty, left);
                image.SetValue(Canvas.TopProperty, top);
                EllipseGeometry clip = image.Clip as EllipseGeometry;
                Point center = clip.Center;
                // The clip centre uses the layer's own coordinates, so the pointer is shifted by
                // the layer offset first.
                center.X += (targetPoint.X - left - center.X) * spring;
                center.Y += (targetPoint.Y - top - center.Y) * spring;
                clip.Center = center;
                image.Clip = clip;
                spring = spring * this.springDrag;
            }

        }

        private void AddImages()
        {
            double radius = initialRadius;
            double scale = 1.0;
            ImageSource imageSource = new BitmapImage(new Uri(imagePath, UriKind.Relative));
            for (int i = 0; i < this.layerCount; i++)
            {
                EllipseGeometry clip = new EllipseGeometry();
                clip.Center = new System.Windows.Point(0, 0);
                clip.RadiusX = radius;
                clip.RadiusY = radius;
                double left = this.imageWidth * (1.0 - scale) / 2;
                double top = this.imageHeight * (1.0 - scale) / 2;
                Image image = new Image();
                image.Source = imageSource;
                image.Width = imageWidth * scale;
                image.Height = imageHeight * scale;
                image.SetValue(Canvas.LeftProperty, left);
                image.SetValue(Canvas.TopProperty, top);
                image.Clip = clip;
                images[i]=image;
                // Index 0 puts each larger layer beneath earlier ones, so the smallest circle
                // draws on top.
                this.LayoutRoot.Children.Insert(0, image);
                scale += layerScale;
                radius += radiusIncrement;
            }
            // Inserted last at index 0, so it sits under every layer.
            Image baseImage = new Image();
            baseImage.Source = imageSource;
            this.LayoutRoot.Children.Insert(0, baseImage);
        }
    }
}
