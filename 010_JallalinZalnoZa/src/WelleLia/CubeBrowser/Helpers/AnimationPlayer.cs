/*
 * Plays a fixed sequence of images. A Windows Forms timer advances a frame index and invalidates a
 * control, so that control's paint code can fetch the current image with GetFrame. Start and Stop
 * only switch the timer, and Stop also rewinds to the first frame.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Jallalin.ZalnoZa.Design;
using ImageLibraries = Jallalin.ZalnoZa.Design.ImageLibraries;

namespace WelleLia.CubeBrowser.Helpers
{
    public class AnimationPlayer
    {
        private List<Image> frames = new List<Image>();
        private int currentFrame = 0;
        private Timer timer;

        private Control invalidateControl;
        public Control InvalidateControl
        {
            get { return invalidateControl; }
            set { invalidateControl = value; }
        }

        private Rectangle invalidateRectangle;
        public Rectangle InvalidateRectangle
        {
            get { return invalidateRectangle; }
            set { invalidateRectangle = value; }
        }

        public AnimationPlayer(string path, int timeDelay, int noOfFrames)
        {
            timer = new Timer();
            timer.Interval = timeDelay;
            timer.Tick += new EventHandler(timer_Tick);
            
            for (int i=0; i<noOfFrames; i++)
            {
                // Frame files are named path plus a four-digit index and .png: path spin with i 7
                // gives spin0007.png.
                frames.Add(ImageLibraries.GeneralImages.LoadImage(path + String.Format("{0:0000}", i) + ".png"));
            }
        }

        void timer_Tick(object sender, EventArgs e)
        {
            currentFrame++;

            // Wraps around, so with 3 frames the index runs 0, 1, 2, 0.
            if (currentFrame >= frames.Count)
            {
                currentFrame = 0;
            }

            if (invalidateControl != null)
            {
                InvalidateControl.Invalidate();
            }
        }

        public void Start()
        {
            if (!timer.Enabled)
            {
                timer.Start();
            }
        }

        public void Stop()
        {
            if (timer.Enabled)
            {
                timer.Stop();
            }

            currentFrame = 0;
        }

        public Image GetFrame()
        {
            // With zero frames loaded, this indexing throws ArgumentOutOfRangeException.
            return frames[currentFrame];
        }
    }
}
