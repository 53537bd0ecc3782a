/*
 * A Windows Forms control that loops through a list of images on a timer. Each tick advances
 * currentFrame and invalidates the control. OnPaint draws the current frame into an off-screen
 * bitmap and copies it to the screen, and OnPaintBackground repaints that bitmap. Resizing marks
 * the bitmap stale, so the next paint allocates a new one at the new size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Timers;

namespace Jallalin.ZalnoZa.Library
{
	class Animation : System.Windows.Forms.Control
	{
		protected Bitmap buffer;
		protected bool bufferValid = false;

		private System.Timers.Timer timer = new System.Timers.Timer();
		private List<Image> frames;
		protected int currentFrame;
		protected int imageWidth;
		protected int imageHeight;
		private bool running = false;
		
		
		public int ImageHeight {
			get {
				return imageHeight;
			}
		}
		
		public int ImageWidth {
			get {
				return imageWidth;
			}
		}
		
		/// <summary>
		/// The size comes from the first frame; an empty list leaves the control at 0 by 0, and
		/// OnPaint then returns without drawing.
		/// </summary>
		internal Animation(List<Image> frames) : this()
		{
			this.frames = frames;
			if(this.frames.Count > 0)
			{
				imageWidth = frames[0].Width;
				imageHeight = frames[0].Height;
			}
			Size = new Size(imageWidth, imageHeight);
		}
		protected Animation()
		{
			this.Visible = false;
			this.BackColor = Color.White;
			timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
			//default to 70 ms interval, ~ 14 FPS
			timer.Interval = 70;
		}
		
		/// <summary>
		/// Wraps to the first frame after the last: with three frames the sequence runs 0, 1, 2, 0.
		/// </summary>
		protected virtual void nextFrame()
		{
			int next = currentFrame + 1;

			if(next >= frames.Count)
			{
				next = 0;
			}
			currentFrame = next;
		}
		
		void timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			nextFrame();
			Invalidate();
		}

		/// <summary>
		/// The running flag makes a repeated Start, or a repeated Stop, do nothing.
		/// </summary>
		internal void Start()
		{
			if (running)
			{
				return;
			}
			Visible = true;
			timer.Start();
			running = true;
		}
		
		internal void Stop()
		{
            if (!running)
            {
                return;
            }   
            timer.Stop();
            Visible = false;
            running = false;
		}

		/// <summary>
		/// Repaints the last buffered frame as the background. The area is cleared first only when
		/// the control is larger than the buffer, so any uncovered strip shows BackColor.
		/// </summary>
		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
		{
			if(buffer != null)
			{
				//Don't paint the background if the new image will cover it later
				if(Width > buffer.Width || Height > buffer.Height)
				{
					e.Graphics.Clear(BackColor);
				}
				e.Graphics.DrawImageUnscaled(buffer, 0,0);
			}
			else
			{
				e.Graphics.Clear(BackColor);
			}
		}
		
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			if(buffer == null || !bufferValid) {
				if(Width <= 0 || Height <= 0)	//Don't assign negative sized buffer
				{
					return;
				}
				buffer = new Bitmap(Width, Height);
				bufferValid = true;
			}
			
			Graphics g = Graphics.FromImage(buffer);
			g.Clear(BackColor);
			// Every frame is drawn at the first frame's size, so a later frame of another size is
			// scaled to fit.
			g.DrawImage(frames[currentFrame], 0, 0, imageWidth, imageHeight);
			g.Dispose();
			
			e.Graphics.DrawImageUnscaled(buffer, 0, 0);
		}
		
		public new System.Drawing.Size Size {
			get { return base.Size;  }
			set { base.Size = value;  }
		}


		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// Makes the next OnPaint allocate a buffer that matches the new size.
			bufferValid = false;
			Invalidate();
		}
	}
}
