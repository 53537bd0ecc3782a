/*
 * Draws a single vertical separator on the ribbon. Its width is the fixed design's horizontal
 * divider padding on both sides plus one pixel for the line, and its height is the ribbon height.
 */
using System.Drawing;
using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Design.DesignLibraries;

namespace Jallalin.ZalnoZa.Gui.RibbonElements
{
    internal class RibbonDivider : RibbonElement
    {
        #region Construction

        internal RibbonDivider()
        {
            // Example: a padding of 4 gives a width of 9, and the line then falls at column left +
            // 4, which is the middle pixel.
            Width = (DesignLibrary.RibbonFixedDesign.DividerPaddingHorizontal*2) + 1;
            Height = DesignLibrary.RibbonFixedDesign.RibbonHeight;
        }

        #endregion

        #region Overridden Methods

        internal override void Paint(Graphics g, RibbonDesign design)
        {
            // The line runs down the element's height, less the vertical padding at top and
            // bottom. It uses the design passed to Paint, while the size was set from
            // DesignLibrary.RibbonFixedDesign.
            g.DrawLine(design.DividerPen,
                       left + design.DividerPaddingHorizontal,
                       top + design.DividerPaddingVertical,
                       left + design.DividerPaddingHorizontal,
                       top + height - design.DividerPaddingVertical
                );
        }

        #endregion
    }
}
