/*
 * Builds a data request for shale economics, one block of columns per shale asset split into
 * nominal and real halves over seven cost categories, then reshapes the returned table.
 * createPackage fills the ecoDimension field and the value list, and processPackage later forces
 * the table back onto that same dimension, so createPackage must run first on the instance. When a
 * factor is set, extra low-to-high case values are requested, and processPackage overwrites each
 * nominal and real column with the factor's interpolation of those five cases.
 */
using WelleLia.CubeBrowser.Data;
using WelleLia.CubeBrowser.Package;
using System.Collections.Generic;
using System.Linq;
using Jallalin.ZalnoZa.Datastructure;

namespace Jallalin.ZalnoZa.Gui.ValuationTool.SpreadSheetQueries
{
    public class EconomicsShaleQuery : SpreadSheetQuery
    {
        /// <summary>
        /// Set only in createPackage and read again in processPackage, so it carries the column
        /// layout between the two calls.
        /// </summary>
        private DataDimension ecoDimension;
        private readonly Dictionary<int, ValuationToolAssetInfo> _assetInfos;
        private readonly PackedSplitField _commercialitySplitField;
        private readonly ValuationToolItemIDs _uvtIDs;
        private InterpolatedMeasureField _factor;

        public EconomicsShaleQuery(Dictionary<int, ValuationToolAssetInfo> assetInfos, PackedSplitField commercialitySplitField, ValuationToolItemIDs uvtIDs, MeasureField factor)
            : base("Shale economics package")
        {
            _assetInfos = assetInfos;
            _commercialitySplitField = commercialitySplitField;
            _uvtIDs = uvtIDs;
            // A factor that is not an InterpolatedMeasureField yields null. A null factor turns off
            // the case requests and the interpolation.
            _factor = factor as InterpolatedMeasureField;
        }

