/*
 * Requests production figures for non-shale assets and, when the factor is an
 * InterpolatedMeasureField, blends five production cases into the Production value of each reply
 * row. createPackage lays out the columns by asset, the Production item and four oil-and-gas
 * categories, then adds the value fields and the filters. processPackage relies on the
 * productionDimension that createPackage built. The base class calls each of them in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jallalin.ZalnoZa.Datastructure;
using WelleLia.CubeBrowser.Data;
using WelleLia.CubeBrowser.Package;

namespace Jallalin.ZalnoZa.Gui.ValuationTool.SpreadSheetQueries
{
    public class ProductionQuery : SpreadSheetQuery
    {
        private readonly Dictionary<int, ValuationToolAssetInfo> _assetInfos;
        private readonly PackedSplitField _commercialitySplitField;
        /// <summary>
        /// Only createPackage sets it. processPackage then reshapes the reply's columns against it.
        /// </summary>
        private DataDimension productionDimension;
        private readonly ValuationToolItemIDs _uvtIDs;
        /// <summary>
        /// Decides two things: whether the five case values are requested, and whether
        /// processPackage blends them.
        /// </summary>
        private InterpolatedMeasureField _factor;

        public ProductionQuery(Dictionary<int, ValuationToolAssetInfo> assetInfos, PackedSplitField commercialitySplitField, ValuationToolItemIDs uvtIDs, MeasureField factor) : base("Production package")
        {
            _assetInfos = assetInfos;
            _commercialitySplitField = commercialitySplitField;
            _uvtIDs = uvtIDs;

            // A MeasureField that is not an InterpolatedMeasureField yields null, and null turns
            // off scenario blending.
            _factor = factor as InterpolatedMeasureField;
        }

        protected override TableRequestPackage createPackage()
        {
            // With no non-shale asset nothing is requested. The base CreatePackage then raises
            // PackageProcessed with null and marks the query processed without sending anything.
            if (_assetInfos.Count(r => r.Value.Shale == false) == 0) return null;

            productionDimension = new DataDimension();
            productionDimension.AxisList.Add(new DataAxis() { Item = _uvtIDs.Asset });
            productionDimension.AxisList.Add(new DataAxis() { Item = _uvtIDs.NULL });
            productionDimension.AxisList.Add(new DataAxis() { Item = _uvtIDs.OilAndGasCategory });
            foreach (var item in _assetInfos)
               if(item.Value.Shale == false)
            { 
                // SpanAlong 4 lets each asset cell, and the Production cell below it, cover the
                // four category items added on axis 2.
                productionDimension.AddItem(new DataAxisItem() { Item = (uint)item.Key, SpanAlong = 4 }, 0);

                productionDimension.AddItem(new DataAxisItem() { Item = _uvtIDs.Production, SpanAlong = 4 }, 1);

                productionDimension.AddItem(new DataAxisItem() {Item = _uvtIDs.CrudeOil}, 2);
                productionDimension.AddItem(new DataAxisItem() { Item = _uvtIDs.Condensate }, 2);
                productionDimension.AddItem(new DataAxisItem() {Item = _uvtIDs.NGL}, 2);
                productionDimension.AddItem(new DataAxisItem() { Item = _uvtIDs.Gas }, 2);
            }

            var memberPackage = new TableRequestPackage(productionDimension, rowDimensionFull);
            memberPackage.Values.Add(new PackedValueField(_uvtIDs.Production));
            // Case values are requested only when they will be blended. Without a factor the reply
            // carries just Production.
            if(_factor != null)
            {
                memberPackage.Values.Add(new PackedValueField(_uvtIDs.ProductionLowLowCase));
                memberPackage.Values.Add(new PackedValueField(_uvtIDs.ProductionLowCase));
                memberPackage.Values.Add(new PackedValueField(_uvtIDs.ProductionMidLowCase));
                memberPackage.Values.Add(new PackedValueField(_uvtIDs.ProductionMidCase));
                memberPackage.Values.Add(new PackedValueField(_uvtIDs.ProductionHighCase));
            }

            memberPackage.Filters.Add(_commercialitySplitField);
            // IncludeAll stays true, so the listed FeedGasToLNG is the one detail member left out.
            var sf = new PackedSplitField(_uvtIDs.OilAndGasDetail); //Member package only wants split item
            sf.IncludeAll = true;
            sf.IncludedMembers.Add(new PackedMemberField(_uvtIDs.FeedGasToLNG));
            memberPackage.Filters.Add(sf);
            return memberPackage;
        }

        protected override object processPackage(WelleLia.CubeBrowser.Data.DataTable dataTable)
        {
            // Blending runs row by row. Columns that share an asset and a category are grouped
            // under one string key.
            if(_factor != null)
            {
                for (int row = 0; row < dataTable.Height; row++)
                {
                    var prodValues = new Dictionary<string, float[]>();
                    for (int col = 0; col < dataTable.Width; col++)
                    {
                        var key = $"{dataTable.ColDim[0, col].Item} {dataTable.ColDim[2, col].Item}";
                        if (!prodValues.ContainsKey(key))
                            prodValues.Add(key, new float[6]);

                        // Slots 1 to 5 take the LowLow, Low, MidLow, Mid and High values. Any
                        // other axis-1 item counts as Production, and slot 0 stores its column
                        // index as a float rather than its value.
                        if (dataTable.ColDim[1, col].Item == _uvtIDs.ProductionLowLowCase)
                            prodValues[key][1] = dataTable[col, row];
                        else if (dataTable.ColDim[1, col].Item == _uvtIDs.ProductionLowCase)
                            prodValues[key][2] = dataTable[col, row];
                        else if (dataTable.ColDim[1, col].Item == _uvtIDs.ProductionMidLowCase)
                            prodValues[key][3] = dataTable[col, row];
                        else if (dataTable.ColDim[1, col].Item == _uvtIDs.ProductionMidCase)
                            prodValues[key][4] = dataTable[col, row];
                        else if (dataTable.ColDim[1, col].Item == _uvtIDs.ProductionHighCase)
                            prodValues[key][5] = dataTable[col, row];
                        else
                            prodValues[key][0] = col;
                    }

                    foreach (var item in prodValues)
                    {
                        // Example: gas for one asset has Production in column 7 and case values
                        // 100, 80, 60, 40 and 20, giving [7, 100, 80, 60, 40, 20]. The last five
                        // go to PerformCalculation, and the result overwrites column 7 in this
                        // row.
                        var index = (int)item.Value[0];
                        dataTable[index, row] = _factor.PerformCalculation(item.Value.Skip(1).ToArray());
                    }
                }
            }
            // Runs whether or not blending happened. Columns are aligned to productionDimension,
            // which lists only Production on axis 1, and rows to the shared rowDimensionFull.
            dataTable.ColDim.ForceTo(productionDimension); //Force index of columns to productionDimension
            dataTable.RowDim.ForceTo(rowDimensionFull); //forcing rows
            return dataTable;
        }
    }
} 
