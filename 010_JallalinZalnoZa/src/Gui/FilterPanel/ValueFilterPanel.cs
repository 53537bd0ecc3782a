/*
 * Lets the user choose no value filter, a top-N filter or a range filter on the followed field,
 * measured by one of the active tab's measure fields. reflectField rebuilds the measure list,
 * selects the field's current measure (or else the first), sets every control from field.Sorting
 * and retitles the section, all under suspendCheck. Each control's change event goes to
 * settings_Changed, which writes the whole set of values back to field.Sorting. KeyIsDown and
 * KeyIsUp pass key events from the child controls on to the owner.
 */
using System;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Gui.ToolPanelElements.FieldListElements;

namespace Jallalin.ZalnoZa.Gui.FilterPanel
{
    /// <summary>
    /// The filter panel's "Value filter" section: keep a field's members by the value of a measure
    /// (Sorting.ValueFilterType, ValueFilterData), either the top Count of them or those within a
    /// range (RangeMin/RangeMax). StructuredDataTable applies the filter when the table is built.
    /// </summary>
    internal class ValueFilterPanel : ExpandablePanel
    {
        /// <summary>
        /// Raised for a Return key-down in any child control.
        /// </summary>
        internal event KeyChangedHandler KeyIsDown;
        /// <summary>
        /// Raised for every key-up in a child control while Shift is not held.
        /// </summary>
        internal event KeyChangedHandler KeyIsUp;

        /// <summary>
        /// Set while reflectField fills the controls, so their change events are not written back
        /// to Sorting.
        /// </summary>
        private bool suspendCheck;

        private readonly RadioButton rdoNone = new RadioButton { Text = "No value filter", Height = 20 };
        private readonly RadioButton rdoTop = new RadioButton { Text = "Top", Height = 20 };
        private readonly RadioButton rdoRange = new RadioButton { Text = "Range", Height = 20 };
        /// <summary>
        /// Holds MeasureItem wrappers; DropDownList allows only a listed measure to be chosen.
        /// </summary>
        private readonly ComboBox measure = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Height = 21 };
        /// <summary>
        /// The top count runs from 1 to 100000.
        /// </summary>
        private readonly NumericUpDown count = new NumericUpDown { Minimum = 1, Maximum = 100000, Value = 10, Height = 20 };
        private readonly CheckBox useMin = new CheckBox { Text = "Minimum", Height = 20 };
        /// <summary>
        /// The bounds span decimal's whole range, so the spinner adds no limit of its own; two
        /// decimal places are shown.
        /// </summary>
        private readonly NumericUpDown rangeMin = new NumericUpDown { Minimum = decimal.MinValue, Maximum = decimal.MaxValue, DecimalPlaces = 2, Height = 20 };
        private readonly CheckBox useMax = new CheckBox { Text = "Maximum", Height = 20 };
        private readonly NumericUpDown rangeMax = new NumericUpDown { Minimum = decimal.MinValue, Maximum = decimal.MaxValue, DecimalPlaces = 2, Height = 20 };

        public ValueFilterPanel()
        {
            Title = "Value filter";
            // OnLayout stacks children in add order: the none option with the measure picker under
            // it, then Top with its count, then Range with its minimum and maximum pairs.
            Controls.Add(rdoNone);
            Controls.Add(measure);
            Controls.Add(rdoTop);
            Controls.Add(count);
            Controls.Add(rdoRange);
            Controls.Add(useMin);
            Controls.Add(rangeMin);
            Controls.Add(useMax);
            Controls.Add(rangeMax);

            // Set before the CheckedChanged handlers are attached, so this default writes nothing
            // to a field.
            rdoNone.Checked = true;
            // Key handlers go on every child, the measure picker and spinners included.
            foreach (Control c in Controls)
            {
                c.KeyUp += control_KeyUp;
                c.KeyDown += control_KeyDown;
            }
            // All nine controls share one handler, which rewrites every setting each time.
            rdoNone.CheckedChanged += settings_Changed;
            rdoTop.CheckedChanged += settings_Changed;
            rdoRange.CheckedChanged += settings_Changed;
            measure.SelectedIndexChanged += settings_Changed;
            count.ValueChanged += settings_Changed;
            useMin.CheckedChanged += settings_Changed;
            rangeMin.ValueChanged += settings_Changed;
            useMax.CheckedChanged += settings_Changed;
            rangeMax.ValueChanged += settings_Changed;
        }

