/*
 * Keeps a two-dimensional grid of float cells in step with a column dimension and a row dimension,
 * and builds totals and collapsed summaries over it. Cells are indexed [column, row]. The grid is
 * created by the first write and grown to the dimension sizes, and reads before that return 0.
 * Each dimension raises events when lines are inserted, removed, moved, swapped or collapsed, and
 * the table's handlers reshape the cells to match. NaN marks a cell with no value and is skipped
 * by the totals and collapse aggregations. A boolean column flag, used with the three-argument
 * indexer, lets each operation be written once for both axes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelleLia.CubeBrowser.Data
{
    /// <summary>
    /// Provides functions for handling a <a href="https://en.wikipedia.org/wiki/Multidimensional_analysis">multidimensional</a> data table.
    /// </summary>
    /// <typeparam name="AxisItem">Type of all the column headers on all axes, as well as the cell values.</typeparam>
    /// <typeparam name="HeaderItem">Type of the items for this axis</typeparam>
    public class DataTable<AxisItem, HeaderItem> where HeaderItem : IEquatable<HeaderItem>, IComparable<HeaderItem>
    {
        /// <summary>
        /// Column dimension
        /// </summary>
        public DataDimension<AxisItem, HeaderItem> ColDim { get; private set; }
        /// <summary>
        /// Row dimension
        /// </summary>
        public DataDimension<AxisItem, HeaderItem> RowDim { get; private set; }

        /// <summary>
        /// Cell store indexed [column, row]. It stays null until the first write or
        /// SwapRowDimension. Space made by fixCellSize is 0, while space made by the insert
        /// handlers is NaN. Its lengths can exceed Width and Height, since removals do not shrink
        /// it.
        /// </summary>
        protected float[,] cells { get; set; }

        /// <summary>
        /// Width of the data table
        /// </summary>
        public int Width
        {
            // Taken from the column dimension, not from the cell array, so it can differ from
            // cells.GetLength(0).
            get { return ColDim.IndexCount; }
        }
        /// <summary>
        /// Height of the data table
        /// </summary>
        public int Height
        {
            get { return RowDim.IndexCount;}
        }

        /// <summary>
        /// Initializes a new <see cref="DataTable{AxisItem, HeaderItem}"/> instance with a width and a height of 0.
        /// </summary>
        public DataTable() : this(new DataDimension<AxisItem, HeaderItem>(), new DataDimension<AxisItem, HeaderItem>())
        { }

        /// <summary>
        /// Initializes a new <see cref="DataTable{AxisItem, HeaderItem}"/> instance.
        /// </summary>
        /// <param name="colDim">Column dimension</param>
        /// <param name="rowDim">Row dimension</param>
        public DataTable(DataDimension<AxisItem, HeaderItem> colDim, DataDimension<AxisItem, HeaderItem> rowDim)
        {
            // No cell array is made here. The line insert, remove, move and swap handlers return
            // early while cells is null, so the table starts empty and is sized by its first
            // write.
            ColDim = colDim;
            RowDim = rowDim;

            // Each subscription routes a dimension change to the handler that reshapes the cells
            // along the matching array axis: axis 0 for columns, axis 1 for rows. Tables built
            // from the same dimension objects, such as clones, each receive these events.
            ColDim.LineRemoved += ColDim_LineRemoved;
            RowDim.LineRemoved += RowDim_LineRemoved;
            ColDim.LineInserted += ColDim_LineInserted;
            RowDim.LineInserted += RowDim_LineInserted;
            // Only the row dimension's bulk insert is subscribed; its handler grows the row axis
            // to a given count.
            RowDim.LinesInserted += RowDim_LinesInserted;
            ColDim.LineMoved += ColDim_LineMoved;
            RowDim.LineMoved += RowDim_LineMoved;
            ColDim.LineSwapped += ColDim_LineSwapped;
            RowDim.LineSwapped += RowDim_LineSwapped;
            ColDim.CollapseLines += ColDim_CollapseLines;
            RowDim.CollapseLines += RowDim_CollapseLines;
            ColDim.CollapseSpecificLines += ColDim_CollapseSpecificLines;
            RowDim.CollapseSpecificLines += RowDim_CollapseSpecificLines;

        }

        /// <summary>
        /// Exchanges two whole columns across every row of the array, one element at a time through
        /// a temporary.
        /// </summary>
        void ColDim_LineSwapped(int indexFrom, int indexTo)
        {
            if (cells == null)
                return; // no op
            for (int i = 0; i < cells.GetLength(1); i++)
            {
                float temp = cells[indexTo, i];
                cells[indexTo, i] = cells[indexFrom, i];
                cells[indexFrom, i] = temp;
            }
        }
        /// <summary>
        /// Same exchange as ColDim_LineSwapped, but along the row axis.
        /// </summary>
        void RowDim_LineSwapped(int indexFrom, int indexTo)
        {
            if (cells == null)
                return; // no op
            for (int i = 0; i < cells.GetLength(0); i++)
            {
                float temp = cells[i, indexTo];
                cells[i, indexTo] = cells[i, indexFrom];
                cells[i, indexFrom] = temp;
            }
        }

        /// <summary>
        /// Moves one column to a new position and shifts the columns between by one place. The
        /// moved column is saved first because the shift overwrites it. From 1 to 3, columns 2 and
        /// 3 slide to 1 and 2, then the saved column lands at 3. From 3 to 1, columns 2 and 1 slide
        /// to 3 and 2, then it lands at 1.
        /// </summary>
        void ColDim_LineMoved(int indexFrom, int indexTo)
        {
            if (cells == null)
                return; // no op
            var data = new float[cells.GetLength(1)];
            for (int i = 0; i < cells.GetLength(1); i++)
            {
                data[i] = cells[indexFrom, i];
            }
            // Moving backward, the loop runs downward; moving forward, it runs upward. This way
            // each column is read before it is overwritten.
            if (indexFrom > indexTo)
            {
                for (int i = indexFrom - 1; i >= indexTo; i--)
                {
                    for (int j = 0; j < cells.GetLength(1); j++)
                    {
                        cells[i + 1, j] = cells[i, j];
                    }
                }
            }
            else
            {
                for (int i = indexFrom; i < indexTo; i++)
                {
                    for (int j = 0; j < cells.GetLength(1); j++)
                    {
                        cells[i, j] = cells[i + 1, j];
                    }
                }
            }
            for (int i = 0; i < cells.GetLength(1); i++)
            {
                cells[indexTo, i] = data[i];
            }
        }
        /// <summary>
        /// Row-axis copy of ColDim_LineMoved, with the same save, shift and place steps.
        /// </summary>
        void RowDim_LineMoved(int indexFrom, int indexTo)
        {
            if (cells == null)
                return; // no op
            var data = new float[cells.GetLength(0)];
            for (int i = 0; i < cells.GetLength(0); i++)
            {
                data[i] = cells[i, indexFrom];
            }
            if (indexFrom > indexTo)
            {
                for (int i = indexFrom - 1; i >= indexTo; i--)
                {
                    for (int j = 0; j < cells.GetLength(0); j++)
                    {
                        cells[j, i + 1] = cells[j, i];
                    }
                }
            }
            else
            {
                for (int i = indexFrom; i < indexTo; i++)
                {
                    for (int j = 0; j < cells.GetLength(0); j++)
                    {
                        cells[j, i] = cells[j, i + 1];
                    }
                }
            }
            for (int i = 0; i < cells.GetLength(0); i++)
            {
                cells[i, indexTo] = data[i];
            }
        }

        /// <summary>
        /// Lets addTotals open a line on either axis by its column flag.
        /// </summary>
        void Dim_LineInserted(bool column, int index)
        {
            if (column)
                ColDim_LineInserted(index);
            else
                RowDim_LineInserted(index);
        }

        /// <summary>
        /// Treats index as the new total row count rather than a position. The array is rebuilt
        /// that many rows tall, old rows are copied, and rows from the old length up to index are
        /// NaN. With 3 rows and index 5, rows 3 and 4 are added as NaN.
        /// </summary>
        void RowDim_LinesInserted(int index)
        {
            if (cells == null)
                return; // no op
            var replacement = new float[cells.GetLength(0), cells.GetLength(1) + (index - cells.GetLength(1))];
            for (int i = 0; i < cells.GetLength(0); i++)
                for (int j = 0; j < cells.GetLength(1); j++)
                    replacement[i, j] = cells[i, j];
            for (int i = 0; i < cells.GetLength(0); i++)
                for (int j = cells.GetLength(1); j < index; j++)
                    replacement[i, j] = float.NaN;
            cells = replacement;
        }
        /// <summary>
        /// Opens a NaN row at index. Rows before it copy straight across, and rows from index on
        /// move down by one. With 4 rows and index 1, old rows 1 to 3 land at 2 to 4 and row 1 is
        /// NaN.
        /// </summary>
        void RowDim_LineInserted(int index)
        {
            if (cells == null)
                return; // no op
            var replacement = new float[cells.GetLength(0), cells.GetLength(1) + 1];
            for (int i = 0; i < cells.GetLength(0); i++)
                for (int j = 0; j < index; j++)
                    replacement[i, j] = cells[i, j];
                
            for (int i = 0; i < cells.GetLength(0); i++)
                replacement[i, index] = float.NaN;
            for (int i = 0; i < cells.GetLength(0); i++)
                for (int j = index; j < cells.GetLength(1); j++)
                    replacement[i, j + 1] = cells[i, j];
            cells = replacement;
        }
        /// <summary>
        /// Column version of RowDim_LineInserted, growing the first array axis by one.
        /// </summary>
        void ColDim_LineInserted(int index)
        {
            if (cells == null)
                return; // no op
            var replacement = new float[cells.GetLength(0) + 1, cells.GetLength(1)];
            for (int i = 0; i < index; i++)
                for (int j = 0; j < cells.GetLength(1); j++)
                    replacement[i, j] = cells[i, j];
            for (int i = 0; i < cells.GetLength(1); i++)
                replacement[index, i] = float.NaN;
            for (int i = index; i < cells.GetLength(0); i++)
                for (int j = 0; j < cells.GetLength(1); j++)
                    replacement[i+1, j] = cells[i, j];
            cells = replacement;
        }
        /// <summary>
        /// Closes the gap at index by pulling each later column one place left. The array keeps its
        /// size, so the last column keeps its old values. The loops also stop at Width or Height
        /// when those are smaller than the array.
        /// </summary>
        void ColDim_LineRemoved(int index)
        {
            if (cells == null)
                return; // no op
            for (int i = index; i < Width && i < cells.GetLength(0) - 1; i++)
                for (int j = 0; j < Height && j < cells.GetLength(1); j++)
                    cells[i, j] = cells[i + 1, j];
        }
        /// <summary>
        /// Row version of ColDim_LineRemoved, pulling later rows up by one.
        /// </summary>
        void RowDim_LineRemoved(int index)
        {
            if (cells == null)
                return; // no op
            for (int i = 0; i < Width && i < cells.GetLength(0); i++)
                for (int j = index; j < Height && j < cells.GetLength(1) - 1; j++)
                    cells[i, j] = cells[i, j + 1];
        }

        /// <summary>
        /// Both collapse handlers pass the axis as a flag, so one routine serves columns and rows.
        /// </summary>
        void ColDim_CollapseLines(List<List<int>> ranges, int from, int to, CollapseMode collapseMode, float percentile)
        {
            all_CollapseLines(true, ranges, from, to, collapseMode, percentile);
        }

        void RowDim_CollapseLines(List<List<int>> ranges, int from, int to, CollapseMode collapseMode, float percentile)
        {
            all_CollapseLines(false, ranges, from, to, collapseMode, percentile);
        }
        
        /// <summary>
        /// Replaces the lines from..to on the collapsed axis with one summary line per entry of
        /// ranges. Each entry lists the line indices that form one group. For every line of the
        /// other axis, the group's non-NaN values give a sum, count, min, max and percentile. All
        /// groups are measured before any line moves, because the shift step overwrites the source
        /// lines. The summaries end up at from, from+1 and onward, and the lines after to move up
        /// to follow them.
        /// </summary>
        void all_CollapseLines(bool column, List<List<int>> ranges, int from, int to, CollapseMode collapseMode, float percentileFactor)
        {

            var otherDim = GetDim(!column);

            // intermediate data storage
            var interData = new List<float[]>(); // counts the total sum in each sub-range
            var interCount = new List<int[]>(); // counts the number of cells in each sub-range
            var interMin = new List<float[]>(); // counts the minimum in each sub-range
            var interMax = new List<float[]>(); // counts the maximum in each sub-range
            var interPct = new List<float[]>(); // holds the percentile in each sub-range

            // process all sub-ranges
            for (int subIndex = 0; subIndex < ranges.Count; subIndex++)
            {
                // Per-cross-line accumulators for this group. Min, max and pct start as NaN, so a
                // cross-line with no values reports NaN rather than 0.
                var sum = new float[otherDim.IndexCount]; // cleared to all 0
                var cou = new int[otherDim.IndexCount]; // cleared to all 0
                var min = makeNanArray(otherDim.IndexCount); // filled with NaN
                var max = makeNanArray(otherDim.IndexCount); // filled with NaN
                var pct = makeNanArray(otherDim.IndexCount); // filled with NaN

                // Collects every non-NaN value per cross-line index, so each list can be sorted
                // for min, max and percentile.
                var values = new Dictionary<int, List<float>>();


                foreach (int i in ranges[subIndex])
                {
                    for (int j = 0; j < otherDim.IndexCount; j++)
                    {
                        // With column set, this reads cells[i, j], so i walks the collapsed axis
                        // and j walks the other one.
                        float value = this[j, i, column];
                        if (!float.IsNaN(value))
                        {
                            sum[j] += value;

                            if (values.ContainsKey(j))
                                values[j].Add(value);
                            else
                                values.Add(j, new List<float> { value });
                        }
                    }
                }
                foreach (var line in values)
                {
                    int index = line.Key;
                    var vals = line.Value;
                    vals.Sort();
                    if (vals.Count > 0)
                    {
                        cou[index] = vals.Count;
                        min[index] = vals[0];
                        max[index] = vals[vals.Count - 1];

                        // Nearest-rank percentile on the sorted values: ceil(count * p / 100) - 1.
                        // With 5 values and p = 50, ceil(2.5) - 1 = 2, which is the third smallest
                        // value; p = 100 gives the largest.
                        int percentileIndex = (int)Math.Ceiling(vals.Count * (percentileFactor / 100.0)) - 1; // makes sure it's rounded up and starts at whole index (-1)
                        // p = 0 would give -1, so it is clamped to the smallest value.
                        if (percentileIndex < 0) percentileIndex = 0;

                        pct[index] = vals[percentileIndex];
                    }
                }


                interPct.Add(pct);
                interData.Add(sum);
                interCount.Add(cou);
                interMin.Add(min);
                interMax.Add(max);
            }

            // move up lines until last sub-range
            int dimLength = cells.GetLength(column ? 0 : 1);
            int otherDimLength = cells.GetLength(column ? 1 : 0);
            int shiftBy = (to - from) - ranges.Count;

            // Lines at the end of the array are not cleared, so the last shiftBy lines keep their
            // old values.
            for (int i = from + ranges.Count; i < dimLength - shiftBy; i++)
            {
                for (int j = 0; j < otherDimLength; j++)
                {
                    if (column)
                        cells[i, j] = cells[i + shiftBy, j];
                    else
                        cells[j, i] = cells[j, i + shiftBy];
                }
            }

            // compose output
            for (int i = 0; i < ranges.Count; i++)
            {
                float[] inter = interData[i];
                int[] count = interCount[i];
                float[] minA = interMin[i];
                float[] maxA = interMax[i];
                float[] pctA = interPct[i];

                for (int j = 0; j < otherDim.IndexCount; j++)
                {
                    float piece = inter[j];
                    // The sum is the starting value, so a mode without a case here yields the
                    // plain sum. Where a group had no values, Average gives NaN, Count gives 0,
                    // and Min, Max and Percentile stay NaN.
                    switch (collapseMode)
                    {
                        case CollapseMode.Average:
                            piece = count[j] > 0 ? piece / count[j] : float.NaN;
                            break;
                        case CollapseMode.Count:
                            piece = count[j];
                            break;
                        case CollapseMode.Min:
                            piece = minA[j];
                            break;
                        case CollapseMode.Max:
                            piece = maxA[j];
                            break;
                        case CollapseMode.Percentile:
                            piece = pctA[j];
                            break;
                    }
                    // Group i is written to line from + i, over the lines the shift left free.
                    this[j, from + i, column] = piece;
                }
            }
        }
        void ColDim_CollapseSpecificLines(List<int> ranges, int to)
        {
            CollapseSpecificLines(true, ranges, to);
        }
        void RowDim_CollapseSpecificLines(List<int> ranges, int to)
        {
            CollapseSpecificLines(false, ranges,to);
        }
        
        /// <summary>
        /// Keeps one copy of the first listed line at position to, then removes each listed line by
        /// shifting the lines above it down one place as far as to. The indices in ranges are
        /// decremented in place as lines move, so the caller's list is changed. Each index must lie
        /// above the ones before it, and an empty list fails at ranges[0].
        /// </summary>
        void CollapseSpecificLines(bool column, List<int> ranges,int to)
        {
            var otherDim = GetDim(!column);


            // special case: no average or counting, simply copy lines from subrange
            for (int j = 0; j < otherDim.IndexCount; j++)
            {
                // The copy at to is made before any shift, so it still holds the original first
                // listed line.
                this[j, to, column] =  this[j, ranges[0], column];
            }

            // Example with lines L0 to L5, ranges [1, 3] and to 5. The copy gives L0 L1 L2 L3 L4
            // L1. Removing 1 gives L0 L2 L3 L4 L1 L1, and ranges become [0, 2]. Removing 2 gives
            // L0 L2 L4 L1 L1 L1. The kept copy sits at to minus the number of listed lines.
            for (int ii = 0; ii < ranges.Count; ii++)
            {
                for (int i = ranges[ii];i<to;i++)
                { 
                    for (int j = 0; j < otherDim.IndexCount; j++)
                    {
                        this[j, i, column] = this[j, i + 1, column];
                    }
                }
                // shift line index up after moving lines down
                for (int i = ii; i < ranges.Count; i++)
                    ranges[i]--;
            }
        }



        /// <summary>
        /// Gets or sets the value at specified coordinates.
        /// </summary>
        /// <param name="x">X coordinate.</param>
        /// <param name="y">Y coordinate.</param>
        /// <returns>Value at specified coordinate.</returns>
        public float this[int x, int y]
        {
            // Reads before any write return 0 instead of failing, since no array exists yet.
            // Bounds are checked against the array, not Width and Height, so a trailing line left
            // by a removal can still be read.
            get
            {
                if (cells == null)
                    return 0;
                if (x < 0 || x >= cells.GetLength(0))
                    throw new IndexOutOfRangeException("x");
                if (y < 0 || y >= cells.GetLength(1))
                    throw new IndexOutOfRangeException("y");
                return cells[x, y];
            }
            set
            {
                // Creates or grows the array to the dimension sizes before the write. The first
                // write therefore makes the array, and later writes see any growth of the
                // dimensions.
                fixCellSize();
                if (x < 0 || x >= cells.GetLength(0))
                    throw new IndexOutOfRangeException("x");
                if (y < 0 || y >= cells.GetLength(1))
                    throw new IndexOutOfRangeException("y");
                cells[x, y] = value;
            }
        }

        /// <summary>
        /// Gets or sets the value at specified coordinates.
        /// </summary>
        /// <param name="x">X coordinate.</param>
        /// <param name="y">Y coordinate.</param>
        /// <param name="flip">if set to <c>true</c> rows and columns are swapped.</param>
        /// <returns>Value at specified coordinates.</returns>
        public float this[int x, int y, bool flip]
        {
            // With flip set, x and y swap. Callers pass (other-axis index, collapsed-axis index,
            // column) and reach cells[line, cross] for columns and cells[cross, line] for rows.
            get { return flip ? this[y, x] : this[x, y]; }
            set
            {
                if (flip)
                    this[y, x] = value;
                else
                    this[x, y] = value;
            }
        }

        /// <summary>
        /// Maps the column flag to a dimension; false means the row dimension.
        /// </summary>
        public DataDimension<AxisItem, HeaderItem> GetDim(bool column)
        {
            if (column)
                return ColDim;
            return RowDim;
        }

        /// <summary>
        /// Resizes the array to exactly ColDim.IndexCount by RowDim.IndexCount when it is missing
        /// or short on either axis, copying the overlap; new cells are 0, not NaN. It does nothing
        /// when both axes are already large enough. When it grows one axis it trims the other to
        /// its count, so a 5x3 array with counts 4 and 6 becomes 4x6 and loses column 4.
        /// </summary>
        private void fixCellSize()
        {
            if (cells == null)
            {
                cells = new float[ColDim.IndexCount, RowDim.IndexCount];
                return;
            }
            else
            {
                if (cells.GetLength(0) < ColDim.IndexCount || cells.GetLength(1) < RowDim.IndexCount)
                {
                    var newCells = new float[ColDim.IndexCount, RowDim.IndexCount];
                    for (int i = 0; i < cells.GetLength(0) && i < ColDim.IndexCount; i++)
                        for (int j = 0; j < cells.GetLength(1) && j < RowDim.IndexCount; j++)
                            newCells[i, j] = cells[i, j];
                    cells = newCells;
                }
            }
        }


        /// <summary>
        /// Merges consecutive headers  
        /// </summary>
        public void MergeHeaders()
        {
            // Only the headers change here; no cell is touched.
            ColDim.MergeHeaders();
            RowDim.MergeHeaders();
        }

        /// <summary>
        /// With no break level given, breakLevel is the full depth, so addTotals makes one plain
        /// total line instead of per-item totals.
        /// </summary>
        public virtual void AddColTotals(HeaderItem totalItem, List<HeaderItem> ignoredColumns = null)
        {
            AddColTotals(totalItem, ColDim.LevelCount, true, true, ignoredColumns);
        }
        public virtual void AddColTotals(HeaderItem totalItem, bool grandTotals, bool subTotals, List<HeaderItem> ignoredColumns)
        {
            AddColTotals(totalItem, ColDim.LevelCount, grandTotals, subTotals, ignoredColumns);
        }
        /// <summary>
        /// Grand totals span the whole axis from level 0. Subtotals then start at level 1 and
        /// recurse into each header group. addSubTotals skips headers whose item equals totalItem,
        /// such as the grand total header made first.
        /// </summary>
        public virtual void AddColTotals(HeaderItem totalItem, int breakLevel, bool grandTotals, bool subTotals, List<HeaderItem> ignoredColumns)
        {
            if (grandTotals)
                addTotals(true, totalItem, 0, breakLevel, 0, ColDim.IndexCount, ignoredColumns);
            if (subTotals)
                addSubTotals(true, totalItem, 1, breakLevel, 0, ColDim.IndexCount);           
        }
        public virtual void AddRowTotals(HeaderItem totalItem)
        {
            AddRowTotals(totalItem, RowDim.LevelCount, true, true);
        }
        public virtual void AddRowTotals(HeaderItem totalItem, bool grandTotals, bool subTotals)
        {
            AddRowTotals(totalItem, RowDim.LevelCount, grandTotals, subTotals);
        }
        /// <summary>
        /// Row version; it has no ignored-item list, so every row takes part.
        /// </summary>
        public virtual void AddRowTotals(HeaderItem totalItem, int breakLevel, bool grandTotals, bool subTotals)
        {
            if (grandTotals)
                addTotals(false, totalItem, 0, breakLevel, 0, RowDim.IndexCount, null);
            if (subTotals)
                addSubTotals(false, totalItem, 1, breakLevel, 0, RowDim.IndexCount);
        }
        /// <summary>
        /// Walks the headers one level up (AxisList[level - 1]) across from..to. For each group
        /// that is not itself a total, it adds totals at this level over the group's lines. It then
        /// recurses one level deeper inside the same group, stopping once level reaches the
        /// dimension's depth.
        /// </summary>
        private void addSubTotals(bool column, HeaderItem totalItem, int level, int breakLevel, int from, int to)
        {
            var length = GetDim(column);
            if (level >= length.LevelCount)
                return;


            for (int i = from; i < to; )
            {
                var header = length.AxisList[level - 1].GetByIndex(i);
                // With no header at this position, the walk steps a single line.
                if (header == null)
                {
                    i++;
                    continue;
                }
                if (!header.Item.Equals(totalItem))
                {
                    // size is taken before the inserts. addTotals widens the header at level - 1
                    // that starts at i by the lines it adds. The difference extends to, and the
                    // step below jumps over the new total lines too: a group of 4 lines that gains
                    // 2 totals moves to on by 2 and i on by 6.
                    var size = header.SpanAlong;
                    addTotals(column, totalItem, level, breakLevel, i, i + size);
                    addSubTotals(column, totalItem, level + 1, breakLevel, i, i + size); // add sub-total for the one in question
                    to += header.SpanAlong - size;
                }
                i += header.SpanAlong;
            }
        }

        /// <summary>
        /// Adds total lines after position to for the lines from..to on one axis. When breakLevel
        /// lies strictly between level and the depth, lines are grouped by their header item at
        /// breakLevel, and one total line is made per distinct item, in first-seen order. Otherwise
        /// a single total line covers them all. Only non-NaN values are summed and counted.
        /// </summary>
        private void addTotals(bool column, HeaderItem totalItem, int level, int breakLevel, int from, int to, List<HeaderItem> ignoredColumns = null)
        {
            // Nothing is added at the break level itself or for fewer than two lines. Nothing is
            // added either when the first header at this level already covers the whole range,
            // since such a total would repeat one group.
            if (level == breakLevel) return;
            if (to - from < 2) return;
            var length = GetDim(column);
            var breadth = GetDim(!column);

            if ((from + length[level, from].SpanAlong) >= to)
                return;

            var indices = new Dictionary<HeaderItem, int>();
            var remainingItems = new List<HeaderItem>();
            var buffer = new List<float[]>();
            var bufferN = new List<int[]>();
            // add selects per-item totals below a break, and ignoredColumns is only checked in
            // this mode.
            bool add = breakLevel < length.LevelCount && breakLevel > level;
            // Without a break, breakLevel counts as the full depth, and this sets the SpanAcross
            // of the total header.
            if (!add)
                breakLevel = length.LevelCount;

            if (!add)
            {
                // Without a break there is exactly one buffer, index 0, for all lines.
                buffer.Add(new float[breadth.IndexCount]);
                bufferN.Add(new int[breadth.IndexCount]);
            }
            for (int i = from; i < to; i++)
            {
                int index = 0;
                if (add)
                {
                    var headerItem = length[breakLevel, i].Item;
                    // Lines whose break-level item is in ignoredColumns add to no total; a null
                    // list ignores nothing.
                    if (ignoredColumns?.Contains(headerItem) == true) continue;
                    if (!indices.TryGetValue(headerItem, out index))
                    {
                        // adding a new list
                        index = buffer.Count;
                        buffer.Add(new float[breadth.IndexCount]);
                        bufferN.Add(new int[breadth.IndexCount]);
                        remainingItems.Add(headerItem);
                        indices[headerItem] = index;
                    }
                }

                var b = buffer[index];
                var nb = bufferN[index];
                for (int j = 0; j < breadth.IndexCount; j++)
                {
                    float value = this[j, i, column];
                    if (!float.IsNaN(value))
                    {
                        b[j] += value;
                        nb[j]++;
                    }
                }
            }


            // update total sizes
            for (int i = 0; i < level; i++)
                length[i, from].SpanAlong += buffer.Count;
            // The loop above widens each header above this level at the range start by the new
            // line count. The total header spans all new lines along the axis and reaches across
            // to breakLevel. With per-item totals, the item headers below fill the remaining
            // levels.
            length.InsertItem(new DataAxisItem<HeaderItem>(totalItem) { SpanAlong = buffer.Count, SpanAcross = breakLevel - level }, level, to); // add total row

            if (add)
            {
                for (int i = 0; i < buffer.Count; i++)
                {
                    length.InsertItem(new DataAxisItem<HeaderItem>(remainingItems[i]) { SpanAcross = length.LevelCount - breakLevel }, breakLevel, to + i); // add total column\row
                    // Each new header gets its own cell line, opened as NaN until the loop below
                    // writes it.
                    Dim_LineInserted(column, to + i);
                }
            }
            else
            {
                Dim_LineInserted(column, to);
            }
            for (int i = 0; i < buffer.Count; i++)
            {
                
                for (int j = 0; j < breadth.IndexCount; j++)
                {
                    float val = buffer[i][j];
                    if (add)
                    {
                        // Per-item totals follow the item's composition mode. Summation, a
                        // non-compositional item or any other mode keeps the sum. Average divides
                        // by the non-NaN count, giving NaN if there is none. Count writes the
                        // count. A single total line always keeps the sum.
                        if (remainingItems[i] as ICompositionalItem == null || (remainingItems[i] as ICompositionalItem).CompositionMode == ItemCompositionMode.Summation)
                        {
                            val = buffer[i][j];
                        }
                        else if ((remainingItems[i] as ICompositionalItem).CompositionMode == ItemCompositionMode.Average)
                        {
                            val = bufferN[i][j] > 0 ? buffer[i][j] / bufferN[i][j] : float.NaN;
                        }
                        else if((remainingItems[i] as ICompositionalItem).CompositionMode == ItemCompositionMode.Count)
                        {
                            val = bufferN[i][j];
                        }
                       
                    }
                    // Buffer i lands on line to + i, the line opened for it above.
                    this[j, to + i, column] = val;
                }
            }
        }
        /// <summary>
        /// Collapses lines of one axis through the dimension and touches no cells directly. Level 0
        /// collapses the whole axis in one call. A deeper level collapses each group under the
        /// headers one level up separately, passing over groups whose item equals totalItem.
        /// </summary>
        public void Collapse(bool column, HeaderItem totalItem, int collapseLevel, int breakLevel, CollapseMode collapseMode, bool removeAxis, float percentile = 0)
        {
            var dim = GetDim(column);
            if (collapseLevel == 0)
            {
                dim.Collapse(totalItem, collapseLevel, breakLevel, 0, dim.IndexCount, collapseMode, percentile);
            }
            else
            {
                // The axis length and each header's SpanAlong are read afresh on every pass, after
                // the previous group was collapsed.
                for (int i = 0; i < dim.AxisList[collapseLevel - 1].Length; )
                {
                    var header = dim.AxisList[collapseLevel - 1].GetByIndex(i);
                    if (header == null)
                    {
                        i++;
                        continue;
                    }
                    // Headers with a null item are collapsed as well; only total headers are
                    // passed over.
                    if (header.Item == null || !header.Item.Equals(totalItem))
                    {
                        var size = header.SpanAlong;
                        dim.Collapse(totalItem, collapseLevel, breakLevel, i, i + size, collapseMode, percentile);
                    }
                    i += header.SpanAlong;
                }

                // removeAxis applies only for levels above 0, and the axis at collapseLevel is
                // removed after all groups are collapsed.
                if (removeAxis)
                    dim.AxisList.RemoveAt(collapseLevel);
            }
        }

        public void CollapseSpecific(bool column, HeaderItem collapsedItem, List<int> indices)
        {
            var dim = GetDim(column);

            dim.CollapseSpecific(collapsedItem, dim.IndexCount, indices);
        }

        /// <summary>
        /// The NaN fill means no value, which the collapse step keeps for groups without data.
        /// </summary>
        private float[] makeNanArray(int length)
        {
            var array = new float[length];
            for (int i = 0; i < length; i++)
            {
                array[i] = float.NaN;
            }
            return array;
        }


        /// <summary>
        /// Moves this table's column handlers from the old column dimension to the replacement. The
        /// cells are not touched, so each column position keeps its values under the new headers.
        /// RowDim.LinesInserted is removed and added again, leaving its subscription as it was.
        /// </summary>
        public void SwapColDimension(DataDimension<AxisItem, HeaderItem> replacement)
        {
            ColDim.LineRemoved -= ColDim_LineRemoved;
            ColDim.LineInserted -= ColDim_LineInserted;
            RowDim.LinesInserted -= RowDim_LinesInserted;
            ColDim.LineMoved -= ColDim_LineMoved;
            ColDim.LineSwapped -= ColDim_LineSwapped;
            ColDim.CollapseLines -= ColDim_CollapseLines;
            ColDim.CollapseSpecificLines -= ColDim_CollapseSpecificLines;
            ColDim = replacement;
            ColDim.LineRemoved += ColDim_LineRemoved;
            ColDim.LineInserted += ColDim_LineInserted;
            RowDim.LinesInserted += RowDim_LinesInserted;
            ColDim.LineMoved += ColDim_LineMoved;
            ColDim.LineSwapped += ColDim_LineSwapped;
            ColDim.CollapseLines += ColDim_CollapseLines;
            ColDim.CollapseSpecificLines += ColDim_CollapseSpecificLines;
        }


        /// <summary>
        /// Rebuilds Row dimension with completely new values. Only extra values in global dimension are transfered to cache dimension.
        /// </summary>
        public void SwapRowDimension(DataDimension<AxisItem, HeaderItem> replacement)
        {
            // Merges this table's row headers into the replacement and rebuilds the cells in its
            // row order. Old and new rows are walked in step. A row whose items match on every
            // level keeps its cells at the new position. An old row that sorts before the current
            // new row, or is left over after the new rows end, has its header items inserted into
            // the replacement and keeps its cells. A new row with no old match is stepped over,
            // and its cells stay 0.
            fixCellSize();
            // Room for every old row plus every new row, the most the merge can place; unused rows
            // at the end stay 0. If replacement.AxisList is empty, the extent stays the old row
            // count.
            int extent = cells.GetLength(1);
            if (replacement.AxisList.Count > 0)
                extent = cells.GetLength(1) + replacement.IndexCount;

            var replCells = new float[cells.GetLength(0), extent];
            int i = 0;
            int j = 0;
            for (; i < RowDim.IndexCount || j < replacement.IndexCount;) {
                bool matchItem = true;
                int firstBreakLevel = 0;
                // Once either side is exhausted there is nothing to compare, and the pair counts
                // as a mismatch.
                if (i >= RowDim.IndexCount || j >= replacement.IndexCount)
                {
                    matchItem = false;
                }
                else for (int k = 0; k < RowDim.LevelCount; k++)
                {
                    // Levels where both items are null are skipped, so empty header cells on both
                    // sides still match. firstBreakLevel records the first level that differs.
                    if (RowDim[k, i].Item != null || replacement[k, j].Item != null)
                    {
                        if (!EqualityComparer<HeaderItem>.Default.Equals(RowDim[k, i].Item, replacement[k, j].Item))
                        {
                            matchItem = false;
                            firstBreakLevel = k;
                            break;
                        }
                    }
                }
                bool insertRow = false;
                // The ordering test assumes both sides are sorted ascending by HeaderItem. On one
                // level, old A against new B keeps A here because A sorts first. Old C against new
                // B steps past B, whose row stays 0, and tries C against the next new row.
                if (!matchItem && i < RowDim.IndexCount)
                {
                    // if j is at end of new dimension
                    if (j >= replacement.IndexCount)
                        insertRow = true;
                    else if (Comparer<HeaderItem>.Default.Compare(RowDim[firstBreakLevel, i].Item, replacement[firstBreakLevel, j].Item) < 0)
                        insertRow = true;
                }
                if (matchItem || insertRow)
                {
                    // Copies the whole old row i into new row j across all columns.
                    for (int k = 0; k < cells.GetLength(0); k++)
                    {
                        replCells[k, j] = cells[k, i];
                    }
                }

                if (matchItem)
                {
                    i++;
                    j++;
                    continue;
                }
                else if (insertRow)
                {
                    var items = new List<HeaderItem>();
                    for (int levelI = 0; levelI < RowDim.LevelCount; levelI++)
                        items.Add(RowDim[levelI, i].Item);
                    // The inserted header items come from every level of old row i.
                    replacement.Insert(j, items);
                    j++;
                    i++;
                    continue;
                }
                // New row with no old counterpart: only j moves, so old row i is compared again
                // with the next new row.
                j++;
            }
            // The old row dimension loses all seven handlers, and the replacement gains them
            // together with the merged cells.
            RowDim.LineRemoved -= RowDim_LineRemoved;
            RowDim.LineInserted -= RowDim_LineInserted;
            RowDim.LinesInserted -= RowDim_LinesInserted;
            RowDim.LineMoved -= RowDim_LineMoved;
            RowDim.LineSwapped -= RowDim_LineSwapped;
            RowDim.CollapseLines -= RowDim_CollapseLines;
            RowDim.CollapseSpecificLines -= RowDim_CollapseSpecificLines;
            RowDim = replacement;
            cells = replCells;
            RowDim.LineRemoved += RowDim_LineRemoved;
            RowDim.LineInserted += RowDim_LineInserted;
            RowDim.LinesInserted += RowDim_LinesInserted;
            RowDim.LineMoved += RowDim_LineMoved;
            RowDim.LineSwapped += RowDim_LineSwapped;
            RowDim.CollapseLines += RowDim_CollapseLines;
            RowDim.CollapseSpecificLines += RowDim_CollapseSpecificLines;
        }

        /// <summary>
        /// Generates a <see cref="DataTable{AxisItem, HeaderItem}"/> instance with the same dimensions as this instance.
        /// </summary>
        /// <returns>Data table with the same dimensions as this instance.</returns>
        public DataTable<AxisItem, HeaderItem> EmptyClone()
        {
            // Shares the dimension objects and leaves cells null, so reads return 0 until the
            // first write sizes a new array. Both tables then follow the same dimension events.
            return new DataTable<AxisItem, HeaderItem>(ColDim, RowDim);
        }

        /// <summary>
        /// Generate a <see cref="DataTable{AxisItem, HeaderItem}"/> instance with the same dimensions and cell values as this instance.
        /// </summary>
        /// <returns>Data table with the same dimensions and cell values as this instance.</returns>
        public virtual DataTable<AxisItem, HeaderItem> Clone()
        {
            // The clone shares the dimensions but holds its own copy of the cells, and both react
            // to dimension events.
            return new DataTable<AxisItem, HeaderItem>(this.ColDim, this.RowDim) { cells = (float[,])this.cells?.Clone() };
        }
    }

    /// <summary>
    /// <see cref="DataAxis{AxisItem, HeaderItem}"/> with <dfn>uint</dfn> items.
    /// </summary>
    public class DataAxis : DataAxis<uint, uint>
    {
        public DataAxis()
        {
        }
    }
}
