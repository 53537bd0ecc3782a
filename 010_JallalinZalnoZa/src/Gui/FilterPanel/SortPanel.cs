/*
 * Offers one sorting mode per radio button for the field the panel shows and writes the chosen
 * mode into that field's Sorting. reflectField works in the other direction: it sets the buttons,
 * the title and the value button's caption from the field's current sorting, with suspendCheck
 * raised so the CheckedChanged handlers don't write the state straight back. After each user
 * change, a handler waits for the active tab's DataManager to report Ok and then refreshes the
 * chart palette. Key strokes are passed on through the KeyIsDown and KeyIsUp events.
 */
using System;
using System.Windows.Forms;

using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Gui.ToolPanelElements.FieldListElements;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Gui.TableViewDialogs;

namespace Jallalin.ZalnoZa.Gui.FilterPanel
{
    internal class SortPanel : ExpandablePanel
    {
        /// <summary>
        /// Raised from OnKeyDown, and only for the Return key.
        /// </summary>
        internal event KeyChangedHandler KeyIsDown;
        /// <summary>
        /// Raised on key release unless Shift is held, both from the panel's OnKeyUp and from each
        /// radio button's KeyUp.
        /// </summary>
        internal event KeyChangedHandler KeyIsUp;

        /// <summary>
        /// True while reflectField is setting the buttons, so every CheckedChanged handler and the
        /// value click handler skip their work.
        /// </summary>
        bool suspendCheck;

        RadioButton rdoDefault = new RadioButton();
        RadioButton rdoDefaultDesc = new RadioButton();
        RadioButton rdoSortAsc = new RadioButton();
        RadioButton rdoSortDesc = new RadioButton();
        RadioButton rdoManual = new RadioButton();
        /// <summary>
        /// All six buttons are added to this panel's Controls, so WinForms lets only one of them be
        /// checked at a time.
        /// </summary>
        RadioButton rdoByValue = new RadioButton();

        public SortPanel()
        {
            this.Title = "Sorting";

            rdoDefault.Height = 20;
            rdoDefault.Text = "Default order";
            // Starts checked to match the default sorting; reflectField later sets the real state
            // once a field is shown.
            rdoDefault.Checked = true;
            rdoDefault.CheckedChanged += new EventHandler(rdoDefault_CheckedChanged);
            rdoDefault.KeyUp += new KeyEventHandler(rdoDefault_KeyUp);

            rdoDefaultDesc.Height = 20;
            rdoDefaultDesc.Text = "Default descending";
            rdoDefaultDesc.CheckedChanged += new EventHandler(rdoDefaultDesc_CheckedChanged);
            rdoDefaultDesc.KeyUp += new KeyEventHandler(rdoDefault_KeyUp);

            rdoSortAsc.Height = 20;
            rdoSortAsc.Text = "Alphabetical";
            rdoSortAsc.CheckedChanged += new EventHandler(rdoSortAsc_CheckedChanged);
            rdoSortAsc.KeyUp += new KeyEventHandler(rdoDefault_KeyUp);

            rdoSortDesc.Height = 20;
            rdoSortDesc.Text = "Alphabetical descending";
            rdoSortDesc.CheckedChanged += new EventHandler(rdoSortDesc_CheckedChanged);
            rdoSortDesc.KeyUp += new KeyEventHandler(rdoDefault_KeyUp);

            rdoManual.Height = 20;
            rdoManual.Text = "Manual sorting";
            rdoManual.CheckedChanged += new EventHandler(rdoManual_CheckedChanged);
            rdoManual.KeyUp += new KeyEventHandler(rdoDefault_KeyUp);

            rdoByValue.Height = 20;
            rdoByValue.Text = "By value";
            rdoByValue.CheckedChanged += new EventHandler(rdoByValue_CheckedChanged);
            // Only this button also handles Click, which opens the value sort dialog; its
            // CheckedChanged handler does nothing.
            rdoByValue.Click += new EventHandler(rdoByValue_Click);
            // Every button shares rdoDefault_KeyUp, so a key release on any of them reaches
            // KeyIsUp the same way.
            rdoByValue.KeyUp += new KeyEventHandler(rdoDefault_KeyUp);

            Controls.Add(rdoDefault);
            Controls.Add(rdoDefaultDesc);
            Controls.Add(rdoSortAsc);
            Controls.Add(rdoSortDesc);
            Controls.Add(rdoManual);
            Controls.Add(rdoByValue);
        }

