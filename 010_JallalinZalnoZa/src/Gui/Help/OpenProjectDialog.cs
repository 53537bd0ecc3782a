/*
 * Asks whether to replace or add to the current project; callers read Result after the dialog
 * closes: Yes for Replace, No for Add, Cancel when it is closed any other way.
 */
using System;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.Help
{
    public partial class OpenProjectDialog : Form
    {
        public DialogResult Result = DialogResult.Cancel;

        public OpenProjectDialog()
        {
            InitializeComponent();
        }

        private void actionReplace_Click(object sender, EventArgs e)
        {
            Result = DialogResult.Yes;
            Close();
        }

        private void actionKeep_Click(object sender, EventArgs e)
        {
            Result = DialogResult.No;
            Close();
        }
    }
}
