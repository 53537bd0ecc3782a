/*
 * Requests production for shale assets and, when a blend factor is supplied, folds five production
 * cases into the Production value of each reply row. The work happens in two steps. First,
 * createPackage builds the column layout and the filters and keeps the layout in
 * productionDimension. Then processPackage blends the returned table and reshapes it against that
 * stored layout. It differs from ProductionQuery only in selecting assets whose Shale flag is
 * true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jallalin.ZalnoZa.Datastructure;
using WelleLia.CubeBrowser.Data;
using WelleLia.CubeBrowser.Package;

namespace Jallalin.ZalnoZa.Gui.ValuationTool.SpreadSheetQueries
{
    public class ProductionShaleQuery : SpreadSheetQuery
    {
        /// <summary>
        /// Keyed by asset ID. The key becomes the asset item on column axis 0, and the Shale flag
        /// decides whether this query includes the asset.
        /// </summary>
        private readonly Dictionary<int, ValuationToolAssetInfo> _assetInfos;
        private readonly PackedSplitField _commercialitySplitField;
        private DataDimension productionDimension;
        private readonly ValuationToolItemIDs _uvtIDs;
        /// <summary>
        /// Null means only Production is requested and the reply comes back unblended.
        /// </summary>
        private InterpolatedMeasureField _factor;

        public ProductionShaleQuery(Dictionary<int, ValuationToolAssetInfo> assetInfos, PackedSplitField commercialitySplitField, ValuationToolItemIDs uvtIDs, MeasureField factor) : base("Shale production package")
        {
            _assetInfos = assetInfos;
            _uvtIDs = uvtIDs;
            _commercialitySplitField = commercialitySplitField;
            // A MeasureField that is not an InterpolatedMeasureField yields null,
            // and null skips blending.
            _factor = factor as InterpolatedMeasureField;
        }

        protected override TableRequestPackage createPackage()
        {
            // No shale asset means no request. The base class then reports a null result straight
            // away.
            if (_assetInfos.Count(r => r.Value.Shale == true) == 0) return null;

            productionDimension = new DataDimension();
            productionDimension.AxisList.Add(new DataAxis() { Item = _uvtIDs.Asset });
            productionDimension.AxisList.Add(new DataAxis() { Item = _uvtIDs.NULL });
            // Axis 1 holds Production once per asset and spans the same four categories as the
            // asset cell.
            productionDimension.AxisList.Add(new DataAxis() { Item = _uvtIDs.OilAndGasCategory });
            foreach (var item in _assetInfos)
                if(item.Value.Shale == true)
                {
                    productionDimension.AddItem(new DataAxisItem() { Item = (uint)item.Key, SpanAlong = 4 }, 0);
                    productionDimension.AddItem(new DataAxisItem() { Item = _uvtIDs.Production, SpanAlong = 4 }, 1);
                    // Every asset gets its categories in the same order: crude oil, condensate,
                    // NGL, gas.
                    productionDimension.AddItem(new DataAxisItem() {Item = _uvtIDs.CrudeOil}, 2);
                    productionDimension.AddItem(new DataAxisItem() { Item = _uvtIDs.Condensate }, 2);
                    productionDimension.AddItem(new DataAxisItem() {Item = _uvtIDs.NGL}, 2);
                    productionDimension.AddItem(new DataAxisItem() {Item = _uvtIDs.Gas}, 2);
                }

            var memberPackage = new TableRequestPackage(productionDimension, rowDimensionFull);
            memberPackage.Values.Add(new PackedValueField(_uvtIDs.Production));
            // The case fields are matched by ID in processPackage, not by position.
            if(_factor != null)
            {
                memberPackage.Values.Add(new PackedValueField(_uvtIDs.ProductionLowLowCase));
                memberPackage.Values.Add(new PackedValueField(_uvtIDs.ProductionLowCase));
                memberPackage.Values.Add(new PackedValueField(_uvtIDs.ProductionMidLowCase));
                memberPackage.Values.Add(new PackedValueField(_uvtIDs.ProductionMidCase));
                memberPackage.Values.Add(new PackedValueField(_uvtIDs.ProductionHighCase));
            }
            memberPackage.Filters.Add(_commercialitySplitField);
            var sf = new PackedSplitField(_uvtIDs.OilAndGasDetail); //Member package only wants split item
            sf.IncludeAll = true;
            // IncludeAll remains true, so the listed FeedGasToLNG is the one detail member left
            // out.
            sf.IncludedMembers.Add(new PackedMemberField(_uvtIDs.FeedGasToLNG));
            memberPackage.Filters.Add(sf);
            return memberPackage;
        }

        protected override object processPackage(WelleLia.CubeBrowser.Data.DataTable dataTable)
        {
            if(_factor != null)
            {
                // For each row, a key built from the asset item and the category item gathers that
                // pair's columns into one six-slot array.
                for (int row = 0; row < dataTable.Height; row++)
                {
                    var prodValues = new Dictionary<string, float[]>();
                    for (int col = 0; col < dataTable.Width; col++)
                    {
                        // Axes 0 and 2 give the asset and the category, and axis 1 says which
                        // value field the column carries.
                        var key = $"{dataTable.ColDim[0, col].Item} {dataTable.ColDim[2, col].Item}";
                        if (!prodValues.ContainsKey(key))
                            prodValues.Add(key, new float[6]);
                        // Any axis-1 item other than the five cases is taken as Production. Its
                        // column index goes into slot 0 so the blended result can be written back
                        // there.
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
                        var index = (int)item.Value[0];
                        // Example: crude oil for one shale asset has Production in column 3 and
                        // cases 50, 45, 40, 35 and 30, so the array holds [3, 50, 45, 40, 35, 30].
                        // PerformCalculation receives the last five values, and its output
                        // replaces column 3 for this row only.
                        dataTable[index, row] = _factor.PerformCalculation(item.Value.Skip(1).ToArray());
                    }
                }
            }
                
            // Reshaping runs with or without blending. productionDimension carries only Production
            // on axis 1.
            dataTable.ColDim.ForceTo(productionDimension); //Force index of columns to productionDimension
            dataTable.RowDim.ForceTo(rowDimensionFull); //forcing rows
            return dataTable;
        }
    }
}
