/*
 * Shows text in a label of fixed width. Its SizeChanged handler is attached before Text is set, so
 * the control's height always follows the label's height plus 10.
 */
using System;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.Preferences.ChartStyleControls
{
    public partial class ChartStyleText : UserControl
    {
        public ChartStyleText(string text)
        {
            InitializeComponent();
            label1.SizeChanged += label1_SizeChanged;
            label1.Text = text;
        }

        private void label1_SizeChanged( object sender, EventArgs e)
        {
            Size = new System.Drawing.Size(Width, label1.Height + 10);
        }
    }
}
