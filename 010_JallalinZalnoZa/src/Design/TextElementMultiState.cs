/*
 * Holds a font and one SolidBrush for each of five states: standard, selected, disabled, mouse
 * over and mouse down. Unlike TextElement, no colour is stored; each state's brush is set on its
 * own through its property.
 */
using System.Drawing;

namespace Jallalin.ZalnoZa.Design
{
    internal class TextElementMultiState
    {
        private SolidBrush standard;
        private SolidBrush selected;
        private SolidBrush disabled;
        private SolidBrush mouseOver;
        private SolidBrush mouseDown;

        private Font font;

        /// <summary>
        /// Leaves all five brushes null until their properties are assigned.
        /// </summary>
        internal TextElementMultiState(Font font)
        {
            this.font = font;
        }

        internal TextElementMultiState(Font font, Color color)
        {
            this.font = font;
            // Creates five separate brushes of one colour. Changing one state's brush colour later
            // leaves the other states alone.
            this.standard = new SolidBrush(color);
            this.selected = new SolidBrush(color);
            this.disabled = new SolidBrush(color);
            this.mouseOver = new SolidBrush(color);
            this.mouseDown = new SolidBrush(color);
        }

        internal TextElementMultiState(Font font, SolidBrush brush)
        {
            this.font = font;
            // Shares one brush object across all five states. Changing that brush's Color changes
            // every state, while assigning a property replaces only that state's slot.
            this.standard = brush;
            this.selected = brush;
            this.disabled = brush;
            this.mouseOver = brush;
            this.mouseDown = brush;
        }

        internal SolidBrush Standard
        {
            get { return standard; }
            set { standard = value; }
        }

        internal SolidBrush Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        internal SolidBrush Disabled
        {
            get { return disabled; }
            set { disabled = value; }
        }

        internal SolidBrush MouseOver
        {
            get { return mouseOver; }
            set { mouseOver = value; }
        }

        internal SolidBrush MouseDown
        {
            get { return mouseDown; }
            set { mouseDown = value; }
        }

        internal Font Font
        {
            get { return font; }
            set { font = value; }
        }
    }
}
