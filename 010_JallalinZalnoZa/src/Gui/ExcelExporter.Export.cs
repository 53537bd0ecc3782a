using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.DataView;
using Jallalin.ZalnoZa.Feedback;
using Jallalin.ZalnoZa.Gui.TabElements;
using Excel = Microsoft.Office.Interop.Excel;

namespace Jallalin.ZalnoZa.Gui
{
    /// <summary>
    /// The export dialog of the table view: writes the active tab's table (or every tab's) into an
    /// Excel worksheet, as shown, flat or as a pivotable list, or into a CSV file.
    /// </summary>
    public partial class ExcelExporter : Form
    {
        /// <summary>The Excel instances the exporter started; the worksheet tree lists their workbooks and sheets.</summary>
        private static readonly List<Excel.Application> excelInstances = new List<Excel.Application>();

        private IContainer components;
        private Button btnExport;
        private Label lblWorksheet;
        private CheckBox chkColorHeaders;
        private CheckBox chkReplaceBlanks;
        private Label lblDestination;
        private TextBox txtDestinationRow;
        private TextBox txtDestinationCol;
        private Label lblLoopOnTabs;
        private Label lblLoopFilter;
        private CheckBox chkSetTableName;
        private TextBox txtTableName;
        private Label lblLoopFilterDescription;
        private ComboBox cbLoopFilter;
        private Label lblCopyMode;
        private Label lblExportSettings;
        private GroupBox grbMultipleTables;
        private CheckBox chkCreateSheetPerTable;
        private Button btnLoopFilter;
        private Button btnLoopFilterItem;
        private CheckBox chkMultipleTables;
        private Button btnChooseColor;
        private TreeView tvWorksheet;
        private ProgressBar prbProgress;
        private CheckBox chkExportInfoTable;
        private CheckBox chkSetSheetName;
        private TextBox txtSheetName;
        private Label lblSource;
        private RadioButton rbSourceWholeTable;
        private RadioButton rbSourceCurrentSelection;
        private RadioButton rbSourceFromCell;
        private TextBox txtFromCellRow;
        private TextBox txtFromCellCol;
        private Panel pnlSource;
        private Label pnlSourceTabWarning;
        private Button btnExportAllTabs;
        private CheckBox chkAutomaticUpdate;
        private Button btnUpdate;
        private CheckBox chkInOtherSheet;
        private CheckBox chkCubeScriptBelowTable;
        private Panel pnlCopyMode;
        private RadioButton rbCopyModePivotableTable;
        private RadioButton rbCopyModeFlatTable;
        private RadioButton rbCopyModeCubeBrowser;
        private Label lblFormat;
        private Panel pnlFormat;
        private RadioButton rbFormatCsv;
        private RadioButton rbFormatExcel;
        private Panel pnlExportSettingsExcel;
        private Panel pnlExportSettingsCsv;
        private Label lblDelimiter;

        private Timer _timer;
        private bool[] _loopForTabs = new bool[1];
        private int _selectedExcelInstance = -1;
        private int _selectedExcelWorkbook = -1;
        private int _selectedExcelSheet = -1;
        private int _selectedDestX = 1;
        private int _selectedDestY = 1;
        private CopySource _selectedCopySource;
        internal ExportMethod SelectedExportMethod { get; set; }

        // The area to export, inclusive leaf column and row indexes (CheckCopyRestrictions).
        private int m_nStartX;
        private int m_nStartY;
        private int m_nEndX;
        private int m_nEndY;

        private bool m_bIsExporting;
        private bool m_bCancelRequested;
        private bool m_bExportAllTabs;
        private bool m_bReplaceBlanksAsZeroes;
        private bool m_bFlatHeaders;
        private bool m_bUseSelection;
        private bool m_bMakeMultipleCharts;
        private bool m_bCreateSheetPerTable;
        private bool m_bExportInfoTable;
        private bool m_bExportInfoTableInNewSheet;
        private Color? m_refHeadersColor;
        private string m_strSetSheetName;
        private string m_strTableName;
        private string m_strCsvFile;

