/*
 * Pairs a font with a colour and a SolidBrush of that colour. Setting either the colour or the
 * brush updates the other, so the two stay in agreement.
 */
using System.Drawing;

namespace Jallalin.ZalnoZa.Design
{
    internal class TextElement
    {
        private SolidBrush brush;
        private Color color;
        private Font font;

        /// <summary>
        /// Defaults the colour to black.
        /// </summary>
        public TextElement(Font font)
            : this(font, Color.Black)
        {
        }

        public TextElement(Font font, Color color)
        {
            this.font = font;
            this.color = color;
            this.brush = new SolidBrush(color);
        }

        public TextElement(Font font, SolidBrush brush)
        {
            this.font = font;
            this.brush = brush;
            // Reads the colour from the brush, so a null brush throws here.
            this.color = brush.Color;
        }

        public SolidBrush Brush
        {
            get { return brush; }
            set
            {
                brush = value;
                // Reads value.Color, so assigning null throws.
                color = value.Color;
            }
        }

        public Color Color
        {
            get { return color; }
            set
            {
                color = value;
                // Each assignment creates a new brush. A brush obtained from Brush earlier keeps
                // the old colour.
                brush = new SolidBrush(color);
            }
        }

        public Font Font
        {
            get { return font; }
            set { font = value; }
        }
    }
}
