/*
 * Requests nominal and real economics figures for every non-shale asset, broken down by cost
 * category, and returns the resulting table reshaped to the requested layout. createPackage builds
 * the column dimension, the value fields and the commerciality filter. processPackage reads the
 * table that comes back. When an interpolated factor is present, createPackage also requests five
 * case values for nominal and five for real. processPackage then blends those cases per row into
 * the nominal and real cells. ecoDimension is set in createPackage and read again in
 * processPackage, so createPackage must run first.
 */
using WelleLia.CubeBrowser.Package;
using WelleLia.CubeBrowser.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using Jallalin.ZalnoZa.Datastructure;

namespace Jallalin.ZalnoZa.Gui.ValuationTool.SpreadSheetQueries
{
    public class EconomicsQuery : SpreadSheetQuery
    {
        /// <summary>
        /// Keyed by asset id; the key is cast to uint as the asset axis item, and the Shale flag
        /// decides whether an asset is requested at all.
        /// </summary>
        private readonly Dictionary<int, ValuationToolAssetInfo> _assetInfos;
        private readonly PackedSplitField _commercialitySplitField;
        private readonly ValuationToolItemIDs _uvtIDs;

        /// <summary>
        /// Kept as a field because processPackage forces the returned columns back onto this same
        /// dimension.
        /// </summary>
        private DataDimension ecoDimension;
        /// <summary>
        /// When null, only the plain nominal and real values are requested and no blending happens.
        /// </summary>
        private InterpolatedMeasureField _factor;
        public EconomicsQuery(Dictionary<int, ValuationToolAssetInfo> assetInfos, PackedSplitField commercialitySplitField, ValuationToolItemIDs uvtIDs,
            MeasureField factor)
            : base("Economics package")
        {
            _assetInfos = assetInfos;
            _commercialitySplitField = commercialitySplitField;
            _uvtIDs = uvtIDs;
            // A MeasureField that is not an InterpolatedMeasureField yields null, and null skips
            // blending.
            _factor = factor as InterpolatedMeasureField;
        }


        protected override TableRequestPackage createPackage()
        {
            // With no non-shale assets there is nothing to ask for, and null is returned in place
            // of a package.
            if (_assetInfos.Count(r => !r.Value.Shale) == 0)
            {
                return null;
            }

            // Columns have three axes: asset, a placeholder middle axis, and economics category.
            ecoDimension = new DataDimension();
            ecoDimension.AxisList.Add(new DataAxis { Item = _uvtIDs.Asset });
            ecoDimension.AxisList.Add(new DataAxis { Item = _uvtIDs.NULL });
            ecoDimension.AxisList.Add(new DataAxis { Item = _uvtIDs.EconomicsCategory });

            foreach (var ai in _assetInfos)
            {
                if (!ai.Value.Shale)
                {
                    // The spans nest: the asset covers 14 columns, which are two groups of 7, and
                    // each nominal or real group covers the 7 categories added below it. Two
                    // non-shale assets therefore give 28 category columns.
                    ecoDimension.AddItem(new DataAxisItem { Item = (uint)ai.Key, SpanAlong = 14 }, 0);
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.EconomicsNominal, SpanAlong = 7 }, 1);
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.EconomicsReal, SpanAlong = 7 }, 1);