        public ExcelExporter()
        {
            InitializeComponent();
            components = new Container();
            rbCopyModeCubeBrowser.Checked = true;
            // While "Automatic update" is on, the worksheet list follows the workbooks every two seconds.
            _timer = new Timer(components) { Interval = 2000 };
            _timer.Tick += (s, e) => FillExcelList();
            FillLists();
        }

        private void ExcelExporter_Load(object sender, EventArgs e)
        {
            FillExcelList();
            if (chkAutomaticUpdate.Checked)
                _timer.Start();
        }

        private void ExcelExporter_Close(object sender, FormClosingEventArgs e)
        {
            _timer.Stop();
            // A running export stops after the table it is writing.
            if (m_bIsExporting)
                m_bCancelRequested = true;
        }

        /// <summary>
        /// Lists the target choices: a new workbook, then each Excel instance, its workbooks and
        /// their sheets. Each node's Tag names instance, workbook and sheet (1-based; -1 = a new one).
        /// </summary>
        private void FillExcelList()
        {
            if (m_bIsExporting)
                return;
            var selected = tvWorksheet.SelectedNode?.Tag as Dictionary<string, int>;
            tvWorksheet.BeginUpdate();
            tvWorksheet.Nodes.Clear();
            AddWorksheetNode(tvWorksheet.Nodes, "New workbook", -1, -1, -1, selected);
            for (int i = 0; i < excelInstances.Count; i++)
            {
                Excel.Application app = excelInstances[i];
                TreeNode appNode = AddWorksheetNode(tvWorksheet.Nodes, "Excel " + (i + 1), i, -1, -1, selected);
                for (int w = 1; w <= app.Workbooks.Count; w++)
                {
                    Excel.Workbook workbook = app.Workbooks[w];
                    TreeNode workbookNode = AddWorksheetNode(appNode.Nodes, workbook.Name, i, w, -1, selected);
                    for (int s = 1; s <= workbook.Sheets.Count; s++)
                    {
                        Excel.Worksheet sheet = workbook.Sheets[s];
                        AddWorksheetNode(workbookNode.Nodes, sheet.Name, i, w, s, selected);
                    }
                }
            }
            tvWorksheet.ExpandAll();
            if (tvWorksheet.SelectedNode == null)
                tvWorksheet.SelectedNode = tvWorksheet.Nodes[0];
            tvWorksheet.EndUpdate();
        }

        private TreeNode AddWorksheetNode(TreeNodeCollection nodes, string text, int instance, int workbook, int sheet, Dictionary<string, int> selected)
        {
            var node = new TreeNode(text)
            {
                Tag = new Dictionary<string, int> { { "instance", instance }, { "workbook", workbook }, { "sheet", sheet } }
            };
            nodes.Add(node);
            if (selected != null && selected["instance"] == instance && selected["workbook"] == workbook && selected["sheet"] == sheet)
                tvWorksheet.SelectedNode = node;
            return node;
        }

        /// <summary>
        /// Runs on its own thread (LaunchExport): writes each table to export, then gives the
        /// dialog back. The loop filter, if any, names the table through {l} and {i}.
        /// </summary>
        private void HandleExport(object loopFilter)
        {
            try
            {
                List<TabBase> tabs = m_bExportAllTabs
                    ? TabPanel.MainInstance.Tabs.Cast<TabBase>().ToList()
                    : new List<TabBase> { TabPanel.MainInstance.ActiveTab };

                if (m_bFlatHeaders)
                    ExportCsv(tabs[0].Manager.TableContent);
                else
                    ExportExcel(tabs, loopFilter as SplitItem);
            }
            catch (Exception ex)
            {
                ErrorCatcher.FeedBackException(ex, "Export to Excel failed.");
            }
            finally
            {
                if (IsHandleCreated)
                    BeginInvoke(new MethodInvoker(FilterLoopCallback));
            }
        }

