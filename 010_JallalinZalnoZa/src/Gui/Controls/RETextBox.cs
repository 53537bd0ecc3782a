using System;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.Controls
{
    /// <summary>
    /// The quick-find text box. A paste of text with several lines (a copied column of member
    /// names) is not put into the box: it raises SpecialPaste, which the filter panel turns into a
    /// filter selection. InvokeKeyPress lets the member list pass typed characters on to the box.
    /// </summary>
    internal class RETextBox : TextBox
    {
        private const int WM_PASTE = 0x0302;

        internal event EventHandler SpecialPaste;

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if ((keyData == (Keys.Control | Keys.V) || keyData == (Keys.Shift | Keys.Insert)) && pasteIsSpecial())
                return true;
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_PASTE && pasteIsSpecial())
                return;
            base.WndProc(ref m);
        }

        /// <summary>
        /// Raises SpecialPaste when the clipboard holds more than one line.
        /// </summary>
        private bool pasteIsSpecial()
        {
            string text = Clipboard.ContainsText() ? Clipboard.GetText() : null;
            if (text == null || text.Trim().IndexOfAny(new[] { '\n', '\r', '\t' }) < 0)
                return false;
            if (SpecialPaste != null)
                SpecialPaste(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Types the character into the box as if the key had been pressed here.
        /// </summary>
        internal void InvokeKeyPress(KeyPressEventArgs e)
        {
            Focus();
            OnKeyPress(e);
            if (e.Handled)
                return;
            if (e.KeyChar == '\b')
            {
                if (SelectionLength == 0 && SelectionStart > 0)
                    Select(SelectionStart - 1, 1);
                SelectedText = "";
            }
            else if (!char.IsControl(e.KeyChar))
            {
                SelectedText = e.KeyChar.ToString();
            }
            e.Handled = true;
        }
    }
}