        protected override TableRequestPackage createPackage()
        {
            // With no shale asset there is nothing to ask for, so no package is returned and
            // ecoDimension stays unset.
            if (_assetInfos.Count(r => (r.Value.Shale)) == 0) return null;

            ecoDimension = new DataDimension();
            ecoDimension.AxisList.Add(new DataAxis { Item = _uvtIDs.Asset });
            ecoDimension.AxisList.Add(new DataAxis { Item = _uvtIDs.NULL });
            ecoDimension.AxisList.Add(new DataAxis { Item = _uvtIDs.EconomicsCategory });

            foreach (KeyValuePair<int, ValuationToolAssetInfo> pair in _assetInfos)
            {
                if (pair.Value.Shale)
                {
                    // SpanAlong 14 covers the seven category items under nominal plus the seven
                    // under real that follow on axis 2.
                    ecoDimension.AddItem(new DataAxisItem { Item = (uint)pair.Key, SpanAlong = 14 }, 0);

                    // Each of nominal and real spans 7, matching the seven categories added next
                    // for it.
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.EconomicsNominal, SpanAlong = 7 }, 1);
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.EconomicsReal, SpanAlong = 7 }, 1);
                    // The first seven category items fall under nominal, and the seven added from
                    // WellCapex again on fall under real.
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.WellCapex }, 2);
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.FacilityCapex }, 2);
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.ExplorationCapex }, 2);
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.SGAOpex }, 2);
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.TransportationOpex }, 2);
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.ProductionOpex }, 2);
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.AbandonmentCost }, 2);
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.WellCapex }, 2);
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.FacilityCapex }, 2);
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.ExplorationCapex }, 2);
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.SGAOpex }, 2);
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.TransportationOpex }, 2);
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.ProductionOpex }, 2);
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.AbandonmentCost }, 2);
                }
            }

            // Nominal and real values are always requested, and the commerciality split is applied
            // as a filter.
            TableRequestPackage package = new TableRequestPackage(ecoDimension, rowDimensionFull);
            package.Values.Add(new PackedValueField(_uvtIDs.EconomicsNominal));
            package.Values.Add(new PackedValueField(_uvtIDs.EconomicsReal));

            package.Filters.Add(_commercialitySplitField);

            // The five nominal and five real cases are the inputs that processPackage feeds into
            // the interpolation.
            if (_factor != null)
            {
                package.Values.Add(new PackedValueField(_uvtIDs.EconomicsLowLowCase));
                package.Values.Add(new PackedValueField(_uvtIDs.EconomicsLowCase));
                package.Values.Add(new PackedValueField(_uvtIDs.EconomicsMidLowCase));
                package.Values.Add(new PackedValueField(_uvtIDs.EconomicsMidCase));
                package.Values.Add(new PackedValueField(_uvtIDs.EconomicsHighCase));

                package.Values.Add(new PackedValueField(_uvtIDs.EconomicsRealLowLowCase));
                package.Values.Add(new PackedValueField(_uvtIDs.EconomicsRealLowCase));
                package.Values.Add(new PackedValueField(_uvtIDs.EconomicsRealMidLowCase));
                package.Values.Add(new PackedValueField(_uvtIDs.EconomicsRealMidCase));
                package.Values.Add(new PackedValueField(_uvtIDs.EconomicsRealHighCase));
            }


            return package;
        }

        protected override object processPackage(DataTable dataTable)
        {
            if (_factor != null)
            {
                for (int y = 0; y < dataTable.Height; y++)
                {
                    // Rebuilt for each row, so the column indices in slots 0 and 6 are looked up
                    // again on every row.
                    Dictionary<string, float[]> data = new Dictionary<string, float[]>();

                    for (int x = 0; x < dataTable.Width; x++)
                    {
                        // Asset and category together form the key, so the nominal and real
                        // columns of one asset and category land in the same 12-slot array
                        // whatever case sits on axis 1.
                        string key = dataTable.ColDim[0, x].Item + " " + dataTable.ColDim[2, x].Item;

                        if (!data.ContainsKey(key))
                            data.Add(key, new float[12]);

                        // Slots 0 and 6 hold column indices stored as floats, not values, and
                        // later name the columns to overwrite. Slots 1 to 5 and 7 to 11 hold the
                        // nominal and real case values of this row.
                        if (dataTable.ColDim[1, x].Item == _uvtIDs.EconomicsBaseCase)
                        {
                            data[key][0] = x;
                        }
                        else if (dataTable.ColDim[1, x].Item == _uvtIDs.EconomicsLowLowCase)
                        {
                            data[key][1] = dataTable[x, y];
                        }
                        else if (dataTable.ColDim[1, x].Item == _uvtIDs.EconomicsLowCase)
                        {
                            data[key][2] = dataTable[x, y];
                        }
                        else if (dataTable.ColDim[1, x].Item == _uvtIDs.EconomicsMidLowCase)
                        {
                            data[key][3] = dataTable[x, y];
                        }
                        else if (dataTable.ColDim[1, x].Item == _uvtIDs.EconomicsMidCase)
                        {
                            data[key][4] = dataTable[x, y];
                        }
                        else if (dataTable.ColDim[1, x].Item == _uvtIDs.EconomicsHighCase)
                        {
                            data[key][5] = dataTable[x, y];
                        }
                        else if (dataTable.ColDim[1, x].Item == _uvtIDs.EconomicsRealBaseCase ||
                                 dataTable.ColDim[1, x].Item == _uvtIDs.EconomicsReal)
                        {
                            // A real base-case column or the plain real value column both mark
                            // where the real result goes.
                            data[key][6] = x;
                        }
                        else if (dataTable.ColDim[1, x].Item == _uvtIDs.EconomicsRealLowLowCase)
                        {
                            data[key][7] = dataTable[x, y];
                        }
                        else if (dataTable.ColDim[1, x].Item == _uvtIDs.EconomicsRealLowCase)
                        {
                            data[key][8] = dataTable[x, y];
                        }
                        else if (dataTable.ColDim[1, x].Item == _uvtIDs.EconomicsRealMidLowCase)
                        {
                            data[key][9] = dataTable[x, y];
                        }
                        else if (dataTable.ColDim[1, x].Item == _uvtIDs.EconomicsRealMidCase)
                        {
                            data[key][10] = dataTable[x, y];
                        }
                        else if (dataTable.ColDim[1, x].Item == _uvtIDs.EconomicsRealHighCase)
                        {
                            data[key][11] = dataTable[x, y];
                        }
                        else
                        {
                            // Any column on axis 1 not matched above, such as the plain nominal
                            // value, is taken as the nominal target.
                            data[key][0] = x;
                        }
                    }

                    foreach (KeyValuePair<string, float[]> pair in data)
                    {
                        // Column indices come back from float by a cast and stay exact for table
                        // widths well below 2^24.
                        int nominalIndex = (int)pair.Value[0];
                        int realIndex = (int)pair.Value[6];

                        // Skip(1).Take(5) passes slots 1 to 5 in the order low-low, low, mid-low,
                        // mid, high; for real, Skip(7).Take(5) passes slots 7 to 11 in the same
                        // order.
                        dataTable[nominalIndex, y] = _factor.PerformCalculation(pair.Value.Skip(1).Take(5).ToArray());

                        dataTable[realIndex, y] = _factor.PerformCalculation(pair.Value.Skip(7).Take(5).ToArray());
                    }
                }


            }

            // Uses the dimension built in createPackage, so the table's columns are reset to the
            // requested asset, nominal-or-real and category layout.
            dataTable.ColDim.ForceTo(ecoDimension);
            dataTable.RowDim.ForceTo(rowDimensionFull);
            return dataTable;
        }
    }
}
