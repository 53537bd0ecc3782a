/*
 * Binds a preferences panel to the calculation settings of one measure field in the active tab.
 * The constructor and DataFieldListChanged fill cbValueItem with every measure field and subscribe
 * to each one's Calculations.Change. ConfigurationChanged then copies the selected field's
 * calculations object into the controls, and clears model flags that the chosen calculation type
 * does not allow. Control event handlers write each edit back into that object and keep some
 * options from being checked together. The Suspended flag is held true during a reload, so the
 * handlers ignore the changes the reload makes to the controls.
 */
using Jallalin.ZalnoZa.Datastructure;
using System;
using System.Collections.Generic;
using Jallalin.ZalnoZa.Gui.Controls;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Gui.TabElements;
using WelleLia.CubeBrowser.Data;
using Jallalin.ZalnoZa.Attributes;

namespace Jallalin.ZalnoZa.Gui.Preferences {
    public partial class CalculationType : OptionsPanel {
        #region Fields
        /// <summary>
        /// Calculations object of the field selected in cbValueItem, set by ConfigurationChanged;
        /// every edit handler writes into it, so they rely on a reload having run with a selection.
        /// </summary>
        private MeasureFieldCalculations mfc;
        #endregion

        #region Constructors
        protected CalculationType()
            : base() {
            InitializeComponent();
        }
        public CalculationType(CubeField field)
            : this() {
            Field = field;
            getMeasureFields();
            ConfigurationChanged();
        }
        #endregion

        #region OptionsPanel

        public override void Closing() {
            // Each field's Change is unsubscribed before the items are cleared, because the items
            // are the only place the panel keeps those fields. Otherwise a later change would
            // still call back into this panel.
            foreach (object item in cbValueItem.Items) {
                if (item is ComboBoxMeasureFieldItem) {
                    ((ComboBoxMeasureFieldItem)item).MeasureField.Calculations.Change -= Calculations_Change;
                }
            }

            cbValueItem.Items.Clear();
        }

        public override void DataFieldListChanged() {
            // Same teardown as Closing, followed by a rebuild, so each field is subscribed once
            // even when the field list changes repeatedly.
            foreach (object item in cbValueItem.Items) {
                if (item is ComboBoxMeasureFieldItem) {
                    ((ComboBoxMeasureFieldItem)item).MeasureField.Calculations.Change -= Calculations_Change;
                }
            }

            cbValueItem.Items.Clear();
            getMeasureFields();
        }

