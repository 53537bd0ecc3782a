/*
 * Models a header dimension as a stack of DataAxis levels, level 0 outermost and the last level
 * the leaf, all sharing one line numbering. Per-line operations (insert, remove, move, swap) are
 * applied to every level at the same line and then announced through events, so listeners can
 * shift their own rows. Collapse, CollapseSpecific, ForceTo, MergeHeaders and SortHeaders are
 * built on those operations and on the axis span rules. The [level, index] indexer resolves a line
 * at any level, falling back to outer cells that span across it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelleLia.CubeBrowser.Data
{
    public class DataDimension : DataDimension<uint, uint>
    {
        public DataDimension()
        {
        }
    }

    public class DataDimension<AxisItem, HeaderItem> where HeaderItem : System.IEquatable<HeaderItem>, System.IComparable<HeaderItem>
    {
        public event LineOperationHandler LineRemoved;
        public event LineOperationHandler LineInserted;
        public event LineOperationHandler LinesInserted;
        public event MoveLineOperationHandler LineMoved;
        public event MoveLineOperationHandler LineSwapped;
        public event CollapseLinesHandler CollapseLines;
        public event CollapseSpecificLinesHandler CollapseSpecificLines;

        public List<DataAxis<AxisItem, HeaderItem>> AxisList
        {
            get
            {
                return axis;
            }
            set
            {
                this.axis = value;
            }
        }
        public int LevelCount
        {
            get
            {
                return axis.Count;
            }
        }
        /// <summary>
        /// Line count read from the last level; with no levels the list access throws.
        /// </summary>
        public int IndexCount
        {
            get
            {
                return axis[(this.axis.Count - 1)].Length;
            }
        }
        /// <summary>
        /// Set by MergeHeaders; UnmergeHeaders does nothing unless it is true.
        /// </summary>
        public bool HeadersMerged { get; set; }

        private List<DataAxis<AxisItem, HeaderItem>> axis = new List<DataAxis<AxisItem, HeaderItem>>();

        public void InsertItem(DataAxisItem<HeaderItem> item, int level, int index)
        {
            this.axis[level].InsertByIndex(index, item);
            for (int i = (level + 1); i < (level + item.SpanAcross); i++)
                for (int j = 0; j < item.SpanAlong; j++)
                    this.axis[i].InsertEmpty(index + j);
        }

        /// <summary>
        /// Works like InsertItem but appends: the level's length before the add gives the line
        /// where the empty lines go.
        /// </summary>
        public void AddItem(DataAxisItem<HeaderItem> item, int level)
        {
            int index = this.axis[level].Length;

            this.axis[level].Add(item);

            for (int i = (level + 1); i < (level + item.SpanAcross); i++)
                for (int j = 0; j < item.SpanAlong; j++)
                    this.axis[i].InsertEmpty(index + j);
        }

        public void AddLevel(AxisItem axisItem)
        {
            this.axis.Add(new DataAxis<AxisItem, HeaderItem>() { Item = axisItem });
        }

        /// <summary>
        /// Walks outward from the given level until some level has a cell at the line, so an empty
        /// line under a cell that spans across returns that outer cell. The result is null only
        /// when every level up to 0 is empty there.
        /// </summary>
        public DataAxisItem<HeaderItem> this[int level, int index]
        {
            get
            {
                DataAxisItem<HeaderItem> returnItem = null;
                while (returnItem == null && level >= 0)
                {
                    returnItem = this.axis[level].GetByIndex(index);
                    --level;
                }
                return returnItem;
            }
        }

        public DataAxisItem<HeaderItem> GetLeaf(int index)
        {
            return this[LevelCount - 1, index];
        }

        /// <summary>
        /// Removes the line at every level, then raises LineRemoved with its index.
        /// </summary>
        public void Remove(int index)
        {
            int indexCount = this.IndexCount;

            this.removeDo(index);

            if (this.LineRemoved != null)
                this.LineRemoved(index);
        }

        private void removeDo(int index)
        {
            for (int i = 0; i < this.LevelCount; i++)
                this.AxisList[i].RemoveByIndex(index);
        }

        /// <summary>
        /// Inserts a block of rows, one value per level in each, at index; a row of the wrong size
        /// throws before anything changes. LinesInserted gets the line after the block, e.g. 7 for
        /// 3 rows inserted at 4.
        /// </summary>
        public void Insert(int index, List<List<HeaderItem>> items)
        {
            if (items.Any(x => x.Count != this.AxisList.Count))
                throw new ArgumentException("Number of items does not match dimension depth");

            this.insert(index, items);

            index += items.Count;

            if (this.LinesInserted != null)
                this.LinesInserted(index);
        }

        /// <summary>
        /// Each level gets single-line cells built from the rows' values at that level, placed in
        /// row order.
        /// </summary>
        private void insert(int index, List<List<HeaderItem>> items)
        {
            for (int i = 0; i < this.LevelCount; i++)
            {
                DataAxis<AxisItem, HeaderItem> axis = this.AxisList[i];
                List<DataAxisItem<HeaderItem>> axisItems = new List<DataAxisItem<HeaderItem>>(items.Count);
                axisItems.AddRange(items.Select(x => new DataAxisItem<HeaderItem>(x[i])));
                axis.InsertByIndex(index, axisItems);
            }
        }

        /// <summary>
        /// Inserts one row of values at index on every level, then raises LineInserted; the value
        /// count must match the level count.
        /// </summary>
        public void Insert(int index, List<HeaderItem> items)
        {
            if (items.Count != this.AxisList.Count)
                throw new ArgumentException("Number of items does not match dimension depth");

            this.insert(index, items);

            if (this.LineInserted != null)
                this.LineInserted(index);
        }

        private void insert(int index, List<HeaderItem> items)
        {
            for (int i = 0; i < this.LevelCount; i++)
                this.AxisList[i].InsertByIndex(index, new DataAxisItem<HeaderItem>(items[i]));
        }

        /// <summary>
        /// Copies the values at indexFrom, removes that line, and inserts a row of new single-line
        /// cells at indexTo, which is read after the removal. Spans of the moved cells are not
        /// carried over.
        /// </summary>
        private void move(int indexFrom, int indexTo)
        {
            if (indexFrom == indexTo)
                return;

            List<HeaderItem> items = new List<HeaderItem>(LevelCount);
            for (int i = 0; i < this.LevelCount; i++)
            {
                var axis = this.AxisList[i];
                items.Add(axis.GetByIndex(indexFrom).Item);
            }

            this.removeDo(indexFrom);
            this.insert(indexTo, items);
        }

        private void swap(int indexFrom, int indexTo)
        {
            if (indexFrom == indexTo)
                return;

            for (int i = 0; i < this.LevelCount; i++)
                this.AxisList[i].Swap(indexFrom, indexTo);
        }

        /// <summary>
        /// Moves a line, then raises LineMoved with both indexes; equal indexes do nothing and
        /// raise nothing.
        /// </summary>
        public void Move(int indexFrom, int indexTo)
        {
            if (indexFrom == indexTo)
                return;

            this.move(indexFrom, indexTo);

            if (this.LineMoved != null)
                this.LineMoved(indexFrom, indexTo);
        }

        /// <summary>
        /// Swaps at every level, then raises LineSwapped; equal indexes do nothing.
        /// </summary>
        public void Swap(int indexA, int indexB)
        {
            if (indexA == indexB)
                return;

            this.swap(indexA, indexB);

            if (this.LineSwapped != null)
                this.LineSwapped(indexA, indexB);
        }

        /// <summary>
        /// Replaces lines [from, to) with total lines and returns the change in line count. When
        /// breakLevel lies strictly between level and LevelCount, the lines are grouped by their
        /// value at breakLevel in order of first sight, with null counting as totalItem; otherwise
        /// they form one group. E.g. from 2 to 6 with break values X, Y, X, Y gives groups [2,4]
        /// and [3,5] and returns 2 - 4 = -2.
        /// </summary>
        public int Collapse(HeaderItem totalItem, int level, int breakLevel, int from, int to, CollapseMode collapseMode, float percentile)
        {
            Dictionary<HeaderItem, int> toNewLevel = new Dictionary<HeaderItem, int>();
            List<HeaderItem> newLevelItem = new List<HeaderItem>();
            List<List<int>> indices = new List<List<int>>();

            bool hasBreak = (breakLevel < this.LevelCount && breakLevel > level);

            if (!hasBreak)
                breakLevel = this.LevelCount;

            if (!hasBreak)
                indices.Add(new List<int>());

            for (int i = from; i < to; i++)
            {
                int newLevel = 0;

                if (hasBreak)
                {
                    HeaderItem sub = this[breakLevel, i].Item;

                    if (sub == null)
                        sub = totalItem;

                    if (!toNewLevel.TryGetValue(sub, out newLevel))
                    {
                        newLevel = indices.Count;
                        indices.Add(new List<int>());
                        newLevelItem.Add(sub);
                        toNewLevel[sub] = newLevel;
                    }
                }

                indices[newLevel].Add(i);
            }

            // Each outer cell covering from grows by the group count, and its axis turns that
            // growth into as many new lines at that level.
            for (int i = 0; i < level; i++)
                this[i, from].SpanAlong += indices.Count;

            // The total cell spans one line per group and covers every level down to breakLevel,
            // so those levels get empty lines.
            this.InsertItem(new DataAxisItem<HeaderItem>(totalItem) { SpanAlong = indices.Count, SpanAcross = breakLevel - level }, level, to);

            if (hasBreak)
            {
                for (int i = 0; i < indices.Count; i++)
                {
                    HeaderItem item = newLevelItem[i];

                    // A group built from null values gets a default-valued cell rather than
                    // repeating totalItem.
                    if (item.Equals(totalItem))
                        item = default;

                    this.InsertItem(new DataAxisItem<HeaderItem>(item) { SpanAcross = this.LevelCount - breakLevel }, breakLevel, to + i);
                }
            }

            // Listeners get the groups while the old lines still exist, so they can read those
            // lines before removal.
            if (this.CollapseLines != null)
                this.CollapseLines(indices, from, to, collapseMode, percentile);

            // Lines are removed from the last one down so the lower indexes stay valid.
            for (int i = to - 1; i >= from; i--)
                this.removeDo(i);

            return (indices.Count - (to - from));
        }

        /// <summary>
        /// Inserts one cell at level 0 that spans every level at line dimEnd, announces the lines
        /// to fold with CollapseSpecificLines, then removes those lines.
        /// </summary>
        public void CollapseSpecific(HeaderItem collapsedItem, int dimEnd, List<int> indices)
        {
            this.InsertItem(new DataAxisItem<HeaderItem>(collapsedItem) { SpanAcross = this.axis.Count }, 0, dimEnd);

            // Only the copy is changed below, so listeners keep the list as it was given.
            List<int> copy = new List<int>(indices);

            this.CollapseSpecificLines?.Invoke(indices, dimEnd);

            for (int i = 0; i < copy.Count; i++)
            {
                this.removeDo(copy[i]);
                for (int j = 0; j < copy.Count; j++)
                    copy[j]--;
            }
        }

        /// <summary>
        /// Reshapes this dimension so its lines follow the template. Outer levels are dropped until
        /// the depths match, and a depth that still differs throws. Each template line is matched
        /// in place, or by moving a later matching line up, or by inserting the template's values;
        /// a null value here matches any template value. Lines past the template's count are then
        /// removed from the end, and because the public methods are used, their events are raised.
        /// </summary>
        public void ForceTo(DataDimension<AxisItem, HeaderItem> template)
        {
            while (this.LevelCount > template.LevelCount)
                this.axis.RemoveAt(0);

            if (this.LevelCount != template.LevelCount)
                throw new ArgumentException("Dimension must have same depth as template");

            for (int i = 0; i < template.IndexCount; i++)
            {
                List<HeaderItem> items = new List<HeaderItem>(template.LevelCount);

                bool possiblyEqual = true;
                for (int l = 0; l < template.LevelCount; l++)
                {
                    items.Add(template[l, i].Item);

                    if (i < this.IndexCount)
                    {
                        if (this[l, i].Item == null)
                            continue;
                        if (this[l, i].Item.Equals(template[l, i].Item))
                            continue;
                    }
                    possiblyEqual = false;
                }

                if (possiblyEqual)
                    continue;

                //Force match by move or insert
                bool noLaterMatch = true;
                // noLaterMatch stays true only when no later line matches. In that case the template
                // line is inserted.
                for (int j = (i + 1); j < this.IndexCount; j++)
                {
                    bool match = true;
                    for (int k = 0; k < template.LevelCount; k++)
                    {
                        if (this[k, j].Item == null)
                            continue;
                        else if (!this[k, j].Item.Equals(template[k, i].Item))
                        {
                            match = false;
                            break;
                        }
                    }

                    if (match)
                    {
                        this.Move(j, i);
                        noLaterMatch = false;
                        break;
                    }
                }

                if (noLaterMatch)
                    this.Insert(i, items);
            }

            while (this.IndexCount > template.IndexCount)
                this.Remove(this.IndexCount - 1);
        }

        /// <summary>
        /// Unmerges each level only when HeadersMerged is set; the flag itself is not cleared here.
        /// </summary>
        public void UnmergeHeaders()
        {
            if (!HeadersMerged)
                return;

            for (int i = 0; i < this.LevelCount; i++)
                this.AxisList[i].UnmergeHeaders();
        }

        /// <summary>
        /// Merges level 0 over all lines, then merges each deeper level only within the line range
        /// of each parent cell, so a merged cell never crosses a parent boundary. E.g. parent spans
        /// of 2 and 3 merge the child over [0,2) and then [2,5).
        /// </summary>
        public void MergeHeaders()
        {
            this.AxisList[0].MergeHeaders(0, this.IndexCount);
            for (int i = 1; i < this.LevelCount; i++)
            {
                int at = 0;
                for (int j = 0; j < this.AxisList[i - 1].Count; j++)
                {
                    DataAxisItem<HeaderItem> item = this.AxisList[i - 1][j];
                    this.AxisList[i].MergeHeaders(at, at + item.SpanAlong);
                    at += item.SpanAlong;
                }
            }

            this.HeadersMerged = true;
        }

        /// <summary>
        /// Sorts all lines with a quicksort. Each exchange goes through Swap, so LineSwapped is
        /// raised every time; with no lines the range is empty and nothing happens.
        /// </summary>
        public void SortHeaders()
        {
            this.sortHeaders(0, this.IndexCount - 1);
        }

        /// <summary>
        /// Compares two lines level by level, outermost first. A level where either value is null
        /// is skipped, and lines equal on every compared level give 0.
        /// </summary>
        private int compareItems(int indexA, int indexB)
        {
            for (int l = 0; l < this.LevelCount; l++)
            {
                if (this[l, indexA].Item != null && this[l, indexB].Item != null)
                {
                    int ret = this[l, indexA].Item.CompareTo(this[l, indexB].Item);
                    if (ret != 0)
                        return ret;
                }
            }

            return 0;
        }

        private void sortHeaders(int left, int right)
        {
            int i = left;
            int j = right;
            // pivot is a line index, not a value, so it follows its line whenever that line is
            // swapped below.
            int pivot = (left + right) / 2;

            while (i <= j)
            {
                while (compareItems(i, pivot) < 0)
                    ++i;

                while (compareItems(j, pivot) > 0)
                    --j;

                if (i <= j)
                {
                    this.Swap(i, j);
                    if (pivot == i)
                        pivot = j;
                    else if (pivot == j)
                        pivot = i;
                    i++;
                    j--;
                }
            }

            if (left < j)
                this.sortHeaders(left, j);

            if (i < right)
                this.sortHeaders(i, right);
        }

        public int GetSplitOnIndex(int index)
        {
            int split = LevelCount;
            for (int j = 0; j < LevelCount; j++)
            {
                if (this.axis[j].IsItemBaseIndex(index))
                    break;
                --split;
            }

            return split;
        }

        /// <summary>
        /// Clones each level; events and HeadersMerged are not copied.
        /// </summary>
        public DataDimension<AxisItem, HeaderItem> Clone()
        {
            DataDimension<AxisItem, HeaderItem> dataDimension = new DataDimension<AxisItem, HeaderItem>();
            foreach (var axisList in this.AxisList)
            {
                dataDimension.AxisList.Add(axisList.Clone());
            }
            return dataDimension;
        }
    }
}
