/*
 * Writes a slice of a pivot-style table into an Excel worksheet, with row labels down the left,
 * column headers across the top and numbers in the body, and can merge spanning labels and color
 * the header areas. The rest of the code builds one checkbox per tab (master plus each slave) for
 * looping the export. It keeps a flag array in step with those boxes, fills the loop-filter list,
 * and sets control state or text from any thread. FillLists allocates the flag array before it
 * creates the checkboxes whose handler writes into it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using Range = Microsoft.Office.Interop.Excel.Range;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.DataView;
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui
{
    public partial class ExcelExporter : System.Windows.Forms.Form
    {
        /// <summary>
        /// startX..endX and startY..endY are inclusive leaf indices into the table. The out values
        /// report how many columns and rows the output spans.
        /// </summary>
        private void NormalCopy(Worksheet sheet, TableContent table, int startX, int startY, int endX, int endY,
                                int offsetX, int offsetY, out int outputWidth, out int outputHeight, bool bMergeCells, Color? headerColor, bool flatHeaders)
        {
            // Makes the end indices exclusive, so a range of 2..4 gives a width of 3.
            endX++;
            endY++;
            // The names are crossed: rowLevels counts column-dimension levels (header rows), and
            // colLevels counts row-dimension levels (label columns).
            int rowLevels = table.ColDimension.GetLevelCount();
            int colLevels = table.RowDimension.GetLevelCount();
            int rowOffset = flatHeaders ? 1 : rowLevels;
            
            int reportWidth = endX - startX;
            int reportHeight = endY - startY;

            // In nested mode, labels gets one extra row for the row field names. headers gets
            // extra leading cells: one corner cell in nested mode, or colLevels cells in flat mode
            // for the row field names.
            object[,] values = new object[reportHeight, reportWidth];
            object[,] labels = new object[reportHeight + 1, colLevels];
            object[,] headers = new object[rowOffset, reportWidth + (flatHeaders ? colLevels : 1)];

            // Each range matches its array's shape, because Value2 is assigned as a whole block.
            // In nested mode the body starts one row below the header block, level with labels row
            // 1.
            Range body = sheet.Range[sheet.Cells[offsetY + rowOffset + (flatHeaders ? 0 : 1), offsetX + colLevels], sheet.Cells[offsetY + rowOffset + reportHeight - (flatHeaders ? 1 : 0), offsetX + colLevels + reportWidth - 1]];
            Range rows = sheet.Range[sheet.Cells[offsetY + rowOffset, offsetX], sheet.Cells[offsetY + rowOffset + reportHeight, offsetX + colLevels - 1]];
            Range cols = sheet.Range[sheet.Cells[offsetY, offsetX + colLevels - (flatHeaders ? colLevels : 1)], sheet.Cells[offsetY + rowOffset - 1, offsetX + colLevels + reportWidth - 1]];
            
            for (int level = 0; level < colLevels; level++)
            {
                if (!flatHeaders)
                {
                    SplitItem field = table.RowDimension.Labels[level].Field;
                    if (!field.Empty)
                        labels[0, level] = field.Name;
                }

                int mergeToY = 0;
                for (int x = 0; x < reportHeight; x++)
                {
                    // If a member is missing, the method stops before any Value2 is written, so
                    // only merges already made stay on the sheet.
                    TableViewMember rowMember = table.RowDimension.GetMember(level, startY + x);
                    if (rowMember == null)
                    {
                        outputWidth = table.ColDimension.GetIndexCount() + table.RowDimension.GetLevelCount() + 1;
                        outputHeight = table.RowDimension.GetIndexCount();
                        return;
                    }
                    string member = rowMember.Member.MemberField.Name;

                    // In nested mode labels are shifted down one row, below the field-name
                    // caption.
                    int currY = x + (flatHeaders ? 0 : 1);
                    labels[currY, level] = member;

                    // A merge is only placed at the first row of each member's span. Here mergeToX
                    // is the number of rows left in the span, for example Index 3, SpanAlong 4,
                    // startY 5, x 0 gives 4-(5-3)=2.
                    if (bMergeCells && x == mergeToY)
                    {
                        int mergeToX = rowMember.SpanAlong - (startY + x - rowMember.Index);
                        mergeToY += mergeToX;

                        // A member that spans deeper levels is also merged sideways, but only when
                        // it belongs to the level being drawn.
                        int zeroToThis = rowMember.SpanAcross - 1;
                        if (rowMember.Level != level)
                            zeroToThis = 0;
                        if (mergeToX > 1 || zeroToThis > 0)
                        {
                            // Clips the merge at the slice end: if mergeToY + startY is 12 and
                            // endY is 10, two rows are cut.
                            if (mergeToY + startY > endY)
                                mergeToX -= mergeToY + startY - endY;
                            sheet.Range[sheet.Cells[offsetY + rowOffset + currY, offsetX + level], sheet.Cells[offsetY + rowOffset + currY + mergeToX - 1, offsetX + level + zeroToThis]].Merge(Type.Missing);
                        }
                    }
                }
            }

            // In flat mode the row field names go into the leading header cells, not into a
            // caption row.
            if (flatHeaders)
            {
                for (int level = 0; level < colLevels; level++)
                {
                    SplitItem field = table.RowDimension.Labels[level].Field;
                    headers[0, level] = field.Name;
                }
            }

            for (int level = 0; level < rowLevels; level++)
            {
                // With flat headers and more than one header level, the last column-dimension
                // level is not written.
                if (flatHeaders && rowLevels > 1 && level == rowLevels - 1)
                    break;

                // In flat mode every level writes into header row 0, so the names join with "-",
                // as in "2020-Q1".
                int printLevel = flatHeaders ? 0 : level;
                SplitItem header = table.ColDimension.Labels[level].Field;
                if (!header.Empty && !flatHeaders)
                    headers[printLevel, 0] = headers[printLevel, 0] == null ? header.Name : String.Format("{0}-{1}", headers[printLevel, 0], header.Name);

                int mergeToX = 0;
                for (int y = 0; y < reportWidth; y++)
                {
                    TableViewMember colMember = table.ColDimension.GetMember(level, startX + y);
                    if (colMember == null)
                    {
                        outputWidth = table.ColDimension.GetIndexCount() + table.RowDimension.GetLevelCount() + 1;
                        outputHeight = table.RowDimension.GetIndexCount();
                        return;
                    }
                    // For measure members the header shows the measure field's text, not the
                    // member name.
                    MemberMeasureFieldProxy measureProxy = colMember.Member.MemberField as MemberMeasureFieldProxy;
                    string member = measureProxy != null ? measureProxy.MeasureField.ToString() : colMember.Member.MemberField.Name;

                    int currY = y + (flatHeaders ? colLevels : 1);
                    headers[printLevel, currY] = headers[printLevel, currY] == null ?  member : String.Format("{0}-{1}", headers[printLevel, currY], member);

                    if (bMergeCells && y == mergeToX)
                    {
                        // Mirrors the row merge logic along columns: mergeToY is the number of
                        // columns left in the member's span.
                        int mergeToY = colMember.SpanAlong - (startX + y - colMember.Index);
                        mergeToX += mergeToY;

                        int zeroToThis = colMember.SpanAcross - 1;
                        if (colMember.Level != level)
                            zeroToThis = 0;
                        if (mergeToY > 1 || zeroToThis > 0)
                        {
                            if (mergeToX + startX > endX)
                                mergeToY -= mergeToX + startX - endX;
                            sheet.Range[sheet.Cells[offsetY + level, offsetX + colLevels + y], sheet.Cells[offsetY + level + zeroToThis, offsetX + colLevels + y + mergeToY - 1]].Merge(Type.Missing);
                        }
                    }
                }
            }

            for (int row = 0; row < reportHeight; row++)
            {
                // Leaf rows and their cells are read by absolute index, so the slice offsets are
                // added back here.
                TableViewMember currRow = table.LeafRowMembers[row + startY];
                for (int col = 0; col < reportWidth; col++)
                {
                    float value = currRow.Cells[col + startX].Value;
                    // NaN marks a blank cell, which stays null unless blanks are replaced with 0.
                    if (!float.IsNaN(value))
                    {
                        // Casting through decimal rounds the float to about 7 significant digits,
                        // so 0.1f is written as 0.1, not 0.100000001490116. A value beyond
                        // decimal's range throws OverflowException.
                        if (!float.IsInfinity(value))
                            values[row, col] = (double)(decimal)value;
                        else
                            values[row, col] = "INF";
                    }
                    else if (m_bReplaceBlanksAsZeroes)
                    {
                        values[row, col] = 0.0F;
                    }
                }
            }

            // ToOle converts the color to the integer form Excel's Interior.Color takes. It is
            // applied to both the label and header ranges.
            if (headerColor != null)
            {
                var c = ColorTranslator.ToOle(headerColor.Value);
                rows.Interior.Color = c;
                cols.Interior.Color = c;
            }
            // Each range is filled with one bulk assignment instead of cell by cell.
            body.Value2 = values;
            rows.Value2 = labels;
            cols.Value2 = headers;

            // The footprint adds one column for the corner or label block and one row for the
            // header caption. The early-return path above leaves header levels out of the height.
            outputWidth = table.ColDimension.GetIndexCount() + table.RowDimension.GetLevelCount() + 1;
            outputHeight = table.RowDimension.GetIndexCount() + table.ColDimension.GetLevelCount() + 1;
        }

        /// <summary>
        /// Uses the active tab, or its master when a slave tab is active. Boxes are placed right of
        /// lblLoopOnTabs: "M" first, then 1..n for the slaves, all disabled. Tag holds the tab so
        /// the handler can find its flag slot.
        /// </summary>
        void CreateCheckBoxes()
        {
            Tab activeTab;
            if (TabPanel.MainInstance.ActiveTab is Tab)
                activeTab = (Tab)TabPanel.MainInstance.ActiveTab;
            else
                activeTab = TabPanel.MainInstance.ActiveMasterTab;

            CheckBox cbMaster = new CheckBox
                {
                    Text = "M",
                    Checked = false,
                    Tag = activeTab,
                    AutoSize = true,
                    Enabled = false,
                    Location = new Point(lblLoopOnTabs.Location.X + lblLoopOnTabs.Size.Width + 10, lblLoopOnTabs.Location.Y),
                    TabIndex = lblLoopOnTabs.TabIndex
                };
            cbMaster.CheckedChanged += cb_CheckedChanged;
            grbMultipleTables.Controls.Add(cbMaster);

            // Because the boxes AutoSize, each next box's x position moves on by the width of the
            // previous one.
            int startX = lblLoopOnTabs.Location.X + lblLoopOnTabs.Size.Width + 10 + cbMaster.Width;
            int startY = lblLoopOnTabs.Location.Y;
            int slaveNr = 1;
            foreach (TabSlave slaveTab in activeTab.SlaveTabs)
            {
                CheckBox cb = new CheckBox
                    {
                        Text = slaveNr.ToString(),
                        Checked = false,
                        Tag = slaveTab,
                        AutoSize = true,
                        Enabled = false,
                        Location = new Point(startX, startY),
                        TabIndex = lblLoopOnTabs.TabIndex
                    };
                cb.CheckedChanged += cb_CheckedChanged;
                grbMultipleTables.Controls.Add(cb);
                slaveNr++;

                startX += cb.Width;
            }
        }

        /// <summary>
        /// The master maps to slot 0, and a slave maps to its list position plus one, so the second
        /// slave writes slot 2.
        /// </summary>
        void cb_CheckedChanged(object sender, EventArgs e)
        {
            var cb = (CheckBox)sender;
            TabBase tabBase = (TabBase)cb.Tag;
            if (tabBase is Tab)
                _loopForTabs[0] = cb.Checked;
            else
            {
                var tab = (TabSlave)tabBase;
                _loopForTabs[tab.Parent.SlaveTabs.IndexOf(tab) + 1] = cb.Checked;
            }
        }

        /// <summary>
        /// Filters come first, then the non-empty column fields. The manager is taken from the
        /// active tab even when that tab is a slave.
        /// </summary>
        void FillLists()
        {
            DataManager manager = TabPanel.MainInstance.ActiveTab.Manager;
            Tab currTab;
            if (TabPanel.MainInstance.ActiveTab is Tab)
                currTab = (Tab)TabPanel.MainInstance.ActiveTab;
            else
                currTab = TabPanel.MainInstance.ActiveMasterTab;

            // One flag per slave plus slot 0 for the master, matching the indices used by
            // cb_CheckedChanged.
            _loopForTabs = new bool[currTab.SlaveTabs.Count + 1];
            cbLoopFilter.Items.Clear();
            foreach (CubeField field in manager.Filters)
            {
                cbLoopFilter.Items.Add(field);
            }
            foreach (CubeField field in manager.Cols)
            {
                if (!field.Empty)
                    cbLoopFilter.Items.Add(field);
            }

            CreateCheckBoxes();
            // Setting SelectedIndex to 0 only when items exist avoids an out-of-range error on an
            // empty list.
            if (cbLoopFilter.Items.Count > 0)
                cbLoopFilter.SelectedIndex = 0;
        }

        /// <summary>
        /// Each control is switched on the UI thread through Invoke when called from another
        /// thread. Only the direct members of the collection are changed, not nested children.
        /// </summary>
        private static void UpdateControlsState(Control.ControlCollection controls, bool active)
        {
            foreach (Control ctrl in controls)
            {
                if (ctrl.InvokeRequired)
                    ctrl.Invoke(new Action(() => ctrl.Enabled = active));
                else
                    ctrl.Enabled = active;
            }
        }

        /// <summary>
        /// Like UpdateControlsState, the text is set through Invoke when the caller is off the
        /// control's thread.
        /// </summary>
        private static void UpdateControlText(Control control, string text)
        {
            if (control.InvokeRequired)
                control.Invoke(new Action(() => control.Text = text));
            else
                control.Text = text;
        }
    }
}