        /// <summary>
        /// Forwards a key release from any radio button to KeyIsUp unless Shift is held.
        /// </summary>
        void rdoDefault_KeyUp(object sender, KeyEventArgs e)
        {
            if (!e.Shift && KeyIsUp != null)
            {
                KeyIsUp(e);
            }
        }

        /// <summary>
        /// Re-reads the field only when its sorting changed; other change types leave the panel as
        /// it is.
        /// </summary>
        protected override void field_SplitFieldChanged(SplitItem source, SplitFieldChangedArgs args)
        {
            if (args.Type == SplitFieldChangedType.SortingChanged)
                this.reflectField();
        }

        /// <summary>
        /// Sets the checked button, the title and the value button's text from field.Sorting.Type.
        /// </summary>
        protected override void reflectField()
        {
            base.reflectField();

            // Setting Checked below raises CheckedChanged; the flag stops those handlers from
            // writing the type back and refreshing the chart.
            suspendCheck = true;

            rdoDefault.Checked = field.Sorting.Type == SortingType.Default;
            rdoDefaultDesc.Checked = field.Sorting.Type == SortingType.DefaultDescending;
            rdoSortAsc.Checked = field.Sorting.Type == SortingType.Ascending;
            rdoSortDesc.Checked = field.Sorting.Type == SortingType.Descending;
            rdoManual.Checked = field.Sorting.Type == SortingType.Manual;
            // Both value types map to the one button. For example, AscendingValue checks
            // rdoByValue, sets the title to "Sorting (Value)" and the button text to "By value
            // (ascending)".
            rdoByValue.Checked = field.Sorting.Type == SortingType.AscendingValue || field.Sorting.Type == SortingType.DescendingValue;

            switch (this.field.Sorting.Type)
            {
                case SortingType.Default:
                    Title = "Sorting (Default order)";
                    break;

                case SortingType.DefaultDescending:
                    Title = "Sorting (Default descending)";
                    break;

                case SortingType.Ascending:
                    Title = "Sorting (Alphabetical)";
                    break;

                case SortingType.Descending:
                    Title = "Sorting (Alphabetical descending)";
                    break;

                case SortingType.Manual:
                    Title = "Sorting (Manual sorting)";
                    break;

                case SortingType.AscendingValue:
                case SortingType.DescendingValue:
                    Title = "Sorting (Value)";
                    break;
            }

            switch (this.field.Sorting.Type)
            {
                case SortingType.AscendingValue:
                    rdoByValue.Text = "By value (ascending)";
                    break;

                case SortingType.DescendingValue:
                    rdoByValue.Text = "By value (descending)";
                    break;

                default:
                    rdoByValue.Text = "By value";
                    break;
            }

            // Cleared only after every button is set, so user clicks from here on are acted on
            // again.
            suspendCheck = false;

            Invalidate();
        }

        /// <summary>
        /// Moves focus to the checked radio button, skipping any child control that is not a
        /// RadioButton.
        /// </summary>
        internal void FocusSelected()
        {
            foreach (Control c in Controls)
            {
                RadioButton rdo = c as RadioButton;

                if (rdo != null)
                {
                    if (rdo.Checked)
                    {
                        c.Focus();
                    }
                }
            }
        }


        /// <summary>
        /// Handles Down, Up and a bare Shift here and returns true, which marks the key as handled,
        /// so the radio buttons don't act on it. All other keys go to the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Down:
                    {
                        KeyEventArgs arg;

                        arg = new KeyEventArgs(keyData);
                        // The arrows go through OnKeyDown, which raises the KeyDown event but not
                        // KeyIsDown, since that only fires for Return.
                        OnKeyDown(arg);

                        return true;
                    }
                case Keys.Up:
                    {
                        KeyEventArgs arg;

                        arg = new KeyEventArgs(keyData);
                        OnKeyDown(arg);

                        return true;
                    }
                case Keys.Shift:
                    {
                        KeyEventArgs arg;
                        arg = new KeyEventArgs(keyData);
                        OnKeyDown(arg);
                        return true;
                    }
                default:
                    return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Only Return is passed on; the arrow keys sent by ProcessCmdKey reach KeyDown
            // subscribers only through base.OnKeyDown.
            if (e.KeyCode == Keys.Return && KeyIsDown != null)
            {
                KeyIsDown(e);
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            if (!e.Shift && KeyIsUp != null)
            {
                KeyIsUp(e);
            }
        }

