/*
 * Builds one table holding every requested measure side by side. The measure level of the split
 * table's column or row dimension is expanded into one header per MeasureField, and each cell is
 * copied from that measure's output table. Create drives this through the recursive fillDimension,
 * then maps each output index back to its position within the measure's own table. CollapseFields,
 * CollapseSpecificField and AddTotals then work on the result through the base StructuredDataTable
 * methods, passing the values level to whichever axis holds it.
 */
using WelleLia.CubeBrowser.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jallalin.ZalnoZa.Datastructure.Data
{
    class ResultDataTable : StructuredDataTable
    {
        private Dictionary<uint, StructuredDataTable> subTables = new Dictionary<uint, StructuredDataTable>();

        /// <summary>
        /// Copies every axis into outputDim with new axis items that keep the same MemberItem
        /// references and spans.
        /// </summary>
        static void cloneDimension(DataDimension<SplitItem, MemberItem> inputDim, DataDimension<SplitItem, MemberItem> outputDim)
        {
            for (int i = 0; i < inputDim.LevelCount; i++)
            {
                DataAxis<SplitItem, MemberItem> axis = inputDim.AxisList[i];
                SplitItem splitItem = axis.Item;

                DataAxis<SplitItem, MemberItem> newAxis = new DataAxis<SplitItem, MemberItem> { Item = splitItem };

                foreach (DataAxisItem<MemberItem> item in axis)
                {
                    newAxis.Add(new DataAxisItem<MemberItem> { Item = item.Item, SpanAcross = item.SpanAcross, SpanAlong = item.SpanAlong });
                }

                outputDim.AxisList.Add(newAxis);
            }
        }

        /// <summary>
        /// Creates empty axes with the same split items, then fills them from level 0 over all
        /// indices of the input.
        /// </summary>
        static void fillDimension(DataDimension<SplitItem, MemberItem> input, DataDimension<SplitItem, MemberItem> output, List<MeasureField> values)
        {
            foreach (DataAxis<SplitItem, MemberItem> splitAxis in input.AxisList)
            {
                output.AxisList.Add(new DataAxis<SplitItem, MemberItem> { Item = splitAxis.Item });
            }

            fillDimension(input, output, values, 0, 0, input.IndexCount);
        }

        /// <summary>
        /// Returns how many leaf indices the items in the range from..to expand to at this level
        /// and below; past the last level each index counts as 1. Items are appended depth first,
        /// so deeper axes receive children in their parents' order. At the measure level each input
        /// item yields one proxy item per entry in values, each repeating the whole subtree.
        /// Example: region A over one measure index with values v1 and v2 gives v1 and v2 with span
        /// 1 and A with span 2.
        /// </summary>
        static int fillDimension(DataDimension<SplitItem, MemberItem> input, DataDimension<SplitItem, MemberItem> output, List<MeasureField> values, int level, int from, int to)
        {
            if (level >= input.LevelCount)
            {
                return 1;
            }

            int numSpan = 0;

            // The step is the input item's SpanAlong, so each header is visited once even when it
            // covers several indices.
            for (int i = from; i < to; i += input[level, i].SpanAlong)
            {
                DataAxisItem<MemberItem> item = input[level, i];

                if (!(input.AxisList[level].Item is MeasureInterfaceSplitField)) // Regular member, not measure
                {
                    int span = fillDimension(input, output, values, level + 1, i, i + item.SpanAlong);
                    // SpanAlong is the expanded leaf count returned by the recursion, not the
                    // input span.
                    output.AxisList[level].Add(new DataAxisItem<MemberItem> { Item = item.Item, SpanAcross = 1, SpanAlong = span });
                    numSpan += span;
                }
                else
                {
                    foreach (MeasureField mf in values)
                    {
                        MemberField mf2 = new MemberMeasureFieldProxy(mf);

                        int span = fillDimension(input, output, values, level + 1, i, i + item.SpanAlong);

                        output.AxisList[level].Add(new DataAxisItem<MemberItem> { Item = new MemberItem(mf2), SpanAcross = 1, SpanAlong = span });
                        numSpan += span;
                    }
                }
            }

            return numSpan;
        }

        /// <summary>
        /// Column levels are collapsed before row levels; each axis gets the values level only if
        /// values sit on it, else its level count.
        /// </summary>
        public void CollapseFields()
        {
            for (int i = 0; i < ColDim.LevelCount; i++)
            {
                SplitItem splitItem = ColDim.AxisList[i].Item;

                if (splitItem.CollapseMode != CollapseMode.None)
                {
                    Collapse(true,
                                        new MemberItem(splitItem.CollapseMode, splitItem),
                                        i,
                                        ValuesOnColumns ? ValuesLevel : ColDim.LevelCount,
                                        splitItem.CollapseMode,
                                        false,
                                        splitItem.CollapseModePercentileFactor);
                }
            }


            for (int i = 0; i < RowDim.LevelCount; i++)
            {
                SplitItem splitItem = RowDim.AxisList[i].Item;

                if (splitItem.CollapseMode != CollapseMode.None)
                {
                    Collapse(false,
                                        new MemberItem(splitItem.CollapseMode, splitItem),
                                        i,
                                        !ValuesOnColumns ? ValuesLevel : RowDim.LevelCount,
                                        splitItem.CollapseMode,
                                        false,
                                        splitItem.CollapseModePercentileFactor);
                }
            }

        }

        /// <summary>
        /// Collapses only the listed column indices into collapsedColumnItem.
        /// </summary>
        public void CollapseSpecificField(MemberItem collapsedColumnItem, List<int> indices)
        {
            CollapseSpecific(true, collapsedColumnItem, indices);
        }

        /// <summary>
        /// The axis holding the values gets the overload that takes ValuesLevel, and the other axis
        /// gets the plain overload.
        /// </summary>
        public void AddTotals(bool rowTotals, bool rowSubTotals, bool colTotals, bool colSubTotals, List<MemberItem> ignoredColumns)
        {
            if (ValuesOnColumns)
            {
                AddColTotals(new MemberItem(), ValuesLevel, colTotals, colSubTotals, ignoredColumns);
                AddRowTotals(new MemberItem(), rowTotals, rowSubTotals);
            }
            else
            {
                AddColTotals(new MemberItem(), colTotals, colSubTotals, ignoredColumns);
                AddRowTotals(new MemberItem(), ValuesLevel, rowTotals, rowSubTotals);
            }
        }

        public static ResultDataTable Create(SplitDataTable dataTable, List<MeasureField> values)
        {
            ResultDataTable outputDataTable = new ResultDataTable();

            outputDataTable.ValuesLevel = dataTable.ValuesLevel;
            outputDataTable.ValuesOnColumns = dataTable.ValuesOnColumns;

            fillDimension(dataTable.ColDim, outputDataTable.ColDim, values);
            fillDimension(dataTable.RowDim, outputDataTable.RowDim, values);

            // Set up value table indices
            Dictionary<Guid, int> fieldIndices = new Dictionary<Guid, int>();

            // fieldIndices counts, per measure clone id, how many indices of that measure have
            // been seen on the values axis, which gives each index its position in that measure's
            // own table.
            foreach (MeasureField mf in values)
            {
                fieldIndices[mf.CloneID] = 0;
            }

            MeasureField mf2 = null;

            for (int x = 0; x < outputDataTable.ColDim.IndexCount; x++)
            {
                int valueIndexX = x;

                // With values on columns, column x maps to the count of earlier columns with the
                // same measure, and rows map one to one; columns m1, m2, m1, m2 map to 0, 0, 1, 1.
                if (dataTable.ValuesOnColumns)
                {
                    mf2 = ((MemberMeasureFieldProxy)(outputDataTable.ColDim[dataTable.ValuesLevel, x].Item.MemberField)).MeasureField;

                    valueIndexX = fieldIndices[mf2.CloneID];

                    fieldIndices[mf2.CloneID]++;
                }

                // With values on rows, the counters restart for every column, since each column
                // walks all rows again.
                if (!dataTable.ValuesOnColumns)
                {
                    foreach (Guid k in new List<Guid>(fieldIndices.Keys))
                    {
                        fieldIndices[k] = 0;
                    }
                }
                for (int y = 0; y < outputDataTable.RowDim.IndexCount; y++)
                {
                    int valueIndexY = y;

                    if (!dataTable.ValuesOnColumns)
                    {
                        mf2 = ((MemberMeasureFieldProxy)(outputDataTable.RowDim[dataTable.ValuesLevel, y].Item.MemberField)).MeasureField;

                        valueIndexY = fieldIndices[mf2.CloneID];

                        fieldIndices[mf2.CloneID]++;
                    }

                    StructuredDataTable ioTable;
                    // Cells whose measure has no output table are left unset.
                    if (dataTable.OutputTables.TryGetValue(mf2.CloneID, out ioTable))
                    {
                        outputDataTable[x, y] = ioTable[valueIndexX, valueIndexY];
                    }
                }
            }

            return outputDataTable;
        }
    }
}
