/*
 * Keeps one header level as a list of cells plus a per-line slot map, and keeps the two in step as
 * lines and cells are added, inserted, split, removed, swapped, merged or unmerged. Add, Insert
 * and RemoveAt work on cell slots, while the ByIndex methods work on line positions and may split
 * or shrink cells. Cells added through Add, Insert and InsertByIndex have their SpanAlongChanged
 * event routed to item_SpanAlongChanged, which resizes the map at the cell's first line. Methods
 * that set spans themselves raise suspendIndexRemapping first, so that handler leaves the map
 * alone.
 */
using System.Collections;
using System.Collections.Generic;

namespace WelleLia.CubeBrowser.Data
{
    /// <summary>
    /// One level of a header dimension. items holds the header cells in line order. indexQuarivio maps
    /// each line to the cell covering it, so a cell with SpanAlong 3 fills three consecutive
    /// entries, and -1 marks a line with no cell at this level.
    /// </summary>
    public class DataAxis<AxisItem, HeaderItem> : IEnumerable<DataAxisItem<HeaderItem>> where HeaderItem : System.IEquatable<HeaderItem>, System.IComparable<HeaderItem>
    {
        /// <summary>
        /// Value describing this level as a whole; the axis only copies it in Clone.
        /// </summary>
        public AxisItem Item { get; set; }
        /// <summary>
        /// Number of cells, not lines: a cell spanning several lines counts once.
        /// </summary>
        public int Count
        {
            get
            {
                return items.Count;
            }
        }
        /// <summary>
        /// Number of lines at this level, empty lines included.
        /// </summary>
        public int Length
        {
            get
            {
                return indexQuarivio.Count;
            }
        }

        private List<DataAxisItem<HeaderItem>> items = new List<DataAxisItem<HeaderItem>>();
        private List<int> indexQuarivio = new List<int>();
        /// <summary>
        /// Set while a method changes spans and fixes the map itself, so item_SpanAlongChanged does
        /// not adjust the map a second time.
        /// </summary>
        private bool suspendIndexRemapping;


        public DataAxis()
        {
        }

        /// <summary>
        /// Indexes cells by slot, not by line; GetByIndex takes line positions.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("IndexerItem")]
        public DataAxisItem<HeaderItem> this[int index]
        {
            get
            {
                return this.items[index];
            }
        }

        private void item_SpanAlongChanged(DataAxisItem<HeaderItem> item, int oldSpan, int newSpan)
        {
            if (this.suspendIndexRemapping)
                return;

            int itemIndex = this.items.IndexOf(item);
            int indexQuarivioIndex = this.indexQuarivio.IndexOf(itemIndex);

            if (newSpan > oldSpan)
            {
                for (int i = 0; i < (newSpan - oldSpan); i++)
                    this.indexQuarivio.Insert(indexQuarivioIndex, itemIndex);
            }
            else
            {
                for (int i = 0; i < (oldSpan - newSpan); i++)
                    this.indexQuarivio.RemoveAt(indexQuarivioIndex);
            }
        }

        /// <summary>
        /// Appends the cell after all slots and gives it SpanAlong lines at the end of the map, so
        /// a span 2 cell added as slot 3 adds [3,3].
        /// </summary>
        public void Add(DataAxisItem<HeaderItem> item)
        {
            this.items.Add(item);
            item.SpanAlongChanged += new DataAxisItemSpanChangeHandler<HeaderItem>(this.item_SpanAlongChanged);
            for (int i = 0; i < item.SpanAlong; i++)
                this.indexQuarivio.Add(this.items.Count - 1);
        }

        /// <summary>
        /// Adds a line that has no cell at this level, as when a cell on an outer level spans
        /// across this one; slot numbers are unchanged.
        /// </summary>
        public void InsertEmpty(int index)
        {
            this.indexQuarivio.Insert(index, -1);
        }

