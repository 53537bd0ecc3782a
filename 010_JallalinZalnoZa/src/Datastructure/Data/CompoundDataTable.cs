/*
 * Holds one StructuredDataTable per output measure, keyed by the measure's clone Guid, and applies
 * row and column operations to every table at once. The constructor clones the split table's
 * outputs and gives them one shared column dimension, but it does not assign RowDim. The static
 * Unify gives every table of every compound table one shared row dimension and sets RowDim. It
 * must therefore run before EnforceFullTopRow or CollapseOnRows, which read RowDim.
 * EnforceFullTopRow adds split-definition members that got no data to a single-level row axis; the
 * filter and collapse methods forward to each table with its key or the values level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelleLia.CubeBrowser.Data;

namespace Jallalin.ZalnoZa.Datastructure.Data
{
    class CompoundDataTable
    {
        /// <summary>
        /// Above this many missing members, EnforceFullTopRow inserts them with one batched Insert
        /// call instead of one call per member.
        /// </summary>
        const int MULTIPLE_LINES_INSERT_THRESHOLD = 50000;

        public Dictionary<Guid, StructuredDataTable> Tables { get; set; }

        public List<MeasureField> MeasureFields { get; set; }

        public DataDimension<SplitItem, MemberItem> ColDim { get; set; }
        public DataDimension<SplitItem, MemberItem> RowDim { get; set; }

        /// <summary>
        /// ValuesOnColumns and ValuesLevel tell which axis carries the measure level and at which
        /// level index; both are copied from the source SplitDataTable.
        /// </summary>
        public bool ValuesOnColumns { get; set; }

        public int ValuesLevel { get; set; }

        public CompoundDataTable(SplitDataTable dataTable)
        {
            ValuesLevel = dataTable.ValuesLevel;
            ValuesOnColumns = dataTable.ValuesOnColumns;

            // A single clone is swapped into every cloned table, so all tables here use one column
            // dimension object.
            DataDimension<SplitItem, MemberItem> colDim = dataTable.ColDim.Clone();

            Tables = new Dictionary<Guid, StructuredDataTable>();

            foreach (var kvp in dataTable.OutputTables)
            {
                Tables[kvp.Key] = kvp.Value.Clone();
                Tables[kvp.Key].SwapColDimension(colDim);
            }

            this.ColDim = colDim;
        }

        /// <summary>
        /// Applies rules that enforce not leaving out elements from the top along the row axis,
        /// even if there would be no data in them.
        /// We always remove any elements not mentioned in the split definition.
        /// This method will make leading and/or trailing elements appear if they were in the split definition,
        /// but not given data by the report definition filters.
        /// </summary>
        public void EnforceFullTopRow(bool removeLeading, bool removeTrailing)
        {
            // Only a single-level row dimension is handled; with more levels the method does
            // nothing.
            if (RowDim.LevelCount == 1)
            {
                var axis = RowDim.AxisList[0];
                SplitItem item = axis.Item;
                if (removeLeading && removeTrailing && item.Name != "Year")
                {
                    // Rule is already enforced by the above code,
                    // so we just exit to save some performance.
                    // Only years currently need special treatment.
                    return;
                }

                // First, we identify members included in the report definition,
                // but currently not in the hierarchy.
                var memberIDs = new Dictionary<uint, bool>();

                // Included members start as true, then every member already on the axis is
                // overwritten to false, so after the filter below only members that are defined
                // but have no row remain.
                foreach (var f in item.IncludedMembers)
                {
                    memberIDs[f.Id] = true;
                }

                foreach (var axisItem in axis)
                {
                    memberIDs[axisItem.Item.MemberField.Id] = false;
                }

                // The first and last axis items bound the span that has data; reading the last
                // item needs at least one item on the axis.
                MemberItem lastRowItem = axis[axis.Count - 1].Item;

                var missingMembers = new List<List<MemberItem>>();

                memberIDs = memberIDs.Where(x => x.Value).ToDictionary(x => x.Key, x => x.Value);

                if (memberIDs.Count < MULTIPLE_LINES_INSERT_THRESHOLD)
                {
                    // Then, we add these elements one by one to the axis, with span 1
                    // But, if removeLeading or removeTrailing apply, remove missing members outside span that has been given data.
                    foreach (var kvp in memberIDs)
                    {
                        MemberItem m = new MemberItem(item.GetMember(kvp.Key));

                        // Example: the axis holds B, C, D and the definition includes A to E; with
                        // removeLeading only, A compares below B and is skipped, while E is
                        // inserted.
                        if (removeLeading && m.CompareTo(axis[0].Item) < 0)
                        {
                            continue;
                        }

                        if (removeTrailing && m.CompareTo(lastRowItem) > 0)
                        {
                            continue;
                        }

                        // Each member is appended at the end of the axis with span 1; SortHeaders
                        // later moves it into place.
                        RowDim.Insert(axis.Length, new List<MemberItem> { m });
                    }
                }
                else
                {
                    // Then, we add these elements one by one to the axis, with span 1
                    foreach (var kvp in memberIDs)
                    {
                        MemberItem m = new MemberItem(item.GetMember(kvp.Key));

                        if (removeLeading && m.CompareTo(axis[0].Item) < 0)
                        {
                            continue;
                        }

                        if (removeTrailing && m.CompareTo(lastRowItem) > 0)
                        {
                            continue;
                        }

                        missingMembers.Add(new List<MemberItem> { m });
                    }

                    // The whole batch goes in with one call at the end of the axis.
                    RowDim.Insert(axis.Length, missingMembers);
                }

                // And finally, we sort the headers so that all the ghost elements are placed correctly
                RowDim.SortHeaders();
            }
        }

        /// <summary>
        /// Each table is passed the Guid it is stored under.
        /// </summary>
        public void ApplyFiltersOnRow()
        {
            foreach (KeyValuePair<Guid, StructuredDataTable> kvp in Tables)
            {
                kvp.Value.ApplyFiltersOnRow(kvp.Key);
            }
        }

        public void ApplyFiltersOnCol()
        {
            foreach (KeyValuePair<Guid, StructuredDataTable> kvp in Tables)
            {
                kvp.Value.ApplyFiltersOnCol(kvp.Key);
            }
        }

        /// <summary>
        /// For each table, looks on the values level for the proxy member whose measure clone id
        /// equals the table's key. The split item at ValuesLevel must be a
        /// MeasureInterfaceSplitField, because the result of the as-cast is read directly.
        /// </summary>
        public void UpdateSortValuesOnRow()
        {
            foreach (KeyValuePair<Guid, StructuredDataTable> kvp in Tables)
            {
                MeasureInterfaceSplitField mis = null;

                if (ValuesOnColumns)
                {
                    mis = kvp.Value.ColDim.AxisList[ValuesLevel].Item as MeasureInterfaceSplitField;
                }
                else
                {
                    mis = kvp.Value.RowDim.AxisList[ValuesLevel].Item as MeasureInterfaceSplitField;
                }

                foreach (MemberField f in mis.IncludedMembers)
                {
                    if (f is MemberMeasureFieldProxy && ((MemberMeasureFieldProxy)f).MeasureField.CloneID == kvp.Key)
                    {
                        MeasureField measureField = ((MemberMeasureFieldProxy)f).MeasureField;
                        break;
                    }
                }
            }
        }

        public void UpdateSortValuesOnCol()
        {
            foreach (KeyValuePair<Guid, StructuredDataTable> kvp in Tables)
            {
                MeasureInterfaceSplitField mis = null;

                if (ValuesOnColumns)
                {
                    mis = kvp.Value.ColDim.AxisList[ValuesLevel].Item as MeasureInterfaceSplitField;
                }
                else
                {
                    mis = kvp.Value.RowDim.AxisList[ValuesLevel].Item as MeasureInterfaceSplitField;
                }

                foreach (MemberField f in mis.IncludedMembers)
                {
                    if (f is MemberMeasureFieldProxy && ((MemberMeasureFieldProxy)f).MeasureField.CloneID == kvp.Key)
                    {
                        MeasureField measureField = ((MemberMeasureFieldProxy)f).MeasureField;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// For each row level with a collapse mode, the tables collapse that level into a
        /// MemberItem built from the mode. The values level is passed only when values sit on rows;
        /// otherwise RowDim.LevelCount is passed, an index past every level.
        /// </summary>
        public void CollapseOnRows()
        {
            for (int i = 0; i < RowDim.LevelCount; i++)
            {
                SplitItem splitItem = RowDim.AxisList[i].Item;

                if (splitItem.CollapseMode != CollapseMode.None)
                {
                    foreach (KeyValuePair<Guid, StructuredDataTable> kvp in Tables)
                        kvp.Value.Collapse(false,
                                            new MemberItem(splitItem.CollapseMode, splitItem),
                                            i,
                                            !ValuesOnColumns ? ValuesLevel : RowDim.LevelCount,
                                            splitItem.CollapseMode,
                                            true,
                                            splitItem.CollapseModePercentileFactor);
                }
            }
        }

        /// <summary>
        /// Mirrors CollapseOnRows for column levels: the values level is passed only when values
        /// sit on columns, otherwise ColDim.LevelCount.
        /// </summary>
        public void CollapseOnCols()
        {
            for (int i = 0; i < ColDim.LevelCount; i++)
            {
                SplitItem splitItem = ColDim.AxisList[i].Item;

                if (splitItem.CollapseMode != CollapseMode.None)
                {
                    foreach (KeyValuePair<Guid, StructuredDataTable> kvp in Tables)
                    {
                        kvp.Value.Collapse(true,
                                            new MemberItem(splitItem.CollapseMode, splitItem),
                                            i,
                                            ValuesOnColumns ? ValuesLevel : ColDim.LevelCount,
                                            splitItem.CollapseMode,
                                            true,
                                            splitItem.CollapseModePercentileFactor);

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Builds one row dimension from the level split items of the first StructuredDataTable
        /// met. It swaps that dimension into every table of every compound table and assigns it as
        /// each compound table's RowDim. The flag named first is set after that copy, so later
        /// tables only swap.
        /// </summary>
        public static void Unify(CompoundDataTable[] tables)
        {
            DataDimension<SplitItem, MemberItem> rowDim = new DataDimension<SplitItem, MemberItem>();
            bool first = false;

            foreach (CompoundDataTable dataTable in tables)
            {
                foreach (KeyValuePair<Guid, StructuredDataTable> kvp in dataTable.Tables)
                {
                    if (!first)
                    {
                        foreach (DataAxis<SplitItem, MemberItem> axis in kvp.Value.RowDim.AxisList)
                        {
                            rowDim.AxisList.Add(new DataAxis<SplitItem, MemberItem> { Item = axis.Item });
                        }

                        first = true;
                    }

                    kvp.Value.SwapRowDimension(rowDim);
                }

                dataTable.RowDim = rowDim;
            }

            // Merge is done to avoid the "panel splitting" problem,
            // but headers are not sorted, letting templates choose
            // if they want to sort them by different rules.
            rowDim.MergeHeaders();
        }
    }
}