                    // These first seven categories fall under the nominal span and the repeated
                    // seven below fall under the real span, so their order and count must match
                    // the spans of 7.
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.WellCapex }, 2);
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.FacilityCapex }, 2);
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.ExplorationCapex }, 2);
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.SGAOpex }, 2);
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.TransportationOpex }, 2);
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.ProductionOpex }, 2);
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.AbandonmentCost }, 2);
                    // This second run of the same seven categories fills the real group.
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.WellCapex }, 2);
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.FacilityCapex }, 2);
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.ExplorationCapex }, 2);
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.SGAOpex }, 2);
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.TransportationOpex }, 2);
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.ProductionOpex }, 2);
                    ecoDimension.AddItem(new DataAxisItem { Item = _uvtIDs.AbandonmentCost }, 2);
                }
            }

            TableRequestPackage package = new TableRequestPackage (ecoDimension, rowDimensionFull);
            package.Values.Add(new PackedValueField(_uvtIDs.EconomicsNominal));
            package.Values.Add(new PackedValueField(_uvtIDs.EconomicsReal));
            package.Filters.Add(_commercialitySplitField);

            // These ten case fields are the inputs that processPackage blends: five nominal cases,
            // then five real cases in the same order.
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
                for (int h = 0; h < dataTable.Height; h++)
                {
                    // Per row, each asset and category key maps to 12 slots: [0] is the nominal
                    // target column index, [1]–[5] are the nominal cases from low-low to high, [6]
                    // is the real target column index, and [7]–[11] are the real cases.
                    Dictionary<string, float[]> nomRealValues = new Dictionary<string, float[]>();

                    for (int w = 0; w < dataTable.Width; w++)
                    {
                        //Get unique key for each asset/unit
                        string key = dataTable.ColDim[0, w].Item.ToString() + " " +
                                     dataTable.ColDim[2, w].Item.ToString();
                        // A new array starts zero-filled, so any case column absent for a key
                        // enters the blend as 0.
                        if (!nomRealValues.ContainsKey(key))
                        {
                            nomRealValues.Add(key, new float[12]);
                        }

                        // The index slots store the column position w as a float, not the cell
                        // value, so that the blended result can be written back there later.
                        if (dataTable.ColDim[1, w].Item == _uvtIDs.EconomicsBaseCase)
                        {
                            nomRealValues[key][0] = w;
                        }
                        else if (dataTable.ColDim[1, w].Item == _uvtIDs.EconomicsLowLowCase)
                        {
                            nomRealValues[key][1] = dataTable[w, h];
                        }
                        else if (dataTable.ColDim[1, w].Item == _uvtIDs.EconomicsLowCase)
                        {
                            nomRealValues[key][2] = dataTable[w, h];
                        }
                        else if (dataTable.ColDim[1, w].Item == _uvtIDs.EconomicsMidLowCase)
                        {
                            nomRealValues[key][3] = dataTable[w, h];
                        }
                        else if (dataTable.ColDim[1, w].Item == _uvtIDs.EconomicsMidCase)
                        {
                            nomRealValues[key][4] = dataTable[w, h];
                        }
                        else if (dataTable.ColDim[1, w].Item == _uvtIDs.EconomicsHighCase)
                        {
                            nomRealValues[key][5] = dataTable[w, h];
                        }
                        else if (dataTable.ColDim[1, w].Item == _uvtIDs.EconomicsRealBaseCase)
                        {
                            nomRealValues[key][6] = w;
                        }
                        else if (dataTable.ColDim[1, w].Item == _uvtIDs.EconomicsRealLowLowCase)
                        {
                            nomRealValues[key][7] = dataTable[w, h];
                        }
                        else if (dataTable.ColDim[1, w].Item == _uvtIDs.EconomicsRealLowCase)
                        {
                            nomRealValues[key][8] = dataTable[w, h];
                        }
                        else if (dataTable.ColDim[1, w].Item == _uvtIDs.EconomicsRealMidLowCase)
                        {
                            nomRealValues[key][9] = dataTable[w, h];
                        }
                        else if (dataTable.ColDim[1, w].Item == _uvtIDs.EconomicsRealMidCase)
                        {
                            nomRealValues[key][10] = dataTable[w, h];
                        }
                        else if (dataTable.ColDim[1, w].Item == _uvtIDs.EconomicsRealHighCase)
                        {
                            nomRealValues[key][11] = dataTable[w, h];
                        }
                        else if (dataTable.ColDim[1, w].Item == _uvtIDs.EconomicsReal)
                        {
                            // The plain real value column is also the real write target, just as
                            // the base case is.
                            nomRealValues[key][6] = w;
                        }
                        else
                        {
                            // Any other unmatched column, including the plain nominal value
                            // column, overwrites the nominal target index. So for a key, the last
                            // such column wins and becomes the write target.
                            nomRealValues[key][0] = w;
                        }
                    }

                    foreach (var unit in nomRealValues)
                    {
                        // Column positions are cast back from float; small indices like these are
                        // exact in a float.
                        int nomIndex = (int)unit.Value[0];
                        int realIndex = (int)unit.Value[6];
                        // Skip(1).Take(5) picks slots 1–5 and Skip(7).Take(5) picks slots 7–11.
                        // Each interpolated result overwrites the target cell in place, replacing
                        // the value the table returned.
                        dataTable[nomIndex, h] = _factor.PerformCalculation(unit.Value.Skip(1).Take(5).ToArray());
                        dataTable[realIndex, h] =
                            _factor.PerformCalculation(unit.Value.Skip(7).Take(5).ToArray());
                    }
                }
            // This runs whether or not blending happened, so callers always get columns laid out
            // as ecoDimension and rows as rowDimensionFull from the base query.
            dataTable.ColDim.ForceTo(ecoDimension);
            dataTable.RowDim.ForceTo(rowDimensionFull);
            return dataTable;
        }
    }
}