        /// <summary>
        /// Does nothing when there is no main TabPanel instance, which leaves the combo empty and
        /// makes ConfigurationChanged return early.
        /// </summary>
        private void getMeasureFields() {
            if (TabPanel.MainInstance != null) {
                foreach (CubeField f in TabPanel.MainInstance.ActiveTab.Manager.Datas) {
                    if (f is MeasureField) {
                        cbValueItem.Items.Add(new ComboBoxMeasureFieldItem((MeasureField)f));
                        ((MeasureField)f).Calculations.Change += Calculations_Change;

                        // Reference comparison selects the entry for the field the panel was
                        // opened with. If it is not in the list, the check below falls back to the
                        // first entry.
                        if (Field != null && f == Field) {
                            cbValueItem.SelectedIndex = cbValueItem.Items.Count - 1;
                        }
                    }
                }

                if (cbValueItem.SelectedIndex < 0 && cbValueItem.Items.Count > 0) {
                    cbValueItem.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Raised by any listed field's Calculations, not only the selected one. The reload always
        /// reads the selected field, so the controls stay in step with its current values.
        /// </summary>
        private void Calculations_Change() {
            ConfigurationChanged();
        }

        protected override void OnVisibleChanged(EventArgs e) {
            base.OnVisibleChanged(e);
        }

        public override void ConfigurationChanged() {
            // Set before anything else so that setting Checked, Value and SelectedIndex below does
            // not trigger the handlers to write partly loaded state back into mfc.
            Suspended = true;
            if (cbValueItem.SelectedItem == null) {
                return;
            }

            // The selection, not the constructor argument, decides which field is shown. After the
            // user picks another entry, Field follows it.
            Field = ((ComboBoxMeasureFieldItem)cbValueItem.SelectedItem).MeasureField;
            mfc = (Field as MeasureField).Calculations;

            // Each enum combo is filled once, from the Caption attribute of each enum member in
            // Enum.GetValues order. Every member must carry that attribute, or the [0] indexing
            // throws.
            if (cbBlanksAs.Items.Count == 0) {
                Type t = typeof(Datastructure.HandleBlanksModeType);
                foreach (Datastructure.HandleBlanksModeType ht in Enum.GetValues(typeof(HandleBlanksModeType))) {
                    var str = t.GetMember(ht.ToString())[0].GetCustomAttributes(typeof(CaptionAttribute), false)[0] as CaptionAttribute;
                    string name = str.Text;
                    cbBlanksAs.Items.Add(new ComboBoxObjectItem(name, ht));
                }
            }

            // Uses the enum value as a list index. This holds only while the enum values run 0, 1,
            // 2… in declaration order, for example value 2 selecting the third caption added
            // above.
            cbBlanksAs.SelectedIndex = (int)mfc.HandleBlanksMode;
            cbBlanksAs.Enabled = true;

            if (cbCalculationType.Items.Count == 0) {
                Type t = typeof(MeasureFieldCalculationType);
                foreach (MeasureFieldCalculationType ct in Enum.GetValues(typeof(MeasureFieldCalculationType))) {
                    string name = (t.GetMember(ct.ToString())[0].GetCustomAttributes(typeof(CaptionAttribute), false)[0] as CaptionAttribute).Text;
                    cbCalculationType.Items.Add(new ComboBoxObjectItem(name, ct));
                }
            }

            cbCalculationType.SelectedIndex = (int)mfc.CalculationType;
            chkRemoveLeading.Checked = mfc.RemoveLeadingTrailingBlanks;
            chkResetOnBlank.Checked = mfc.ResetOnBlanks;
            chkMultilevel.Checked = mfc.MultilevelMode;
            chkBlankAsZero.Checked = mfc.BlankAsZero;
            chkRawLogValues.Checked = mfc.DisplayAsLogarithms;

            // The Default type turns off the blank handling and multilevel reset options. It
            // clears them both in the controls and in mfc, so a setting left from another type
            // does not carry over.
            if (mfc.CalculationType == MeasureFieldCalculationType.Default) {
                chkRemoveLeading.Enabled = false;
                chkResetOnBlank.Enabled = false;

                chkResetOnMultilevel.Enabled = false;
                chkRemoveLeading.Checked = false;
                chkResetOnBlank.Checked = false;
                chkResetOnMultilevel.Checked = false;

                mfc.RemoveLeadingTrailingBlanks = false;
                mfc.ResetOnBlanks = false;
                mfc.SplitMultilevelExtraChartTypes = false;
            }
            else {
                chkRemoveLeading.Enabled = true;
                chkResetOnBlank.Enabled = true;

                chkResetOnMultilevel.Enabled = true;

            }

            // Multilevel difference is offered only for the two difference types. Any other type
            // clears the flag in mfc as well.
            if (mfc.CalculationType == MeasureFieldCalculationType.Difference || mfc.CalculationType == MeasureFieldCalculationType.DifferencePercent) {
                chkMultilevel.Enabled = true;
            }
            else {
                chkMultilevel.Enabled = false;
                chkMultilevel.Checked = false;
                mfc.MultilevelMode = false;
            }

            // Logarithmic enables the log base and raw log display, and disables the blank and
            // reset options. It also clears their flags in mfc. Leaving Logarithmic clears
            // DisplayAsLogarithms.
            if (mfc.CalculationType == MeasureFieldCalculationType.Logarithmic) {
                chkRawLogValues.Enabled = true;
                txtLogBase.Enabled = true;
                txtLogBase.Text = mfc.LogBase.ToString();
                chkBlankAsZero.Enabled = false;
                chkRemoveLeading.Enabled = false;
                chkResetOnBlank.Enabled = false;
                chkResetOnMultilevel.Enabled = false;
                mfc.BlankAsZero = false;
                mfc.RemoveLeadingTrailingBlanks = false;
                mfc.ResetOnBlanks = false;
                mfc.SplitMultilevelExtraChartTypes = false;
            }
            else {
                chkRawLogValues.Enabled = false;
                chkRawLogValues.Checked = false;
                txtLogBase.Enabled = false;
                chkBlankAsZero.Enabled = true;
                mfc.DisplayAsLogarithms = false;
            }

            // Read after the type branches because they may have just cleared
            // SplitMultilevelExtraChartTypes; the checkbox shows the final value.
            chkResetOnMultilevel.Checked = mfc.SplitMultilevelExtraChartTypes;
            cbSlidingAvg.Checked = mfc.UseSlidingAverage;
            // The count, average point and edge point choices apply only to sliding average, so
            // they are enabled together with it.
            pnlSlidingAverageType.Enabled = pnlEdgePointsType.Enabled = infoSlidingAverage.Enabled = mfc.UseSlidingAverage;
            infoSlidingAverage.Value = mfc.SlidingAverageCount;

            // Any SlidingAverageType other than Trailing or Leading is shown as Midpoint.
            switch (mfc.SlidingAverageType) {
                case Datastructure.SlidingAverageType.Trailing: {
                        rbSlidingAverageType_Trailing.Checked = true;
                        break;
                    }
                case Datastructure.SlidingAverageType.Leading: {
                        rbSlidingAverageType_Leading.Checked = true;
                        break;
                    }
                default: {
                        rbSlidingAverageType_Midpoint.Checked = true;
                        break;
                    }
            }

            // Any edge type other than DoubleCount or Ignore is shown as Exclude from result.
            switch (mfc.EdgePointsType) {
                case Datastructure.SlidingAverageEdgePointsType.DoubleCount: {
                        rbEdgePointsType_DoubleCountEdgeValue.Checked = true;
                        break;
                    }
                case Datastructure.SlidingAverageEdgePointsType.Ignore: {
                        rbEdgePointsType_AverageWithout.Checked = true;
                        break;
                    }
                default: {
                        rbEdgePointsType_ExcludeFromResult.Checked = true;
                        break;
                    }
            }

            txtLogBase.Text = mfc.LogBase.ToString();



            //fill normalpoint box

            try {
                // Rebuilt on every reload because the result table's rows can change between
                // reloads.
                optionNormalPoint.Items.Clear();
                List<string> xAxisNames = new List<string>();

                DataManager manager = TabPanel.MainInstance.ActiveTab.Manager;
                for (int i = 0; i < manager.ResultTable.Height; i++) 
                {
                    // Each row leaf gets a label of its member's field caption, prefixed by every
                    // ancestor's caption and " - ". A leaf captioned "Year" under a parent
                    // captioned "Decade" gives "Decade - Year".
                    var theAxisItem = manager.ResultTable.RowDim.GetLeaf(i);
                    string name = theAxisItem.Item.MemberField.Caption;
                    MemberItem member = theAxisItem.Item;

                    while (member.Parent != null) 
                    {
                        member = member.Parent;
                        name = member.MemberField.Caption + " - " + name;
                    }

                    xAxisNames.Add(name);
                }

                // If anything above throws, the exception is swallowed before this line runs. The
                // point list then stays empty and the index check below selects nothing.
                optionNormalPoint.Items.AddRange(xAxisNames.ToArray());

            }
            catch (Exception) {
            }

            if (cbNormalizeType.Items.Count == 0) {
                Type t = typeof(MeasureFieldNormalizeType);
                foreach (MeasureFieldNormalizeType ct in Enum.GetValues(typeof(MeasureFieldNormalizeType))) {
                    string name = (t.GetMember(ct.ToString())[0].GetCustomAttributes(typeof(CaptionAttribute), false)[0] as CaptionAttribute).Text;
                    cbNormalizeType.Items.Add(new ComboBoxObjectItem(name, ct));
                }
            }

            cbNormalizeType.SelectedIndex = (int)mfc.NormalChartType;

            // An in-range stored index is kept. An out-of-range one, such as 5 with three rows, is
            // reset to 0 in both the combo and mfc, and an empty list selects nothing.
            if (mfc.NormalChartTypePointIndex < optionNormalPoint.Items.Count && mfc.NormalChartTypePointIndex >= 0) {
                optionNormalPoint.SelectedIndex = mfc.NormalChartTypePointIndex;
            }
            else {
                if (optionNormalPoint.Items.Count >= 1) {
                    optionNormalPoint.SelectedIndex = mfc.NormalChartTypePointIndex = 0;
                }
                else {
                    optionNormalPoint.SelectedIndex = -1;
                }
            }

            if (cbCompositionMode.Items.Count == 0) {
                // Composition modes are listed by their enum names, not captions, and are selected
                // by enum value as an index.
                foreach (ItemCompositionMode ct in Enum.GetValues(typeof(ItemCompositionMode))) {
                    string name = ct.ToString();
                    cbCompositionMode.Items.Add(new ComboBoxObjectItem(name, ct));
                }
            }

            cbCompositionMode.SelectedIndex = (int)mfc.CompositionMode;

            // Runs while still suspended so the point selector's visibility matches the loaded
            // normalize type.
            useNormalChartChanged();

            Suspended = false;
        }

        /// <summary>
        /// The point selector and its label appear only when normalizing on a point; other
        /// normalize types leave the stored point index unused.
        /// </summary>
        private void useNormalChartChanged() {

            if (mfc.NormalChartType == MeasureFieldNormalizeType.OnPoint) {
                optionNormalPoint.Visible = true;
                onPointLabel.Visible = true;
            }
            else {
                optionNormalPoint.Visible = false;
                onPointLabel.Visible = false;
            }
        }
        #endregion

        #region Events

        private void infoMultilevel_CheckedChanged(object sender, EventArgs e) {
            if (Suspended) {
                return;
            }

            // Unchecking here raises this handler again with Checked false, which passes this test
            // and stores false in mfc.
            if (chkMultilevel.Checked && chkResetOnMultilevel.Checked) {
                System.Windows.Forms.MessageBox.Show("'Reset on multilevel' cannot be selected when 'Multilevel difference' is enabled.", "Invalid selection!", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                chkResetOnMultilevel.Checked = false;
                return;
            }

            mfc.SplitMultilevelExtraChartTypes = chkResetOnMultilevel.Checked;

            // Turning the reset on also forces BreakMultilevel on both axes of the active chart
            // configuration. Turning it off leaves the axes as they are.
            if (chkResetOnMultilevel.Checked) {
                var chartConfiguration = TabPanel.MainInstance.ActiveChartConfiguration;
                if (!chartConfiguration.XAxis.BreakMultilevel) {
                    chartConfiguration.XAxis.BreakMultilevel = true;
                }

                if (!chartConfiguration.YAxis.BreakMultilevel) {
                    chartConfiguration.YAxis.BreakMultilevel = true;
                }
            }
        }

        private void cbSlidingAvg_CheckedChanged(object sender, EventArgs e) {
            if (Suspended) {
                return;
            }

            mfc.UseSlidingAverage = cbSlidingAvg.Checked;

            // Mirrors the reload rule: the sub-options are usable only while sliding average is
            // on.
            pnlSlidingAverageType.Enabled = pnlEdgePointsType.Enabled = infoSlidingAverage.Enabled = cbSlidingAvg.Checked;
        }

        private void infoSlidingAverage_ValueChanged(object sender, EventArgs e) {
            if (Suspended) {
                return;
            }

            // The control limits the value to 1 through 1000, so the cast to int never truncates.
            mfc.SlidingAverageCount = (int)infoSlidingAverage.Value;
        }

        /// <summary>
        /// Not guarded by Suspended: picking another measure field reloads every control from that
        /// field. A selection made inside a reload just reloads again for that field.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e) {
            ConfigurationChanged();
        }

        private void cbCalculationType_SelectedIndexChanged(object sender, EventArgs e) {
            // A new type is stored, but the enabling and clearing rules in ConfigurationChanged
            // apply only at the next reload.
            if (Suspended || cbCalculationType.SelectedItem == null) {
                return;
            }

            ComboBoxObjectItem selItem = (ComboBoxObjectItem)cbCalculationType.SelectedItem;
            mfc.CalculationType = (MeasureFieldCalculationType)selItem.Tag;
        }

        private void optionNormalPoint_SelectedIndexChanged(object sender, EventArgs e) {
            if (Suspended) {
                return;
            }
            // Index into the point labels built in ConfigurationChanged, in result table row
            // order.
            mfc.NormalChartTypePointIndex = optionNormalPoint.SelectedIndex;
        }

        private void cbNormalizeType_SelectedIndexChanged(object sender, EventArgs e) {
            if (Suspended || cbNormalizeType.SelectedItem == null) {
                return;
            }

            ComboBoxObjectItem selItem = (ComboBoxObjectItem)cbNormalizeType.SelectedItem;
            mfc.NormalChartType = (MeasureFieldNormalizeType)selItem.Tag;
            // Refreshes the point selector's visibility at once, without a full reload.
            useNormalChartChanged();
        }

        private void cbCompositionMode_SelectedIndexChanged(object sender, EventArgs e) {
            if (Suspended || cbCompositionMode.SelectedItem == null) {
                return;
            }

            ComboBoxObjectItem selItem = (ComboBoxObjectItem)cbCompositionMode.SelectedItem;
            mfc.CompositionMode = (ItemCompositionMode)selItem.Tag;
        }

        private void chkRemoveLeading_CheckedChanged(object sender, EventArgs e) {
            if (Suspended) {
                return;
            }

            // Remove leading and trailing blanks cannot be checked together with treat blanks as
            // 0. Rejecting it unchecks the box, and that change re-enters this handler and stores
            // false.
            if (chkRemoveLeading.Checked && chkBlankAsZero.Checked) {
                System.Windows.Forms.MessageBox.Show("'Remove leading and trailing blanks' cannot be selected when 'Treat blanks as 0' is enabled.", "Invalid selection!", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                chkRemoveLeading.Checked = false;
                return;
            }

            mfc.RemoveLeadingTrailingBlanks = chkRemoveLeading.Checked;
        }

        private void chkResetOnBlank_CheckedChanged(object sender, EventArgs e) {
            if (Suspended) {
                return;
            }

            // Same exclusion as above, for reset on blank.
            if (chkResetOnBlank.Checked && chkBlankAsZero.Checked) {
                System.Windows.Forms.MessageBox.Show("'Reset on blank' cannot be selected when 'Treat blank as 0' is enabled.", "Invalid selection!", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                chkResetOnBlank.Checked = false;
                return;
            }

            mfc.ResetOnBlanks = chkResetOnBlank.Checked;
        }

        private void cbBlanksAs_SelectedIndexChanged(object sender, EventArgs e) {
            if (Suspended || cbBlanksAs.SelectedItem == null) {
                return;
            }

            var selItem = (ComboBoxObjectItem)cbBlanksAs.SelectedItem;
            mfc.HandleBlanksMode = (Datastructure.HandleBlanksModeType)selItem.Tag;
        }

        private void chkMultilevel_SelectedIndexChanged(object sender, EventArgs e) {
            if (Suspended) {
                return;
            }

            // The reverse of the check in infoMultilevel_CheckedChanged, so whichever option is
            // checked second is refused.
            if (chkMultilevel.Checked && chkResetOnMultilevel.Checked) {
                System.Windows.Forms.MessageBox.Show("'Multilevel difference' cannot be selected when 'Reset on multilevel' is enabled.", "Invalid selection!", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                chkMultilevel.Checked = false;
                return;
            }

            mfc.MultilevelMode = chkMultilevel.Checked;
        }

        private void chkBlankAsZero_CheckedChanged(object sender, EventArgs e) {
            if (Suspended) {
                return;
            }

            // Only checking is tested; unchecking is always stored.
            if (chkBlankAsZero.Checked) {
                if (chkRemoveLeading.Checked || chkResetOnBlank.Checked) {
                    System.Windows.Forms.MessageBox.Show("'Treat blanks as 0' cannot be selected when either 'Remove leading and trailing blanks' or 'Reset on blank' are enabled.", "Invalid selection!", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    chkBlankAsZero.Checked = false;
                    return;
                }
            }

            mfc.BlankAsZero = chkBlankAsZero.Checked;
        }

        private void chkLogarithmicAxises_CheckedChanged(object sender, EventArgs e) {
            if (Suspended) {
                return;
            }

            mfc.DisplayAsLogarithms = chkRawLogValues.Checked;
        }

        private void txtLogBase_TextChanged(object sender, EventArgs e) {
            if (Suspended) {
                return;
            }

            try {
                // Double.Parse follows the current culture. Text that is not a number, such as a
                // half-typed entry, throws FormatException, which is swallowed, so LogBase keeps
                // its last parsed value.
                double logBase = Double.Parse(txtLogBase.Text);
                mfc.LogBase = logBase;
            }
            catch (FormatException) {
            }
        }

        private void rbSlidingAverageType_CheckedChanged(object sender, EventArgs e) {
            if (Suspended) {
                return;
            }

            // All three buttons share this handler and it runs for both the button being cleared
            // and the one being set. Reading which button is checked gives the same result either
            // way.
            if (rbSlidingAverageType_Trailing.Checked) {
                mfc.SlidingAverageType = Datastructure.SlidingAverageType.Trailing;
            }
            else if (rbSlidingAverageType_Midpoint.Checked) {
                mfc.SlidingAverageType = Datastructure.SlidingAverageType.Midpoint;
            }
            else {
                mfc.SlidingAverageType = Datastructure.SlidingAverageType.Leading;
            }
        }

        private void rbEdgePointsType_CheckedChanged(object sender, EventArgs e) {
            if (Suspended) {
                return;
            }

            // Same pattern as the average point buttons, with Exclude as the value when neither of
            // the first two is checked.
            if (rbEdgePointsType_DoubleCountEdgeValue.Checked) {
                mfc.EdgePointsType = Datastructure.SlidingAverageEdgePointsType.DoubleCount;
            }
            else if (rbEdgePointsType_AverageWithout.Checked) {
                mfc.EdgePointsType = Datastructure.SlidingAverageEdgePointsType.Ignore;
            }
            else {
                mfc.EdgePointsType = Datastructure.SlidingAverageEdgePointsType.Exclude;
            }
        }
        #endregion
    }
}
