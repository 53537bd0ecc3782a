/*
 * Requests nominal and real economics for a list of assets, split into opex and capex columns and
 * filtered by a commerciality split, and can blend scenario cases into the base values.
 * createPackage builds the column dimension and keeps it in ecoDimension, which processPackage
 * reuses, so createPackage must run first. When a factor is given, the package also asks for five
 * nominal and five real scenario values. processPackage then overwrites each base cell with
 * _factor.PerformCalculation over those five values and finally restores the column and row
 * dimensions.
 */
using System.Collections.Generic;
using System.Linq;
using Jallalin.ZalnoZa.Datastructure;
using WelleLia.CubeBrowser.Data;
using WelleLia.CubeBrowser.Package;

namespace Jallalin.ZalnoZa.Gui.ValuationTool.SpreadSheetQueries
{
    public class HubEconomicsQuery : SpreadSheetQuery
    {
        /// <summary>
        /// Asset item ids; each one becomes a block of four columns.
        /// </summary>
        private readonly List<uint> _assetInfos;
        private readonly PackedSplitField _commercialitySplitField;
        private readonly ValuationToolItemIDs _uvtIDs;
        /// <summary>
        /// Set by createPackage and reused by processPackage to restore the column dimension of the
        /// result.
        /// </summary>
        DataDimension ecoDimension;
        InterpolatedMeasureField _factor;

        public HubEconomicsQuery(List<uint> assetInfos, PackedSplitField commercialitySplitField,
            ValuationToolItemIDs uvtIDs, MeasureField factor) : base("Economics package")
        {
            _assetInfos = assetInfos;
            _commercialitySplitField = commercialitySplitField;
            _uvtIDs = uvtIDs;
            // A factor that is not an InterpolatedMeasureField yields null, and null skips blending.
            _factor = factor as InterpolatedMeasureField;
        }

