/*
 * Shows one picture either whole or as a grid of tiles that fly apart. ShowImage clears the
 * canvas, then either adds the whole image or has BreakImage build tiles with random starting
 * velocities. The timer runs from construction, but MoveImage only steps the shared tile list once
 * Play has set isPlay. On each tick every tile moves by its velocity, and gravity is added to its
 * vertical speed.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace SilverlightApplicationImageExplodent
{
    public class ImageAnimator : Canvas
    {
        /// <summary>
        /// With 550 by 400 pixels and a 5 by 5 grid, each tile is 110 by 80.
        /// </summary>
        private double imageWidth = 550;
        private double imageHeight = 400;

        private int numberOfColumns = 5;
        private int numberOfRows = 5;

        private double velocityMinX = -5;
        private double velocityMaxX = 5;

        /// <summary>
        /// Both bounds are negative, so every tile starts moving upward.
        /// </summary>
        private double velocityMinY = -20;
        private double velocityMaxY = -10;

        /// <summary>
        /// Added to VelocityY each tick, so a tile starting at -15 rises for 10 ticks and then
        /// falls.
        /// </summary>
        private double numberOfGravity = 1.5;

        private double gridWidth = 0;
        private double gridHeight = 0;

        private bool isPlay = false;

        private int framePerSecond = 24;

        private System.Windows.Threading.DispatcherTimer dispatcherTimer = new System.Windows.Threading.DispatcherTimer();

        private List<ImageCavas> gridImages = new List<ImageCavas>();

        public ImageAnimator()
        {
            gridWidth = imageWidth / numberOfColumns;
            gridHeight = imageHeight / numberOfRows;

            dispatcherTimer = new System.Windows.Threading.DispatcherTimer();
            // Integer division gives 41 ms, about 24 ticks a second.
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 1000 / framePerSecond);
            dispatcherTimer.Tick += new EventHandler(DispatcherTimer_Tick);
            dispatcherTimer.Start();
        }

        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            if (isPlay)
            {

                MoveImage();
            }
        }

        public void Play()
        {
            isPlay = true;
        }
        public void ShowImage(string url, bool breakApart)
        {
            RemoveAllChildren();

            if(breakApart)
            {
                BreakImage(url);
            }
            else
            {
                isPlay = false;

                Image image = new Image();
                image.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(url, UriKind.Relative));
                Children.Add(image);

            }

        }

        private void BreakImage(string url)
        {
            int seed = (int)DateTime.Now.Ticks;

            for (int x = 0; x < numberOfColumns; x++)
            {
                for (int y = 0; y < numberOfRows; y++)
                {
                    seed += (int)DateTime.Now.Ticks;
                    // The seed grows by the tick count for each tile, so tiles built in the same
                    // instant still get different Random sequences.
                    Random random = new Random(seed);
                    double gridX = x * gridWidth;
                    double gridY = y * gridHeight;

                    // Each tile starts at its own cell, so together the tiles first look like the
                    // whole image.
                    var image = new ImageCavas(url, gridX, gridY, gridWidth, gridHeight);
                    image.X = gridX;
                    image.Y = gridY;
                    image.VelocityX = velocityMinX + (velocityMaxX - velocityMinX) * random.NextDouble();
                    image.VelocityY = velocityMinY + (velocityMaxY - velocityMinY) * random.NextDouble();

                    gridImages.Add(image);
                    Children.Add(image);
                }
            }
        }

        private void RemoveAllChildren()
        {
            while (Children.Count > 0)
            {
                Children.RemoveAt(0);
            }
            // Emptying the tile list as well keeps MoveImage from moving tiles of an earlier
            // picture.
            while (gridImages.Count > 0)
            {
                gridImages.RemoveAt(0);
            }
        }

        private void MoveImage()
        {
            for (int i = 0; i < gridImages.Count; i++)
            {
                var target = gridImages[i];
                target.X += target.VelocityX;
                target.Y += target.VelocityY;

                target.VelocityY = target.VelocityY + numberOfGravity;
            }
        }
    }
}
