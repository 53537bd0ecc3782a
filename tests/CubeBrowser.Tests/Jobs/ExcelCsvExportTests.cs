/*
 * Checks what the Excel exporter writes for one tab in three modes. The test switches to the
 * invariant culture, adds a tab, moves Country from the columns to the rows, and waits for 13 leaf
 * rows: three countries times four years, plus the sum row. Export sets the exporter's private
 * fields through reflection and calls its private HandleExport to write a CSV file, which it then
 * reads back. MergedBlocks writes the sheet through WriteTable, saves it, and reads back the
 * listed merged ranges. The finally block waits for the tabs, closes the tab and restores the
 * culture.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Gui;
using Jallalin.ZalnoZa.Gui.TabElements;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Excel = Microsoft.Office.Interop.Excel;

namespace CubeBrowser.Tests.Jobs
{
    /// <summary>
    /// The Excel export dialog's CSV format: the file holds the rows the Excel path writes for the
    /// copy mode chosen.
    /// </summary>
    [TestClass]
    public class ExcelCsvExportTests
    {
        [TestMethod]
        public void CsvHoldsTheRowsOfTheCopyMode()
        {
            TestLogin.StartProgram();
            CultureInfo culture = CultureInfo.CurrentCulture;
            // The current culture is kept first and restored in finally, so later tests run in the
            // culture they started with.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            TabPanel.MainInstance.AddTab(true);
            TestLogin.WaitForTabs();
            var tab = (Tab)TabPanel.MainInstance.ActiveTab;
            try
            {
                // Production by Country and Year down the rows.
                tab.Manager.MoveField(tab.Manager.Cols.GetFieldByName("Country"), FieldPosition.Columns, FieldPosition.Rows, 0);
                TestLogin.Wait(() => tab.Manager.Status == DataManagerStatus.Idle && tab.Manager.TableContent.LeafRowMembers.Count == 13);

                string[] flat = Export(ExcelExporter.ExportMethod.FlatFormat);
                CollectionAssert.AreEqual(new[] { "Country,Year,Production (kboe/d)", "Denmark,2020,60", "Denmark,2021,72" }, flat.Take(3).ToArray(), "each row has its labels");
                Assert.AreEqual("Sum,Sum,1696", flat.Last());

                string[] pivotable = Export(ExcelExporter.ExportMethod.PivotableFormat);
                Assert.AreEqual("Country,Year,[Data Values],Value", pivotable[0]);
                Assert.AreEqual("United Kingdom,2023,Production (kboe/d),130", pivotable.Last());
                // Thirteen lines are the header plus twelve country and year lines. The sum row
                // gets no line in this format.
                Assert.AreEqual(13, pivotable.Length, "a line a country and year, without the sum");

                // The CubeBrowser format merges each country's labels on the rows they stand on.
                CollectionAssert.AreEqual(new[] { "A2:A5", "A6:A9", "A10:A13", "A14:B14" }, MergedBlocks());
            }
            finally
            {
                TestLogin.WaitForTabs();
                TabPanel.MainInstance.CloseTab(tab);
                CultureInfo.CurrentCulture = culture;
            }
        }

        /// <summary>The active tab's whole table as CSV, as the export thread writes it once the file is chosen.</summary>
        private static string[] Export(ExcelExporter.ExportMethod method)
        {
            // Each method writes its own file named after the enum value, such as FlatFormat.csv,
            // in the test user-data folder.
            string path = Path.Combine(SmallParts.TestUserData.Folder, method + ".csv");
            using (var exporter = new ExcelExporter())
            {
                void set(string field, object value) => typeof(ExcelExporter).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(exporter, value);
                exporter.SelectedExportMethod = method;
                set("m_bFlatHeaders", true);
                set("m_strCsvFile", path);
                // The end indices are the last leaf column and the last leaf row, so the export
                // covers the whole table from 0,0.
                TableContent table = TabPanel.MainInstance.ActiveTab.Manager.TableContent;
                set("m_nEndX", table.LeafColMembers.Count - 1);
                set("m_nEndY", table.LeafRowMembers.Count - 1);
                // Called directly on the test's thread rather than on the export thread, so the
                // file is read only after this call returns.
                typeof(ExcelExporter).GetMethod("HandleExport", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(exporter, new object[] { null });
            }
            return File.ReadAllLines(path);
        }

        /// <summary>The merged blocks of the sheet the CSV export writes in the CubeBrowser format, from the stand-in's listing.</summary>
        private static string[] MergedBlocks()
        {
            string path = Path.Combine(SmallParts.TestUserData.Folder, "Merged.xlsx");
            using (var exporter = new ExcelExporter())
            {
                exporter.SelectedExportMethod = ExcelExporter.ExportMethod.CubeBrowserFormat;
                TableContent table = TabPanel.MainInstance.ActiveTab.Manager.TableContent;
                Excel.Workbook workbook = new Excel.Application().Workbooks.Add();
                // The sheet is written from cell 1,1 and spans the whole table, from 0,0 to the
                // last leaf column and row.
                exporter.WriteTable(table, (Excel.Worksheet)workbook.Sheets[1], 1, 1, out int width, out int height, false, false, false, null, null,
                                    0, 0, table.LeafColMembers.Count - 1, table.LeafRowMembers.Count - 1, true, true, false);
                workbook.SaveAs(path);
                // Close(false) discards unsaved changes. The workbook was saved just before, so
                // the file keeps what WriteTable wrote.
                workbook.Close(false);
            }
            // Each listed merged line is tab-separated with the range in its third field. For
            // example, A2:A5 covers Denmark's four year rows below the header row.
            return File.ReadAllLines(path).Where(l => l.StartsWith("Merged\t")).Select(l => l.Split('\t')[2]).ToArray();
        }
    }
}
