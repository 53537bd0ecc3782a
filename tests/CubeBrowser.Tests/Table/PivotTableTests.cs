/*
 * Builds small DataTable objects by hand and checks how the pivot engine handles totals,
 * collapsing, moving and swapping lines, cloning and axis inserts and merges. RegionTable gives
 * one value column and two row levels, region over item, with merged region headers. The Column
 * helper reads that value column from top to bottom for comparison. The Lines and Axis helpers
 * build and print a single DataAxis in which 0 stands for an empty line. Total, as a header item,
 * marks every line the engine adds as a total.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using WelleLia.CubeBrowser.Data;

namespace CubeBrowser.Tests.Table
{
    /// <summary>
    /// The pivot engine rules 010's result tables rest on, on small tables: one value column,
    /// rows nested region / item.
    /// </summary>
    [TestClass]
    public class PivotTableTests
    {
        /// <summary>
        /// Header item given to total and collapsed lines. It must differ from every region and
        /// item id used here.
        /// </summary>
        private const uint Total = 999;

        // Rows: region 10 holds items 1 and 2, region 20 holds items 3 and 4; values 1..4.
        private static DataTable<uint, uint> RegionTable()
        {
            // Value cells are read and written as t[column, row].
            var t = new DataTable<uint, uint>();
            t.ColDim.AddLevel(0);
            t.ColDim.AddItem(new DataAxisItem<uint>(100), 0);
            t.RowDim.AddLevel(1);
            t.RowDim.AddLevel(2);
            uint[] regions = { 10, 10, 20, 20 };
            for (int i = 0; i < 4; i++)
            {
                t.RowDim.AddItem(new DataAxisItem<uint>(regions[i]), 0);
                t.RowDim.AddItem(new DataAxisItem<uint>((uint)(i + 1)), 1);
                t[0, i] = i + 1;
            }
            // Merging joins each pair of equal neighbouring region headers into one header two
            // lines high.
            t.RowDim.MergeHeaders();
            return t;
        }

        private static float[] Column(DataTable<uint, uint> t)
        {
            var values = new float[t.Height];
            for (int i = 0; i < t.Height; i++)
                values[i] = t[0, i];
            return values;
        }

        [TestMethod]
        public void MergedRowsGetSubTotalsAndAGrandTotal()
        {
            var t = RegionTable();
            Assert.AreEqual(2, t.RowDim.AxisList[0].Count, "merging joins equal neighbouring region headers");
            Assert.AreEqual(2, t.RowDim[0, 0].SpanAlong);

            // A subtotal line follows each region and a grand total comes last. For example,
            // region 10 gives 1+2=3 and region 20 gives 3+4=7, so the column becomes
            // 1,2,3,3,4,7,10.
            t.AddRowTotals(Total);

            CollectionAssert.AreEqual(new float[] { 1, 2, 3, 3, 4, 7, 10 }, Column(t));
            Assert.AreEqual(Total, t.RowDim.GetLeaf(2).Item);
            Assert.AreEqual(Total, t.RowDim[0, 6].Item);
            Assert.AreEqual(3, t.RowDim[0, 0].SpanAlong, "the region header grows over its subtotal line");
        }

        [TestMethod]
        public void TotalsByItemFollowEachItemsCompositionMode()
        {
            // Columns: country 1 and 2, each with measure M (averaged) and N (summed).
            var m = new Item(1, ItemCompositionMode.Average);
            var n = new Item(2, ItemCompositionMode.Summation);
            var t = new DataTable<uint, Item>();
            t.ColDim.AddLevel(0);
            t.ColDim.AddLevel(1);
            t.RowDim.AddLevel(2);
            t.RowDim.AddItem(new DataAxisItem<Item>(new Item(50, ItemCompositionMode.ItemOnly)), 0);
            Item[] countries = { new Item(7, ItemCompositionMode.ItemOnly), new Item(8, ItemCompositionMode.ItemOnly) };
            float[] values = { 2, 10, 4, 20 };
            for (int i = 0; i < 4; i++)
            {
                // i/2 picks country 7 or 8 and i%2 picks M or N. The cells read M=2, N=10 for
                // country 7 and M=4, N=20 for country 8.
                t.ColDim.AddItem(new DataAxisItem<Item>(countries[i / 2]), 0);
                t.ColDim.AddItem(new DataAxisItem<Item>(i % 2 == 0 ? m : n), 1);
                t[i, 0] = values[i];
            }
            t.ColDim.MergeHeaders();

            // Adds one total column per item at level 1, so the width goes from 4 to 6. M averages
            // (2+4)/2=3 and N sums 10+20=30.
            t.AddColTotals(new Item(Total, ItemCompositionMode.TotalSum), 1, true, false, null);

            Assert.AreEqual(6, t.Width);
            Assert.AreEqual(m, t.ColDim.GetLeaf(4).Item);
            Assert.AreEqual(3f, t[4, 0], "average of M");
            Assert.AreEqual(30f, t[5, 0], "sum of N");
        }

        [TestMethod]
        public void CollapseFoldsEachGroupIntoOneLine()
        {
            var t = RegionTable();
            // Folds the lines below level 1 into one line per region. Averages: (1+2)/2=1.5 and
            // (3+4)/2=3.5, and the folded line's leaf is Total.
            t.Collapse(false, Total, 1, t.RowDim.LevelCount, CollapseMode.Average, false);
            Assert.AreEqual(2, t.Height);
            CollectionAssert.AreEqual(new float[] { 1.5f, 3.5f }, Column(t));
            Assert.AreEqual(Total, t.RowDim.GetLeaf(1).Item);

            t = RegionTable();
            t.Collapse(false, Total, 1, t.RowDim.LevelCount, CollapseMode.Sum, false);
            CollectionAssert.AreEqual(new float[] { 3, 7 }, Column(t));

            t = RegionTable();
            // Starting at level 0 folds all four lines into a single line that holds the maximum,
            // 4.
            t.Collapse(false, Total, 0, t.RowDim.LevelCount, CollapseMode.Max, false);
            CollectionAssert.AreEqual(new float[] { 4 }, Column(t));
        }

        [TestMethod]
        public void MovedAndSwappedLinesTakeTheirValuesAlong()
        {
            var t = new DataTable<uint, uint>();
            t.ColDim.AddLevel(0);
            t.ColDim.AddItem(new DataAxisItem<uint>(100), 0);
            t.RowDim.AddLevel(1);
            for (int i = 0; i < 3; i++)
            {
                t.RowDim.AddItem(new DataAxisItem<uint>((uint)(i + 1)), 0);
                t[0, i] = (i + 1) * 10;
            }

            t.RowDim.Move(0, 2);
            CollectionAssert.AreEqual(new float[] { 20, 30, 10 }, Column(t));
            Assert.AreEqual(1u, t.RowDim.GetLeaf(2).Item);

            // Swapping the ends of 20,30,10 gives 10,30,20.
            t.RowDim.Swap(0, 2);
            CollectionAssert.AreEqual(new float[] { 10, 30, 20 }, Column(t));
            Assert.AreEqual(1u, t.RowDim.GetLeaf(0).Item);
            Assert.AreEqual(2u, t.RowDim.GetLeaf(2).Item);
        }

        [TestMethod]
        public void ClonedDimensionIsIndependentAndClonedTableCopiesValues()
        {
            var t = RegionTable();
            var rows = t.RowDim.Clone();
            // The new table gets cloned dimensions, so totals added to it grow its rows to 7 while
            // t stays at 4.
            var table = new DataTable<uint, uint>(t.ColDim.Clone(), rows);
            table.AddRowTotals(Total);
            Assert.AreEqual(4, t.RowDim.IndexCount, "totals on the copy leave the original rows alone");
            Assert.AreEqual(7, rows.IndexCount);

            var clone = t.Clone();
            // The clone ends as 2,42,3,4. That shows t's row swap reaching the clone's cells as
            // well, while the 42 written to the clone is not seen in t.
            t.RowDim.Swap(0, 1);
            clone[0, 1] = 42;
            CollectionAssert.AreEqual(new float[] { 2, 1, 3, 4 }, Column(t), "each table swaps its own cells once");
            CollectionAssert.AreEqual(new float[] { 2, 42, 3, 4 }, Column(clone));
        }

        [TestMethod]
        public void ATableNotYetWrittenFollowsLineEditsAndARowDimensionSwap()
        {
            // Like a measure's output table that got no values, beside one that did.
            var t = RegionTable();
            // The empty clone gets no values, like an output table that was never written.
            var unwritten = t.EmptyClone();
            t.RowDim.Swap(0, 1);
            t.RowDim.Remove(3);
            // The empty table takes the edited dimension of three lines, and a cell of it reads 0.
            unwritten.SwapRowDimension(t.RowDim.Clone());
            Assert.AreEqual(0f, unwritten[0, 0]);
            CollectionAssert.AreEqual(new float[] { 2, 1, 3 }, Column(t));
        }

        // Header of each line, 0 for a line with no cell at this level.
        private static uint[] Lines(DataAxis<uint, uint> axis)
        {
            var lines = new uint[axis.Length];
            for (int i = 0; i < axis.Length; i++)
                lines[i] = axis.GetByIndex(i)?.Item ?? 0;
            return lines;
        }

        private static DataAxis<uint, uint> Axis(params uint[] headers)
        {
            var axis = new DataAxis<uint, uint>();
            foreach (uint header in headers)
            {
                // 0 appends an empty line; any other value appends a one-line cell with that
                // header.
                if (header == 0)
                    axis.InsertEmpty(axis.Length);
                else
                    axis.Add(new DataAxisItem<uint>(header));
            }
            return axis;
        }

        [TestMethod]
        public void CellsInsertedBeforeOtherCellsKeepEveryLineOnItsOwnHeader()
        {
            var axis = Axis(1, 2, 3);
            // Insert counts cell slots and InsertByIndex counts lines; they agree here because
            // there are no empty lines.
            axis.Insert(1, new DataAxisItem<uint>(9));
            CollectionAssert.AreEqual(new uint[] { 1, 9, 2, 3 }, Lines(axis), "insert at a cell slot");
            Assert.AreEqual(9u, axis[1].Item);

            axis = Axis(1, 2, 3);
            axis.InsertByIndex(1, new List<DataAxisItem<uint>> { new DataAxisItem<uint>(7), new DataAxisItem<uint>(8) });
            CollectionAssert.AreEqual(new uint[] { 1, 7, 8, 2, 3 }, Lines(axis), "insert a list of cells at a line");
            axis.RemoveByIndex(3);
            CollectionAssert.AreEqual(new uint[] { 1, 7, 8, 3 }, Lines(axis));

            axis = Axis(1);
            // A cell spanning two lines fills both lines before the next cell starts.
            axis.InsertByIndex(1, new List<DataAxisItem<uint>> { new DataAxisItem<uint>(5) { SpanAlong = 2 }, new DataAxisItem<uint>(6) });
            CollectionAssert.AreEqual(new uint[] { 1, 5, 5, 6 }, Lines(axis), "a two-line cell keeps its lines together");

            axis = Axis(0, 2);
            axis.InsertByIndex(0, new DataAxisItem<uint>(1));
            CollectionAssert.AreEqual(new uint[] { 1, 0, 2 }, Lines(axis), "insert at an empty first line");
        }

        [TestMethod]
        public void EmptyLinesStayEmptyThroughMergeAndSplitChecks()
        {
            // Level 1 of a row dimension whose grand total spans both levels.
            var axis = Axis(1, 1, 0, 2, 2);
            axis.MergeHeaders(0, 2);
            CollectionAssert.AreEqual(new uint[] { 1, 1, 0, 2, 2 }, Lines(axis), "lines past the range");
            axis.MergeHeaders(2, 5);
            CollectionAssert.AreEqual(new uint[] { 1, 1, 0, 2, 2 }, Lines(axis));
            Assert.AreEqual(2, axis.Count);

            axis = Axis(1, 1, 0, 2);
            axis.MergeHeaders(0, 4);
            CollectionAssert.AreEqual(new uint[] { 1, 1, 0, 2 }, Lines(axis), "an empty line after a merge in the range");
            // Header 1 covers two lines and header 2 covers one; the empty line is not counted.
            CollectionAssert.AreEqual(new[] { 2, 1 }, axis.GetItemsPerAxis());

            Assert.IsFalse(axis.IsItemBaseIndex(2), "an empty line starts no header");
            Assert.IsFalse(axis.IsItemBaseIndex(3), "nor is it compared with the line after it");
            Assert.IsFalse(axis.IsItemBaseIndex(1));
        }

        private sealed class Item : IEquatable<Item>, IComparable<Item>, ICompositionalItem
        {
            private readonly uint id;
            public Item(uint id, ItemCompositionMode mode) { this.id = id; CompositionMode = mode; }
            public ItemCompositionMode CompositionMode { get; }
            public bool Equals(Item other) => other != null && other.id == id;
            public override bool Equals(object obj) => Equals(obj as Item);
            public override int GetHashCode() => (int)id;
            public int CompareTo(Item other) => id.CompareTo(other.id);
        }
    }
}
