/*
 * Label that paints its text rotated 90 degrees counter-clockwise, reading bottom to top, near the
 * horizontal centre and starting from the bottom edge.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.Controls
{
	public class VerticalLabel : Label
	{
		protected override void OnPaint(PaintEventArgs e)
		{
			float rotationAngle = -90.0f;
			Brush brush = new SolidBrush(ForeColor);
			e.Graphics.TranslateTransform(Width / 2 - Font.Height / 2, Height);
			e.Graphics.RotateTransform(rotationAngle);
			e.Graphics.DrawString(Text, Font, brush, 0, 0);
		}
	}
}