        /// <summary>
        /// Applies Default sorting when this button becomes checked by the user. It does nothing
        /// when no field is set or when the button was just unchecked.
        /// </summary>
        void rdoDefault_CheckedChanged(object sender, EventArgs e)
        {
            if (field != null)
            {
                RadioButton rdo = (RadioButton)sender;

                if (rdo.Checked && !suspendCheck)
                {
                    // Setting the type comes first; the wait and the palette refresh after it
                    // depend on it.
                    this.field.Sorting.Type = SortingType.Default;

                    // Spins on the UI thread until the active tab's DataManager status is Ok, and
                    // only then refreshes the chart palette.
                    while (Jallalin.ZalnoZa.Gui.TabElements.TabPanel.MainInstance.ActiveTab.Session.DataManager.Status != DataManagerStatus.Ok)
                    {
                    }

                    Jallalin.ZalnoZa.Gui.TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.palette_Change();

                }
            }
        }

        /// <summary>
        /// Same steps as rdoDefault_CheckedChanged, but sets DefaultDescending.
        /// </summary>
        void rdoDefaultDesc_CheckedChanged(object sender, EventArgs e)
        {
            if (field != null)
            {
                RadioButton rdo = (RadioButton)sender;

                if (rdo.Checked && !suspendCheck)
                {
                    this.field.Sorting.Type = SortingType.DefaultDescending;

                    while (Jallalin.ZalnoZa.Gui.TabElements.TabPanel.MainInstance.ActiveTab.Session.DataManager.Status != DataManagerStatus.Ok)
                    {
                    }

                    Jallalin.ZalnoZa.Gui.TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.palette_Change();
                }
            }
        }

        /// <summary>
        /// Same steps as rdoDefault_CheckedChanged, but sets Ascending.
        /// </summary>
        void rdoSortAsc_CheckedChanged(object sender, EventArgs e)
        {
            if (field != null)
            {
                RadioButton rdo = (RadioButton)sender;

                if (rdo.Checked && !suspendCheck)
                {
                    this.field.Sorting.Type = SortingType.Ascending;

                    while (Jallalin.ZalnoZa.Gui.TabElements.TabPanel.MainInstance.ActiveTab.Session.DataManager.Status != DataManagerStatus.Ok)
                    {
                    }

                    Jallalin.ZalnoZa.Gui.TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.palette_Change();
                }
            }
        }

        /// <summary>
        /// Same steps as rdoDefault_CheckedChanged, but sets Descending.
        /// </summary>
        void rdoSortDesc_CheckedChanged(object sender, EventArgs e)
        {
            if (field != null)
            {
                RadioButton rdo = (RadioButton)sender;

                if (rdo.Checked && !suspendCheck)
                {
                    this.field.Sorting.Type = SortingType.Descending;

                    while (Jallalin.ZalnoZa.Gui.TabElements.TabPanel.MainInstance.ActiveTab.Session.DataManager.Status != DataManagerStatus.Ok)
                    {
                    }

                    Jallalin.ZalnoZa.Gui.TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.palette_Change();
                }
            }
        }

        /// <summary>
        /// Same steps as rdoDefault_CheckedChanged, but sets Manual.
        /// </summary>
        void rdoManual_CheckedChanged(object sender, EventArgs e)
        {
            if (field != null)
            {
                RadioButton rdo = (RadioButton)sender;

                if (rdo.Checked && !suspendCheck)
                {
                    this.field.Sorting.Type = SortingType.Manual;

                    while (Jallalin.ZalnoZa.Gui.TabElements.TabPanel.MainInstance.ActiveTab.Session.DataManager.Status != DataManagerStatus.Ok)
                    {
                    }

                    Jallalin.ZalnoZa.Gui.TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.palette_Change();
                }
            }
        }

        void rdoByValue_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the value sort dialog instead of setting a sorting type directly. The button must
        /// be checked and no reflectField may be running, so clicking it again while already
        /// checked also opens the dialog.
        /// </summary>
        void rdoByValue_Click(object sender, EventArgs e)
        {
            try
            {
                if (field != null)
                {
                    RadioButton rdo = (RadioButton)sender;

                    if (rdo.Checked && !suspendCheck)
                    {
                        ValueSortDialog dlg;

                        // The field is cast to CubeField, and the dialog gets the active tab's
                        // DataManager data to sort by.
                        dlg = new ValueSortDialog((CubeField)field, Jallalin.ZalnoZa.Gui.TabElements.TabPanel.MainInstance.ActiveTab.Session.DataManager.Datas);

                        // Shown modally, so this handler returns only after the dialog closes.
                        dlg.ShowDialog();
                    }
                }
            }
            catch
            {
            }
        }
    }
}
