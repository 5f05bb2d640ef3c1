/*
 * Animates one character as a count-up: it first shows the character ten code points below the
 * target, then steps the shown character up by one on each timer tick until it reaches the target.
 * Each step also leaves behind a copy that grows and fades on later ticks. Start must run first,
 * because it creates textBlock.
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
    public class TextEffect : Canvas
    {
        #region Constructor

        public TextEffect(String text)
        {
            textToSlide = text;
        }

        #endregion

        #region Private Parameters

        TextBlock textBlock;
        private double scaleIncrement = 0.3;
        private double alphaDecrement = 0.25;
        private double textWidth = 20.0;
        private double textHeight = 40.0;
        /// <summary>
        /// Start subtracts this from the target's code, so target code 83 starts at 73 and is
        /// reached after ten ticks.
        /// </summary>
        private int characterDecrement = 10;
        private double fontSize = 30.0;
        private string fontName = "Arial";
        private Color fontColor = Colors.Red;
        private String textToSlide = "";
        private List<TextBlock> textBlockList = new List<TextBlock>();

        private int framePerSecond = 24;
        private DispatcherTimer startDispatcherTimer = new DispatcherTimer();

        #endregion

        #region Class functions

        private void StartDispatcherTimer_Tick(object sender, EventArgs e)
        {
            // Existing copies expand before the new one is added, so a copy first grows on the
            // tick after it appears.
            ExpandTexts();
           
                int newCharAscii = Convert.ToInt16(textBlock.Text.ToCharArray()[0]);
                // Once the shown character equals the target, no more copies are added, but
                // ExpandTexts still runs on every tick.
                if (newCharAscii < Convert.ToInt16(textToSlide.ToCharArray()[0]))
                {
                    textBlock.Text = Convert.ToChar(newCharAscii + 1).ToString();
                    TextBlock newText = AddTexts(Convert.ToChar(newCharAscii + 1).ToString());
                    this.Children.Add(newText);
                    textBlockList.Add(newText);
                }
           
        }

        private void ExpandTexts()
        {
            for (int i = 0; i < textBlockList.Count; i++)
            {
                TextBlock expandText = textBlockList[i];
                ScaleTransform st = (ScaleTransform)expandText.RenderTransform;

                // Opacity drops by 0.25 per tick, so a copy is invisible after four ticks, when
                // its scale has reached 1 + 4*0.3 = 2.2.
                expandText.Opacity -= alphaDecrement;
                st.ScaleX += scaleIncrement;
                st.ScaleY += scaleIncrement;

                expandText.RenderTransform = st;

                // Removing and re-adding the copy moves it to the end of Children, which draws it
                // above the central textBlock.
                this.Children.Remove(expandText);
                this.Children.Add(expandText);

            }
        }

        private TextBlock AddTexts(String text)
        {
            TextBlock first = new TextBlock();
            first.Text = text;
            first.FontSize = fontSize;
            first.Foreground = new SolidColorBrush(fontColor);
            first.Width = textWidth;
            first.Height = textHeight;
            first.FontWeight = FontWeights.Bold;
            first.FontFamily = new FontFamily(fontName);
            first.TextAlignment = System.Windows.TextAlignment.Left;

            // Half-size offsets centre the block on the canvas origin, which Page sets to the
            // letter's slot.
            first.SetValue(Canvas.LeftProperty, -textWidth / 2.0);
            first.SetValue(Canvas.TopProperty, -textHeight / 2.0);

            // A centred origin makes the scaling grow outward from the middle of the text.
            first.RenderTransformOrigin = new Point(0.5, 0.5);
            ScaleTransform st = new ScaleTransform();
            first.RenderTransform = st;
            return first;


        }

        public void Start()
        {
            int firstCharAscii = Convert.ToInt16(textToSlide.ToCharArray()[0]) - characterDecrement;
            textBlock = AddTexts(Convert.ToChar(firstCharAscii).ToString());
            this.Children.Add(textBlock);

            startDispatcherTimer = new DispatcherTimer();
            startDispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 1000/framePerSecond);
            startDispatcherTimer.Tick += new EventHandler(StartDispatcherTimer_Tick);
            startDispatcherTimer.Start();
        }



        /// <summary>
        /// Only the timer halts; the child TextBlocks stay in place.
        /// </summary>
        public void Stop()
        {
            if (startDispatcherTimer != null)
            {
                startDispatcherTimer.Stop();
            }
        }
        #endregion
    }
}
