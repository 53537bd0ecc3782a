/*
 * A button that paints itself from a StateImages set taken from the tab design, switching its
 * active image between Standard, MouseOver and MouseDown as the pointer enters, leaves, presses
 * and releases. Each state change invalidates the control, and OnPaint then draws the current
 * image with the button text centred over it.
 */
using System;
using System.Windows.Forms;

using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Design.DesignLibraries;

using Jallalin.ZalnoZa.Library;

namespace Jallalin.ZalnoZa.Gui
{
	internal class ViewChangeButton : Button
	{

		#region Variables...
		TabDesign design;

		StateImages backImage;
		#endregion

		#region Constructors...

		public ViewChangeButton()
		{
			design = DesignLibrary.TabDesign;
			// The ActiveImage changes below are made on the object returned by Clone, not on
			// design.Images.DataViewChange itself.
			backImage = design.Images.DataViewChange.Clone();
		}
		#endregion

		#region Member funcions...

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);

			backImage.ActiveImage = EnumImage.MouseOver;
			this.Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);

			backImage.ActiveImage = EnumImage.Standard;
			this.Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs mevent)
		{
			base.OnMouseMove(mevent);
		}

		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			base.OnMouseDown(mevent);

			backImage.ActiveImage = EnumImage.MouseDown;
			this.Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			base.OnMouseUp(mevent);

			// After a release the pointer is still over the button, so the state returns to
			// MouseOver rather than Standard.
			backImage.ActiveImage = EnumImage.MouseOver;
			this.Invalidate();
		}

		protected override void OnPaint(PaintEventArgs pevent)
		{
			// The image is drawn at its own size at the origin, and base.OnPaint is not called.
			pevent.Graphics.DrawImageUnscaled(
				backImage.Image,
				0,
				0
				);

			// The text is centred both ways on one line, without trimming, inside the client
			// rectangle and drawn with the design's ActiveBrush.
			System.Drawing.StringFormat textFormat = new System.Drawing.StringFormat();
			textFormat.Alignment = System.Drawing.StringAlignment.Center;
			textFormat.LineAlignment = System.Drawing.StringAlignment.Center;
			textFormat.Trimming = System.Drawing.StringTrimming.None;
			textFormat.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;

			pevent.Graphics.DrawString(
				this.Text, 
				this.Font,
				design.ActiveBrush,
				new System.Drawing.RectangleF(0, 0, this.Width, this.Height),
				textFormat
				);
		}
		#endregion
	}
}
