/*
 * Horizontal variant of ScrollBar that fixes its height to the design's Length, sets the context
 * menu texts, and lays out the shaft, arrow and thumb rectangles in pixels on every resize. Thumb
 * geometry comes from value, minimum, maximum and largeChange: ThumbLength scales the area between
 * the arrows by largeChange over the range, ThumbPosition places the thumb proportionally in the
 * remaining travel, and valueFromDrag inverts that mapping for mouse drags. A resize disposes the
 * cached buffer so the next paint rebuilds it at the new size.
 */
using System;
using System.Drawing;

using Jallalin.ZalnoZa.Design;

namespace Jallalin.ZalnoZa.Gui.ScrollBar
{
	internal class HorisontalScrollBar : ScrollBar
	{

		#region Constructors...

		internal HorisontalScrollBar()
		{
			scrollOrientation = ScrollOrientation.HorisontalScroll;
			design = new HorisontalScrollBarDesign();
			// base.Height has to be used here because the hiding Height setter below ignores every
			// write.
			base.Height = design.Length;

			scrollHere.Text = "Scroll Here";
			scrollStart.Text = "Left Edge";
			scrollEnd.Text = "Right Edge";

			scrollPageNegative.Text = "Page Left";
			scrollPagePositive.Text = "Page Right";

			scrollSmallNegative.Text = "Scroll Left";
			scrollSmallPositive.Text = "Scroll Right";
		}

		#endregion

		#region Properties...
		/// <summary>
		/// Assignments made through a HorisontalScrollBar reference are dropped, keeping the height
		/// at design.Length.
		/// </summary>
		public new int Height
		{
			get
			{
				return base.Height;
			}
			set
			{
				// frys høyden, det er ikke lurt å la den gå ned på flaten ;)
			}
		}
		#endregion

		#region Member functions...


		protected override void OnSizeChanged(EventArgs e)
		{
			Value = value;

			shaftStart.X = 0;
			shaftStart.Y = 0;
			shaftStart.Height = Height;
			shaftStart.Width = Width;

			shaftEnd.Y = 0;
			// The shaft start covers the whole width and the shaft end starts at the same X with
			// zero width.
			shaftEnd.X = shaftStart.X;
			shaftEnd.Height = Height;
			shaftEnd.Width = 0;

			arrowNegative.Y = 1;
			arrowNegative.X = 1;
			arrowNegative.Height = design.ArrowNegative.Image.Height;
			arrowNegative.Width = design.ArrowNegative.Image.Width;

			arrowPositive.Y = 1;
			arrowPositive.Height = design.ArrowPositive.Image.Height;
			arrowPositive.Width = design.ArrowPositive.Image.Width;
			arrowPositive.X = Width - arrowPositive.Width - 1;
			// The right arrow sits 1 pixel in from the right edge but never overlaps the left
			// arrow; e.g. Width 20 with 16-pixel arrows gives 20-16-1 = 3, raised to 1+16 = 17.
			arrowPositive.X = Math.Max(arrowPositive.X, arrowNegative.X + arrowNegative.Width);

			// The thumb is laid out only when the width exceeds both arrows plus both thumb end
			// caps plus 5 pixels.
			showThumb = (Width > (5 + arrowPositive.Width + arrowNegative.Width + design.ThumbStart.Image.Width + design.ThumbEnd.Image.Width));

			if (showThumb)
				CalculateThumbData();

			if (buffer != null)
			{
				buffer.Dispose();
				buffer = null;
				Invalidate();
			}

			base.OnSizeChanged(e);
		}

