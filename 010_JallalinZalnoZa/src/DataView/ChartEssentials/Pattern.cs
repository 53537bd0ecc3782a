/*
 * Groups a textured brush, a solid brush, a pen and a background colour for painting a shape.
 */
using System.Drawing;

namespace Jallalin.ZalnoZa.DataView.ChartEssentials
{
    class Pattern
    {
        public TextureBrush TexturedBrush { get; set; }
        public SolidBrush ColorBrush { get; set; }
        public Pen Pen { get; set; }
        public Color BackColor { get; set; }

        public void GetBrush() { }
        public void GetPen() { }
    }
}
