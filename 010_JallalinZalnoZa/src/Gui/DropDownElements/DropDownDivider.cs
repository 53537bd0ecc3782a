/*
 * Draws a one-pixel horizontal divider row in a DropDownForm; the constructor measures it from the
 * fixed drop-down design, and Paint draws the line below the top padding.
 */
using Jallalin.ZalnoZa.Design.DesignLibraries;
using System.Drawing;

namespace Jallalin.ZalnoZa.Gui.DropDownElements
{
    /// <summary>
    /// FullDivider spans the whole row; PartialDivider starts after the icon column
    /// (DropDownDesign.PartialDividerOffset).
    /// </summary>
    internal enum DropDownDividerStyle
    {
        FullDivider,
        PartialDivider
    }

    /// <summary>
    /// A one-pixel line between groups of drop-down rows.
    /// </summary>
    internal class DropDownDivider : DropDownElement
    {
        private readonly DropDownDividerStyle style;

        internal DropDownDivider(DropDownDividerStyle style)
        {
            this.style = style;
            // Measured here so Height and MinimumWidth are set before the form lays out the row.
            MeasureElement();
        }

        internal override void Paint(Graphics g, DropDownDesign design)
        {
            int y = Top + design.DividerPadding.Top;
            int x = style == DropDownDividerStyle.PartialDivider ? Left + design.PartialDividerOffset : Left;
            // Left + Width - 1 is the row's last pixel column.
            g.DrawLine(design.Divider, x, y, Left + Width - 1, y);
        }

        internal override void MeasureElement()
        {
            DropDownDesign design = Design.DesignLibrary.DropDownFixedDesign;
            // The sizes come from the fixed design, whatever theme the form paints with. For
            // example, paddings 3 and 3 give a height of 7.
            height = design.DividerPadding.Top + 1 + design.DividerPadding.Bottom;
            minimumWidth = design.PartialDividerOffset;
        }
    }
}