        /// <summary>
        /// Each asset yields four leaf columns: nominal opex, nominal capex, real opex and real
        /// capex. The asset item spans all four, nominal and real each span two, and the category
        /// axis repeats opex and capex under each. Two assets therefore give eight columns.
        /// </summary>
        protected override TableRequestPackage createPackage()
        {
            ecoDimension = new DataDimension();
            ecoDimension.AxisList.Add(new DataAxis<uint, uint> { Item = _uvtIDs.Asset });
            ecoDimension.AxisList.Add(new DataAxis<uint, uint> { Item = _uvtIDs.NULL });
            ecoDimension.AxisList.Add(new DataAxis<uint, uint> { Item = _uvtIDs.EconomicsCategory });
            foreach (var t in _assetInfos)
            {
                ecoDimension.AddItem(new DataAxisItem<uint> { Item = t, SpanAlong = 4 }, 0);
                ecoDimension.AddItem(new DataAxisItem<uint> { Item =_uvtIDs.EconomicsNominal, SpanAlong = 2 }, 1);
                ecoDimension.AddItem(new DataAxisItem<uint> { Item = _uvtIDs.EconomicsReal, SpanAlong = 2 }, 1);
                ecoDimension.AddItem(new DataAxisItem<uint> { Item = _uvtIDs.ProductionOpex }, 2);
                ecoDimension.AddItem(new DataAxisItem<uint> { Item = _uvtIDs.FacilityCapex }, 2);
                ecoDimension.AddItem(new DataAxisItem<uint> { Item = _uvtIDs.ProductionOpex }, 2);
                ecoDimension.AddItem(new DataAxisItem<uint> { Item = _uvtIDs.FacilityCapex }, 2);
            }

            // Base nominal and real values are always requested; the ten scenario values are added
            // only when a factor is present.
            var package = new TableRequestPackage(ecoDimension, rowDimensionFull);
            package.Values.Add(new PackedValueField(_uvtIDs.EconomicsNominal));
            package.Values.Add(new PackedValueField(_uvtIDs.EconomicsReal));
            package.Filters.Add(_commercialitySplitField);

            if(_factor != null)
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
            if(_factor != null)
            {
                // Each row is handled on its own: scenario values are gathered per asset and
                // category from row i, and the blended results are written back into that same
                // row.
                for (var i = 0; i < dataTable.Height; i++)
                {
                    //uint is a string here
                    Dictionary<string, float[]> screenList = new Dictionary<string, float[]>();
                    for (var j = 0; j < dataTable.Width; j++)
                    {
                        // Cells are grouped by asset item and category item joined with a space,
                        // so asset 7 with category 12 gives the key "7 12"; all value columns of
                        // one asset and category share that key.
                        string assetTypeCombi = dataTable.ColDim[0, j].Item.ToString() + " " + dataTable.ColDim[2, j].Item.ToString();

                        if (!screenList.ContainsKey(assetTypeCombi))
                        {
                            // Slot layout: 0 holds the nominal base column index, 1 to 5 hold the
                            // nominal LowLow, Low, MidLow, Mid and High values, 6 holds the real
                            // base column index, and 7 to 11 hold the real cases in the same
                            // order. Column indices are stored as floats and cast back to int
                            // later.
                            screenList.Add(assetTypeCombi, new float[12]);
                        }

                        // Axis 1 of the returned columns identifies the value field of column j,
                        // and that value field decides the slot.
                        if (dataTable.ColDim[1, j].Item == _uvtIDs.EconomicsBaseCase)
                        {
                            screenList[assetTypeCombi][0] = j;
                        }
                        else if (dataTable.ColDim[1, j].Item == _uvtIDs.EconomicsLowLowCase)
                        {
                            screenList[assetTypeCombi][1] = dataTable[j, i];
                        }
                        else if (dataTable.ColDim[1, j].Item == _uvtIDs.EconomicsLowCase)
                        {
                            screenList[assetTypeCombi][2] = dataTable[j, i];
                        }
                        else if (dataTable.ColDim[1, j].Item == _uvtIDs.EconomicsMidLowCase)
                        {
                            screenList[assetTypeCombi][3] = dataTable[j, i];
                        }
                        else if (dataTable.ColDim[1, j].Item == _uvtIDs.EconomicsMidCase)
                        {
                            screenList[assetTypeCombi][4] = dataTable[j, i];
                        }
                        else if (dataTable.ColDim[1, j].Item == _uvtIDs.EconomicsHighCase)
                        {
                            screenList[assetTypeCombi][5] = dataTable[j, i];
                        }
                        else if (dataTable.ColDim[1, j].Item == _uvtIDs.EconomicsRealBaseCase ||
                                 dataTable.ColDim[1, j].Item == _uvtIDs.EconomicsReal)
                        {
                            screenList[assetTypeCombi][6] = j;
                        }
                        else if (dataTable.ColDim[1, j].Item == _uvtIDs.EconomicsRealLowLowCase)
                        {
                            screenList[assetTypeCombi][7] = dataTable[j, i];
                        }
                        else if (dataTable.ColDim[1, j].Item == _uvtIDs.EconomicsRealLowCase)
                        {
                            screenList[assetTypeCombi][8] = dataTable[j, i];
                        }
                        else if (dataTable.ColDim[1, j].Item == _uvtIDs.EconomicsRealMidLowCase)
                        {
                            screenList[assetTypeCombi][9] = dataTable[j, i];
                        }
                        else if (dataTable.ColDim[1, j].Item == _uvtIDs.EconomicsRealMidCase)
                        {
                            screenList[assetTypeCombi][10] = dataTable[j, i];
                        }
                        else if (dataTable.ColDim[1, j].Item == _uvtIDs.EconomicsRealHighCase)
                        {
                            screenList[assetTypeCombi][11] = dataTable[j, i];
                        }
                        else
                        {
                            // Any axis-1 item not matched above, such as EconomicsNominal, marks
                            // column j as the nominal base column.
                            screenList[assetTypeCombi][0] = j;
                        }
                    }
                    //now write the data back
                    foreach (var kvp in screenList)
                    {
                        // For each key, the base cell is replaced by the calculation over slots 1
                        // to 5 and the real base cell by the calculation over slots 7 to 11; slots
                        // never filled stay 0.
                        var baseColumn = (int)kvp.Value[0];
                        var realbaseColumn = (int)kvp.Value[6];

                        dataTable[baseColumn, i] = _factor.PerformCalculation(kvp.Value.Skip(1).Take(5).ToArray());
                        dataTable[realbaseColumn, i] = _factor.PerformCalculation(kvp.Value.Skip(7).Take(5).ToArray());
                    }
                    
                }
            }
            
            //in some cases the rowdimension ends up being a copy of the columndimension.
            //This solves the issue
            dataTable.ColDim.ForceTo(ecoDimension);
            dataTable.RowDim.ForceTo(rowDimensionFull);
            
            // The same DataTable instance is returned after being modified in place.
            return dataTable;
        }
    }
}
