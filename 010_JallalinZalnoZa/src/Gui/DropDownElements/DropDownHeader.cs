/*
 * Sizes and draws one header row of a drop-down list. The constructor stores the caption and
 * measures it right away. Measuring reads the fixed drop-down design, while Paint uses whatever
 * design it is given.
 */
using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Design.DesignLibraries;
using System.Drawing;

namespace Jallalin.ZalnoZa.Gui.DropDownElements {
    class DropDownHeader : DropDownElement {
        private string text = "";

        internal DropDownHeader(string text) {
            this.text = text;
            MeasureElement();
        }

        internal override void Paint(Graphics g, DropDownDesign design) {

            // The 1×16 pixel source column is spread across the whole row width by the tiling
            // image attributes. The band is always 16 pixels tall, whatever Height is.
            g.DrawImage(
                design.Images.HeaderMiddle,
                new Rectangle(Left, Top, Width, 16),
                0, 0, 1, 16,
                GraphicsUnit.Pixel,
                GeneralDesign.Instance.ImageAttributesTile
            );

            g.DrawString(
                text,
                design.HeaderText.Font,
                design.HeaderText.Brush,
                new RectangleF(
                    Left + design.HeaderPadding.Left,
                    Top + design.HeaderPadding.Top,
                    Width - design.HeaderPadding.Left - design.HeaderPadding.Right,
                    Height - design.HeaderPadding.Top - design.HeaderPadding.Bottom
                )
            );

        }

        internal override void MeasureElement() {
            DropDownDesign design = Design.DesignLibrary.DropDownFixedDesign;
            // The header height plus top and bottom padding, for example 16 + 2 + 2 = 20.
            height = design.HeaderHeight + design.HeaderPadding.Top + design.HeaderPadding.Bottom;
            // The text width plus left and right padding, so the caption fits the inset rectangle
            // that Paint draws into.
            minimumWidth = System.Windows.Forms.TextRenderer.MeasureText(text, design.HeaderText.Font).Width
                           + design.HeaderPadding.Left + design.HeaderPadding.Right;

        }
    }
}
