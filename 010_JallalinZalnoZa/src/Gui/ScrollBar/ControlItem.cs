using System.Drawing;

namespace Jallalin.ZalnoZa.Gui.ScrollBar
{
    /// <summary>One drawn part of a scroll bar (an arrow, the shaft ends, the thumb) and its bounds.</summary>
    public class ControlItem
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        public Rectangle Rectangle
        {
            get { return new Rectangle(X, Y, Width, Height); }
        }
    }
}
