/*
 * Lets the user pick how the followed split field folds its members, with one radio button per
 * mode plus a percentile spinner. Field changes arrive through reflectField, which checks the
 * matching button, copies the percentile and retitles the section. User edits go back through the
 * two handlers, which write CollapseModePercentileFactor and CollapseMode onto the field.
 * suspendCheck covers the span in which reflectField sets the controls itself, so those changes
 * are not written back.
 */
using System;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure;
using WelleLia.CubeBrowser.Data;

namespace Jallalin.ZalnoZa.Gui.FilterPanel
{
    /// <summary>
    /// The filter panel's "Collapse" section: how a field's members are folded into one
    /// (SplitItem.CollapseMode; the percentile in CollapseModePercentileFactor).
    /// </summary>
    internal class CollapseModePanel : ExpandablePanel
    {
        /// <summary>
        /// True only while reflectField sets the controls; both handlers return early then, so
        /// showing the field's state does not write it back.
        /// </summary>
        private bool suspendCheck;
        private readonly NumericUpDown percentile = new NumericUpDown { Minimum = 0, Maximum = 100, Value = 50, Height = 20 };

        /// <summary>
        /// modes and captions are parallel arrays: index i of one matches index i of the other, and
        /// that order is also the order of the radio buttons; index 0 is the fallback and the
        /// untitled state.
        /// </summary>
        private static readonly CollapseMode[] modes =
        {
            CollapseMode.ExpandAll, CollapseMode.Sum, CollapseMode.Average, CollapseMode.Count,
            CollapseMode.Min, CollapseMode.Max, CollapseMode.Percentile
        };

        private static readonly string[] captions =
        {
            "Show all members", "Sum", "Average", "Count", "Minimum", "Maximum", "Percentile"
        };

        public CollapseModePanel()
        {
            Title = "Collapse";
            for (int i = 0; i < modes.Length; i++)
            {
                // Tag carries the mode, so reflectField and rdo_CheckedChanged map a button to its
                // mode without a lookup.
                RadioButton rdo = new RadioButton { Text = captions[i], Tag = modes[i], Height = 20 };
                rdo.CheckedChanged += rdo_CheckedChanged;
                Controls.Add(rdo);
            }
            // Added after the buttons, so the spinner is the last child and OnLayout stacks it
            // under them.
            percentile.ValueChanged += percentile_ValueChanged;
            Controls.Add(percentile);
        }

        protected override void field_SplitFieldChanged(SplitItem source, SplitFieldChangedArgs args)
        {
            // Only collapse-mode changes refresh this section; other kinds of field change are
            // ignored here.
            if (args.Type == SplitFieldChangedType.CollapseModeChanged)
                reflectField();
        }

        protected override void reflectField()
        {
            base.reflectField();
            suspendCheck = true;
            // A mode missing from modes gives -1 and falls back to index 0, the "Show all members"
            // button.
            int index = Array.IndexOf(modes, field.CollapseMode);
            if (index < 0)
                index = 0;
            foreach (Control c in Controls)
                if (c is RadioButton)
                    ((RadioButton)c).Checked = (CollapseMode)c.Tag == modes[index];
            // The factor is a fraction, e.g. 0.9 shows as 90; the clamp keeps Value inside the
            // spinner's 0 to 100.
            percentile.Value = Math.Max(0, Math.Min(100, (decimal)(field.CollapseModePercentileFactor * 100)));
            // E.g. Average at index 2 gives "Collapse (Average)".
            Title = index == 0 ? "Collapse" : "Collapse (" + captions[index] + ")";
            suspendCheck = false;
        }

        private void rdo_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rdo = (RadioButton)sender;
            // Switching buttons raises CheckedChanged on the one being unchecked as well; only the
            // newly checked one writes.
            if (field == null || suspendCheck || !rdo.Checked)
                return;
            // The percentile is written first, so it is already on the field when the mode is set;
            // e.g. 75 becomes 0.75.
            field.CollapseModePercentileFactor = (float)percentile.Value / 100f;
            field.CollapseMode = (CollapseMode)rdo.Tag;
        }

        private void percentile_ValueChanged(object sender, EventArgs e)
        {
            if (field == null || suspendCheck)
                return;
            field.CollapseModePercentileFactor = (float)percentile.Value / 100f;
        }
    }
}