		protected override void CalculateThumbData()
		{
			// it all starts at 1,1 from the scroll arrow is an offset on 1,1
			thumb.Y = 1;
			thumb.X = arrowNegative.X + arrowNegative.Width + ThumbPosition();
			thumb.Height = design.Length - 2;
			thumb.Width = ThumbLength();

			thumbStart.Y = thumb.Y;
			thumbStart.X = thumb.X;
			thumbStart.Height = thumb.Height;
			thumbStart.Width = design.ThumbStart.Image.Width;

			thumbEnd.Y = thumb.Y;
			thumbEnd.Height = thumb.Height;
			thumbEnd.Width = design.ThumbEnd.Image.Width;
			thumbEnd.X = thumb.X + thumb.Width - thumbEnd.Width;

			thumbMiddle.Y = thumb.Y;
			thumbMiddle.X = thumb.X + thumbStart.Width;
			thumbMiddle.Height = thumb.Height;
			thumbMiddle.Width = thumbEnd.X - thumbMiddle.X;

			thumbIcon.Y = thumb.Y;
			thumbIcon.Height = thumb.Height;
			thumbIcon.Width = design.ThumbIcon.Image.Width;
			// The icon is centred in the thumb, rounding down; e.g. a 50-pixel thumb and 9-pixel
			// icon give an offset of floor(41/2) = 20.
			thumbIcon.X = thumb.X + 
				(int)Math.Floor(((decimal)thumb.Width - (decimal)thumbIcon.Width) / 2);
			// The icon is shown only if at least 4 pixels remain after the two caps and the icon
			// itself.
			showIcon = (thumb.Width - thumbStart.Width - thumbEnd.Width - thumbIcon.Width >= 4);
			Invalidate();
		}

		private int LengthOfThumbArea()
		{
			// The 2 pixels cover the 1-pixel offsets at each end between the arrows.
			return Width - design.ArrowPositive.Image.Width - design.ArrowNegative.Image.Width - (2);
		}

		private int ThumbPosition()
		{
			// A zero scroll span returns 0 here so that the division below is never by zero.
			if (maximum - largeChange - minimum == 0)
				return 0;

			// The fraction is clamped to 0..1 and scaled by the free travel; e.g. value 25, min 0,
			// max 100, largeChange 20 gives 25/80 = 0.3125, and an area of 100 with a thumb of 20
			// gives floor(80*0.3125) = 25.
			return (int)Math.Floor(
				Math.Min(Math.Max(
				  ((double)(value - minimum) / (double)(maximum - largeChange - minimum)),0),1)
				* (LengthOfThumbArea() - ThumbLength()));
		}

		private int ThumbLength()
		{
			// When one page covers the whole range, the thumb fills the area between the arrows.
			if (largeChange >= maximum - minimum)
				return LengthOfThumbArea();

			if (maximum - minimum == 0)
				return design.ThumbStart.Image.Width + design.ThumbEnd.Image.Width;

			// Example: an area of 100, largeChange 20 and range 100 give 20; odd results are then
			// lowered to even, and the result is held between the combined cap widths and the area
			// length.
			int length = (int)Math.Floor(
				((double)LengthOfThumbArea() * (double)largeChange) / ((double)maximum - (double)minimum));

			if (length % 2 != 0) 
				length--;

			length = Math.Max(length, design.ThumbStart.Image.Width + design.ThumbEnd.Image.Width);
			length = Math.Min(length, LengthOfThumbArea());

			return length;
		}

		protected override int valueFromDrag(int valueBeforeDrag, Point MouseStart, Point MouseEnd)
		{
			if (System.Math.Abs(MouseEnd.Y - MouseStart.Y) > 125)		// 125 er egentlig 200, men scrollbarer har et problem med mousemove eventen..
				return valueBeforeDrag;
			try
			{
				// The horizontal pixel delta is converted to value units as delta / free travel *
				// (maximum - largeChange - minimum); e.g. a delta of 10 with travel 80 and span 80
				// adds 10.
				double res = MouseEnd.X - MouseStart.X;
				res /= (LengthOfThumbArea() - ThumbLength());
				res *= (maximum - largeChange - minimum);

				return (int)Math.Round(valueBeforeDrag + res); ;
			}
			catch 
			{
				// Any exception leaves the value where it was before the drag.
				return valueBeforeDrag;
			}

		}
		#endregion

	}
}
