/*
 * Handles the export dialog's events and turns the form's current settings into one export run.
 * LaunchExport copies the controls into member fields: the target Excel instance, workbook and
 * sheet, the copy source, the export method, the destination cell and the flags. It then checks
 * the copy range against the license while holding the table's read lock, asks for a CSV path when
 * CSV is chosen, and finally starts HandleExport on an STA thread with the selected loop filter.
 * Both export buttons share LaunchExport and the m_bIsExporting flag, and a false result from it
 * turns the click into a cancel request. The remaining handlers enable or disable related
 * controls, keep _loopForTabs in step with the per-tab checkboxes, and manage the grey Row/Col
 * placeholder text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Threading;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Gui.TabElements;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Jallalin.ZalnoZa.Gui
{
    public partial class ExcelExporter : Form
    {
        #region Private Methods

        /// <summary>
        /// Returns true when a thread was started, or when the run ended on the UI side (license
        /// message for a single table, or a cancelled CSV dialog). Returns false when an export is
        /// already flagged, or when the license blocks a multiple-table run; both callers treat
        /// false as a cancel request.
        /// </summary>
        private bool LaunchExport()
        {
            // Do we have an available export process?

            if (!m_bIsExporting)
            {
                // The flag is set first, so any later click while this run is active reaches the
                // final return false.
                m_bIsExporting = true;

                // Every control is disabled except the export button, which now reads "Cancel",
                // and the progress bar.
                UpdateControlsState(Controls, false);
                btnExport.Enabled = true;
                prbProgress.Enabled = true;

                // Gather export data (common to both export methods)
                // Excel export data

                if (tvWorksheet.SelectedNode != null)
                {
                    // The tree node's Tag must be a dictionary with the keys "instance",
                    // "workbook" and "sheet"; a node without one of these keys throws here.
                    var dictionary = (Dictionary<string, int>)tvWorksheet.SelectedNode.Tag;
                    _selectedExcelInstance = dictionary["instance"];
                    _selectedExcelWorkbook = dictionary["workbook"];
                    _selectedExcelSheet = dictionary["sheet"];
                }
                else
                {
                    // -1 in all three marks that no worksheet was picked.
                    _selectedExcelInstance = -1;
                    _selectedExcelWorkbook = -1;
                    _selectedExcelSheet = -1;
                }

                // Export method

                m_bReplaceBlanksAsZeroes = chkReplaceBlanks.Checked;

                // With the CSV format chosen, headers are flat and the save-file dialog further
                // down is shown.
                m_bFlatHeaders = rbFormatCsv.Checked;

                // The colour is cleared whenever the box is unchecked, so ticking it again later
                // leaves it null until a colour is chosen again.
                if (!chkColorHeaders.Checked)
                {
                    m_refHeadersColor = null;
                }

                // Copy source

                m_bUseSelection = rbSourceCurrentSelection.Checked;

                // Table settings (common to both)

                m_bMakeMultipleCharts = chkMultipleTables.Checked;

                m_bCreateSheetPerTable = chkCreateSheetPerTable.Checked;

                m_bExportInfoTable = chkExportInfoTable.Checked;
                m_bExportInfoTableInNewSheet = chkInOtherSheet.Checked;

                // Sheet-specific settings (reset if needed)

                m_strSetSheetName = chkSetSheetName.Checked ? txtSheetName.Text : null;

                // Which mode is being used?

                if (rbSourceWholeTable.Checked)
                {
                    // Exactly one of the three source radio buttons is expected; with none checked
                    // the throw below stops the launch.
                    _selectedCopySource = CopySource.AllTable;
                }
                else if (rbSourceCurrentSelection.Checked)
                {
                    _selectedCopySource = CopySource.CopySelection;
                }
                else if (rbSourceFromCell.Checked)
                {
                    _selectedCopySource = CopySource.SpecificCoord;
                }
                else
                {
                    throw new Exception("unknown copy source");
                }

                if (rbCopyModeCubeBrowser.Checked)
                {
                    SelectedExportMethod = ExportMethod.CubeBrowserFormat;
                }
                else if (rbCopyModeFlatTable.Checked)
                {
                    SelectedExportMethod = ExportMethod.FlatFormat;
                }
                else if (rbCopyModePivotableTable.Checked)
                {
                    SelectedExportMethod = ExportMethod.PivotableFormat;
                }
                else
                {
                    throw new Exception("unknown export method");
                }

                // Get the destination coordinates

                int.TryParse(txtDestinationRow.Text, out _selectedDestY);
                // TryParse leaves 0 when the text does not parse, for example the grey "Row"/"Col"
                // placeholder.
                int.TryParse(txtDestinationCol.Text, out _selectedDestX);

                // A value of 0 becomes 1, so a blank or placeholder box targets the first row or
                // column; negative numbers are kept as they are.
                if (_selectedDestX == 0)
                {
                    _selectedDestX = 1;
                }
                if (_selectedDestY == 0)
                {
                    _selectedDestY = 1;
                }

                // check if the selection exceeds license limitations

                var tableContent = TabPanel.MainInstance.ActiveTab.Manager.TableContent;
                // The read lock is released at both early returns and again after the check.
                tableContent.Locker.WaitToRead();

                // CheckCopyRestrictions runs only when not exporting all tabs, and it is the call
                // that fills m_nStartX, m_nStartY, m_nEndX and m_nEndY. The message appears only
                // when the range was clipped and the license lacks LargeCopy.
                if (!m_bExportAllTabs && CheckCopyRestrictions(tableContent, false) && !UserLicense.Instance.LargeCopy)
                {
                    if (m_bMakeMultipleCharts)
                    {
                        // The limit is square, so CellsToCopy is used for both numbers in the
                        // message.
                        string message = string.Format("Your current license only allows you to copy {0} x {1} cells.", UserLicense.Instance.CellsToCopy, UserLicense.Instance.CellsToCopy);
                        MessageBox.Show(message, "Copy restrictions", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        // exit, don't do export

                        tableContent.Locker.Done();
                        // FilterLoopCallback is queued on the UI thread, and returning false makes
                        // the caller set m_bCancelRequested.
                        BeginInvoke(new MethodInvoker(FilterLoopCallback));
                        return false;
                    }
                    else
                    {
                        string message = string.Format("Your current license allows you to copy {0} columns and {1} rows. Please limit your selection.", UserLicense.Instance.CellsToCopy, UserLicense.Instance.CellsToCopy);
                        MessageBox.Show(message, "Copy restrictions", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        // exit, don't do export

                        tableContent.Locker.Done();
                        // For a single table the form is restored and the flag cleared, and
                        // returning true keeps the caller from requesting a cancel.
                        UpdateControlsState(Controls, true);
                        UpdateControlText(btnExport, "Export");
                        m_bIsExporting = false;
                        return true;
                    }
                }

                tableContent.Locker.Done();

                SplitItem filter = null;

                if (cbLoopFilter.SelectedItem != null)
                {
                    // filter stays null when no loop item is selected; it is passed as the thread
                    // parameter either way.
                    filter = (SplitItem)cbLoopFilter.SelectedItem;
                }

                // The CSV file is asked for here, on the UI thread; the export thread only writes it.
                if (m_bFlatHeaders)
                {
                    using (var dialog = new SaveFileDialog { Filter = "CSV files (*.csv)|*.csv", DefaultExt = "csv" })
                    {
                        if (dialog.ShowDialog(this) != DialogResult.OK)
                        {
                            // Cancelling the dialog hands control to FilterLoopCallback without
                            // starting a thread.
                            FilterLoopCallback();
                            return true;
                        }
                        m_strCsvFile = dialog.FileName;
                    }
                }

                // An unchecked box gives an empty table name rather than null.
                m_strTableName = chkSetTableName.Checked ? txtTableName.Text : string.Empty;
                // The thread's culture is fixed to en-US, so number and date text written during
                // the export does not depend on the user's locale.
                var exportThread = new Thread(HandleExport)
                {
                    Name = "Start workbook",
                    CurrentCulture = new CultureInfo("en-US")
                };
                // The apartment state must be set before Start; an STA thread is needed for COM
                // and Windows Forms work.
                exportThread.SetApartmentState(ApartmentState.STA);
                exportThread.Start(filter);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Computes the zero-based, inclusive range m_nStartX..m_nEndX by m_nStartY..m_nEndY for
        /// the chosen source and clips it to the license. It returns true when clipping happened,
        /// or, for a chosen cell, when the table reaches beyond the clipped range.
        /// </summary>
        private bool CheckCopyRestrictions(TableContent table, bool isPivotable)
        {
            var originalSelectionExceeded = false;

            // get user selection

            if (_selectedCopySource == CopySource.CopySelection)
            {
                // user wants to use what he selected in the pivot table
                m_nStartX = Math.Max(table.CurrentSelectionRect.UL.x, 0);
                m_nStartY = Math.Max(table.CurrentSelectionRect.UL.y, 0);

                // Negative corner values are raised to 0 before they index the dimensions.
                int rightX = table.CurrentSelectionRect.BR.x > 0 ? table.CurrentSelectionRect.BR.x : 0;
                int bottomY = table.CurrentSelectionRect.BR.y > 0 ? table.CurrentSelectionRect.BR.y : 0;
                // One extra column (addBottom) or row (addRight) is included when the member at
                // the edge is not part of a total.
                int addBottom = table.ColDimension.GetMember(0, rightX).PartOfTotal ? 0 : 1;
                int addRight = table.RowDimension.GetMember(0, bottomY).PartOfTotal ? 0 : 1;

                // Example: UL (2,3), BR (10,5), CellsToCopy 5, no totals: 10+1-2 = 9 > 5, so
                // m_nEndX = 2+5-1 = 6 and the flag is set; on y, 5+1-3 = 3, so m_nEndY = 6.
                if (rightX + addBottom - m_nStartX > UserLicense.Instance.CellsToCopy)
                {
                    m_nEndX = m_nStartX + UserLicense.Instance.CellsToCopy - 1;
                    originalSelectionExceeded = true;
                }
                else
                {
                    m_nEndX = rightX + addBottom;
                }

                if (bottomY + addRight - m_nStartY > UserLicense.Instance.CellsToCopy)
                {
                    m_nEndY = m_nStartY + UserLicense.Instance.CellsToCopy - 1;
                    originalSelectionExceeded = true;
                }
                else
                {
                    m_nEndY = bottomY + addRight;
                }
            }
            else if (_selectedCopySource == CopySource.SpecificCoord)
            {
                // user wants to choose arbitrary start to copy from

                int maxDimensionValue = UserLicense.Instance.CellsToCopy - 1;
                int specificCoord;

                // get values, fix if out of bounds

                int.TryParse(txtFromCellRow.Text, out specificCoord);
                // The user types 1-based positions: "3" gives index 2. Text that is unparsable or
                // ≤ 1 gives 0, and an index beyond the last row resets to 0 instead of clamping.
                m_nStartY = Math.Max(specificCoord - 1, 0);
                if (m_nStartY > table.RowDimension.GetIndexCount() - 1)
                {
                    m_nStartY = 0;
                }

                int.TryParse(txtFromCellCol.Text, out specificCoord);
                m_nStartX = Math.Max(specificCoord - 1, 0);
                if (m_nStartX > table.ColDimension.GetIndexCount() - 1)
                {
                    m_nStartX = 0;
                }

                // calculate end coords

                m_nEndX = m_nStartX + maxDimensionValue;
                // Example, CellsToCopy 100 from column 0: with 50 columns the end 99 clamps to 49
                // with no flag; with 200 columns the end stays 99 and the flag is set; with
                // exactly 100 there is no flag.
                if (m_nEndX > table.ColDimension.GetIndexCount() - 1)
                {
                    m_nEndX = table.ColDimension.GetIndexCount() - 1;
                }
                else if (m_nEndX < table.ColDimension.GetIndexCount() - 1)
                {
                    originalSelectionExceeded = true;
                }
                m_nEndY = m_nStartY + maxDimensionValue;
                if (m_nEndY > table.RowDimension.GetIndexCount() - 1)
                {
                    m_nEndY = table.RowDimension.GetIndexCount() - 1;
                }
                else if (m_nEndY < table.RowDimension.GetIndexCount() - 1)
                {
                    originalSelectionExceeded = true;
                }
            }
            else // copy all selected (standard flow validations)
            {
                // set original selection

                m_nStartX = 0;
                m_nStartY = 0;
                // The whole table: the last index of each dimension.
                m_nEndX = table.ColDimension.GetIndexCount() - 1;
                m_nEndY = table.RowDimension.GetIndexCount() - 1;

                // Pivotable exports keep the full range and never report a clip.
                if (isPivotable)
                {
                    // large copy or not, there is no row or col type limitation for pivotable

                    return false;
                }

                // check column number

                if (m_nEndX - m_nStartX > UserLicense.Instance.CellsToCopy)
                {
                    // The test is on the difference, but the clip keeps exactly CellsToCopy
                    // columns.
                    m_nEndX = m_nStartX + UserLicense.Instance.CellsToCopy - 1;
                    originalSelectionExceeded = true;
                }

                // check row number

                if (m_nEndY - m_nStartY > UserLicense.Instance.CellsToCopy && !UserLicense.Instance.LargeCopy)
                {
                    // Rows are clipped only without LargeCopy, unlike the column check above.
                    m_nEndY = m_nStartY + UserLicense.Instance.CellsToCopy - 1;
                    originalSelectionExceeded = true;
                }
            }

            return originalSelectionExceeded;
        }

        /// <summary>
        /// Opens the file for reading with FileShare.None, so any other open handle makes the open
        /// fail.
        /// </summary>
        public static bool IsFileLocked(FileInfo file)
        {
            FileStream stream = null;

            try
            {
                // FileNotFoundException derives from IOException, so a missing file also counts as
                // locked; errors that are not IOExceptions, such as denied access, propagate to
                // the caller.
                stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                return true;
            }
            finally
            {
                stream?.Close();
            }

            //file is not locked
            return false;
        }

        #endregion
        #region Events

        private void btnExport_Click(object sender, EventArgs e)
        {
            // The label changes before the launch, so during a run the same button acts as Cancel,
            // and a second click lands in the branch below.
            btnExport.Text = "Cancel";
            btnExportAllTabs.Enabled = false;
            if (!LaunchExport())
            {
                // A refused launch disables the button and sets m_bCancelRequested for the running
                // export.
                btnExport.Enabled = false;
                m_bCancelRequested = true;
            }
        }

        private void btnExportAllTabs_Click(object sender, EventArgs e)
        {
            // Setting this before LaunchExport makes it skip the license range check.
            m_bExportAllTabs = true;
            btnExportAllTabs.Text = "Cancel";
            btnExport.Enabled = false;

            if (!LaunchExport())
            {
                btnExportAllTabs.Enabled = false;
                m_bCancelRequested = true;
            }
        }

        private void TextBoxRowCol_GotFocus(object sender, EventArgs e)
        {
            // Remove the default values when the user enters the textbox

            var txt = (TextBox)sender;
            txt.ForeColor = Color.Black;
            // Only the placeholder text is cleared; a value typed earlier is kept.
            if (txt.Text.Equals("Row") || txt.Text.Equals("Col"))
            {
                txt.Text = string.Empty;
            }
        }

        private void TextBoxRowCol_LostFocus(object sender, EventArgs e)
        {
            // Put the default values back if empty

            var txt = (TextBox)sender;
            if (txt.Text != string.Empty)
            {
                return;
            }
            // The sender's identity chooses which placeholder, "Row" or "Col", is put back.
            if (txt == txtDestinationRow || txt == txtFromCellRow)
            {
                txt.ForeColor = Color.Gray;
                txt.Text = "Row";
                return;
            }
            if (txt == txtDestinationCol || txt == txtFromCellCol)
            {
                txt.ForeColor = Color.Gray;
                txt.Text = "Col";
            }
        }

        private void chkColorHeaders_CheckedChanged(object sender, EventArgs e)
        {
            btnChooseColor.Enabled = chkColorHeaders.Checked;
        }

        private void btnChooseColor_Click(object sender, EventArgs e)
        {
            var colorDialog = new ColorDialog
            {
                SolidColorOnly = true
            };
            // The dialog starts from the stored colour when there is one.
            if (m_refHeadersColor != null) colorDialog.Color = (Color)m_refHeadersColor;
            colorDialog.ShowDialog();
            // The dialog's colour is stored whether OK or Cancel was pressed.
            m_refHeadersColor = colorDialog.Color;
        }

        #endregion

        private void chkMultipleTables_CheckedChanged(object sender, EventArgs e)
        {
            // Slot 0 of _loopForTabs belongs to the master tab; multiple tables and "export all
            // tabs" exclude each other.
            btnExportAllTabs.Enabled = !chkMultipleTables.Checked;
            grbMultipleTables.Enabled = chkMultipleTables.Checked;
            _loopForTabs[0] = chkMultipleTables.Checked;
        }

        private void chkSetTableName_CheckedChanged(object sender, EventArgs e)
        {
            // A single Checked value drives the table-name box and both token buttons.
            txtTableName.Enabled = btnLoopFilterItem.Enabled = btnLoopFilter.Enabled = chkSetTableName.Checked;
        }

        /// <summary>
        /// Finds the checkbox in grbMultipleTables whose Tag is this exact tab object, or returns
        /// null when there is none.
        /// </summary>
        private CheckBox GetTabCheckBox(TabBase tab)
        {
            foreach (var c in grbMultipleTables.Controls)
            {
                var box = c as CheckBox;

                if (box?.Tag is TabBase && box.Tag == tab)
                {
                    return box;
                }
            }
            return null;
        }

        /// <summary>
        /// Only the tab's filters and columns are searched; rows are not.
        /// </summary>
        private static bool TabContainsField(TabBase tab, uint id)
        {
            foreach (var filter in tab.Manager.Filters)
            {
                if (filter.Id == id)
                {
                    return true;
                }
            }
            foreach (var col in tab.Manager.Cols)
            {
                if (col.Id == id)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Rebuilds _loopForTabs with slot 0 for the master and slot i+1 for slave i. A checkbox is
        /// enabled and ticked only when its tab holds the chosen field; a disabled checkbox keeps
        /// its old Checked state while its slot stays false.
        /// </summary>
        private void cbLoopFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbLoopFilter.SelectedIndex < 0)
            {
                return;
            }
            // A slave tab that is active is replaced by its master tab.
            Tab tab = TabPanel.MainInstance.ActiveTab is Tab ? (Tab)TabPanel.MainInstance.ActiveTab : TabPanel.MainInstance.ActiveMasterTab;
            uint filterId = ((CubeField)cbLoopFilter.SelectedItem).Id;
            _loopForTabs = new bool[tab.SlaveTabs.Count + 1];
            // GetTabCheckBox must find a box for the master and every slave, since its result is
            // used without a null check.
            CheckBox check = GetTabCheckBox(tab);
            check.Enabled = TabContainsField(tab, filterId);
            if (check.Enabled)
            {
                check.Checked = true;
                _loopForTabs[0] = true;
            }
            for (int i = 0; i < tab.SlaveTabs.Count; i++)
            {
                TabSlave slaveTab = tab.SlaveTabs[i];
                check = GetTabCheckBox(slaveTab);
                check.Enabled = TabContainsField(slaveTab, filterId);
                if (check.Enabled)
                {
                    check.Checked = true;
                    _loopForTabs[i + 1] = true;
                }
            }
        }

        private void btnLoopFilterItem_Click(object sender, EventArgs e)
        {
            // Inserts the token at the caret, replacing any selected text.
            txtTableName.Paste("{i}");
            txtTableName.Focus();
        }

        private void btnLoopFilter_Click(object sender, EventArgs e)
        {
            txtTableName.Paste("{l}");
            txtTableName.Focus();
        }

        private void chkSetSheetName_CheckedChanged(object sender, EventArgs e)
        {
            txtSheetName.Enabled = chkSetSheetName.Checked;
            if (chkSetSheetName.Checked)
            {
                // The default sheet name is today's date in year-month-day form.
                txtSheetName.Text = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else
            {
                txtSheetName.Text = string.Empty;
            }
        }

        private void rbSourceFromCell_CheckedChanged(object sender, EventArgs e)
        {
            txtFromCellRow.Enabled = txtFromCellCol.Enabled = rbSourceFromCell.Checked;
        }

        private void chkAutomaticUpdate_CheckedChanged(object sender, EventArgs e)
        {
            btnUpdate.Enabled = !chkAutomaticUpdate.Checked;
            // Before the timer exists, only the Update button's state changes.
            if (_timer == null)
            {
                return;
            }
            if (chkAutomaticUpdate.Checked)
            {
                _timer.Start();
                return;
            }
            _timer.Stop();
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            FillExcelList();
        }

        private void chkExportInfoTable_CheckedChanged(object sender, EventArgs e)
        {
            chkInOtherSheet.Enabled = chkExportInfoTable.Checked;
        }

        private void rbCopyMode_CheckedChanged(object sender, EventArgs e)
        {
            // CSV output is offered only for the flat and pivotable modes.
            rbFormatCsv.Enabled = rbCopyModeFlatTable.Checked || rbCopyModePivotableTable.Checked;
            chkReplaceBlanks.Text = rbCopyModePivotableTable.Checked ? "Include blank cells (set to zero)" : "Replace blanks by zeroes";
        }

        private void rbFormat_CheckedChanged(object sender, EventArgs e)
        {
            // Chained assignment: choosing the Excel format enables the worksheet list, the
            // refresh controls and "export all tabs", and shows the Excel panel, while the CSV
            // panel gets the opposite visibility.
            tvWorksheet.Enabled =
                chkAutomaticUpdate.Enabled =
                    btnUpdate.Enabled =
                        btnExportAllTabs.Enabled =
                            pnlExportSettingsExcel.Visible = rbFormatExcel.Checked;
            pnlExportSettingsCsv.Visible = !pnlExportSettingsExcel.Visible;
        }

        /// <summary>
        /// components is disposed only on an explicit Dispose, not during finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
