/*
 * An animation made of three frame lists drawn side by side: a left piece, a middle piece repeated
 * RepeatMiddle times, and a right piece. The width is the sum of the first frames' widths, and the
 * height is the left first frame's height. The frame count is that of the shortest list. The
 * parameterless constructor leaves the lists null, so SetImages must run before RepeatMiddle is
 * set or the control paints.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Library
{
	class GroupAnimationHorizontal : Animation
	{
		List<Image> leftFrames;
		List<Image> middleFrames;
		List<Image> rightFrames;
		private int maxFrames;

		private int repeatMiddle = 1;
		/// <summary>
		/// Negative values are clamped to 0. Example: widths 10, 4 and 6 with RepeatMiddle 3 give
		/// 10 + 3·4 + 6 = 28.
		/// </summary>
		internal int RepeatMiddle {
			get {
				return repeatMiddle;
			}
			set {
				repeatMiddle = Math.Max(0, value);
				imageWidth = leftFrames[0].Width + repeatMiddle * middleFrames[0].Width + rightFrames[0].Width;
                Size = new Size(imageWidth, imageHeight);
			}
		}

		internal GroupAnimationHorizontal()
		{
		}

		internal GroupAnimationHorizontal(List<Image> leftFrames, List<Image> middleFrames, List<Image> rightFrames)
		{
			SetImages(leftFrames, middleFrames, rightFrames);
		}

		internal void SetImages(List<Image> leftFrames, List<Image> middleFrames, List<Image> rightFrames)
		{
			if(leftFrames == null || middleFrames == null || rightFrames == null)
				throw new ArgumentException("At least one of the lists in the group animation was null");
			
			this.leftFrames = leftFrames;
			this.middleFrames = middleFrames;
			this.rightFrames = rightFrames;
			
			// The shortest list sets the cycle length, so extra frames in longer lists are never
			// shown.
			maxFrames = leftFrames.Count;
			maxFrames = Math.Min(maxFrames, middleFrames.Count);
			maxFrames = Math.Min(maxFrames, rightFrames.Count);
			if(maxFrames == 0)
				throw new ArgumentException("At least one of the lists in the group animation did not contain any frames");
			
			imageWidth = this.leftFrames[0].Width + repeatMiddle * this.middleFrames[0].Width + this.rightFrames[0].Width;
			imageHeight = this.leftFrames[0].Height;
			
			Size = new Size(imageWidth, imageHeight);
		}

		protected override void nextFrame()
		{
			int next = currentFrame + 1;

			if(next >= maxFrames)
			{
				next = 0;
			}
			currentFrame = next;
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			if(buffer == null || !bufferValid) {
				if(Width <= 0 || Height <= 0) //Don't assign negative sized buffer
				{
					return;
				}
				buffer = new Bitmap(Width, Height);
				bufferValid = true;
			}
			
			Graphics g = Graphics.FromImage(buffer);
			g.Clear(BackColor);
			// Each piece is drawn at its first frame's size. With left width 10 and middle width
			// 4, the middle copies start at x = 10, 14 and 18 and the right piece at 22.
			g.DrawImage(leftFrames[currentFrame], 0, 0, leftFrames[0].Width, leftFrames[0].Height);
			for(int i = 0; i < repeatMiddle; i ++)
			{
				g.DrawImage(middleFrames[currentFrame], leftFrames[0].Width + i * middleFrames[0].Width, 0, middleFrames[0].Width, middleFrames[0].Height);
			}
			g.DrawImage(rightFrames[currentFrame], leftFrames[0].Width + repeatMiddle * middleFrames[0].Width, 0, rightFrames[0].Width, rightFrames[0].Height);
			g.Dispose();
			
			e.Graphics.DrawImageUnscaled(buffer, 0, 0);
		}

	}
}
