/*
 * Draws a section title inside a PreferencesButtonPanel: a white background, bold text and a rule
 * 5 pixels above its bottom. Every mouse override returns false without acting.
 */
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Gui.Controls;

namespace Jallalin.ZalnoZa.Gui.Preferences
{
    class PreferencesHeader : PreferencesButton
    {
        public int PaddingTop { get; set; }

        /// <summary>
        /// The getter adds PaddingTop, but the setter stores the value unchanged, so setting Height
        /// to 30 with PaddingTop 8 reads back 38.
        /// </summary>
        public override int Height
        {
            get
            {
                return base.Height + this.PaddingTop;
            }
            set
            {
                base.Height = value;
            }
        }

        public PreferencesHeader(string text, int paddingTop)
            : base(text)
        {
            this.PaddingTop = paddingTop;
        }

        public override void DrawElement(Graphics g)
        {
            g.FillRectangle(new SolidBrush(Color.White), this.Bounds);
            // The text box is shifted down by PaddingTop, so the padding shows as blank space
            // above the title.
            g.DrawString(this.text, new Font("Arial", 10, FontStyle.Bold), new SolidBrush(Color.Black), new Rectangle(this.Left + 10, this.Top + this.PaddingTop + 5, this.width - 20, this.Height - 10));
            g.DrawLine(new Pen(Brushes.Black), left, this.Bounds.Bottom - 5, width - left, this.Bounds.Bottom - 5);
        }

        public override bool MouseClick(MouseEventArgs e, PreferencesButtonPanel sender)
        {
            return false;
        }

        public override bool MouseDown(MouseEventArgs e)
        {
            return false;
        }

        public override bool MouseMove(MouseEventArgs e)
        {
            return false;
        }

        public override bool MouseUp(MouseEventArgs e)
        {
            return false;
        }
    }
}
