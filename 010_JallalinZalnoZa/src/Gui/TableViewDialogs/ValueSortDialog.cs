/*
 * Lists the measure fields of the given field list by name and preselects the one the split field
 * already sorts by, or else the first. On OK it maps the chosen index back to its field and stores
 * that field and the direction on the split field's Sorting.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure;

namespace Jallalin.ZalnoZa.Gui.TableViewDialogs
{
    /// <summary>
    /// Sorts a split field's members by the value of a measure: the user picks one of the value
    /// fields and the direction; OK writes Sorting.ValueSortData and the type AscendingValue or
    /// DescendingValue.
    /// </summary>
    internal class ValueSortDialog : Form
    {
        private readonly CubeField field;
        private readonly ComboBox measure = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly RadioButton rdoAscending = new RadioButton { Text = "Ascending" };
        private readonly RadioButton rdoDescending = new RadioButton { Text = "Descending" };

        /// <summary>
        /// datas must keep the same order until OK, because ok_Click finds the chosen measure by
        /// counting the measures again in that order.
        /// </summary>
        internal ValueSortDialog(CubeField field, FieldList datas)
        {
            this.field = field;
            this.datas = datas;
            Text = "Sort by value";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(260, 130);

            Controls.Add(new Label { Text = "Sort by", Location = new Point(10, 13), AutoSize = true });
            measure.SetBounds(70, 10, 180, 21);
            Controls.Add(measure);
            rdoAscending.SetBounds(70, 40, 180, 20);
            rdoDescending.SetBounds(70, 62, 180, 20);
            Controls.Add(rdoAscending);
            Controls.Add(rdoDescending);

            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.SetBounds(94, 95, 75, 25);
            ok.Click += ok_Click;
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(175, 95, 75, 25);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;

            foreach (CubeField data in datas)
                if (data is MeasureField)
                {
                    measure.Items.Add(data.Name);
                    if (data == field.Sorting.ValueSortData)
                        measure.SelectedIndex = measure.Items.Count - 1;
                }
            // With no earlier value sort, or one on a measure no longer listed, the first measure
            // is chosen. With no measures at all, the box stays at -1.
            if (measure.SelectedIndex < 0 && measure.Items.Count > 0)
                measure.SelectedIndex = 0;

            rdoAscending.Checked = field.Sorting.Type == SortingType.AscendingValue;
            // Descending is checked for every sort type other than AscendingValue, including sorts
            // that are not by value.
            rdoDescending.Checked = !rdoAscending.Checked;
        }

        private readonly FieldList datas;

        private void ok_Click(object sender, EventArgs e)
        {
            MeasureField selected = null;
            int index = 0;
            // Only MeasureField items advance index, which matches the order the combo box was
            // filled in. For example, with a non-measure field, then measure A, then measure B,
            // index 1 picks B.
            foreach (CubeField data in datas)
                if (data is MeasureField && index++ == measure.SelectedIndex)
                    selected = (MeasureField)data;
            // With no measure chosen, nothing is written; the OK button's DialogResult still
            // closes the dialog.
            if (selected == null)
                return;

            field.Sorting.ValueSortData = selected;
            field.Sorting.Type = rdoAscending.Checked ? SortingType.AscendingValue : SortingType.DescendingValue;
        }
    }
}
