/*
 * Renders a text label into a bitmap that can be tiled. The text is first measured on a scratch
 * graphics surface, then the background is filled. The text is drawn once, centered along the top,
 * and twice at half height across the left and right edges, so repeated tiles form a staggered
 * pattern. ChangeBrightness lightens or darkens a color, and GenerateBmp uses it to brighten the
 * text color by default.
 */
using System;
using System.Drawing;

namespace WelleLia.CubeBrowser.Helpers
{
    public class BmpGenerator
    {
        public static Bitmap GenerateBmp(string text, int redBack, int greenBack, int blueBack, int redFront, int greenFront, int blueFront, int redText, int greenText, int blueText, string fontName, int fontSize, int fontStyle, int height, int whiteSpace, int pattern, bool changeTextBrightness = true, float upFactor = 0.3F)
        {
            bool italic = false;

            // A style value of 4 or more has 4 removed before the font is built, and it turns on
            // the offset shadow and highlight copies drawn below.
            if (fontStyle >= 4)
            {
                fontStyle -= 4;
                italic = true;
            }

            var font = new Font(fontName, fontSize, (FontStyle)fontStyle, GraphicsUnit.Pixel);
            Bitmap b = new Bitmap(10, 10);
            var g = Graphics.FromImage(b);
            var format = new StringFormat() { FormatFlags = StringFormatFlags.MeasureTrailingSpaces };
            // Width is measured with trailing spaces counted and a layout width of 1000. The 10x10
            // bitmap only provides a Graphics object for measuring and is disposed right after.
            int textWidth = (int)g.MeasureString(text, font, 1000, format).Width;
            int width = textWidth + whiteSpace;
            // With a pattern, the text width is rounded down to a multiple of 8 before whitespace
            // is added, e.g. 53 px of text and 10 px of whitespace give 48 + 10 = 58.
            if (pattern > 0)
                width = (int) Math.Floor((double) textWidth/8)*8 + whiteSpace;
            // Both sides are kept at 8 pixels or more.
            width = Math.Max(8, width);
            height = Math.Max(8, height);
            g.Dispose();
            b.Dispose();
            Bitmap bm = new Bitmap(width, height);
            g = Graphics.FromImage(bm);
            var clrText = Color.FromArgb(redText, greenText, blueText);
            var clrBack = Color.FromArgb(redBack, greenBack, blueBack);
            if (changeTextBrightness)
                clrText = ChangeBrightness(clrText, upFactor);

            g.FillRectangle(new SolidBrush(clrBack), 0, 0, width, height);
            if (italic)
            {
                // The shadow uses half the raw text color, shifted one pixel right and down. The
                // highlight uses double that color, capped at 255, shifted one pixel left and up.
                // Neither uses the brightened color.
                var s = new SolidBrush(Color.FromArgb((int)Math.Max(redText * 0.5, 0), (int)Math.Max(greenText * 0.5, 0), (int)Math.Max(blueText * 0.5, 0)));
                g.DrawString(text, font, s, (width - textWidth) / 2 + 1f, 1f);
                g.DrawString(text, font, s, -textWidth / 2 + 1f, height / 2 + 1f);
                g.DrawString(text, font, s, width - textWidth / 2 + 1f, height / 2 + 1f);
                var o = new SolidBrush(Color.FromArgb(Math.Min(redText * 2, 255), Math.Min(greenText * 2, 255), Math.Min(blueText * 2, 255)));
                g.DrawString(text, font, o, (width - textWidth) / 2 - 1f, -1f);
                g.DrawString(text, font, o, -textWidth / 2 - 1f, height / 2 - 1f);
                g.DrawString(text, font, o, width - textWidth / 2 - 1f, height / 2 - 1f);
            }
            var d = new SolidBrush(clrText);
            g.DrawString(text, font, d, (width - textWidth) / 2f, 0);
            // The half-height copies start half the text width to the left of 0 and of the right
            // edge, so each is cut by an edge and continues on the neighbouring tile.
            g.DrawString(text, font, d, -textWidth / 2f, height / 2f);
            g.DrawString(text, font, d, width - textWidth / 2, height / 2f);
            return bm;
        }

        /// <summary>
        /// A positive factor moves each channel toward 255 by that fraction, e.g. 100 with 0.3
        /// gives 155 * 0.3 + 100 = 146.5, truncated to 146. A negative factor scales toward 0, e.g.
        /// 100 with -0.25 gives 75. Alpha is kept.
        /// </summary>
        public static Color ChangeBrightness(Color color, float factor)
        {
            float r = color.R;
            float g = color.G;
            float b = color.B;

            if (factor < 0)
            {
                factor = 1 + factor;
                r *= factor;
                g *= factor;
                b *= factor;
            }
            else
            {
                r = (0xff - r) * factor + r;
                g = (0xff - g) * factor + g;
                b = (0xff - b) * factor + b;
            }

            return Color.FromArgb(color.A, (int)r, (int)g, (int)b);
        }
    }
}