        private void ExportExcel(List<TabBase> tabs, SplitItem loopFilter)
        {
            Excel.Worksheet sheet = GetTargetSheet();
            if (m_strSetSheetName != null)
                sheet.Name = m_strSetSheetName;
            int row = _selectedDestY;
            int col = _selectedDestX;
            for (int i = 0; i < tabs.Count && !m_bCancelRequested; i++)
            {
                TableContent table = tabs[i].Manager.TableContent;
                if (table.LeafRowMembers.Count == 0 || table.LeafColMembers.Count == 0)
                    continue;
                if (m_bExportAllTabs)
                    Invoke(new Func<bool>(() => CheckCopyRestrictions(table, SelectedExportMethod == ExportMethod.PivotableFormat)));
                if (i > 0 && m_bCreateSheetPerTable)
                {
                    sheet = (Excel.Worksheet)sheet.Parent.Sheets.Add(after: sheet);
                    row = _selectedDestY;
                }

                m_strTableName = TableName(loopFilter);
                WriteTable(table, sheet, col, row, out int width, out int height, !string.IsNullOrEmpty(m_strTableName), m_bExportInfoTable && !m_bExportInfoTableInNewSheet,
                           m_bReplaceBlanksAsZeroes, m_refHeadersColor, tabs[i], m_nStartX, m_nStartY, m_nEndX, m_nEndY, m_bFlatHeaders, true, false);
                if (m_bExportInfoTable && m_bExportInfoTableInNewSheet)
                    WriteInfoTable((Excel.Worksheet)sheet.Parent.Sheets.Add(after: sheet), tabs[i].Manager, 1, col);
                row += height + 1;
                ReportProgress((i + 1f) / tabs.Count);
            }
            sheet.Application.Visible = true;
        }

        /// <summary>
        /// The sheet chosen in the tree: a sheet, a new sheet in a workbook, or a new workbook in
        /// an instance or in a new Excel instance.
        /// </summary>
        private Excel.Worksheet GetTargetSheet()
        {
            Excel.Application app;
            if (_selectedExcelInstance < 0 || _selectedExcelInstance >= excelInstances.Count)
            {
                app = new Excel.Application();
                excelInstances.Add(app);
            }
            else
            {
                app = excelInstances[_selectedExcelInstance];
            }

            if (_selectedExcelWorkbook < 1 || _selectedExcelWorkbook > app.Workbooks.Count)
                return (Excel.Worksheet)app.Workbooks.Add().Sheets[1];
            Excel.Workbook workbook = app.Workbooks[_selectedExcelWorkbook];
            if (_selectedExcelSheet < 1 || _selectedExcelSheet > workbook.Sheets.Count)
                return (Excel.Worksheet)workbook.Sheets.Add();
            return (Excel.Worksheet)workbook.Sheets[_selectedExcelSheet];
        }

        /// <summary>{l} stands for the loop filter's name and {i} for its selected members.</summary>
        private string TableName(SplitItem loopFilter)
        {
            if (loopFilter == null)
                return m_strTableName;
            return m_strTableName.Replace("{l}", loopFilter.Name)
                .Replace("{i}", string.Join(", ", loopFilter.IncludedMembers.Cast<MemberField>().Select(m => m.Caption)));
        }

