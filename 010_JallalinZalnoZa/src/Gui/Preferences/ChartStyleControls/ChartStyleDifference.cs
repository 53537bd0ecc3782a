using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.Preferences.ChartStyleControls
{
    /// <summary>
    /// The "difference" option of a chart style page; ChartStyleControlsManager keeps it and the
    /// cumulative option from both being checked.
    /// </summary>
    public class ChartStyleDifference : UserControl
    {
        private readonly CheckBox checkBox = new CheckBox { Text = "Difference", AutoSize = true };

        public event ChartStyleCheckedHandle CheckedChange;

        public ChartStyleDifference()
        {
            Controls.Add(checkBox);
            checkBox.CheckedChanged += (s, e) => CheckedChange?.Invoke(this, checkBox.Checked);
        }

        public bool Checked
        {
            get { return checkBox.Checked; }
            set { checkBox.Checked = value; }
        }
    }
}
