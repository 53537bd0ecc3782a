/*
 * Text box that suppresses the Enter key press after normal key-down handling, so Enter never
 * reaches key-press handling.
 */
using System.Windows.Forms;
using Jallalin.ZalnoZa.Design;

namespace Jallalin.ZalnoZa.Gui.Controls
{
    class PreferenceTextBox : TextBox
    {
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Enter)
                e.SuppressKeyPress = true;
        }
    }
}
