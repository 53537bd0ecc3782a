/*
 * Requests production for a list of assets from the cube, with one column per asset and
 * oil-and-gas category. It can also replace each base production figure with a value blended from
 * five case figures. createPackage builds the column dimension, keeps it in productionDimension
 * and asks for the base Production value, adding the five case values only when an interpolating
 * factor was supplied. processPackage groups each row's columns by asset and category, passes the
 * five case values to the factor and writes the result into the base column, then forces the
 * table's dimensions back to the requested ones. processPackage relies on createPackage having run
 * first, because it reads productionDimension.
 */
using System.Collections.Generic;
using System.Linq;
using Jallalin.ZalnoZa.Datastructure;
using WelleLia.CubeBrowser.Data;
using WelleLia.CubeBrowser.Package;

namespace Jallalin.ZalnoZa.Gui.ValuationTool.SpreadSheetQueries
{
    /// <summary>
    /// <para>
    /// Description: Upside valuationtool hub production spreadsheet QUERY
    /// </para>
    /// </summary>
    public class HubProductionQuery : SpreadSheetQuery
    {
        /// <summary>
        /// Asset item IDs; each one gets its own block of four category columns, in list order, and
        /// an empty list gives no columns.
        /// </summary>
        private readonly List<uint> _assetInfos;
        private readonly PackedSplitField _commercialitySplitField;
        private readonly ValuationToolItemIDs _uvtIDs;

        /// <summary>
        /// Assigned by createPackage and reused by processPackage to force the column layout of the
        /// returned table.
        /// </summary>
        private DataDimension productionDimension;
        /// <summary>
        /// When null, only base production is requested and processPackage leaves the returned
        /// values as they are.
        /// </summary>
        private InterpolatedMeasureField _factor;

        /// <summary>
        /// Constructor for the HubProductionQuery class
        /// </summary>
        public HubProductionQuery(List<uint> assetInfos, PackedSplitField commercialitySplitField, 
            ValuationToolItemIDs uvtIDs, MeasureField factor)
            : base("Production package")
        {
            _assetInfos = assetInfos;
            _commercialitySplitField = commercialitySplitField;
            _uvtIDs = uvtIDs;
            // A factor that is not an InterpolatedMeasureField yields null, and null skips blending.
            _factor = factor as InterpolatedMeasureField;
        }

        /// <summary>
        /// Creates a TableRequestPackage for the asset production.
        /// </summary>
        protected override TableRequestPackage createPackage()
        {
            // Three column axes: asset on level 0, a NULL item on level 1 that carries the
            // Production header, and the category on level 2.
            productionDimension = new DataDimension
            {
                AxisList =
                {
                    new DataAxis {Item = _uvtIDs.Asset},
                    new DataAxis {Item = _uvtIDs.NULL},
                    new DataAxis {Item = _uvtIDs.OilAndGasCategory}
                }
            };

            foreach (var assetInfo in _assetInfos)
            {
                // SpanAlong 4 makes the asset and Production headers cover the four category items
                // added below, so two assets give eight columns.
                productionDimension.AddItem(new DataAxisItem {Item = assetInfo, SpanAlong = 4}, 0);
                productionDimension.AddItem(new DataAxisItem {Item = _uvtIDs.Production, SpanAlong = 4}, 1);
                productionDimension.AddItem(new DataAxisItem {Item = _uvtIDs.CrudeOil}, 2);
                productionDimension.AddItem(new DataAxisItem {Item = _uvtIDs.Condensate}, 2);
                productionDimension.AddItem(new DataAxisItem {Item = _uvtIDs.NGL}, 2);
                productionDimension.AddItem(new DataAxisItem {Item = _uvtIDs.Gas}, 2);
            }

            var package = new TableRequestPackage(productionDimension, rowDimensionFull);
            package.Values.Add(new PackedValueField(_uvtIDs.Production));
            // The five case fields serve only as blending inputs, so they are requested only when
            // a factor exists.
            if (_factor != null)
            {
                package.Values.Add(new PackedValueField(_uvtIDs.ProductionLowLowCase));
                package.Values.Add(new PackedValueField(_uvtIDs.ProductionLowCase));
                package.Values.Add(new PackedValueField(_uvtIDs.ProductionMidLowCase));
                package.Values.Add(new PackedValueField(_uvtIDs.ProductionMidCase));
                package.Values.Add(new PackedValueField(_uvtIDs.ProductionHighCase));
            }
            
            package.Filters.Add(_commercialitySplitField);

            return package;
        }

        /// <summary>
        /// Processes the DataTable from the Data portal
        /// </summary>
        /// <param name="dataTable">DataTable to process.</param>
        protected override object processPackage(WelleLia.CubeBrowser.Data.DataTable dataTable)
        {
            if (_factor != null)
            {
                // Each row is blended on its own, with a fresh map.
                for (var yearIndex = 0; yearIndex < dataTable.Height; yearIndex++)
                {
                    var productionMap = new Dictionary<string, float[]>();
                    for (var index = 0; index < dataTable.Width; index++)
                    {
                        // Columns of different value fields for the same asset and category share
                        // one key; asset 12 and category 34 give "12 34".
                        var key = dataTable.ColDim[0, index].Item + " " + dataTable.ColDim[2, index].Item;
                        if (!productionMap.ContainsKey(key))
                        {
                            // Slot 0 holds the base column's index and slots 1 to 5 the LowLow,
                            // Low, MidLow, Mid and High values; a case not found for a key stays
                            // 0.
                            productionMap.Add(key, new float[6]);
                        }

                        if (dataTable.ColDim[1, index].Item == _uvtIDs.ProductionLowLowCase)
                        {
                            productionMap[key][1] = dataTable[index, yearIndex];
                        }
                        else if (dataTable.ColDim[1, index].Item == _uvtIDs.ProductionLowCase)
                        {
                            productionMap[key][2] = dataTable[index, yearIndex];
                        }
                        else if (dataTable.ColDim[1, index].Item == _uvtIDs.ProductionMidLowCase)
                        {
                            productionMap[key][3] = dataTable[index, yearIndex];
                        }
                        else if (dataTable.ColDim[1, index].Item == _uvtIDs.ProductionMidCase)
                        {
                            productionMap[key][4] = dataTable[index, yearIndex];
                        }
                        else if (dataTable.ColDim[1, index].Item == _uvtIDs.ProductionHighCase)
                        {
                            productionMap[key][5] = dataTable[index, yearIndex];
                        }
                        else
                        {
                            // Any column that matches no case field is taken as the base column,
                            // and its index rather than its value is kept so the blended result
                            // can be written back there; a float holds such integer indexes
                            // exactly up to 16,777,216.
                            productionMap[key][0] = index;
                        }
                    }

                    // The five case values, LowLow first, are blended by the factor into the base
                    // production column.
                    foreach (var item in productionMap)
                    {
                        // Skip(1) drops the stored index so only the five case values reach
                        // PerformCalculation, and the result overwrites the base value.
                        dataTable[(int)item.Value[0], yearIndex] = _factor.PerformCalculation(item.Value.Skip(1).ToArray());
                    }
                }
            }

            // The table's dimensions are set to the requested ones whether or not blending ran.
            dataTable.ColDim.ForceTo(productionDimension);
            dataTable.RowDim.ForceTo(rowDimensionFull);
            return dataTable;
        }
    }
}
