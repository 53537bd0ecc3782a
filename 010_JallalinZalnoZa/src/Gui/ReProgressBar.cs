/*
 * Draws a horizontal progress bar from edge and middle images: an empty track across the full
 * width, then a filled part whose width is proportional to Value between Min and Max. The images
 * are loaded once per instance and the loading animation pieces are handed to the base animation
 * class. Base painting runs first and the bar is layered on top. Only the Value setter triggers a
 * repaint.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Jallalin.ZalnoZa.Library;
using Jallalin.ZalnoZa.Design.ImageLibraries;
using System.Drawing.Drawing2D;

namespace Jallalin.ZalnoZa.Gui
{
	internal class ReProgressBar : GroupAnimationHorizontal
	{

		#region Variabler...
		int value =  0;
		int min = 0;
		int max = 100;

		ProgressBarImages images = ProgressBarImages.LoadImages();
		#endregion

		#region Properties...

		public int Value
		{
			get
			{
				return value;
			}
			set
			{
				this.value = value;
				Invalidate();
			}
		}

		public int Max
		{
			get
			{
				return max;
			}
			set
			{
				max = value;
			}
		}

		public int Min
		{
			get
			{
				return min;
			}
			set
			{
				min = value;
			}
		}
		#endregion

		#region Constructors...
		public ReProgressBar()
		{
			DoubleBuffered = true;
			SetImages(images.LoadingAnimationLeft, images.LoadingAnimationMiddle, images.LoadingAnimationRight);
		}

		#endregion

		#region Member functions...
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			pevent.Graphics.Clear(Color.White);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics graphics = e.Graphics;
			// The base paint gets a rectangle covering the whole control rather than the incoming
			// clip rectangle.
			PaintEventArgs pevent = new PaintEventArgs(graphics, new Rectangle(0, 0, Width, Height));
			base.OnPaint(pevent);

			if (Value > 0 && images.Left != null)
			{
				ImageAttributes att = new ImageAttributes();
				att.SetWrapMode(WrapMode.Tile);

				// The fill width in pixels is computed by multiplying before dividing, so the
				// integer result is truncated only once; e.g. Width 200, min 0, max 100, value 25
				// gives 200*25/100 = 50.
				int fulllength = (Width * (value - min)) / (max - min);

				// The source is a 1×12 pixel column of the middle image, tiled by the Tile wrap
				// mode across the track between the 3-pixel end caps.
				graphics.DrawImage(images.Middle, new Rectangle(3, 0, Width - 3, Height), 0, 0, 1, 12, GraphicsUnit.Pixel, att);

				graphics.DrawImage(images.Left, 0, 0, 3, Height);
				graphics.DrawImage(images.Right, Width - 3, 0, 3, Height);

				graphics.DrawImage(images.MiddleF, new Rectangle(3, 0, fulllength - 3, Height), 0, 0, 1, 12, GraphicsUnit.Pixel, att);

				// The filled caps appear only once the fill reaches them, so an empty cap stays
				// visible at a low value.
				if (fulllength >= 3)
					graphics.DrawImage(images.LeftF, 0, 0, 3, Height);

				if (fulllength >= Width - 3)
					graphics.DrawImage(images.RightF, Width - 3, 0, 3, Height);

				// The 1-pixel edge marker is drawn only while the fill edge lies between the two
				// caps.
				if (fulllength >= 3 && fulllength <= Width - 3)
					graphics.DrawImage(images.Line, fulllength, 0, 1, Height);

			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
		}

		#endregion
	}
}
