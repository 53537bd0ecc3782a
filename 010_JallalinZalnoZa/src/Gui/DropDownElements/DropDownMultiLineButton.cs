/*
 * Draws a menu row with an optional icon beside a caption wrapped over several lines. Measuring
 * runs in the constructor, so the row is sized before the form stacks it. It also fixes the icon
 * column that Paint reuses to place the check box and the text. The caption wraps within the
 * design's minimum button width, so the height grows with the text while the minimum width stays
 * fixed.
 */
using Jallalin.ZalnoZa.Design.DesignLibraries;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.DropDownElements
{
    /// <summary>
    /// A large menu entry: an icon (a chart type, a basemap thumbnail) at the left and a caption
    /// wrapped over several lines beside it, at least DropDownDesign.ButtonMinimumSize.
    /// </summary>
    internal class DropDownMultiLineButton : DropDownButton
    {
        private readonly Image image;
        private int iconColumn;

        internal DropDownMultiLineButton(string text, bool closeOnClick, Image image)
            : base(text, closeOnClick)
        {
            this.image = image;
            MeasureElement();
        }

        internal override void Paint(Graphics g, DropDownDesign design)
        {
            PaintBackground(g, design);

            if (image != null)
            {
                // Centres the image vertically, but not above IconPadding.Top; e.g. Height 60 and
                // a 32-pixel image give an offset of 14.
                int y = Top + Math.Max(design.IconPadding.Top, (Height - image.Height) / 2);
                g.DrawImage(image, Left + design.IconPadding.Left, y, image.Width, image.Height);
            }
            else if (DisplayCheckboxIcon)
            {
                PaintCheckbox(g, design, iconColumn);
            }

            g.DrawString(
                text,
                design.ButtonText.Font,
                TextBrush(design),
                new RectangleF(Left + iconColumn + design.TextPadding.Left, Top + design.TextPadding.Top,
                               Width - iconColumn - design.TextPadding.Left - design.TextPadding.Right,
                               Height - design.TextPadding.Top - design.TextPadding.Bottom),
                new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisWord }
            );
        }

        internal override void MeasureElement()
        {
            // Measuring always uses the fixed design's metrics, whichever theme the form paints
            // with.
            DropDownDesign design = Design.DesignLibrary.DropDownFixedDesign;
            iconColumn = IconColumnWidth(design, image != null ? image.Width : CheckboxSize);
            // Clamped to 1 so the wrap width passed to MeasureText stays positive when the padding
            // and icon column exceed the minimum width.
            int textWidth = Math.Max(1, design.ButtonMinimumSize.Width - iconColumn - design.TextPadding.Left - design.TextPadding.Right);
            Size textSize = TextRenderer.MeasureText(text, design.ButtonText.Font, new Size(textWidth, int.MaxValue), TextFormatFlags.WordBreak);

            height = Math.Max(design.ButtonMinimumSize.Height, textSize.Height + design.TextPadding.Top + design.TextPadding.Bottom);
            if (image != null)
                height = Math.Max(height, image.Height + design.IconPadding.Top + design.IconPadding.Bottom);
            height += design.ButtonPadding.Top + design.ButtonPadding.Bottom;
            minimumWidth = design.ButtonMinimumSize.Width;
        }
    }
}
