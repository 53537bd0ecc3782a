/*
 * Base type for items laid out on a ribbon. It stores a position and size, exposes them together
 * as Bounds, and leaves drawing to subclasses through Paint. Subclasses call Invalidate to raise
 * RibbonElementInvalidate so a listener can repaint them. The setters keep coordinates and sizes
 * non-negative, but in two different ways.
 */
using System.Drawing;
using Jallalin.ZalnoZa.Design.DesignLibraries;

namespace Jallalin.ZalnoZa.Gui.RibbonElements
{
    internal abstract class RibbonElement
    {
        #region Delegates and Events

        internal event RibbonElementInvalidateHandler RibbonElementInvalidate;

        #endregion
        #region Instance Fields

        protected int left;
        protected int top;
        protected int width;
        protected int height;

        #endregion

        #region Properties

        internal int Left
        {
            get { return left; }
            set
            {
                // The guard tests the new value, so a negative assignment is ignored and the
                // stored left is kept.
                if (value < 0)
                    return;

                left = value;

                // For a split button, the value is also assigned through the RibbonButtonSplit
                // type's own Left member after the base field is set.
                if (this is RibbonButtonSplit)
                    (this as RibbonButtonSplit).Left = left;
            }
        }


        internal int Top
        {
            get { return top; }
            set
            {
                // Same as Left: the check is on the incoming value, not on the current top.
                if (value < 0)
                    return;
                top = value;
            }
        }

        internal int Width
        {
            get { return width; }
            set
            {
                // Unlike Left and Top, a negative size is clamped rather than ignored: setting
                // Width to -5 stores 0.
                if (value >= 0)
                {
                    width = value;
                }
                else
                    width = 0;
            }
        }

        internal int Height
        {
            get { return height; }
            set
            {
                if (value >= 0)
                {
                    height = value;
                }
                else
                    height = 0;
            }
        }

        internal int Priority { get; set; }

        public Rectangle Bounds
        {
            get { return new Rectangle(left, top, width, height); }
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Each element draws itself from its Bounds fields using the design passed in by the
        /// owner.
        /// </summary>
        internal abstract void Paint(Graphics g, RibbonDesign design);

        #endregion

        #region Support methods

        /// <summary>
        /// The event is raised only when at least one handler is attached. With none, calling this
        /// does nothing.
        /// </summary>
        protected void Invalidate()
        {
            if (RibbonElementInvalidate != null)
            {
                RibbonElementInvalidate(this);
            }
        }

        #endregion
    }
}
