/*
 * Shows a rotating list of phrases one letter at a time, with each letter drawn by a TextEffect
 * placed on the Cover canvas. A fast timer adds the next letter of the current phrase on each
 * tick. A slow timer clears Cover and moves on to the next phrase. Both handlers share
 * textCounter, which picks the phrase, and textIndex, which picks the letter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Collections.Generic;

namespace SilverlightApplicationTextEffect
{
    public partial class Page : UserControl
    {
        public Page()
        {
            InitializeComponent();
            Start();
        }

        #region private parameters
        //coming up text
        private string[] textToSlide = new string[]
                                   {
                                       "Silverlight 3.0",
                                       "Expression Blend 3.0",
                                       "Deep Zoom Composer",
                                       "ASP.NET and Silverlight 3.0",
                                       "WPF and Silverlight 3.0",
                                       "SQL Server Database"
                                   };

        /// <summary>
        /// Gap and slot width in pixels, used by AddText to centre the row of letters.
        /// </summary>
        private double textSpace = 14.0;
        private double textWidth = 12.0;

        private int textCounter = 0;
        private int textIndex = 0;

        private List<TextEffect> textElements = new List<TextEffect>();

        private int framePerSecond = 25;
        private DispatcherTimer startTextTimer = new DispatcherTimer();

        #endregion

        #region Timer

        private int timerForWait = 5;
        private DispatcherTimer textTimer = new DispatcherTimer();

        #endregion

        #region Class Funcitons

        private void TimerTick(object sender, EventArgs e)
        {
            RemoveAllObjects();
            textIndex = 0;
            // The modulo wraps back to the first phrase after the last, so with six phrases 5
            // becomes 0.
            textCounter = (textCounter + 1) % textToSlide.Length;
        }
        
        private void StartTextTimerTick(object sender, EventArgs e)
        {
            string text = textToSlide[textCounter];
            // textIndex keeps rising after the whole phrase is shown, so this check makes later
            // ticks do nothing until TimerTick resets it.
            if (textIndex < text.Length)
            {
                AddText(textIndex, text, text.Length);
            }
            textIndex++;
        }

        private void RemoveAllObjects()
        {
            while (Cover.Children.Count > 0)
            {
                UIElement element = Cover.Children[0];

                // Each effect's own timer is stopped before it leaves the canvas, so its tick
                // handler no longer runs.
                if (element is TextEffect)
                {
                    ((TextEffect)element).Stop();
                    Cover.Children.Remove(element);
                }
            }
        }

        private void AddText(int index, string text, int textCount)
        {
            // n letters take n slots plus n-1 gaps, so 15 letters take 15*12 + 14*14 = 376, and
            // startLeft is half of the width that remains.
            double totalTextWidth = textCount * textWidth + (textCount - 1) * textSpace;
            double startLeft = (this.Width - totalTextWidth) / 2.0;

            TextEffect textObj = new TextEffect(text.Substring(index, 1));
            textObj.SetValue(Canvas.LeftProperty, startLeft + (textWidth + textSpace) * index);
            textObj.SetValue(Canvas.TopProperty, this.Height / 2.0);
            textObj.Start();
            Cover.Children.Add(textObj);
        }

        private void Start()
        {
            startTextTimer = new DispatcherTimer();
            // 1000/25 gives a 40 ms tick, so a 15-letter phrase is laid out in 600 ms, well within
            // the 5000 ms phrase timer.
            startTextTimer.Interval = new TimeSpan(0, 0, 0, 0, 1000 / framePerSecond);
            startTextTimer.Tick += new EventHandler(StartTextTimerTick);
            startTextTimer.Start();

            textTimer = new DispatcherTimer();
            textTimer.Interval = new TimeSpan(0, 0, 0, 0, timerForWait * 1000);
            textTimer.Tick += new EventHandler(TimerTick);
            textTimer.Start();
        }

        #endregion
    }
}
