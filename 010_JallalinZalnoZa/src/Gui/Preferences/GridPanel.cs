/*
 * Shows and edits the active tab's gridline settings: whether each axis draws gridlines, whether
 * its grid unit is automatic or fixed, the fixed unit value, and the factors per decade for
 * logarithmic values. The constructor reads each value from
 * TabPanel.MainInstance.ActiveTab.ChartConfiguration into the controls, and each control's event
 * handler writes straight back to that configuration. The checkbox and radio handlers do not test
 * Suspended, so they also run while the constructor sets the controls, writing the same values
 * back. Only the unit text handlers are held off, by initialized and Suspended.
 */
using Jallalin.ZalnoZa.Gui.TabElements;
using System;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.Preferences
{
    public partial class GridPanel : OptionsPanel
    {
        /// <summary>
        /// Stays false until the constructor ends, so the unit boxes' TextChanged handlers ignore
        /// the text set during setup.
        /// </summary>
        private bool initialized;
        public GridPanel()
        {
            InitializeComponent();
            Suspended = true;

            chkDrawX.Checked = (TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.DrawGridLines);
            chkDrawY.Checked = (TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.DrawGridLines);
            // The boxes first show GridUnit; when an axis uses a fixed unit, the fixed radio's
            // handler replaces this text with FixedGridUnit.
            txtUnitX.Text = (TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.GridUnit + "");
            txtUnitY.Text = (TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.GridUnit + "");

            // The factors group can be used only when IsLogarithmic is true and LogarithmicAxises
            // is false.
            if (!TabPanel.MainInstance.ActiveTab.ChartConfiguration.LogarithmicAxises && TabPanel.MainInstance.ActiveTab.ChartConfiguration.IsLogarithmic)
            {
                this.groupLogarithmicValues.Enabled = true;
            }
            else
            {
                this.groupLogarithmicValues.Enabled = false;
            }

            // A stored 0 is shown as 10, and checking the ten button then stores 10 through its
            // handler. Values other than 10, 3, 2 or 1 leave every button unchecked and the stored
            // value untouched.
            int factorsPerDecade = TabPanel.MainInstance.ActiveTab.ChartConfiguration.FactorsPerDecade == 0 ? 10 : TabPanel.MainInstance.ActiveTab.ChartConfiguration.FactorsPerDecade;

            switch (factorsPerDecade)
            {
                case 10:
                    this.rbTenFactorsPerDecade.Checked = factorsPerDecade == 10;
                    break;

                case 3:
                    this.rbThreeFactorsPerDecade.Checked = factorsPerDecade == 3;
                    break;

                case 2:
                    this.rbTwoFactorsPerDecade.Checked = factorsPerDecade == 2;
                    break;

                case 1:
                    this.rbOneFactorPerDecade.Checked = factorsPerDecade == 1;
                    break;
            }

            if (TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.UseFixedGridUnit)
            {
                rdoFixedX.Checked = true;
            }
            else
            {
                rdoAutoX.Checked = true;
            }

            if (TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.UseFixedGridUnit)
            {
                rdoFixedY.Checked = true;
            }
            else
            {
                rdoAutoY.Checked = true;
            }

            if (chkDrawY.Checked)
            {
                pnlY.Enabled = true;
            }
            else
            {
                pnlY.Enabled = false;

            }

            if (chkDrawX.Checked)
            {
                pnlX.Enabled = true;
            }
            else
            {
                pnlX.Enabled = false;

            }


            Suspended = false;
            initialized = true;
        }

        /// <summary>
        /// The controls are not re-read here, so they keep the values read in the constructor;
        /// Suspended is false on return.
        /// </summary>
        public override void ConfigurationChanged()
        {
            Suspended = true;

            Suspended = false;
        }

        private void chkDrawX_CheckedChanged(object sender, EventArgs e)
        {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.DrawGridLines = chkDrawX.Checked;
            // Turning gridlines off disables the axis's unit panel, including its auto and fixed
            // buttons and its text box.
            if(chkDrawX.Checked)
            {
                pnlX.Enabled = true;
            }else
            {
                pnlX.Enabled = false;

            }
        }

        private void chkDrawY_CheckedChanged(object sender, EventArgs e)
        {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.DrawGridLines = chkDrawY.Checked;
            if (chkDrawY.Checked)
            {
                pnlY.Enabled = true;
            }
            else
            {
                pnlY.Enabled = false;

            }
        }

        private void rdoAutoX_CheckedChanged(object sender, EventArgs e)
        {
            if(rdoAutoX.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.UseFixedGridUnit = false;
                txtUnitX.Enabled = false;
            }
        }

        private void rdoFixedX_CheckedChanged(object sender, EventArgs e)
        {

            if (rdoFixedX.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.UseFixedGridUnit = true;
                // Reloads the box from FixedGridUnit before enabling it, so that it shows the
                // stored fixed value rather than GridUnit.
                this.txtUnitX_Leave(sender, new EventArgs());
                txtUnitX.Enabled = true;
            }
        }

        private void rdoAutoY_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoAutoY.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.UseFixedGridUnit = false;
                txtUnitY.Enabled = false;
            }
        }

        private void rdoFixedY_CheckedChanged(object sender, EventArgs e)
        {

            if (rdoFixedY.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.UseFixedGridUnit = true;
                this.txtUnitY_Leave(sender, new EventArgs());
                txtUnitY.Enabled = true;
            }
        }

        private void txtUnitX_Leave(object sender, EventArgs e)
        {
            // Text that was typed but did not parse is replaced with the stored value on leaving;
            // for example, "abc" reverts to the last accepted number.
            txtUnitX.Text = TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.FixedGridUnit.ToString();
        }

        private void txtUnitY_Leave(object sender, EventArgs e)
        {
            txtUnitY.Text = TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.FixedGridUnit.ToString();
        }

        private void txtUnitX_TextChanged(object sender, EventArgs e)
        {
            if(!initialized)
            {
                return;
            }else if(Suspended)
            {
                return;
            }
            try
            {
                // double.Parse uses the current culture. Empty or unparsable text throws
                // FormatException, which is swallowed, so FixedGridUnit keeps its last value. With
                // '.' as the decimal separator, "2.5" stores 2.5.
                double newValue = double.Parse(txtUnitX.Text);
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.FixedGridUnit = newValue;
            }
            catch (FormatException)
            { }
        }

        private void txtUnitY_TextChanged(object sender, EventArgs e)
        {
            if (!initialized)
            {
                return;
            }
            else if (Suspended)
            {
                return;
            }
            try
            {
                double newValue = double.Parse(txtUnitY.Text);
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.FixedGridUnit = newValue;
            }
            catch (FormatException)
            { }
        }

        /// <summary>
        /// CheckedChanged also fires when a button is unchecked, and these handlers do not test
        /// Checked. Switching buttons therefore makes both the old and the new button write their
        /// value, and the stored value is whichever handler runs last.
        /// </summary>
        private void rbTenFactorsPerDecade_CheckedChanged(object sender, EventArgs e)
        {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.FactorsPerDecade = 10;
        }

        private void rbThreeFactorsPerDecade_CheckedChanged(object sender, EventArgs e)
        {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.FactorsPerDecade = 3;
        }

        private void rbTwoFactorsPerDecade_CheckedChanged(object sender, EventArgs e)
        {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.FactorsPerDecade = 2;
        }

        private void rbOneFactorPerDecade_CheckedChanged(object sender, EventArgs e)
        {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.FactorsPerDecade = 1;
        }
    }
}
