/*
 * Non-interactive section header for a preferences button panel. It paints bold text on white with
 * a line near its bottom, and each mouse override returns false. PaddingTop is added to the
 * reported Height and pushes the text down, so the header takes more room than its set height.
 */
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Design;

namespace Jallalin.ZalnoZa.Gui.Controls
{
    class PreferencesHeader : PreferencesButton
    {
        public int PaddingTop
        {
            get; 
            set;
        }

        /// <summary>
        /// The getter adds PaddingTop but the setter stores the raw value, so setting 30 with
        /// padding 8 reads back 38.
        /// </summary>
        public override int Height
        {
            get 
            {
                return base.Height + PaddingTop;
            }
            set 
            {
                base.Height = value;
            }
        }


        public PreferencesHeader(string text, int paddingTop)
            : base(text) 
        {
            PaddingTop = paddingTop;
        }

        public override void DrawElement(Graphics g)
        {
            g.FillRectangle(new SolidBrush(Color.White), Bounds);
            g.DrawString(text,
                new Font("Arial", 10, FontStyle.Bold),
                new SolidBrush(Color.Black),
                new Rectangle(Left + 10, Top + PaddingTop + 5, width - 20, Height - 10));

            g.DrawLine(
                new Pen(Brushes.Black),
                left, 
                Bounds.Bottom - 5, 
                width - left, Bounds.Bottom - 5);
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
