/*
 * Edits the calculation settings of one measure field of the active tab, chosen from a combo box
 * of all measure fields there. Each field is wrapped in a ComboBoxMeasureFieldItem, and the panel
 * subscribes to that field's Calculations.Change event so that outside changes reload it.
 * ConfigurationChanged copies the selected field's MeasureFieldCalculations into the controls
 * while Suspended is true. The change handlers return early while Suspended and otherwise write
 * each control's value back into that same object. Enum-backed combo boxes are filled once with
 * ComboBoxObjectItem entries that carry the enum value in Tag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Controls.TabElements;
using Jallalin.ZalnoZa.DataView.ChartTypes;
using Jallalin.ZalnoZa.Gui.Preferences;
using Jallalin.ZalnoZa.Attributes;
using WelleLia.CubeBrowser.Data;

namespace Jallalin.ZalnoZa.Gui.Options
{
    public partial class CalculationType : OptionsPanel
    {
        /// <summary>
        /// Calculation settings of the field selected in cbValueItem; ConfigurationChanged
        /// reassigns it and every handler writes into it, so handlers must not run before the first
        /// successful ConfigurationChanged.
        /// </summary>
        private MeasureFieldCalculations mfc;

        /// <summary>
        /// Builds the controls only; no field list is loaded and mfc stays null.
        /// </summary>
        protected CalculationType()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Field is set before getMeasureFields so that field's entry can be preselected;
        /// ConfigurationChanged then loads the controls from it.
        /// </summary>
        public CalculationType(CubeField field) : this()
        {
            this.Field = field;
            getMeasureFields();
            ConfigurationChanged();
        }

        /// <summary>
        /// Removes the Change subscriptions added in getMeasureFields so the measure fields stop
        /// holding a delegate to this panel and stop reloading it after close.
        /// </summary>
        public override void Closing()
        {
            foreach (object item in this.cbValueItem.Items)
            {
                if (item is ComboBoxMeasureFieldItem)
                {
                    ((ComboBoxMeasureFieldItem)item).MeasureField.Calculations.Change -= Calculations_Change;
                }
            }
            this.cbValueItem.Items.Clear();
        }
        /// <summary>
        /// Unsubscribes before rebuilding; otherwise a field that stays in the list would be
        /// subscribed twice and reload the panel twice per change.
        /// </summary>
        public override void DataFieldListChanged()
        {
            foreach (object item in this.cbValueItem.Items)
            {
                if (item is ComboBoxMeasureFieldItem)
                {
                    ((ComboBoxMeasureFieldItem)item).MeasureField.Calculations.Change -= Calculations_Change;
                }
            }

            this.cbValueItem.Items.Clear();
            getMeasureFields();
        }

        /// <summary>
        /// Does nothing when there is no main TabPanel, leaving the list empty and
        /// ConfigurationChanged returning early.
        /// </summary>
        private void getMeasureFields()
        {
            if (TabPanel.MainInstance != null)
            {
                foreach (CubeField field in TabPanel.MainInstance.ActiveTab.Manager.Datas)
                {
                    if (field is MeasureField)
                    {

                        this.cbValueItem.Items.Add(new ComboBoxMeasureFieldItem((MeasureField)field));
                        ((MeasureField)field).Calculations.Change += Calculations_Change;

                        if (this.Field != null)
                        {
                            if (field == this.Field)
                            {
                                // Setting SelectedIndex raises cbValueItem's SelectedIndexChanged,
                                // which reloads the panel for that field.
                                cbValueItem.SelectedIndex = cbValueItem.Items.Count - 1;
                            }
                        }
                    }
                }
                // When Field is null or not among the measure fields, the first one is chosen,
                // e.g. three fields and no match selects index 0.
                if (cbValueItem.SelectedIndex < 0 && cbValueItem.Items.Count > 0)
                {
                    cbValueItem.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Reloads all controls whenever the selected field's calculations report a change,
        /// including changes made outside this panel.
        /// </summary>
        private void Calculations_Change()
        {
            ConfigurationChanged();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
        }
        
        /// <summary>
        /// Suspended is raised first so the assignments below do not trigger handlers that would
        /// write the values straight back into mfc.
        /// </summary>
        public override void ConfigurationChanged()
        {
            this.Suspended = true;
            if (this.cbValueItem.SelectedItem == null)
            {
                return;
            }

            // Field follows the combo box, so picking another entry switches the panel to that
            // field's calculations.
            Field = ((ComboBoxMeasureFieldItem)cbValueItem.SelectedItem).MeasureField;
            mfc = (Field as MeasureField).Calculations;
            ChartConfiguration chrt = TabPanel.MainInstance.ActiveTab.ChartConfiguration;
           
            #region BlanksAsEmpty
            if (cbBlanksAs.Items.Count == 0)
            {
                Type t = typeof(HandleBlanksModeType);
                foreach (HandleBlanksModeType ht in Enum.GetValues(typeof(HandleBlanksModeType)))
                {
                    // Every enum member must carry a CaptionAttribute; a member without one makes
                    // the [0] index throw.
                    string strCaption = ((CaptionAttribute)((t.GetMember(ht.ToString()))[0]).GetCustomAttributes(typeof(CaptionAttribute), false)[0]).Text;
                    
                    this.cbBlanksAs.Items.Add(new ComboBoxObjectItem(strCaption,ht));
                }
            }

            // Using the enum value as the index works only when the values run 0, 1, 2 and so on,
            // because Enum.GetValues lists them in value order.
            this.cbBlanksAs.SelectedIndex = (int)this.mfc.HandleBlanksMode;
            // Blank handling is not offered for cumulative calculations.
            if (this.mfc.CalculationType == MeasureFieldCalculationType.Cumulative)
            {
                this.cbBlanksAs.Enabled = false;
            }
            else
            {
                this.cbBlanksAs.Enabled = true;
            }
            #endregion

            #region CalculationType
            if (cbCalculationType.Items.Count == 0)
            {
                Type t = typeof(MeasureFieldCalculationType);
                foreach (MeasureFieldCalculationType ma in Enum.GetValues(typeof(MeasureFieldCalculationType)))
                {
                    string strCaption = ((CaptionAttribute)((t.GetMember(ma.ToString()))[0]).GetCustomAttributes(typeof(CaptionAttribute), false)[0]).Text;
                    this.cbCalculationType.Items.Add(new ComboBoxObjectItem(strCaption, ma));
                }
            }

            this.cbCalculationType.SelectedIndex = (int)this.mfc.CalculationType;
            #endregion
            this.chkRemoveLeading.Checked = this.mfc.RemoveLeadingTrailingBlanks;
            this.chkResetOnBlank.Checked = this.mfc.ResetOnBlanks;

            // Both blank options apply only to non-normal calculation types, so they are greyed
            // out for Normal.
            if (this.mfc.CalculationType == MeasureFieldCalculationType.Normal)
            {
                this.chkRemoveLeading.Enabled = false;
                this.chkResetOnBlank.Enabled = false;
            }
            else
            {
                this.chkRemoveLeading.Enabled = true;
                this.chkResetOnBlank.Enabled = true;
            }
            
            infoMultilevel.Checked = mfc.SplitMultilevelExtraChartTypes;
            cbSlidingAvg.Checked = mfc.UseSlidingAverage;
            infoSlidingAverage.Enabled = mfc.UseSlidingAverage;
            // The designer limits this control to 1 through 1000; a stored count outside that
            // range makes this assignment throw ArgumentOutOfRangeException.
            infoSlidingAverage.Value = mfc.SlidingAverageCount;
            
            #region NormalPoints
            try
            {
                // Items are added only after every row path is built, so if reading the result
                // table throws, the list stays empty.
                this.optionNormalPoint.Items.Clear();
                List<string> normalValues = new List<string>();
                DataManager manager = TabPanel.MainInstance.ActiveTab.Manager;
                for (int p = 0; p < manager.ResultTable.Height; p++)
                {
                    // Member captions are joined from the root down. For example, members
                    // "Europe", "Norway" and "Oslo" give "Europe - Norway - Oslo".
                    var leaf = manager.ResultTable.RowDim.GetLeaf(p);
                    string path = leaf.Item.MemberField.Caption;
                    Datastructure.MemberItem parent = leaf.Item;
                    while(parent.Parent != null)
                    {
                        parent = parent.Parent;
                        path = parent.MemberField.Caption + " - " + path;
                    }
                    normalValues.Add(path);
                }
                this.optionNormalPoint.Items.AddRange(normalValues.ToArray());
            }
            catch (Exception)
            {
            }
            #endregion

            #region MeasureFieldNormalizeType
            if (cbNormalizeType.Items.Count == 0)
            {
                Type t = typeof(MeasureFieldNormalizeType);
                foreach (MeasureFieldNormalizeType ma in Enum.GetValues(typeof(MeasureFieldNormalizeType)))
                {
                    string strCaption = ((CaptionAttribute)((t.GetMember(ma.ToString()))[0]).GetCustomAttributes(typeof(CaptionAttribute), false)[0]).Text;
                    this.cbNormalizeType.Items.Add(new ComboBoxObjectItem(strCaption, ma));

                }
            }

            this.cbNormalizeType.SelectedIndex = (int)this.mfc.NormalChartType;
            #endregion


            // A stored index of 0 also lands in the next branch, which sets 0 again. With 5 rows,
            // index 3 is kept, while index 7 is reset to 0 and written back into mfc.
            if (this.mfc.NormalChartTypePointIndex < this.optionNormalPoint.Items.Count && this.mfc.NormalChartTypePointIndex > 0)
            {
                this.optionNormalPoint.SelectedIndex = this.mfc.NormalChartTypePointIndex;
            }
            else if(this.optionNormalPoint.Items.Count >= 1)
            {
                this.optionNormalPoint.SelectedIndex = this.mfc.NormalChartTypePointIndex = 0;
            }
            else
            {
                // No rows leaves nothing selected, and the stored index is left unchanged.
                this.optionNormalPoint.SelectedIndex=-1;
            }

            #region ItemCompositionMode
            

            if (this.cbCompositionMode.Items.Count == 0)
            {
                
                // The composition modes use the enum names as captions, not CaptionAttribute text.
                foreach(ItemCompositionMode icm in Enum.GetValues(typeof(ItemCompositionMode)))
                {
                    string strCaption = icm.ToString();
                    this.cbCompositionMode.Items.Add(new ComboBoxObjectItem(strCaption, icm));

                }
            }

            this.cbCompositionMode.SelectedIndex = (int)this.mfc.CompositionMode;
            #endregion
           
            // Runs last so the point picker's visibility matches the normalize type just loaded.
            useNormalChartChanged();
            this.Suspended = false;
        }

        /// <summary>
        /// The point label and combo box are shown only for OnPoint normalizing, the one type that
        /// needs a reference row.
        /// </summary>
        private void useNormalChartChanged()
        {
            MeasureFieldNormalizeType type = mfc.NormalChartType;

            if (type == MeasureFieldNormalizeType.OnPoint)
            {
                optionNormalPoint.Visible = true;
                onPointLabel.Visible = true;
            }
            else
            {
                optionNormalPoint.Visible = false;
                onPointLabel.Visible = false;
            }
        }

        private void infoMultilevel_CheckedChanged(object sender, EventArgs e)
        {
            if(Suspended)
            {
                return;
            }

            mfc.SplitMultilevelExtraChartTypes = infoMultilevel.Checked;

            // Turning the split on also turns on multilevel breaking for both axes of the active
            // chart; turning it off leaves the axes as they are.
            if (infoMultilevel.Checked == true)
            {
                ChartConfiguration chrt = TabPanel.MainInstance.ActiveChartConfiguration;
                if(chrt.XAxis.BreakMultilevel == false)
                {
                    chrt.XAxis.BreakMultilevel = true;
                }

                if (chrt.YAxis.BreakMultilevel == false)
                {
                    chrt.YAxis.BreakMultilevel = true;
                }
            }
        }

        /// <summary>
        /// The window size control is editable only while the sliding average is on.
        /// </summary>
        private void cbSlidingAvg_CheckedChanged(object sender, EventArgs e)
        {
            if (Suspended)
            {
                return;
            }

            mfc.UseSlidingAverage = cbSlidingAvg.Checked;
            infoSlidingAverage.Enabled = cbSlidingAvg.Checked;
        }

        private void infoSlidingAverage_ValueChanged(object sender, EventArgs e)
        {
            if (Suspended)
            {
                return;
            }

            mfc.SlidingAverageCount = (int)infoSlidingAverage.Value;
        }

        /// <summary>
        /// Not guarded by Suspended, since choosing another field must always reload the panel from
        /// that field's calculations.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            ConfigurationChanged();
        }

        private void cbCalculationType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.Suspended || cbCalculationType.SelectedItem == null)
            {
                return;
            }

            ComboBoxObjectItem item = (ComboBoxObjectItem)cbCalculationType.SelectedItem;
            mfc.CalculationType = (MeasureFieldCalculationType) item.Tag;
        }

        private void optionNormalPoint_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Suspended)
            {
                return;
            }

            mfc.NormalChartTypePointIndex = optionNormalPoint.SelectedIndex;
        }

        private void cbNormalizeType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Suspended || cbNormalizeType.SelectedItem == null)
            {
                return;
            }

            ComboBoxObjectItem item = (ComboBoxObjectItem)cbNormalizeType.SelectedItem;
            mfc.NormalChartType = (MeasureFieldNormalizeType) item.Tag;
            // Shows or hides the point picker at once, without a full reload.
            useNormalChartChanged();
        }

        private void cbCompositionMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Suspended || cbCompositionMode.SelectedItem == null)
            {
                return;
            }

            ComboBoxObjectItem item = (ComboBoxObjectItem)cbCompositionMode.SelectedItem;
            mfc.CompositionMode = (ItemCompositionMode)item.Tag;
        }

        private void chkRemoveLeading_CheckedChanged(object sender, EventArgs e)
        {
            if (Suspended)
            {
                return;
            }

            mfc.RemoveLeadingTrailingBlanks = chkRemoveLeading.Checked;
        }

        private void chkResetOnBlank_CheckedChanged(object sender, EventArgs e)
        {
            if (Suspended)
            {
                return;
            }

            mfc.ResetOnBlanks = chkResetOnBlank.Checked;
        }

        private void cbBlanksAs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Suspended || cbBlanksAs.SelectedItem == null)
            {
                return;
            }

            ComboBoxObjectItem item = (ComboBoxObjectItem)cbBlanksAs.SelectedItem;
            mfc.HandleBlanksMode = (HandleBlanksModeType)item.Tag;
        }
    }

    /// <summary>
    /// Combo box entry whose ToString supplies the shown caption while Tag carries the value the
    /// handlers read back.
    /// </summary>
    class ComboBoxObjectItem
    {
        private string name="";

        public object Tag { get; set; }

        public ComboBoxObjectItem(string name, object tag)
        {
            this.name = name;
            this.Tag = tag;
        }

        public override string ToString()
        {
            return name;
        }
    }

    /// <summary>
    /// Combo box entry that shows the measure field's title and keeps the field for selection and
    /// event subscription.
    /// </summary>
    class ComboBoxMeasureFieldItem
    {
        public MeasureField MeasureField { get; set; }
        public ComboBoxMeasureFieldItem(MeasureField mf)
        {
            this.MeasureField = mf;
        }

        public override string ToString()
        {
            return MeasureField.GetTitle();
        }
    }
}