        /// <summary>
        /// Inserts a cell at a slot, renumbers every line pointing at that slot or later, then
        /// gives the new cell its lines. E.g. with map [0,0,1], Insert(1, span 2 cell) starts its
        /// lines at 2, renumbering gives [0,0,2], and the result is [0,0,1,1,2].
        /// </summary>
        public void Insert(int index, DataAxisItem<HeaderItem> item)
        {
            // The new lines go before the first line of the cell now in slot index.
            int line = (index == this.items.Count ? this.indexQuarivio.Count : this.indexQuarivio.IndexOf(index));
            this.items.Insert(index, item);
            item.SpanAlongChanged += new DataAxisItemSpanChangeHandler<HeaderItem>(this.item_SpanAlongChanged);
            // Empty lines hold -1, which is never at or above a slot, so they stay unchanged.
            for (int i = 0; i < this.indexQuarivio.Count; i++)
                if (this.indexQuarivio[i] >= index)
                    this.indexQuarivio[i]++;
            for (int i = 0; i < item.SpanAlong; i++)
                this.indexQuarivio.Insert(line, index);
        }

        /// <summary>
        /// Removes a cell by slot together with every line that points at it, then moves higher
        /// slot numbers down by one so the map matches items again.
        /// </summary>
        public void RemoveAt(int index)
        {
            this.items.RemoveAt(index);
            while (this.indexQuarivio.Remove(index)) ;
            for (int i = 0; i < this.indexQuarivio.Count; i++)
                if (this.indexQuarivio[i] > index)
                    this.indexQuarivio[i]--;
        }

        /// <summary>
        /// Inserts a cell so that its lines begin at the given line. If that line falls inside a
        /// cell, that cell is split in two around it and the new cell goes between the halves. E.g.
        /// with map [0,0,0,1] (A spans 3, then B), InsertByIndex(2, X) shrinks A to 2, places a
        /// span 1 copy after it and puts X between them, giving cells [A, X, copy, B] and map
        /// [0,0,1,2,3].
        /// </summary>
        public void InsertByIndex(int index, DataAxisItem<HeaderItem> item)
        {
            // At the end of the map the new cell goes after every slot; otherwise it takes the
            // slot of the cell at that line.
            int itemIndex = (index == this.indexQuarivio.Count ? this.items.Count : this.indexQuarivio[index]);

            // An empty line has no cell slot of its own, so the slot after the nearest earlier
            // filled line is used, or slot 0 when there is none.
            if(itemIndex == -1)
            {
                itemIndex = 0;

                int i = index;
                while (itemIndex == 0 && i > 0)
                {
                    --i;
                    itemIndex = this.indexQuarivio[i] + 1;
                }
            }

            // Walks back to the first line of the run belonging to that cell; insertIndex ends
            // below index only when index lies inside the cell.
            int insertIndex = index;

            for (int i = index; (i < this.indexQuarivio.Count && i >= 0) ; --i)
            {
                if (this.indexQuarivio[i] != itemIndex)
                    break;

                insertIndex = i;
            }

            if (insertIndex != index)
            {
                // Spans are changed by hand below, so the handler must not also edit the map.
                this.suspendIndexRemapping = true;

                DataAxisItem<HeaderItem> splitItem = this.items[itemIndex];

                int savedSpan = splitItem.SpanAlong;

                // The first half keeps the lines before index; the copy gets the rest and the same
                // SpanAcross.
                splitItem.SpanAlong = index - insertIndex;

                this.items.Insert(itemIndex + 1, new DataAxisItem<HeaderItem>(splitItem.Item)
                {
                    SpanAlong = (savedSpan - splitItem.SpanAlong),
                    SpanAcross = splitItem.SpanAcross,
                });

                // Lines from index onward now point either at the copy or at later cells, all of
                // which moved up one slot.
                for (int i = index; i < this.indexQuarivio.Count; i++)
                    if (this.indexQuarivio[i] >= 0)
                        this.indexQuarivio[i]++;

                itemIndex++;

                this.suspendIndexRemapping = false;
            }

            this.items.Insert(itemIndex, item);
            item.SpanAlongChanged += new DataAxisItemSpanChangeHandler<HeaderItem>(this.item_SpanAlongChanged);

            // Makes room for the new slot: every later line, the copy's included, moves up one.
            for (int i = index; i < this.indexQuarivio.Count; i++)
                if (this.indexQuarivio[i] >= 0)
                    this.indexQuarivio[i]++;

            for (int i = 0; i < item.SpanAlong; i++)
                this.indexQuarivio.Insert(index, itemIndex);
        }

