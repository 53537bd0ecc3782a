/*
 * A pivot-style table of float cells whose column and row dimensions are nested levels of split
 * items, with the measure members on one axis at ValuesLevel. Each public ApplyFilters method
 * picks one dimension to filter and the other to sum across. applyFilter walks the levels of the
 * filtered dimension recursively, marks every index of each group that a Top or Range value filter
 * drops, and then removes the marked indices. Filters on a deeper level run only inside groups
 * that survived the level above.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelleLia.CubeBrowser.Data;

namespace Jallalin.ZalnoZa.Datastructure.Data
{
    public class StructuredDataTable : DataTable<SplitItem, MemberItem>
    {
        /// <summary>
        /// Together with the reversed flag of a filter pass, this decides which dimension's entries
        /// at ValuesLevel name the measure of a cell.
        /// </summary>
        public bool ValuesOnColumns { get; protected set; }

        public int ValuesLevel { get; protected set; }

        public StructuredDataTable() { }

        public StructuredDataTable(DataDimension<SplitItem, MemberItem> colDim, DataDimension<SplitItem, MemberItem> rowDim, bool valuesOnColumns, int valuesLevel)
            : base(colDim, rowDim)
        {
            this.ValuesOnColumns = valuesOnColumns;
            this.ValuesLevel = valuesLevel;
        }

        public StructuredDataTable Clone()
        {
            StructuredDataTable newStruct = new StructuredDataTable(this.ColDim, this.RowDim, this.ValuesOnColumns, this.ValuesLevel);
            newStruct.cells = this.cells;
            return newStruct;
        }

        /// <summary>
        /// Sorts by value from largest to smallest and counts NaN as 0, so the Top filter finds the
        /// largest sums first; values 3, NaN and 5 sort as 5, 3, NaN.
        /// </summary>
        private int compareValue(ValueFilterListItem x, ValueFilterListItem y)
        {
            float vx = x.Value;
            float vy = y.Value;
            if (float.IsNaN(vx)) vx = 0;
            if (float.IsNaN(vy)) vy = 0;
            if (vx == vy)
                return 0;
            if (vx < vy)
                return 1;
            return -1;
        }

        /// <summary>
        /// Orders entries from the highest Index to the lowest.
        /// </summary>
        private int compareIndexDesc(ValueFilterListItem x, ValueFilterListItem y)
        {
            if (x.Index > y.Index)
                return -1;
            return 1;
        }

        private void applyFilter(DataDimension<SplitItem, MemberItem> main, DataDimension<SplitItem, MemberItem> second, bool reversed, Guid mfCloneID)
        {
            // One flag per index of main, set by the recursion for every index of a dropped group.
            bool[] toDelete = new bool[main.IndexCount];
            applyFilterRecursive(main, second, reversed, 0, main.IndexCount, 0, toDelete, mfCloneID);

            Console.WriteLine("---");
            // Removes from the last index down, so each removal leaves the indices still waiting
            // for removal unchanged; each removed index is also written to the console.
            for (int i = main.IndexCount - 1; i >= 0; --i)
                if (toDelete[i])
                {
                    main.Remove(i);
                    Console.WriteLine("-" + i.ToString());
                }
        }

        /// <summary>
        /// Handles the indices of main from left (inclusive) to right (exclusive) at one level,
        /// where each item on that level covers SpanAlong consecutive indices starting at its own
        /// index.
        /// </summary>
        private void applyFilterRecursive(DataDimension<SplitItem, MemberItem> main, DataDimension<SplitItem, MemberItem> second, bool reversed, int left, int right, int level, bool[] toDelete, Guid mfCloneID)
        {
            if (level >= main.LevelCount)
                return;

            SplitItem si = main.AxisList[level].Item;
            int currCount = right;
            int c = left;

            // Filter types other than None and SelectionTool compute group sums, but only Top and
            // Range then mark anything.
            if (si.Sorting.ValueFilterType != ValueFilterType.None && si.Sorting.ValueFilterType != ValueFilterType.SelectionTool)
            {
                List<ValueFilterListItem> entries = new List<ValueFilterListItem>();
                MeasureField filterMeasure = si.Sorting.ValueFilterData as MeasureField;
                if (filterMeasure == null)
                    throw new Exception("Value sorting without ValueFilterData");

                bool canFilter = false;

                // Each pass sums, for one group on this level, every non-NaN cell between its
                // indices and all indices of second, and records one entry holding the group's
                // first index.
                while (c < currCount)
                {
                    int count = main.AxisList[level].GetByIndex(c).SpanAlong;

                    float sum = 0;

                    for (int i = c; i < c + count; ++i)
                    {
                        // A cell is left out when main holds the measures and the measure at index
                        // i has a different CloneID from the filter measure, or, with a non-empty
                        // mfCloneID, when that ID differs from the filter measure's CloneID; a
                        // matching non-empty mfCloneID admits every cell.
                        if (!(((reversed == false && ValuesOnColumns == true) || (reversed == true && ValuesOnColumns == false)) 
                            && (mfCloneID == Guid.Empty && ((main[ValuesLevel, i].Item.MemberField as MemberMeasureFieldProxy).MeasureField.CloneID != filterMeasure.CloneID)
                                || (mfCloneID != Guid.Empty && mfCloneID != filterMeasure.CloneID))))
                        {
                            for (int j = 0; j < second.IndexCount; ++j)
                            {

                                // This is the same test for the second dimension; only a cell that
                                // both sides admit is summed and sets canFilter.
                                if (!(((reversed == false && ValuesOnColumns == false) || (reversed == true && ValuesOnColumns == true)) &&
                                    (mfCloneID == Guid.Empty && ((second[ValuesLevel, j].Item.MemberField as MemberMeasureFieldProxy).MeasureField.CloneID != filterMeasure.CloneID)
                                     || (mfCloneID != Guid.Empty && mfCloneID != filterMeasure.CloneID))))
                                {
                                    canFilter = true;

                                    float val = 0;
                                    // The indexer takes the column index first, so i and j swap
                                    // when main is the row dimension.
                                    if (reversed)
                                        val = this[j, i];
                                    else
                                        val = this[i, j];
                                    if (!float.IsNaN(val))
                                        sum = sum + val;
                                }
                            }
                        }
                    }
                    entries.Add(new ValueFilterListItem(c, sum));
                    c = c + count;
                }

                // If no cell matched the filter measure, no group on this level is marked.
                if (canFilter == true)
                {
                    // Keeps only the Count largest groups: sums 10, 40, 20 and 30 with Count 2
                    // sort to 40, 30, 20, 10, the first two leave the list, and the groups summing
                    // 20 and 10 are marked; a Count above the group count keeps every group.
                    if (si.Sorting.ValueFilterType == ValueFilterType.Top)
                    {
                        entries.Sort(new Comparison<ValueFilterListItem>(compareValue));

                        int cnt = si.Sorting.Count;
                        if (cnt > entries.Count)
                            cnt = entries.Count;

                        entries.RemoveRange(0, cnt);

                        entries.Sort(new Comparison<ValueFilterListItem>(compareIndexDesc));

                        foreach (ValueFilterListItem fitem in entries)
                        {
                            // Marks every index of the group's span, from its last index back to
                            // its first.
                            for (int i = fitem.Index + main.AxisList[level].GetByIndex(fitem.Index).SpanAlong - 1; i >= fitem.Index; --i)
                            {
                                toDelete[i] = true;
                            }
                        }
                    }
                    if (si.Sorting.ValueFilterType == ValueFilterType.Range)
                    {
                        foreach (ValueFilterListItem fitem in entries)
                        {
                            // A group is marked when its sum lies below RangeMin or above
                            // RangeMax, and each bound is checked only when its Use flag is set.
                            if ((si.Sorting.UseRangeMin && fitem.Value < si.Sorting.RangeMin) || (si.Sorting.UseRangeMax && fitem.Value > si.Sorting.RangeMax))
                            {
                                for (int i = fitem.Index + main.AxisList[level].GetByIndex(fitem.Index).SpanAlong - 1; i >= fitem.Index; --i)
                                {
                                    toDelete[i] = true;
                                }
                            }
                        }
                    }
                }
            }

            // Descends only into groups whose first index is unmarked, so deeper filters rank and
            // sum within surviving parents only.
            c = left;
            while (c < right)
            {
                int count = main.AxisList[level].GetByIndex(c).SpanAlong;
                if (!toDelete[c])
                    this.applyFilterRecursive(main, second, reversed, c, c + count, level + 1, toDelete, mfCloneID);
                c = c + count;
            }
        }

        /// <summary>
        /// Filters rows by their sums across the columns, matching each cell's own measure against
        /// the filter measure.
        /// </summary>
        public void ApplyFiltersOnRow()
        {
            this.applyFilter(this.RowDim, this.ColDim, true, Guid.Empty);
        }

        /// <summary>
        /// Works like the overload above, except that the given CloneID replaces the check of each
        /// cell's measure.
        /// </summary>
        public void ApplyFiltersOnRow(Guid mfCloneID)
        {
            this.applyFilter(this.RowDim, this.ColDim, true, mfCloneID);
        }

        /// <summary>
        /// Filters columns by their sums across the rows, matching each cell's own measure against
        /// the filter measure.
        /// </summary>
        public void ApplyFiltersOnCol()
        {
            this.applyFilter(this.ColDim, this.RowDim, false, Guid.Empty);
        }

        public void ApplyFiltersOnCol(Guid mfCloneID)
        {
            this.applyFilter(this.ColDim, this.RowDim, false, mfCloneID);
        }
    }
}