        /// <summary>
        /// Value filters are offered on the active tab's value fields.
        /// </summary>
        protected override void reflectField()
        {
            base.reflectField();
            suspendCheck = true;

            // Rebuilt on every reflect, because the active tab's data fields can change between
            // calls.
            measure.Items.Clear();
            foreach (CubeField data in TabPanel.MainInstance.ActiveTab.Session.DataManager.Datas)
                if (data is MeasureField)
                    measure.Items.Add(new MeasureItem((MeasureField)data));
            // The as-cast gives null when ValueFilterData is not a measure; then nothing matches
            // and the first item is chosen below.
            MeasureField current = field.Sorting.ValueFilterData as MeasureField;
            for (int i = 0; i < measure.Items.Count; i++)
                if (((MeasureItem)measure.Items[i]).Field == current)
                    measure.SelectedIndex = i;
            // With no measures in the tab the box stays empty, and settings_Changed then refuses
            // Top and Range.
            if (measure.SelectedIndex < 0 && measure.Items.Count > 0)
                measure.SelectedIndex = 0;

            // SelectionTool has no button of its own and shows as no value filter.
            rdoNone.Checked = field.Sorting.ValueFilterType == ValueFilterType.None || field.Sorting.ValueFilterType == ValueFilterType.SelectionTool;
            rdoTop.Checked = field.Sorting.ValueFilterType == ValueFilterType.Top;
            rdoRange.Checked = field.Sorting.ValueFilterType == ValueFilterType.Range;
            // A count of zero or less leaves the spinner at its previous value.
            if (field.Sorting.Count > 0)
                count.Value = field.Sorting.Count;
            useMin.Checked = field.Sorting.UseRangeMin;
            rangeMin.Value = (decimal)field.Sorting.RangeMin;
            useMax.Checked = field.Sorting.UseRangeMax;
            rangeMax.Value = (decimal)field.Sorting.RangeMax;

            switch (field.Sorting.ValueFilterType)
            {
                case ValueFilterType.Top:
                    // E.g. a count of 10 gives "Value filter (Top 10)".
                    Title = "Value filter (Top " + field.Sorting.Count + ")";
                    break;
                case ValueFilterType.Range:
                    Title = "Value filter (Range)";
                    break;
                default:
                    Title = "Value filter";
                    break;
            }
            suspendCheck = false;
        }

        /// <summary>
        /// Writes the choice to the field's sorting; the type is set last, since its setter raises
        /// the change that rebuilds the table.
        /// </summary>
        private void settings_Changed(object sender, EventArgs e)
        {
            if (field == null || suspendCheck)
                return;
            // The radio button being unchecked raises its own event; dropping it makes a switch
            // write once.
            if (sender is RadioButton && !((RadioButton)sender).Checked)
                return;

            // Null when the measure list is empty.
            MeasureItem item = measure.SelectedItem as MeasureItem;
            // Neither Top nor Range checked means None, so a write from this panel turns
            // SelectionTool into None.
            ValueFilterType type = rdoTop.Checked ? ValueFilterType.Top : rdoRange.Checked ? ValueFilterType.Range : ValueFilterType.None;
            // Top or Range without a measure writes nothing and leaves Sorting unchanged.
            if (type != ValueFilterType.None && item == null)
                return;

            // Under None the measure, count and bounds are still written, so they are kept for a
            // later switch.
            field.Sorting.ValueFilterData = item != null ? item.Field : null;
            field.Sorting.Count = (int)count.Value;
            field.Sorting.UseRangeMin = useMin.Checked;
            field.Sorting.RangeMin = (float)rangeMin.Value;
            field.Sorting.UseRangeMax = useMax.Checked;
            field.Sorting.RangeMax = (float)rangeMax.Value;
            field.Sorting.ValueFilterType = type;
        }

        /// <summary>
        /// Focuses the checked choice.
        /// </summary>
        internal void FocusSelected()
        {
            if (rdoTop.Checked)
                rdoTop.Focus();
            else if (rdoRange.Checked)
                rdoRange.Focus();
            else
                rdoNone.Focus();
        }

        private void control_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return reaches KeyIsDown; other keys are ignored.
            if (e.KeyCode == Keys.Return && KeyIsDown != null)
                KeyIsDown(e);
        }

        private void control_KeyUp(object sender, KeyEventArgs e)
        {
            // Any key released without Shift, Return included, reaches KeyIsUp.
            if (!e.Shift && KeyIsUp != null)
                KeyIsUp(e);
        }

        /// <summary>
        /// Wraps a measure so the ComboBox shows its Name through ToString while the field itself
        /// is kept for comparison and write-back.
        /// </summary>
        private class MeasureItem
        {
            internal readonly MeasureField Field;

            internal MeasureItem(MeasureField field)
            {
                Field = field;
            }

            public override string ToString()
            {
                return Field.Name;
            }
        }
    }
}
