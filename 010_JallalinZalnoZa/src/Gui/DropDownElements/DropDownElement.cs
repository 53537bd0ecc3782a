using Jallalin.ZalnoZa.Design.DesignLibraries;
using System.Drawing;

namespace Jallalin.ZalnoZa.Gui.DropDownElements
{
    /// <summary>
    /// Base for every row of a DropDownForm. MeasureElement sets height and minimumWidth; the form
    /// then places the row (Left, Top) and gives it the common Width before painting.
    /// </summary>
    internal abstract class DropDownElement
    {
        protected int left;
        protected int top;
        protected int width;
        protected int height;
        protected int minimumWidth;

        internal int Left
        {
            get { return left; }
            set { left = value; }
        }

        internal int Top
        {
            get { return top; }
            set { top = value; }
        }

        internal int Width
        {
            get { return width; }
            set { width = value < 0 ? 0 : value; }
        }

        internal int Height
        {
            get { return height; }
        }

        internal int MinimumWidth
        {
            get { return minimumWidth; }
        }

        internal Rectangle Bounds
        {
            get { return new Rectangle(left, top, width, height); }
        }

        internal abstract void Paint(Graphics g, DropDownDesign design);

        internal abstract void MeasureElement();
    }
}
