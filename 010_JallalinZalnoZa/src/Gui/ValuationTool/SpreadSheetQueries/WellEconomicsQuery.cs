/*
 * Builds a table request for the economics measures of shale assets. When an interpolating factor
 * is given, it also rewrites the nominal and real columns from five scenario cases per cell.
 * createPackage lays out the column dimension for each shale asset and requests the measures,
 * adding ten scenario measures when the factor is set, and filters by the commerciality split.
 * processPackage groups each row's columns by asset and economics category and overwrites the
 * target cells with the factor's result. It then forces the table back to the requested layout, so
 * createPackage must run first because it sets the column dimension that processPackage reuses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jallalin.ZalnoZa.Datastructure;
using WelleLia.CubeBrowser.Data;
using WelleLia.CubeBrowser.Package;

namespace Jallalin.ZalnoZa.Gui.ValuationTool.SpreadSheetQueries
{
    public class WellEconomicsQuery : SpreadSheetQuery
    {
        /// <summary>
        /// Keyed by asset item; only entries whose Shale flag is set get columns in the request.
        /// </summary>
        private readonly Dictionary<int, ValuationToolAssetInfo> _assetInfos;
        private readonly ValuationToolItemIDs _uvtIDs;
        /// <summary>
        /// Assigned in createPackage and read again in processPackage when forcing the column
        /// layout, so it stays null until a package has been created.
        /// </summary>
        private DataDimension wellCountDimension;
        private InterpolatedMeasureField _factor;
        private PackedSplitField _commercialitySplitField;

        public WellEconomicsQuery(Dictionary<int, ValuationToolAssetInfo> assetInfos, PackedSplitField commercialitySplitField, ValuationToolItemIDs uvtIDs, MeasureField factor) : base("Well Economics package")
        {
            _assetInfos = assetInfos;
            _uvtIDs = uvtIDs;
            // A factor that is not an InterpolatedMeasureField yields null, and null turns off the
            // scenario recalculation.
            _factor = factor as InterpolatedMeasureField;
            _commercialitySplitField = commercialitySplitField;
        }

        protected override TableRequestPackage createPackage()
        {
            // With no shale asset there is nothing to request, and null is returned instead of a
            // package.
            if (_assetInfos.Count(r => r.Value.Shale) == 0) return null;
            // The column dimension has three axes: asset, an axis headed by the NULL item, and
            // economics category.
            wellCountDimension = new DataDimension();
            wellCountDimension.AxisList.Add(new DataAxis { Item = _uvtIDs.Asset });
            wellCountDimension.AxisList.Add(new DataAxis { Item = _uvtIDs.NULL});
            wellCountDimension.AxisList.Add(new DataAxis { Item = _uvtIDs.EconomicsCategory});
            foreach (var assetInfo in _assetInfos)
            {
                if (assetInfo.Value.Shale)
                {
                    // Each shale asset spans 6 columns. Two axis 1 items of span 3 each sit over
                    // three opex categories on axis 2, which is why the same three categories are
                    // added twice: once under nominal and once under real.
                    wellCountDimension.AddItem(new DataAxisItem { Item = (uint)assetInfo.Key, SpanAlong = 6 }, 0);
                    wellCountDimension.AddItem(new DataAxisItem { Item = _uvtIDs.EconomicsPrBblNominal, SpanAlong = 3 }, 1);
                    wellCountDimension.AddItem(new DataAxisItem { Item = _uvtIDs.EconomicsPrBblReal, SpanAlong = 3 }, 1);
                    wellCountDimension.AddItem(new DataAxisItem { Item = _uvtIDs.SGAOpex, }, 2);
                    wellCountDimension.AddItem(new DataAxisItem { Item = _uvtIDs.TransportationOpex }, 2);
                    wellCountDimension.AddItem(new DataAxisItem { Item = _uvtIDs.ProductionOpex }, 2);
                    wellCountDimension.AddItem(new DataAxisItem { Item = _uvtIDs.SGAOpex }, 2);
                    wellCountDimension.AddItem(new DataAxisItem { Item = _uvtIDs.TransportationOpex }, 2);
                    wellCountDimension.AddItem(new DataAxisItem { Item = _uvtIDs.ProductionOpex }, 2);
                }
            }

            // The row dimension is the inherited rowDimension; only the columns are built here.
            var package = new TableRequestPackage(wellCountDimension, rowDimension);
            package.Values.Add(new PackedValueField(_uvtIDs.EconomicsPrBblNominal));
            package.Values.Add(new PackedValueField(_uvtIDs.EconomicsPrBblReal));
            // The ten scenario measures, five nominal and then five real, are requested only when
            // processPackage will recompute from them.
            if (_factor != null)
            {
                package.Values.Add(new PackedValueField(_uvtIDs.EconomicsPrBblLowLowCase));
                package.Values.Add(new PackedValueField(_uvtIDs.EconomicsPrBblLowCase));
                package.Values.Add(new PackedValueField(_uvtIDs.EconomicsPrBblMidLowCase));
                package.Values.Add(new PackedValueField(_uvtIDs.EconomicsPrBblMidCase));
                package.Values.Add(new PackedValueField(_uvtIDs.EconomicsPrBblHighCase));
                
                package.Values.Add(new PackedValueField(_uvtIDs.EconomicsPrBblLowLowCaseReal));
                package.Values.Add(new PackedValueField(_uvtIDs.EconomicsPrBblLowCaseReal));
                package.Values.Add(new PackedValueField(_uvtIDs.EconomicsPrBblMidLowCaseReal));
                package.Values.Add(new PackedValueField(_uvtIDs.EconomicsPrBblMidCaseReal));
                package.Values.Add(new PackedValueField(_uvtIDs.EconomicsPrBblHighCaseReal));
            }
            package.Filters.Add(_commercialitySplitField);
            return package;
        }

        protected override object processPackage(DataTable dataTable)
        {
            if (_factor != null)
            {
                // Each row is handled on its own, with a fresh grouping built per row.
                for (int rowIndex = 0; rowIndex < dataTable.Height; rowIndex++)
                {
                    // Per key, slots 0 and 6 hold the column indexes, stored as floats, of the
                    // nominal and real target cells. Slots 1 to 5 and 7 to 11 hold the nominal and
                    // real scenario values in low-low, low, mid-low, mid, high order.
                    Dictionary<string, float[]> keyValuePairs = new Dictionary<string, float[]>();
                    for (int colIndex = 0; colIndex < dataTable.Width; colIndex++)
                    {
                        // Columns that share an asset and a category share a key. For example,
                        // asset 17 with category item 42 gives "17 42", so the nominal and real
                        // columns of that pair fill one array.
                        string key = dataTable.ColDim[0, colIndex].Item + " " + dataTable.ColDim[2, colIndex].Item;
                        if (!keyValuePairs.ContainsKey(key))
                        {
                            keyValuePairs.Add(key, new float[12]);
                        }
                        
                        if (dataTable.ColDim[1, colIndex].Item == _uvtIDs.EconomicsPrBblBaseCase)
                        {
                            // Stores the column index rather than the cell value; it is cast back
                            // to int when writing the result.
                            keyValuePairs[key][0] = colIndex;
                        }
                        else if (dataTable.ColDim[1, colIndex].Item == _uvtIDs.EconomicsPrBblLowLowCase)
                        {
                            keyValuePairs[key][1] = dataTable[colIndex, rowIndex];
                        }
                        else if (dataTable.ColDim[1, colIndex].Item == _uvtIDs.EconomicsPrBblLowCase)
                        {
                            keyValuePairs[key][2] = dataTable[colIndex, rowIndex];

                        }
                        else if (dataTable.ColDim[1, colIndex].Item == _uvtIDs.EconomicsPrBblMidLowCase)
                        {
                            keyValuePairs[key][3] = dataTable[colIndex, rowIndex];

                        }
                        else if (dataTable.ColDim[1, colIndex].Item == _uvtIDs.EconomicsPrBblMidCase)
                        {
                            keyValuePairs[key][4] = dataTable[colIndex, rowIndex];
                        }
                        else if (dataTable.ColDim[1, colIndex].Item == _uvtIDs.EconomicsPrBblHighCase)
                        {
                            keyValuePairs[key][5] = dataTable[colIndex, rowIndex];
                        }
                        else if (dataTable.ColDim[1, colIndex].Item == _uvtIDs.EconomicsPrBblBaseCaseReal)
                        {
                            // As with slot 0, the real target is recorded as a column index.
                            keyValuePairs[key][6] = colIndex;
                        }
                        else if (dataTable.ColDim[1, colIndex].Item == _uvtIDs.EconomicsPrBblLowLowCaseReal)
                        {
                            keyValuePairs[key][7] = dataTable[colIndex, rowIndex];
                        }
                        else if (dataTable.ColDim[1, colIndex].Item == _uvtIDs.EconomicsPrBblLowCaseReal)
                        {
                            keyValuePairs[key][8] = dataTable[colIndex, rowIndex];

                        }
                        else if (dataTable.ColDim[1, colIndex].Item == _uvtIDs.EconomicsPrBblMidLowCaseReal)
                        {
                            keyValuePairs[key][9] = dataTable[colIndex, rowIndex];

                        }
                        else if (dataTable.ColDim[1, colIndex].Item == _uvtIDs.EconomicsPrBblMidCaseReal)
                        {
                            keyValuePairs[key][10] = dataTable[colIndex, rowIndex];
                        }
                        else if (dataTable.ColDim[1, colIndex].Item == _uvtIDs.EconomicsPrBblHighCaseReal)
                        {
                            keyValuePairs[key][11] = dataTable[colIndex, rowIndex];
                        }
                        else if (dataTable.ColDim[1, colIndex].Item == _uvtIDs.EconomicsPrBblReal)
                        {
                            // The plain real measure also marks slot 6, so the real target is
                            // found whether a column carries the base-case real item or the plain
                            // real item.
                            keyValuePairs[key][6] = colIndex;
                        }
                        else
                        {
                            // Any axis 1 item not listed above, such as the plain nominal
                            // measure, is taken as the column to overwrite for slot 0.
                            keyValuePairs[key][0] = colIndex;
                        }
                    }

                    foreach (KeyValuePair<string, float[]> keyValuePair in keyValuePairs)
                    {
                        // Float holds whole numbers exactly up to 16,777,216, so the round trip
                        // from column index to float and back to int returns the same index.
                        int colIndexBase = (int)keyValuePair.Value[0];
                        int colIndexBaseReal = (int)keyValuePair.Value[6];

                        // Skip(1).Take(5) passes slots 1 to 5, the five nominal scenario values,
                        // and the factor's result replaces the nominal target cell in this row.
                        dataTable[colIndexBase, rowIndex] =
                            _factor.PerformCalculation(keyValuePair.Value.Skip(1).Take(5).ToArray());
                        // Skip(7).Take(5) passes slots 7 to 11, the five real scenario values, in
                        // the same case order as the nominal call.
                        dataTable[colIndexBaseReal, rowIndex] =
                            _factor.PerformCalculation(keyValuePair.Value.Skip(7).Take(5).ToArray());
                    }
                }
            }

            // Runs with or without the factor and reapplies the layout from the last createPackage
            // call to the returned table.
            dataTable.ColDim.ForceTo(wellCountDimension);
            dataTable.RowDim.ForceTo(rowDimension);
            // The same table object is returned, with its cells changed in place when the factor
            // is set.
            return dataTable;
        }
    }
}
