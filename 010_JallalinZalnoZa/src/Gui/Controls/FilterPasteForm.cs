/*
 * Builds a fixed-size dialog from two counts and, when it closes with the check box ticked, clears
 * the paste-summary setting; showing the dialog is left to the caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Properties;

namespace Jallalin.ZalnoZa.Gui.Controls
{
    /// <summary>
    /// The summary FilterPanel.FilterFromClipboard shows after a paste: how many lines were pasted
    /// and how many of them named a member. "Don't show this again" turns the summary off
    /// (General.ShowFilterPasteSumary).
    /// </summary>
    internal class FilterPasteForm : Form
    {
        private readonly CheckBox dontShow = new CheckBox { Text = "Don't show this again", AutoSize = true };

        internal FilterPasteForm(int pastedLines, int matchedMembers)
        {
            Text = "Paste filter";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 110);

            // Each count picks its own plural, e.g. 1 and 3 give "1 line pasted, 3 matching
            // members selected."
            Label summary = new Label
            {
                Text = pastedLines + " line" + (pastedLines == 1 ? "" : "s") + " pasted, " + matchedMembers + " matching member" + (matchedMembers == 1 ? "" : "s") + " selected.",
                Location = new Point(12, 15),
                Size = new Size(276, 30)
            };
            Controls.Add(summary);
            dontShow.Location = new Point(12, 78);
            Controls.Add(dontShow);

            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.SetBounds(213, 73, 75, 25);
            Controls.Add(ok);
            // OK serves as both accept and cancel button, so Enter and Escape both close the
            // dialog with DialogResult.OK.
            AcceptButton = ok;
            CancelButton = ok;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // OnFormClosed runs however the dialog is closed, title-bar close included, so the
            // tick is honoured on every way out.
            if (dontShow.Checked)
                General.Default.ShowFilterPasteSumary = false;
            base.OnFormClosed(e);
        }
    }
}