        /// <summary>
        /// Writes an area of the table at column destX, row destY in the chosen export method: the
        /// table's name (the dialog's, else the tab's) above it, and the info table below it if
        /// asked. Gives the columns and rows used. includeTotals keeps the totals in a pivotable list.
        /// </summary>
        internal void WriteTable(TableContent table, Excel.Worksheet sheet, int destX, int destY, out int outputWidth, out int outputHeight,
                                 bool writeTableName, bool exportInfoTable, bool replaceBlanksAsZeroes, Color? headerColor, TabBase tab,
                                 int startX, int startY, int endX, int endY, bool flatHeaders, bool lockTable, bool includeTotals)
        {
            m_bReplaceBlanksAsZeroes = replaceBlanksAsZeroes;
            int row = destY;
            if (writeTableName)
            {
                sheet.Cells[row, destX].Value2 = string.IsNullOrEmpty(m_strTableName) ? tab.Session.Name : m_strTableName;
                sheet.Cells[row, destX].Font.Bold = true;
                row++;
            }

            if (lockTable)
                table.Locker.WaitToRead();
            try
            {
                switch (SelectedExportMethod)
                {
                    case ExportMethod.PivotableFormat:
                        PivotableCopy(sheet, table, new Rect(table, startX, startY, endX, endY), row, destX, headerColor, includeTotals, out outputWidth, out outputHeight);
                        break;
                    case ExportMethod.FlatFormat:
                        NormalCopy(sheet, table, startX, startY, endX, endY, destX, row, out outputWidth, out outputHeight, false, headerColor, flatHeaders);
                        break;
                    default:
                        NormalCopy(sheet, table, startX, startY, endX, endY, destX, row, out outputWidth, out outputHeight, true, headerColor, flatHeaders);
                        break;
                }
            }
            finally
            {
                if (lockTable)
                    table.Locker.Done();
            }
            outputHeight += row - destY;

            if (exportInfoTable)
                outputHeight += WriteInfoTable(sheet, tab.Manager, destY + outputHeight + 1, destX) + 1;
        }

        /// <summary>
        /// A list a pivot table can be built from: a column per row and column field, then the
        /// value, and a line per data cell. Totals are left out; blank cells too, unless they are
        /// to be written as zero.
        /// </summary>
        private void PivotableCopy(Excel.Worksheet sheet, TableContent table, Rect area, int row, int col, Color? headerColor, bool includeTotals, out int outputWidth, out int outputHeight)
        {
            int rowLevels = table.RowDimension.GetLevelCount();
            int colLevels = table.ColDimension.GetLevelCount();
            var lines = new List<object[]>();
            var header = new object[rowLevels + colLevels + 1];
            for (int l = 0; l < rowLevels; l++)
                header[l] = table.RowDimension.Labels[l].Field.Name;
            for (int l = 0; l < colLevels; l++)
                header[rowLevels + l] = table.ColDimension.Labels[l].Field.Name;
            header[rowLevels + colLevels] = "Value";
            lines.Add(header);

            for (int y = area.UL.y; y <= area.BR.y; y++)
            {
                TableViewMember leafRow = table.LeafRowMembers[y];
                for (int x = area.UL.x; x <= area.BR.x; x++)
                {
                    TableViewDataCell cell = leafRow.Cells[x];
                    if ((cell.IsTotal && !includeTotals) || (float.IsNaN(cell.Value) && !m_bReplaceBlanksAsZeroes))
                        continue;
                    var line = new object[header.Length];
                    for (int l = 0; l < rowLevels; l++)
                        line[l] = table.RowDimension.GetMember(l, y).Text;
                    for (int l = 0; l < colLevels; l++)
                        line[rowLevels + l] = table.ColDimension.GetMember(l, x).Text;
                    line[header.Length - 1] = float.IsNaN(cell.Value) ? 0.0 : float.IsInfinity(cell.Value) ? (object)"INF" : (double)(decimal)cell.Value;
                    lines.Add(line);
                }
            }

            var values = new object[lines.Count, header.Length];
            for (int i = 0; i < lines.Count; i++)
                for (int j = 0; j < header.Length; j++)
                    values[i, j] = lines[i][j];
            Excel.Range range = sheet.Range[sheet.Cells[row, col], sheet.Cells[row + lines.Count - 1, col + header.Length - 1]];
            range.Value2 = values;
            Excel.Range headerRange = sheet.Range[sheet.Cells[row, col], sheet.Cells[row, col + header.Length - 1]];
            headerRange.Font.Bold = true;
            if (headerColor != null)
                headerRange.Interior.Color = ColorTranslator.ToOle(headerColor.Value);
            outputWidth = header.Length;
            outputHeight = lines.Count;
        }