        /// <summary>
        /// Cells keep their spans and none is split, even when index lies inside a cell.
        /// </summary>
        public void InsertByIndex(int index, List<DataAxisItem<HeaderItem>> items)
        {
            // New cells go after the last cell with a line before index, and their lines are
            // placed at index in list order.
            int itemIndex = 0;
            for (int i = 0; i < index; i++)
                if (this.indexQuarivio[i] >= 0)
                    itemIndex = this.indexQuarivio[i] + 1;

            this.items.InsertRange(itemIndex, items);

            foreach (DataAxisItem<HeaderItem> item in items)
            {
                item.SpanAlongChanged += new DataAxisItemSpanChangeHandler<HeaderItem>(this.item_SpanAlongChanged);
                for (int i = index; i < this.indexQuarivio.Count; i++)
                    if (this.indexQuarivio[i] >= 0)
                        this.indexQuarivio[i]++;

                for (int i = 0; i < item.SpanAlong; i++)
                    this.indexQuarivio.Insert(index, itemIndex);

                // Advancing both index and slot keeps the list in order, with each cell starting
                // where the previous one's lines end.
                index += item.SpanAlong;
                itemIndex++;
            }
        }

        /// <summary>
        /// Removes one line. The cell covering it loses one from its span while remapping is
        /// suspended, since the line is already gone. A cell left with span 0 is dropped and later
        /// slot numbers move down, while an empty line is simply removed.
        /// </summary>
        public void RemoveByIndex(int index)
        {
            this.suspendIndexRemapping = true;

            int removeIndex = this.indexQuarivio[index];

            this.indexQuarivio.RemoveAt(index);

            if (removeIndex != -1)
            {
                DataAxisItem<HeaderItem> item = this.items[removeIndex];

                int span = item.SpanAlong;

                item.SpanAlong = span - 1;

                if (item.SpanAlong == 0)
                {
                    this.items.RemoveAt(removeIndex);
                    for (int i = index; i < this.indexQuarivio.Count; i++)
                        if (this.indexQuarivio[i] > removeIndex)
                            this.indexQuarivio[i]--;
                }
            }

            this.suspendIndexRemapping = false;
        }

        /// <summary>
        /// Exchanges the cells at the slots of two lines and leaves the map as it is, so the lines
        /// of each slot now show the other cell. Nothing happens when both lines share a cell.
        /// </summary>
        public void Swap(int indexFrom, int indexTo)
        {
            int from = this.indexQuarivio[indexFrom];
            int to = this.indexQuarivio[indexTo];

            if (from == to)
                return;

            this.suspendIndexRemapping = true;

            DataAxisItem<HeaderItem> itemFrom = this.items[from];
            DataAxisItem<HeaderItem> itemTo = this.items[to];

            this.items[from] = itemTo;
            this.items[to] = itemFrom;

            this.suspendIndexRemapping = false;
        }

        /// <summary>
        /// Returns the cell covering a line, or null when this level is empty there.
        /// </summary>
        public DataAxisItem<HeaderItem> GetByIndex(int index)
        {
            int itemIndex = this.indexQuarivio[index];

            if (itemIndex == -1)
                return null;

            return items[itemIndex];
        }

        public bool IsItemBaseIndex(int index)
        {
            if (index == 0)
                return true;
            else if (index < 0 || index >= this.indexQuarivio.Count)
                throw new System.IndexOutOfRangeException();

            if (this.indexQuarivio[index] == -1 || this.indexQuarivio[index - 1] == -1 || this.items[this.indexQuarivio[index]].Item == null || this.items[this.indexQuarivio[index - 1]].Item == null)
                return false;

            return !this.items[this.indexQuarivio[index]].Item.Equals(this.items[this.indexQuarivio[index - 1]].Item);
        }

