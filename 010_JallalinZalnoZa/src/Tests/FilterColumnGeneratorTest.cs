/*
 * Tests ColumnGenerator.GenerateColumn by building one DataColumn with a set number of included
 * and excluded members and generating a column with a fixed cell size and row limit. Each result
 * is compared cell by cell with a hand-built expected list. The expected lists start at y 50 and
 * step down by ROW_HEIGHT through gray group headers, member rows and, where a group is cut short,
 * an "... and N more." row. The two top cells at y 30 and y 10 come last. Because the comparison
 * follows list order, the expected lists also fix the order in which the generator must emit its
 * cells.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
using System.Collections.Generic;
using System.Drawing;

using Jallalin.ZalnoZa.Gui.VisualDataManager;

namespace Jallalin.ZalnoZa.Tests
{
    [TestClass]
    public class FilterColumnGeneratorTest
    {
        /// <summary>
        /// Each count pair is read by GetMockDataColumn as { included, excluded }. The names
        /// describe how the total compares with the 20-row limit (MAX_ROW_COUNT) and which side is
        /// larger.
        /// </summary>
        private static readonly int[] INCLUDED_EQ_EXCLUDED_NO_FIT_SCREEN = new[] { 60, 60 };
        /// <summary>
        /// 2 + 18 = 20, exactly MAX_ROW_COUNT, so both groups are expected in full with no overflow
        /// row.
        /// </summary>
        private static readonly int[] ALL_FIT_SCREEN = new[] { 2, 18 };
        /// <summary>
        /// 6 included fit, so the remaining 14 of the 20 rows go to the 600 excluded members and
        /// 586 are reported as "more".
        /// </summary>
        private static readonly int[] FIT_SCREEN_INCLUDED = new[] { 6, 600 };
        /// <summary>
        /// The mirror of FIT_SCREEN_INCLUDED: 6 excluded fit, leaving 14 rows for the 600 included
        /// members.
        /// </summary>
        private static readonly int[] FIT_SCREEN_EXCLUDED = new[] { 600, 6 };
        private static readonly int[] INCLUDED_GT_EXCLUDED_NO_FIT_SCREEN = new[] { 600, 100 };
        private static readonly int[] INCLUDED_LT_EXCLUDED_NO_FIT_SCREEN = new[] { 100, 600 };
        /// <summary>
        /// These three values are passed to the ColumnGenerator constructor and also used to build
        /// the expected cells. The expected-list helpers hard-code the row limit as the literal 20,
        /// so changing MAX_ROW_COUNT also means changing those literals.
        /// </summary>
        private const int CELL_WIDTH = 150;
        private const int ROW_HEIGHT = 20;
        private const int MAX_ROW_COUNT = 20;
        private const string ASSET = "Asset";
        private const string COL_NAME = "Filters";

        [TestMethod]
        public void ColumnGenerator_GenerateColumn_FitScreenIncluded()
        {
            var dataColumn = GetMockDataColumn(FIT_SCREEN_INCLUDED, ASSET);
            var dataColumns = new List<DataColumn> { dataColumn };
            var colGenerator = new ColumnGenerator(CELL_WIDTH, ROW_HEIGHT, MAX_ROW_COUNT);
            // Every test passes the same startX of 100 and the same constructor values. Only
            // the member counts vary between cases.
            var actuals = colGenerator.GenerateColumn(COL_NAME, dataColumns, startX: 100);
            var expecteds = GetMockCellList_IncludedFitScreen(ASSET);

            Assert.IsTrue(IsCollectionEqual(actuals, expecteds));
        }

        [TestMethod]
        public void ColumnGenerator_GenerateColumn_AllFitScreen()
        {
            var dataColumn = GetMockDataColumn(ALL_FIT_SCREEN, ASSET);
            var dataColumns = new List<DataColumn> { dataColumn };
            var colGenerator = new ColumnGenerator(CELL_WIDTH, ROW_HEIGHT, MAX_ROW_COUNT);
            var actuals = colGenerator.GenerateColumn(COL_NAME, dataColumns, startX: 100);
            var expecteds = GetMockCellList_AllFitScreen(ASSET);

            Assert.IsTrue(IsCollectionEqual(actuals, expecteds));
        }

        [TestMethod]
        public void ColumnGenerator_GenerateColumn_FitScreenExcluded()
        {
            var dataColumn = GetMockDataColumn(FIT_SCREEN_EXCLUDED, ASSET);
            var dataColumns = new List<DataColumn> { dataColumn };
            var colGenerator = new ColumnGenerator(CELL_WIDTH, ROW_HEIGHT, MAX_ROW_COUNT);
            var actuals = colGenerator.GenerateColumn(COL_NAME, dataColumns, startX: 100);
            var expecteds = GetMockCellList_ExcludedFitScreen(ASSET);

            Assert.IsTrue(IsCollectionEqual(actuals, expecteds));
        }

        [TestMethod]
        public void ColumnGenerator_GenerateColumn_IncludedEqExcludedNoFitScreen()
        {
            var dataColumn = GetMockDataColumn(INCLUDED_EQ_EXCLUDED_NO_FIT_SCREEN, ASSET);
            var dataColumns = new List<DataColumn> { dataColumn };
            var colGenerator = new ColumnGenerator(CELL_WIDTH, ROW_HEIGHT, MAX_ROW_COUNT);
            var actuals = colGenerator.GenerateColumn(COL_NAME, dataColumns, startX: 100);
            var expecteds = GetMockCellList_IncludedEqExcludedNoFitScreen(ASSET);

            Assert.IsTrue(IsCollectionEqual(actuals, expecteds));
        }

        [TestMethod]
        public void ColumnGenerator_GenerateColumn_IncludedLtExcludedNoFitScreen()
        {
            var dataColumn = GetMockDataColumn(INCLUDED_LT_EXCLUDED_NO_FIT_SCREEN, ASSET);
            var dataColumns = new List<DataColumn> { dataColumn };
            var colGenerator = new ColumnGenerator(CELL_WIDTH, ROW_HEIGHT, MAX_ROW_COUNT);
            var actuals = colGenerator.GenerateColumn(COL_NAME, dataColumns, startX: 100);
            var expecteds = GetMockCellList_IncludedLtExcludedNoFitScreen(ASSET);

            Assert.IsTrue(IsCollectionEqual(actuals, expecteds));
        }

        [TestMethod]
        public void ColumnGenerator_GenerateColumn_IncludedGtExcludedNoFitScreen()
        {
            var dataColumn = GetMockDataColumn(INCLUDED_GT_EXCLUDED_NO_FIT_SCREEN, ASSET);
            var dataColumns = new List<DataColumn> { dataColumn };
            var colGenerator = new ColumnGenerator(CELL_WIDTH, ROW_HEIGHT, MAX_ROW_COUNT);
            var actuals = colGenerator.GenerateColumn(COL_NAME, dataColumns, startX: 100);
            var expecteds = GetMockCellList_IncludedGtExcludedNoFitScreen(ASSET);

            Assert.IsTrue(IsCollectionEqual(actuals, expecteds));
        }

        /// <summary>
        /// Members are added to Excluded before Included. Both lists take the text "Included{i}" or
        /// "Excluded{i}", and the expected cells show this text with three leading spaces.
        /// </summary>
        private static DataColumn GetMockDataColumn(IList<int> membersCounts, string columnName)
        {
            var includedCount = membersCounts[0];
            var excludedCount = membersCounts[1];

            var dataColumn = new DataColumn(columnName);

            for (var i = 0; i < excludedCount; i++)
            {
                dataColumn.Excluded.Add($"Excluded{i}");
            }

            for (int i = 0; i < includedCount; i++)
            {
                dataColumn.Included.Add($"Included{i}");
            }

            return dataColumn;
        }

        /// <summary>
        /// The comparison depends on order and relies on Cell.Equals. A list with the same cells in
        /// a different order fails, as does one with a different count, which is checked first.
        /// </summary>
        private static bool IsCollectionEqual(IList<Cell> cells, IList<Cell> mockCells)
        {
            if (cells.Count != mockCells.Count)
                return false;

            for (int i = 0; i < cells.Count; i++)
            {
                if (!cells[i].Equals(mockCells[i]))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// For { 2, 18 }: Selected header at 50, two included rows at 70 and 90, Deselected header
        /// at 110, and 18 excluded rows from 130 to 470. The last row lands exactly on the
        /// 20-member limit.
        /// </summary>
        private static IList<Cell> GetMockCellList_AllFitScreen(string headerCellName)
        {

            IList<Cell> mockCells = new List<Cell>();

            var startY = 50;

            // With these constants both branches run. The guards only mirror a group with no
            // members, which is then left out entirely.
            if (ALL_FIT_SCREEN[0] > 0)
            {
                var includedHeaderCell = new Cell(100, startY, CELL_WIDTH, ROW_HEIGHT, Brushes.Gray, $"Selected ({ALL_FIT_SCREEN[0]})", false, ASSET);
                mockCells.Add(includedHeaderCell);
                for (int i = 0; i < ALL_FIT_SCREEN[0]; i++)
                {
                    startY += ROW_HEIGHT;
                    var includedCell = new Cell(100, startY, CELL_WIDTH, ROW_HEIGHT, Brushes.DarkGreen, "   Included" + i, false, headerCellName);
                    mockCells.Add(includedCell);
                }

                // This moves down past the last included row, so the Deselected header lands one
                // row below it.
                startY += ROW_HEIGHT;
            }

            if (ALL_FIT_SCREEN[1] > 0)
            {
                var excludedHeaderCell = new Cell(100, startY, CELL_WIDTH, ROW_HEIGHT, Brushes.Gray, $"Deselected ({ALL_FIT_SCREEN[1]})", false, ASSET);
                mockCells.Add(excludedHeaderCell);
                for (int i = 0; i < ALL_FIT_SCREEN[1]; i++)
                {
                    startY += ROW_HEIGHT;
                    var excludedCell = new Cell(100, startY, CELL_WIDTH, ROW_HEIGHT, Brushes.DarkRed, $"   Excluded{i}", false, ASSET);
                    mockCells.Add(excludedCell);
                }
            }

            // The top cells are appended after the member rows even though their y values (30 and
            // 10) are smaller. The generator must emit them in this same order for
            // IsCollectionEqual to pass.
            var colHeaderCell = new Cell(100, 30, CELL_WIDTH, ROW_HEIGHT, Brushes.Black, ASSET, true, ASSET);
            var colNameCell = new Cell(100, 10, CELL_WIDTH, ROW_HEIGHT, Brushes.Black, COL_NAME, true, COL_NAME);

            mockCells.Add(colHeaderCell);
            mockCells.Add(colNameCell);

            return mockCells;
        }

        /// <summary>
        /// For { 6, 600 }: Selected header at 50, included rows at 70 to 170, Deselected header at
        /// 190, then 14 excluded rows at 210 to 470 and the overflow row at 490.
        /// </summary>
        private static IList<Cell> GetMockCellList_IncludedFitScreen(string headerCellName)
        {
            IList<Cell> mockCells = new List<Cell>();

            var startY = 50;

            var includedHeaderCell = new Cell(100, startY, CELL_WIDTH, ROW_HEIGHT, Brushes.Gray, $"Selected ({FIT_SCREEN_INCLUDED[0]})", false, ASSET);
            mockCells.Add(includedHeaderCell);
            for (int i = 0; i < FIT_SCREEN_INCLUDED[0]; i++)
            {
                startY += ROW_HEIGHT;
                var includedCell = new Cell(100, startY, CELL_WIDTH, ROW_HEIGHT, Brushes.DarkGreen, "   Included" + i, false, headerCellName);
                mockCells.Add(includedCell);
            }

            startY += ROW_HEIGHT;
            var excludedHeaderCell = new Cell(100, startY, CELL_WIDTH, ROW_HEIGHT, Brushes.Gray, $"Deselected ({FIT_SCREEN_INCLUDED[1]})", false, ASSET);
            mockCells.Add(excludedHeaderCell);
            // remainingCount is 20 - 6 = 14, the rows left for excluded members after the included
            // ones are shown in full.
            var remainingCount = 20 - FIT_SCREEN_INCLUDED[0];
            // The loop index runs from 6 to 19, so the expected excluded texts are "Excluded6"
            // through "Excluded19", not "Excluded0" onward. This index also sets each row's label.
            for (int i = FIT_SCREEN_INCLUDED[0]; i < 20; i++)
            {
                startY += ROW_HEIGHT;
                var excludedCell = new Cell(100, startY, CELL_WIDTH, ROW_HEIGHT, Brushes.DarkRed, "   Excluded" + i, false, headerCellName);
                mockCells.Add(excludedCell);
            }

            if (FIT_SCREEN_INCLUDED[1] > 20)
            {
                startY += ROW_HEIGHT;
                // 600 - 14 = 586. The overflow row uses the excluded group's DarkRed brush.
                var extraTextCell = new Cell(100, startY, CELL_WIDTH, ROW_HEIGHT, Brushes.DarkRed, $"   ... and {FIT_SCREEN_INCLUDED[1] - remainingCount} more.", false, headerCellName);
                mockCells.Add(extraTextCell);
            }

            var colHeaderCell = new Cell(100, 30, CELL_WIDTH, ROW_HEIGHT, Brushes.Black, ASSET, true, ASSET);
            var colNameCell = new Cell(100, 10, CELL_WIDTH, ROW_HEIGHT, Brushes.Black, COL_NAME, true, COL_NAME);

            mockCells.Add(colHeaderCell);
            mockCells.Add(colNameCell);

            return mockCells;
        }

        /// <summary>
        /// For { 600, 6 }: Selected header at 50 and 14 included rows at 70 to 330. The overflow
        /// row "... and 586 more." follows at 350 in DarkGreen. Then come the Deselected header at
        /// 370 and the 6 excluded rows at 390 to 490.
        /// </summary>
        private static IList<Cell> GetMockCellList_ExcludedFitScreen(string headerCellName)
        {
            IList<Cell> mockCells = new List<Cell>();

            var startY = 50;

            var includedHeaderCell = new Cell(100, startY, CELL_WIDTH, ROW_HEIGHT, Brushes.Gray, $"Selected ({FIT_SCREEN_EXCLUDED[0]})", false, ASSET);
            mockCells.Add(includedHeaderCell);
            // 20 - 6 = 14 included rows, so the excluded group, which fits, keeps all its rows.
            for (int i = 0; i < 20 - FIT_SCREEN_EXCLUDED[1]; i++)
            {
                startY += ROW_HEIGHT;
                var includedCell = new Cell(100, startY, CELL_WIDTH, ROW_HEIGHT, Brushes.DarkGreen, "   Included" + i, false, headerCellName);
                mockCells.Add(includedCell);
            }

            // 600 > 20 holds, so the overflow row is expected. 600 - 14 = 586 members are counted
            // as not shown.
            if (FIT_SCREEN_EXCLUDED[0] > 20)
            {
                startY += ROW_HEIGHT;
                var extraTextCell = new Cell(100, startY, CELL_WIDTH, ROW_HEIGHT, Brushes.DarkGreen, $"   ... and {FIT_SCREEN_EXCLUDED[0] - (20 - FIT_SCREEN_EXCLUDED[1])} more.", false, headerCellName);
                mockCells.Add(extraTextCell);
            }

            startY += ROW_HEIGHT;
            var excludedHeaderCell = new Cell(100, startY, CELL_WIDTH, ROW_HEIGHT, Brushes.Gray, $"Deselected ({FIT_SCREEN_EXCLUDED[1]})", false, ASSET);
            mockCells.Add(excludedHeaderCell);
            for (int i = 0; i < FIT_SCREEN_EXCLUDED[1]; i++)
            {
                startY += ROW_HEIGHT;
                var excludedCell = new Cell(100, startY, CELL_WIDTH, ROW_HEIGHT, Brushes.DarkRed, "   Excluded" + i, false, headerCellName);
                mockCells.Add(excludedCell);
            }

            // Here the top header text comes from headerCellName rather than ASSET. Every caller
            // passes ASSET, so the resulting cell is the same as in the other helpers.
            var colHeaderCell = new Cell(100, 30, CELL_WIDTH, ROW_HEIGHT, Brushes.Black, headerCellName, true, headerCellName);
            var colNameCell = new Cell(100, 10, CELL_WIDTH, ROW_HEIGHT, Brushes.Black, COL_NAME, true, COL_NAME);

            mockCells.Add(colHeaderCell);
            mockCells.Add(colNameCell);

            return mockCells;
        }

        /// <summary>
        /// For { 60, 60 }: Selected header at 50, then 20 included rows at 70 to 450, which use the
        /// whole row limit. The overflow row "... and 40 more." follows at 470, and the Deselected
        /// header at 490 has no member rows under it.
        /// </summary>
        private static IList<Cell> GetMockCellList_IncludedEqExcludedNoFitScreen(string headerCellName)
        {
            IList<Cell> mockCells = new List<Cell>();

            var startY = 50;

            var includedHeaderCell = new Cell(100, startY, CELL_WIDTH, ROW_HEIGHT, Brushes.Gray, $"Selected ({INCLUDED_EQ_EXCLUDED_NO_FIT_SCREEN[0]})", false, ASSET);
            mockCells.Add(includedHeaderCell);
            // All 20 rows go to the included group, so no excluded member rows appear in this
            // expected list.
            for (int i = 0; i < 20; i++)
            {
                startY += ROW_HEIGHT;
                var includedCell = new Cell(100, startY, CELL_WIDTH, ROW_HEIGHT, Brushes.DarkGreen, "   Included" + i, false, headerCellName);
                mockCells.Add(includedCell);
            }

            if (INCLUDED_EQ_EXCLUDED_NO_FIT_SCREEN[0] > 20)
            {
                startY += ROW_HEIGHT;
                // 60 - 20 = 40 included members are reported as not shown.
                var extraTextCell = new Cell(100, startY, CELL_WIDTH, ROW_HEIGHT, Brushes.DarkGreen, $"   ... and {INCLUDED_EQ_EXCLUDED_NO_FIT_SCREEN[0] - 20} more.", false, headerCellName);
                mockCells.Add(extraTextCell);
            }

            startY += ROW_HEIGHT;
            // The Deselected header still carries the full excluded count of 60 even though none
            // of those members is listed.
            var excludedHeaderCell = new Cell(100, startY, CELL_WIDTH, ROW_HEIGHT, Brushes.Gray, $"Deselected ({INCLUDED_EQ_EXCLUDED_NO_FIT_SCREEN[1]})", false, ASSET);
            mockCells.Add(excludedHeaderCell);

            var colHeaderCell = new Cell(100, 30, CELL_WIDTH, ROW_HEIGHT, Brushes.Black, headerCellName, true, headerCellName);
            var colNameCell = new Cell(100, 10, CELL_WIDTH, ROW_HEIGHT, Brushes.Black, COL_NAME, true, COL_NAME);

            mockCells.Add(colHeaderCell);
            mockCells.Add(colNameCell);

            return mockCells;
        }

        /// <summary>
        /// For { 100, 600 }: Selected header at 50, then 20 included rows at 70 to 450. The
        /// overflow row "... and 80 more." follows at 470, then a Deselected header at 490 with no
        /// member rows.
        /// </summary>
        private static IList<Cell> GetMockCellList_IncludedLtExcludedNoFitScreen(string headerCellName)
        {
            IList<Cell> mockCells = new List<Cell>();

            var startY = 50;

            // 100 > 0, so only this branch is built for these constants. The else branch, which
            // produces a single "All deselected" header, would apply only with zero included
            // members.
            if (INCLUDED_LT_EXCLUDED_NO_FIT_SCREEN[0] > 0)
            {
                var includedHeaderCell = new Cell(100, startY, CELL_WIDTH, ROW_HEIGHT, Brushes.Gray, $"Selected ({INCLUDED_LT_EXCLUDED_NO_FIT_SCREEN[0]})", false, ASSET);
                mockCells.Add(includedHeaderCell);
                for (int i = 0; i < 20; i++)
                {
                    startY += ROW_HEIGHT;
                    var includedCell = new Cell(100, startY, CELL_WIDTH, ROW_HEIGHT, Brushes.DarkGreen, "   Included" + i, false, headerCellName);
                    mockCells.Add(includedCell);
                }

                if (INCLUDED_LT_EXCLUDED_NO_FIT_SCREEN[0] > 20)
                {
                    startY += ROW_HEIGHT;
                    // 100 - 20 = 80 included members are counted as not shown.
                    var extraTextCell = new Cell(100, startY, CELL_WIDTH, ROW_HEIGHT, Brushes.DarkGreen, $"   ... and {INCLUDED_LT_EXCLUDED_NO_FIT_SCREEN[0] - 20} more.", false, headerCellName);
                    mockCells.Add(extraTextCell);
                }

                startY += ROW_HEIGHT;
                var excludedHeaderCell = new Cell(100, startY, CELL_WIDTH, ROW_HEIGHT, Brushes.Gray, $"Deselected ({INCLUDED_LT_EXCLUDED_NO_FIT_SCREEN[1]})", false, ASSET);
                mockCells.Add(excludedHeaderCell);
            }
            else
            {
                // In this branch the header's last argument is headerCellName instead of ASSET,
                // and it is the only row above the top cells.
                var excludedHeaderCell = new Cell(100, startY, CELL_WIDTH, ROW_HEIGHT, Brushes.Gray, $"All deselected ({INCLUDED_LT_EXCLUDED_NO_FIT_SCREEN[1]})", false, headerCellName);
                mockCells.Add(excludedHeaderCell);
            }

            var colHeaderCell = new Cell(100, 30, CELL_WIDTH, ROW_HEIGHT, Brushes.Black, headerCellName, true, headerCellName);
            var colNameCell = new Cell(100, 10, CELL_WIDTH, ROW_HEIGHT, Brushes.Black, COL_NAME, true, COL_NAME);

            mockCells.Add(colHeaderCell);
            mockCells.Add(colNameCell);

            return mockCells;
        }

        /// <summary>
        /// For { 600, 100 }: Selected header at 50 with no member rows, and Deselected header at
        /// 70. Then come 20 excluded rows at 90 to 470 and an overflow row at 490. The excluded
        /// group gets the rows here, unlike the other cases, where included rows come first.
        /// </summary>
        private static IList<Cell> GetMockCellList_IncludedGtExcludedNoFitScreen(string headerCellName)
        {
            IList<Cell> mockCells = new List<Cell>();

            var startY = 50;

            // 100 > 0, so this branch is the one compared. The else branch, a single "All
            // selected" header, would apply only with zero excluded members.
            if (INCLUDED_GT_EXCLUDED_NO_FIT_SCREEN[1] > 0)
            {
                var includedHeaderCell = new Cell(100, startY, CELL_WIDTH, ROW_HEIGHT, Brushes.Gray, $"Selected ({INCLUDED_GT_EXCLUDED_NO_FIT_SCREEN[0]})", false, ASSET);
                mockCells.Add(includedHeaderCell);
                startY += ROW_HEIGHT;
                var excludedHeaderCell = new Cell(100, startY, CELL_WIDTH, ROW_HEIGHT, Brushes.Gray, $"Deselected ({INCLUDED_GT_EXCLUDED_NO_FIT_SCREEN[1]})", false, ASSET);
                mockCells.Add(excludedHeaderCell);
                
                for (int i = 0; i < 20; i++)
                {
                    startY += ROW_HEIGHT;
                    var excludedCell = new Cell(100, startY, CELL_WIDTH, ROW_HEIGHT, Brushes.DarkRed, "   Excluded" + i, false, headerCellName);
                    mockCells.Add(excludedCell);
                }

                // The condition reads the included count (600 > 20), while the number in the text
                // is taken from the excluded count: 100 - 20 = 80.
                if (INCLUDED_GT_EXCLUDED_NO_FIT_SCREEN[0] > 20)
                {
                    startY += ROW_HEIGHT;
                    var extraTextCell = new Cell(100, startY, CELL_WIDTH, ROW_HEIGHT, Brushes.DarkRed, $"   ... and {INCLUDED_GT_EXCLUDED_NO_FIT_SCREEN[1] - 20} more.", false, headerCellName);
                    mockCells.Add(extraTextCell);
                }
            }
            else
            {
                var includedHeaderCell = new Cell(100, startY, CELL_WIDTH, ROW_HEIGHT, Brushes.Gray, $"All selected ({INCLUDED_GT_EXCLUDED_NO_FIT_SCREEN[0]})", false, headerCellName);
                mockCells.Add(includedHeaderCell);
            }

            // The two top cells are expected last in every helper, with the column-name cell at y
            // 10 after the header cell at y 30.
            var colHeaderCell = new Cell(100, 30, CELL_WIDTH, ROW_HEIGHT, Brushes.Black, headerCellName, true, headerCellName);
            var colNameCell = new Cell(100, 10, CELL_WIDTH, ROW_HEIGHT, Brushes.Black, COL_NAME, true, COL_NAME);

            mockCells.Add(colHeaderCell);
            mockCells.Add(colNameCell);

            return mockCells;
        }
    }
}