        /// <summary>
        /// CSV: the rows the Excel path writes for the copy mode (with flat headers), taken from a
        /// workbook of its own, delimited by the region's list separator, into the file asked for.
        /// </summary>
        private void ExportCsv(TableContent table)
        {
            Excel.Workbook workbook = new Excel.Application().Workbooks.Add();
            try
            {
                Excel.Worksheet sheet = (Excel.Worksheet)workbook.Sheets[1];
                WriteTable(table, sheet, 1, 1, out int width, out int height, false, false, m_bReplaceBlanksAsZeroes, null, null,
                           m_nStartX, m_nStartY, m_nEndX, m_nEndY, true, true, false);
                File.WriteAllBytes(m_strCsvFile, TableViewCSVClipboardRepresentation.getClipboardRepresentation(table, (object[,])sheet.UsedRange.Value2).ToArray());
            }
            finally
            {
                workbook.Close(false);
                workbook.Application.Quit();
            }
        }

        /// <summary>
        /// Tables of the selections made on the row, column and filter fields, side by side;
        /// returns the rows used.
        /// </summary>
        internal int WriteInfoTable(Excel.Worksheet sheet, DataManager manager, int row, int col)
        {
            var groups = new[]
            {
                Tuple.Create("Rows", manager.Rows),
                Tuple.Create("Columns", manager.Cols),
                Tuple.Create("Filters", manager.Filters)
            };
            int height = 0;
            foreach (var group in groups)
            {
                var columns = new List<VisualDataManager.DataColumn>();
                foreach (CubeField field in group.Item2)
                {
                    var split = field as SplitItem;
                    if (split == null || split.Empty || split is MeasureInterfaceSplitField)
                        continue;
                    var column = new VisualDataManager.DataColumn(split.Name);
                    foreach (MemberField member in split.IncludedMembers)
                        column.Included.Add(member.Caption);
                    foreach (MemberField member in split.ExcludedMembers)
                        column.Excluded.Add(member.Caption);
                    columns.Add(column);
                }
                if (columns.Count == 0)
                    continue;
                // Only the shorter of the two lists of a field is written out in full.
                int hint = columns.Max(c => c.Excluded.Count == 0 ? 0 : Math.Min(c.Included.Count, c.Excluded.Count));
                InfoTableWriteColumnedTable(columns, group.Item1, sheet, row, col, hint);
                col += columns.Count + 1;
                height = Math.Max(height, hint + 4);
            }
            return height;
        }

        /// <summary>
        /// Writes a list's title and size at (row, col) of the data block, and with writeMembers
        /// the members below it; returns the row after the last one written.
        /// </summary>
        private static int InfoTableWriteListOfMembers(string title, List<string> members, string[,] data, int row, int col, bool writeMembers)
        {
            data[row++, col] = title + " (" + members.Count + ")";
            if (writeMembers)
            {
                foreach (string member in members)
                    data[row++, col] = member;
            }
            return row;
        }

        private void ReportProgress(float progress)
        {
            if (InvokeRequired)
            {
                Invoke(new Progresser(ReportProgress), progress);
                return;
            }
            prbProgress.Value = Math.Max(prbProgress.Minimum, Math.Min(prbProgress.Maximum, (int)(progress * prbProgress.Maximum)));
        }

        /// <summary>Gives the dialog back after an export (or a refused one).</summary>
        private void FilterLoopCallback()
        {
            m_bIsExporting = false;
            m_bCancelRequested = false;
            m_bExportAllTabs = false;
            UpdateControlsState(Controls, true);
            btnExport.Text = "Export";
            btnExportAllTabs.Text = "Export all tabs";
            prbProgress.Value = prbProgress.Minimum;
            chkAutomaticUpdate_CheckedChanged(this, EventArgs.Empty);
            chkMultipleTables_CheckedChanged(this, EventArgs.Empty);
            rbFormat_CheckedChanged(this, EventArgs.Empty);
            FillExcelList();
        }
    }
}