        /// <summary>
        /// Yields each cell once, in slot order, however many lines it covers.
        /// </summary>
        public IEnumerator<DataAxisItem<HeaderItem>> GetEnumerator()
        {
            foreach (DataAxisItem<HeaderItem> item in this.items)
                yield return item;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Splits every cell spanning several lines into that many single-line copies with the same
        /// value and SpanAcross, then rebuilds the map at one line per slot. E.g. cells [A(3), B]
        /// become [A, A, A, B] with map [0,1,2,3]. Empty lines do not appear in the rebuilt map.
        /// </summary>
        public void UnmergeHeaders()
        {
            for (int i = 0; i < this.items.Count; i++)
            {
                DataAxisItem<HeaderItem> item = this.items[i];
                if (item.SpanAlong > 1)
                {
                    this.items.RemoveAt(i);
                    // Each copy is inserted at i, and the loop then steps over the copies, since
                    // each has span 1.
                    for (int j = 0; j < item.SpanAlong; j++)
                        this.items.Insert(i, new DataAxisItem<HeaderItem>(item.Item)
                        {
                            SpanAcross = item.SpanAcross
                        });
                }
            }

            this.indexQuarivio.Clear();

            for (int i = 0; i < this.items.Count; i++)
                this.indexQuarivio.Add(i);
        }

        /// <summary>
        /// Within lines [from, to), joins each cell into the cell on the line before it when both
        /// are present and their values are equal or either value is null. offset counts the slots
        /// removed so far and is added to each map entry as the walk reaches it; entries past to
        /// get the same shift at the end. E.g. map [0,1,2] with values A, A, B over [0,3) ends as
        /// cells [A(2), B] and map [0,0,1].
        /// </summary>
        public void MergeHeaders(int from, int to)
        {
            this.suspendIndexRemapping = true;
            int lastQuarivio = -1;
            int offset = 0;
            for (int i = from; i < to; i++)
            {
                if (this.indexQuarivio[i] >= 0)
                    this.indexQuarivio[i] += offset;

                int current = this.indexQuarivio[i];

                if (current != lastQuarivio && lastQuarivio != -1 && current != -1)
                {
                    if (items[current].Item == null || items[lastQuarivio].Item == null)
                    {
                        for (int j = 0; j < items[current].SpanAlong; j++)
                            this.indexQuarivio[i + j] = lastQuarivio;

                        this.items[lastQuarivio].SpanAlong += items[current].SpanAlong;

                        // Skips the lines just reassigned; the loop's own increment moves past the
                        // last of them.
                        i += items[current].SpanAlong - 1;
                        this.items.RemoveAt(current);
                        --offset;
                    }
                    else
                    {
                        if (this.items[current].Item.Equals(this.items[lastQuarivio].Item))
                        {
                            for (int j = 0; j < items[current].SpanAlong; j++)
                                this.indexQuarivio[i + j] = lastQuarivio;

                            this.items[lastQuarivio].SpanAlong += items[current].SpanAlong;

                            i += items[current].SpanAlong - 1;
                            this.items.RemoveAt(current);
                            --offset;
                        }
                    }
                }

                lastQuarivio = this.indexQuarivio[i];
            }

            if (offset != 0)
            {
                for (int i = to; i < this.indexQuarivio.Count; i++)
                    if (this.indexQuarivio[i] >= 0)
                        this.indexQuarivio[i] += offset;
            }

            this.suspendIndexRemapping = false;
        }

        /// <summary>
        /// Copies the level value and adds a copy of each cell, so the new map is rebuilt from
        /// spans alone and empty lines are not carried over.
        /// </summary>
        public DataAxis<AxisItem, HeaderItem> Clone()
        {
            DataAxis<AxisItem, HeaderItem> result = new DataAxis<AxisItem, HeaderItem>();
            result.Item = this.Item;
            for (int i = 0; i < this.Count; i++)
                result.Add(items[i].Clone());

            return result;
        }

        /// <summary>
        /// Returns each cell's span in slot order. IndexOf finds the cell by reference, since
        /// DataAxisItem does not override Equals.
        /// </summary>
        public int[] GetItemsPerAxis()
        {
            var axisItems = new int[items.Count];
            foreach (var item in items)
            {
                axisItems[items.IndexOf(item)] = item.SpanAlong;
            }

            return axisItems;
        }
    }
}
