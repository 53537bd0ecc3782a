/*
 * Draws a one-line menu row whose minimum width is the caption's unwrapped width plus the icon
 * column and padding, so the form widens every row to fit the longest caption. The constructor
 * measures the row at once, and Paint reuses the icon column found there.
 */
using Jallalin.ZalnoZa.Design.DesignLibraries;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.DropDownElements
{
    /// <summary>
    /// A one-line menu entry: an icon column (holding the check box when DisplayCheckboxIcon is
    /// set) followed by the caption.
    /// </summary>
    internal class DropDownSingleLineButton : DropDownButton
    {
        private int iconColumn;

        internal DropDownSingleLineButton(string text, bool closeOnClick)
            : base(text, closeOnClick)
        {
            MeasureElement();
        }

        internal override void Paint(Graphics g, DropDownDesign design)
        {
            PaintBackground(g, design);

            if (DisplayCheckboxIcon)
                PaintCheckbox(g, design, iconColumn);

            // NoWrap keeps the caption on one line; if the row is ever narrower than measured, the
            // caption is cut with an ellipsis.
            StringFormat format = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap };
            g.DrawString(
                text,
                design.ButtonText.Font,
                TextBrush(design),
                new RectangleF(Left + iconColumn + design.TextPadding.Left, Top, Width - iconColumn - design.TextPadding.Left - design.TextPadding.Right, Height),
                format
            );
        }

        internal override void MeasureElement()
        {
            DropDownDesign design = Design.DesignLibrary.DropDownFixedDesign;
            Size textSize = TextRenderer.MeasureText(text, design.ButtonText.Font);
            iconColumn = IconColumnWidth(design, CheckboxSize);
            // The row is at least CheckboxSize + 4 high, so the check box fits even when the text
            // is shorter; the button padding is added on top.
            height = Math.Max(textSize.Height + design.TextPadding.Top + design.TextPadding.Bottom, CheckboxSize + 4)
                     + design.ButtonPadding.Top + design.ButtonPadding.Bottom;
            minimumWidth = iconColumn + textSize.Width + design.TextPadding.Left + design.TextPadding.Right;
        }
    }
}
