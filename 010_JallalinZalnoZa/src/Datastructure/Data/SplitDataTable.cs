/*
 * Splits a raw, id-keyed DataTable into one StructuredDataTable per measure, with headers resolved
 * to SplitItem and MemberItem objects. The constructor unifies both dimensions and locates the
 * measure level, checking columns before rows. It then copies each measure's columns or rows into
 * a compact table in Tables, keyed by measure id. Output tables are registered per measure clone
 * in OutputTables, either empty or seeded from Tables. updateSortValues reads those output tables
 * to fill the sort statistics on header items.
 */
using WelleLia.CubeBrowser.Data;
using Jallalin.ZalnoZa.DataView.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jallalin.ZalnoZa.Datastructure.Data
{
    public class SplitDataTable
    {
        public Dictionary<uint, StructuredDataTable> Tables { get; set; }

        public Dictionary<Guid, StructuredDataTable> OutputTables { get; set; }

        public List<MeasureField> MeasureFields { get; set; }

        public DataDimension<SplitItem, MemberItem> ColDim { get; set; }
        public DataDimension<SplitItem, MemberItem> RowDim { get; set; }

        public bool ValuesOnColumns { get; set; }

        public int ValuesLevel { get; set; }

        public SplitDataTable(List<SplitItem> rows, List<SplitItem> columns, DataTable<uint, uint> dataTable)
        {
            Dictionary<uint, StructuredDataTable> tables = new Dictionary<uint, StructuredDataTable>();
            List<MeasureField> mfl = new List<MeasureField>();

            DataDimension<SplitItem, MemberItem> colDim = unifyDimension(columns, dataTable.ColDim, mfl);
            DataDimension<SplitItem, MemberItem> rowDim = unifyDimension(rows, dataTable.RowDim, mfl);

            // If neither dimension has a measure level, ValuesOnColumns stays false and
            // ValuesLevel keeps its default of 0.
            this.ValuesOnColumns = false;

            // The first measure level on columns wins; rows are searched only when columns have
            // none.
            for (int i = 0; i < colDim.LevelCount; i++)
            {
                if (colDim.AxisList[i].Item is MeasureInterfaceSplitField)
                {
                    this.ValuesOnColumns = true;
                    this.ValuesLevel = i;
                    break;
                }
            }

            if (this.ValuesOnColumns == false)
            {
                for (int i = 0; i < rowDim.LevelCount; i++)
                {
                    if (rowDim.AxisList[i].Item is MeasureInterfaceSplitField)
                    {
                        this.ValuesLevel = i;
                        break;
                    }
                }
            }

            // For each measure, only the input columns (values on columns) or rows (values on
            // rows) whose measure-level id equals mf.Id are copied, packed into consecutive output
            // positions. Example: input columns for m1, m2, m1, m2 put input columns 0 and 2 into
            // columns 0 and 1 of the m1 table.
            foreach (MeasureField mf in mfl)
            {
                StructuredDataTable newTable = new StructuredDataTable(colDim, rowDim, this.ValuesOnColumns, this.ValuesLevel);

                int inputWidth = dataTable.Width;
                int inputHeight = dataTable.Height;

                int outputX = 0;
                int outputY = 0;

                for (int x = 0; x < inputWidth; x++)
                {
                    // outputY restarts for every kept column, while outputX advances only on kept
                    // columns.
                    if (this.ValuesOnColumns == false || mf.Id == dataTable.ColDim[ValuesLevel, x].Item)
                    {
                        outputY = 0;

                        for (int y = 0; y < inputHeight; y++)
                        {
                            if (this.ValuesOnColumns || mf.Id == dataTable.RowDim[ValuesLevel, y].Item)
                            {
                                newTable[outputX, outputY] = dataTable[x, y];

                                outputY++;
                            }
                        }

                        outputX++;
                    }
                }

                tables[mf.Id] = newTable;
            }

            Tables = tables;
            MeasureFields = mfl;
            ColDim = colDim;
            RowDim = rowDim;
            OutputTables = new Dictionary<Guid, StructuredDataTable>();
        }

        /// <summary>
        /// Registers an empty table with the shared dimensions under the measure's clone id and
        /// appends the measure to MeasureFields. A repeated clone id replaces the earlier table in
        /// OutputTables, while MeasureFields gets the measure again.
        /// </summary>
        public StructuredDataTable CreateOutputFor(MeasureField mf)
        {
            StructuredDataTable outTable = new StructuredDataTable(ColDim, RowDim, ValuesOnColumns, ValuesLevel);
            OutputTables[mf.CloneID] = outTable;
            this.MeasureFields.Add(mf);
            return outTable;
        }

        /// <summary>
        /// Tables is keyed by measure id, not clone id, so every clone of one measure is seeded
        /// with a copy of the same split values. With no split table for that id, the output stays
        /// empty.
        /// </summary>
        public StructuredDataTable CreateOutputWithDataFor(MeasureField mf)
        {
            StructuredDataTable outTable = CreateOutputFor(mf);

            uint i = mf.Id;

            if (Tables.ContainsKey(i))
            {
                StructuredDataTable inTable = Tables[i];

                for (int y = 0; y < inTable.Height; y++)
                {
                    for (int x = 0; x < inTable.Width; x++)
                    {
                        outTable[x, y] = inTable[x, y];
                    }
                }
            }

            return outTable;
        }

        public void ForceTo(SplitDataTable template)
        {

        }

        /// <summary>
        /// Turns an id-based dimension into one with SplitItem headers and adds each measure found
        /// on a measure level to measureFields, skipping measures already listed. When fieldList is
        /// empty, every level gets a new default SplitItem; otherwise fieldList needs an entry for
        /// each input level.
        /// </summary>
        static DataDimension<SplitItem, MemberItem> unifyDimension(List<SplitItem> fieldList, DataDimension<uint, uint> inputDim, List<MeasureField> measureFields)
        {
            DataDimension<SplitItem, MemberItem> outputDim = new DataDimension<SplitItem, MemberItem>();

            bool mvl = false;
            int mvi = 0;

            for (int i = 0; i < inputDim.LevelCount; i++)
            {
                SplitItem splitItem = fieldList.Count == 0 ? new SplitItem() : fieldList[i];
                DataAxis<uint, uint> axis = inputDim.AxisList[i];
                DataAxis<SplitItem, MemberItem> outAxis = new DataAxis<SplitItem, MemberItem> { Item = splitItem };

                outputDim.AxisList.Add(outAxis);

                if (splitItem is MeasureInterfaceSplitField)
                {
                    mvl = true;
                    mvi = i;

                    for (int x = 0; x < axis.Count; x++)
                    {
                        MeasureField mf = ((MemberMeasureFieldProxy)splitItem.GetMember(axis[x].Item)).MeasureField;

                        if (measureFields.Contains(mf))
                        {
                            // This can never happen right now
                            // Only one split field per axis is allowed
                            // If we also check that fields don't exist on both axis,
                            // We can remove this code
                            continue;
                        }

                        measureFields.Add(mf);
                    }
                }
            }

            // With no indices, the axes are returned with their split items but without headers.
            if (inputDim.IndexCount == 0)
            {
                return outputDim;
            }

            // Unify axis values to avoid duplication.
            Dictionary<UintArray, MemberItem> rowAxisLookup = new Dictionary<UintArray, MemberItem>();

            // With a measure level, only indices whose measure member equals that of index 0 are
            // kept, so the headers describe one measure's block and the per-measure tables can
            // share them.
            uint firstMeasureValue = 0;

            if (mvl)
            {
                firstMeasureValue = inputDim.AxisList[mvi].GetByIndex(0).Item;
            }

            for (int i = 0; i < inputDim.IndexCount; i++)
            {
                if (mvl == false || inputDim.AxisList[mvi].GetByIndex(i).Item == firstMeasureValue)
                {
                    UintArray memberArray = new UintArray();

                    for (int currentLevel = 0; currentLevel < inputDim.LevelCount; currentLevel++)
                    {
                        DataAxis<uint, uint> inputAxis = inputDim.AxisList[currentLevel];
                        DataAxis<SplitItem, MemberItem> outputAxis = outputDim.AxisList[currentLevel];
                        SplitItem sp = outputAxis.Item;
                        DataAxisItem<uint> axisItem = inputAxis.GetByIndex(i);

                        MemberItem aux = null;

                        // The measure level gets a null item. Other levels look up their
                        // MemberItem by the member ids from level 0 down to this level, so all
                        // indices under the same header path reuse one instance. A member that
                        // GetMember cannot resolve also leaves a null item and adds no id to the
                        // path.
                        if (mvl == false || currentLevel != mvi) // Measure fields not considered when unifyng
                        {
                            MemberField mf = sp.GetMember(axisItem.Item);

                            if (mf != null)
                            {
                                memberArray += mf.Id;

                                if (!rowAxisLookup.TryGetValue(memberArray, out aux))
                                {
                                    aux = new MemberItem(mf);
                                    rowAxisLookup[memberArray] = aux;
                                }
                            }
                        }

                        // Each kept index becomes one header of span 1 along the axis, with
                        // SpanAcross copied from the input.
                        outputAxis.Add(new DataAxisItem<MemberItem> { Item = aux, SpanAcross = axisItem.SpanAcross, SpanAlong = 1 });
                    }
                }
            }

            return outputDim;
        }

        /// <summary>
        /// For every level of main whose sorting names a measure that has an output table,
        /// recomputes the sort statistics of that level's items from all cells of that table: sum,
        /// count of non-NaN cells, minimum, maximum and a percentile. reversed is set for rows,
        /// since tables are indexed column first. Because a MemberItem can occupy several indices,
        /// it gathers the cells of all of them; a header over three columns sums all their cells.
        /// </summary>
        private void updateSortValues(DataDimension<SplitItem, MemberItem> main, DataDimension<SplitItem, MemberItem> second, MeasureField mf, bool reversed)
        {
            for (int i = 0; i < main.LevelCount; i++)
            {
                SplitItem x = main.AxisList[i].Item;

                if (x.Sorting.ValueSortData != null && OutputTables.ContainsKey(((MeasureField)x.Sorting.ValueSortData).CloneID))
                {
                    // Items that no non-NaN cell reaches keep these reset values, such as
                    // SortPercentile 1 and SortMinValue float.MaxValue.
                    for (int z = 0; z < main.IndexCount; z++)
                    {
                        main[i, z].Item.SortValue = 0;
                        main[i, z].Item.SortCount = 0;
                        main[i, z].Item.SortMinValue = float.MaxValue;
                        main[i, z].Item.SortMaxValue = float.MinValue;
                        main[i, z].Item.SortPercentile = 1;
                    }

                    // Keyed as object, so items match by reference: MemberItem equality compares
                    // member ids, and the same member under other parents is another item.
                    Dictionary<object, List<float>> percentileLists = new Dictionary<object, List<float>>();

                    for (int y = 0; y < second.IndexCount; y++)
                    {
                        for (int z = 0; z < main.IndexCount; z++)
                        {
                            float v = 0;

                            if (reversed)
                            {
                                v = OutputTables[((MeasureField)x.Sorting.ValueSortData).CloneID][y, z];
                            }
                            else
                            {
                                v = OutputTables[((MeasureField)x.Sorting.ValueSortData).CloneID][z, y];
                            }

                            if (float.IsNaN(v))
                            {
                                continue;
                            }

                            main[i, z].Item.SortValue += v;

                            if (percentileLists.ContainsKey(main[i, z].Item))
                            {
                                percentileLists[main[i, z].Item].Add(v);
                            }
                            else
                            {
                                percentileLists.Add(main[i, z].Item, new List<float>() { v });
                            }

                            main[i, z].Item.SortMaxValue = System.Math.Max(main[i, z].Item.SortMaxValue, v);
                            main[i, z].Item.SortMinValue = System.Math.Min(main[i, z].Item.SortMinValue, v);

                            main[i, z].Item.SortCount++;
                        }
                    }

                    foreach (var kvp in percentileLists)
                    {
                        MemberItem item = (MemberItem)kvp.Key;
                        List<float> percentileList = kvp.Value;

                        percentileList.Sort();

                        // The percentile is the sorted value at index ceil(n * factor / 100) - 1.
                        // Example: 10 values with factor 90 give index 8, the ninth smallest;
                        // factor 0 gives -1, which is clamped to 0, the minimum.
                        float percentile = x.Sorting.PercentileFactor;

                        // No checks to see if the percentile factor is honorable, i.e. 0-100,
                        // because the divisions just get fucked up.

                        int idx = (int)System.Math.Ceiling(percentileList.Count * (percentile / 100.0)) - 1;

                        if (idx < 0)
                        {
                            idx = 0; // Sort by min value
                        }

                        item.SortPercentile = percentileList[idx];
                    }
                }
            }
        }

        public void UpdateSortValuesOnCol()
        {
            updateSortValues(ColDim, RowDim, null, false);
        }

        public void UpdateSortValuesOnCol(MeasureField mf)
        {
            updateSortValues(ColDim, RowDim, mf, false);
        }

        public void UpdateSortValuesOnRow()
        {
            updateSortValues(RowDim, ColDim, null, true);
        }

        public void UpdateSortValuesOnRow(MeasureField mf)
        {
            updateSortValues(RowDim, ColDim, mf, true);
        }
    }
}
