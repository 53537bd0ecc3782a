/*
 * Builds a 2 × 2 TableContent by hand with smallTable and fill, then checks TableView and its
 * helpers against it: clipboard text, CSV and HTML with and without headers, merged header cells,
 * HTML fragment offsets, export into an Excel sheet, and number formatting and freezing driven by
 * TableViewConfiguration. Two tests touch concurrency: painting while the private refreshing flag
 * is set and then cleared, and a refresh thread held off by the content's read lock in the shared
 * program's first tab. The last test builds a SplitDataTable directly and checks percentile sort
 * values per row level. Tests that format numbers switch to the invariant culture so '.' and ','
 * match the expected strings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Datastructure.Data;
using Jallalin.ZalnoZa.DataView;
using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Gui;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using WelleLia.CubeBrowser.Data;
using Excel = Microsoft.Office.Interop.Excel;

namespace CubeBrowser.Tests.Table
{
    [TestClass]
    public class TableViewTests
    {
        /// <summary>
        /// Copy output ends each row with Environment.NewLine, so expected strings are built with
        /// it.
        /// </summary>
        private static readonly string NL = Environment.NewLine;

        /// <summary>Country (Norway, Sweden) across, Year (2020, 2021) down; 2020/Sweden is blank.</summary>
        private static TableContent smallTable(float topLeft = 1.5f)
        {
            var table = new TableContent(null);
            fill(table.ColDimension, table.LeafColMembers, "Country", "Norway", "Sweden");
            fill(table.RowDimension, table.LeafRowMembers, "Year", "2020", "2021");
            // Indexed [y, x]: row 2020 holds topLeft and NaN, and row 2021 holds 2 and 3.25; the
            // NaN cell copies as empty.
            float[,] values = { { topLeft, float.NaN }, { 2f, 3.25f } };
            for (int y = 0; y < 2; y++)
                for (int x = 0; x < 2; x++)
                    table.LeafRowMembers[y].Cells.Add(new TableViewDataCell(x, y, 0, 20, values[y, x], false, null));
            // The rectangle covers all four cells: the copies below hold both rows and both
            // columns.
            table.CurrentSelectionRect = new Rect(table, 0, 0, 1, 1);
            return table;
        }

        private static void fill(TableViewDimension dim, TableViewMemberList leaves, string field, params string[] members)
        {
            // One header level with one place per member.
            dim.SetDimension(1, members.Length);
            dim.Labels.Add(new TableViewLabel(new SplitItem(field, 1), 120, 20));
            for (int i = 0; i < members.Length; i++)
            {
                // Member ids start at 10: Norway 10, Sweden 11, or 2020 10, 2021 11.
                var m = new TableViewMember(i, 0, 1, 1, new MemberItem(new MemberField(members[i], (uint)(10 + i))));
                dim.AddMember(m);
                leaves.Add(m);
            }
        }

        /// <summary>
        /// The CSV and HTML clipboard formats are returned as MemoryStreams of UTF-8 bytes.
        /// </summary>
        private static string read(object stream) => Encoding.UTF8.GetString(((MemoryStream)stream).ToArray());

        [TestMethod]
        public void CopyGivesTextHtmlAndCsvWithAndWithoutHeaders()
        {
            // The invariant culture prints 1.5 and 3.25 with '.' whatever the machine's culture
            // is.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            var view = new TableView();
            view.ShowTable(smallTable(), new TableViewConfiguration());

            // Without headers, only the cells are copied; the blank 2020/Sweden cell leaves "1.5"
            // followed by an empty field.
            DataObject plain = view.GetClipboardData(false);
            Assert.AreEqual("1.5\t" + NL + "2\t3.25" + NL, plain.GetData(DataFormats.UnicodeText));
            Assert.AreEqual("1.5," + NL + "2,3.25" + NL, read(plain.GetData(DataFormats.CommaSeparatedValue)));
            string html = read(plain.GetData(DataFormats.Html));
            StringAssert.Contains(html, ">3.25</td>");
            Assert.IsFalse(html.Contains(">Norway</td>"));

            DataObject headed = view.GetClipboardData(true);
            // With headers there are four rows: Country with its members, the Year label row with
            // empty cells, then one row per year led by its member.
            Assert.AreEqual("Country\tNorway\tSweden" + NL + "Year\t\t" + NL + "2020\t1.5\t" + NL + "2021\t2\t3.25" + NL, headed.GetData(DataFormats.UnicodeText));
            Assert.AreEqual("Country,Norway,Sweden" + NL + "Year,," + NL + "2020,1.5," + NL + "2021,2,3.25" + NL, read(headed.GetData(DataFormats.CommaSeparatedValue)));
            html = read(headed.GetData(DataFormats.Html));
            StringAssert.Contains(html, ">Norway</td>");
            StringAssert.Contains(html, ">2021</td>");
        }

        [TestMethod]
        public void CopyMarksCellsASpanningHeaderCovers()
        {
            var table = smallTable();
            // Member (0,0) of the row dimension is 2020; the next two lines rebuild the dimension
            // so this member spans two rows.
            var year = table.RowDimension.GetMember(0, 0);
            // One member spanning both rows: the second row's place is merged up into it.
            table.RowDimension.SetDimension(1, 2);
            table.RowDimension.AddMember(new TableViewMember(0, 0, 2, 1, year.Member));
            object[,] data = TableView.GetCopyData(table, new Rect(table, 0, 0, 1, 1), true);
            // data is [row, column]: rows 0 and 1 are the header rows, so the spanning member sits
            // at row 2 and row 3 holds the merge-up marker.
            Assert.IsInstanceOfType(data[2, 0], typeof(TableViewMember));
            Assert.IsInstanceOfType(data[3, 0], typeof(CopyCellMergeUp));
            // The marker becomes an HTML rowspan rather than a second cell.
            StringAssert.Contains(read(TableViewHTMLClipboardRepresentation.getClipboardRepresentation(table, data)), "rowspan=2>2020</td>");
        }

        /// <summary>Empty cells keep their place in the HTML; its header's byte offsets mark the rows between the fragment comments.</summary>
        [TestMethod]
        public void CopyHtmlKeepsEmptyCellsAndMarksTheFragment()
        {
            var table = smallTable();
            // With the column field marked Empty, the corner cell is null rather than "Country".
            table.ColDimension.Labels[0].Field.Empty = true;
            object[,] data = TableView.GetCopyData(table, new Rect(table, 0, 0, 1, 1), true);
            Assert.IsNull(data[0, 0], "no column field name in the corner");
            byte[] bytes = TableViewHTMLClipboardRepresentation.getClipboardRepresentation(table, data).ToArray();
            string html = Encoding.UTF8.GetString(bytes);
            // The empty corner is still written as an empty td, so Norway stays in its column.
            StringAssert.Contains(html, "<tr height=20 style='height:15.0pt'><td width=248 class=xl69 style='height:15.0pt' ></td>" + NL + "<td width=248 class=xl69 style='height:15.0pt' >Norway</td>");

            // The header fields are byte offsets, so the slices below are taken on the UTF-8
            // bytes, not on string indexes.
            Func<string, int> offset = name => int.Parse(System.Text.RegularExpressions.Regex.Match(html, name + ":(\\d+)").Groups[1].Value);
            Assert.AreEqual("<html", Encoding.UTF8.GetString(bytes, offset("StartHTML"), 5));
            // The fragment runs from its start comment through the last row's closing tag.
            string fragment = Encoding.UTF8.GetString(bytes, offset("StartFragment"), offset("EndFragment") - offset("StartFragment"));
            StringAssert.StartsWith(fragment, "<!--StartFragment--><tr");
            StringAssert.EndsWith(fragment, "3.25</td>" + NL + "</tr>");
        }

        [TestMethod]
        public void ExcelExportWritesTheTableIntoTheWorkbook()
        {
            var table = smallTable();
            // Creates the exporter without running its constructor, and suppresses its finalizer
            // so it never runs on that bare object. This test needs Excel installed for COM.
            var exporter = (ExcelExporter)FormatterServices.GetUninitializedObject(typeof(ExcelExporter));
            GC.SuppressFinalize(exporter);
            // Opens a new workbook and takes its first sheet (Excel indexes from 1).
            Excel.Worksheet sheet = new Excel.Application().Workbooks.Add().Sheets[1];

            exporter.WriteTable(table, sheet, 1, 1, out int width, out int height, false, false, false, null, null, 0, 0, 1, 1, false, true, false);

            // The table is written from cell (1,1): headers in rows 1–2, years in rows 3–4, values
            // in columns 2–3.
            Assert.AreEqual("Country", sheet.Cells[1, 1].Value2);
            Assert.AreEqual("Sweden", sheet.Cells[1, 3].Value2);
            Assert.AreEqual("Year", sheet.Cells[2, 1].Value2);
            Assert.AreEqual("2021", sheet.Cells[4, 1].Value2);
            // Numbers come back as doubles, and the NaN cell stays empty (null).
            Assert.AreEqual(1.5, sheet.Cells[3, 2].Value2);
            Assert.IsNull(sheet.Cells[3, 3].Value2);
            Assert.AreEqual(3.25, sheet.Cells[4, 3].Value2);
        }

        [TestMethod]
        public void PaintWaitsForTheLayoutOfARefreshedTable()
        {
            // Loads the image and design libraries before OnPaint is called.
            ImageLibrary.LoadLibrary();
            DesignLibrary.LoadLibrary();
            var table = smallTable();
            var view = new TableView { Size = new Size(300, 200) };
            // A private flag, so a rename makes GetField return null.
            FieldInfo refreshing = typeof(TableContent).GetField("refreshing", BindingFlags.NonPublic | BindingFlags.Instance);
            // ShowTable sees the table mid-refresh; the flag is then cleared without a Changed
            // event.
            refreshing.SetValue(table, true);
            view.ShowTable(table, new TableViewConfiguration());
            // The data manager's refresh is done; its Changed event has not reached the view yet.
            refreshing.SetValue(table, false);
            // OnPaint is invoked directly on a bitmap; the test passes when it throws nothing, and
            // reflection would wrap any exception in a TargetInvocationException.
            using (var bitmap = new Bitmap(300, 200))
            using (var g = Graphics.FromImage(bitmap))
                typeof(TableView).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { new PaintEventArgs(g, view.ClientRectangle) });
        }

        [TestMethod]
        public void ARefreshWaitsWhileTheTableIsRead()
        {
            TestLogin.StartProgram();
            TableContent content = TestLogin.FirstTab.Manager.TableContent;
            var result = TestLogin.FirstTab.Manager.ResultTable;
            var refresh = new Thread(() => content.RefreshTable(result));
            TableViewMember row = content.LeafRowMembers[0];
            // Takes the read lock before the refresh thread starts.
            content.Locker.WaitToRead();
            try
            {
                refresh.Start();
                // Gives the refresh 300 ms to start; it must not replace the leaf rows while the
                // lock is held.
                Thread.Sleep(300);
                Assert.AreSame(row, content.LeafRowMembers[0], "the refresh rebuilds the rows while the view paints them");
            }
            finally
            {
                // The lock is released in finally so the refresh can finish even after a failed
                // assertion.
                content.Locker.Done();
            }
            // Joining within 5 s shows the refresh went ahead once the lock was released.
            Assert.IsTrue(refresh.Join(5000));
        }

        [TestMethod]
        public void DecimalsAndFreezingChangeTheLayout()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            var config = new TableViewConfiguration();
            var view = new TableView { Size = new Size(300, 200) };
            // 1234567.5 is exact as a float, so only the number of decimals changes the text.
            view.ShowTable(smallTable(1234567.5f), config);

            // The default gives two decimals; four increases make six, and one decrease leaves
            // five.
            Assert.AreEqual("1,234,567.50", view.GetCellText(0, 0));
            // Column 0's width at two decimals is kept to check that longer text widens the
            // column.
            int narrow = view.GetColumnWidth(0);
            for (int i = 0; i < 4; i++)
                config.IncreaseNumberOfDecimals();
            Assert.AreEqual("1,234,567.500000", view.GetCellText(0, 0));
            Assert.IsTrue(view.GetColumnWidth(0) > narrow);
            config.DecreaseNumberOfDecimals();
            Assert.AreEqual("1,234,567.50000", view.GetCellText(0, 0));

            // Intelligent freezing keeps the row headers while they take at most half the width.
            Assert.IsTrue(view.RowHeadersFrozen);
            // 200 is more than half of the view's 300 width, so intelligent freezing lets go of
            // the row headers.
            config.RowsWidth = 200;
            Assert.IsFalse(view.RowHeadersFrozen);
            // Full freezes whatever the width; None with a 50-wide header area does not.
            config.Freezed = TableViewConfiguration.FreezeType.Full;
            Assert.IsTrue(view.RowHeadersFrozen);
            config.Freezed = TableViewConfiguration.FreezeType.None;
            config.RowsWidth = 50;
            Assert.IsFalse(view.RowHeadersFrozen);
        }

        /// <summary>
        /// Rows sorted by the median of a measure: a country takes the median of all its years'
        /// cells, and each year only its own, though the same year shows under both countries.
        /// </summary>
        [TestMethod]
        public void PercentileSortValueOfARowTakesAllItsOwnCells()
        {
            // Median sorting on both row levels uses this measure clone with a percentile factor
            // of 50.
            var measure = (MeasureField)new MeasureField("Oil", 5).Clone();
            var country = new SplitItem("Country", 1) { Members = new List<MemberField> { new MemberField("Norway", 10), new MemberField("Sweden", 20) } };
            var year = new SplitItem("Year", 2) { Members = new List<MemberField> { new MemberField("2020", 31), new MemberField("2021", 32) } };
            var company = new SplitItem("Company", 3) { Members = new List<MemberField> { new MemberField("A", 41), new MemberField("B", 42) } };
            foreach (var level in new[] { country, year })
            {
                level.Sorting.ValueSortData = measure;
                level.Sorting.PercentileFactor = 50;
            }
            // Columns: one level of two company items, 41 and 42. Rows: two levels.
            var input = new DataTable<uint, uint>();
            input.ColDim.AddLevel(3);
            input.ColDim.AddItem(new DataAxisItem<uint>(41), 0);
            input.ColDim.AddItem(new DataAxisItem<uint>(42), 0);
            input.RowDim.AddLevel(1);
            input.RowDim.AddLevel(2);
            // Four rows: Norway (10) for i = 0, 1 and Sweden (20) for i = 2, 3; the year
            // alternates 31, 32 under each country.
            for (int i = 0; i < 4; i++)
            {
                input.RowDim.AddItem(new DataAxisItem<uint>(i < 2 ? 10u : 20u), 0);
                input.RowDim.AddItem(new DataAxisItem<uint>(31u + (uint)(i % 2)), 1);
            }
            var split = new SplitDataTable(new List<SplitItem> { country, year }, new List<SplitItem> { company }, input);
            // Row cells: 1 2 | 3 4 | 5 6 | 7 8.
            var output = split.CreateOutputFor(measure);
            // Row y gets 2y+1 and 2y+2, one value per company.
            for (int y = 0; y < 4; y++)
            {
                output[0, y] = 2 * y + 1;
                output[1, y] = 2 * y + 2;
            }

            split.UpdateSortValuesOnRow();

            // Country items are read at the row where each country begins (0 and 2). The expected
            // values take the lower middle value: Norway's 1, 2, 3, 4 give 2, and Sweden's 5, 6,
            // 7, 8 give 6.
            Assert.AreEqual(2f, split.RowDim[0, 0].Item.SortPercentile);
            Assert.AreEqual(6f, split.RowDim[0, 2].Item.SortPercentile);
            // Each year row uses only its own pair, such as 1 and 2, so the lower value is
            // expected: 1, 3, 5, 7.
            CollectionAssert.AreEqual(new[] { 1f, 3f, 5f, 7f }, Enumerable.Range(0, 4).Select(z => split.RowDim[1, z].Item.SortPercentile).ToArray());
        }
    }
}
