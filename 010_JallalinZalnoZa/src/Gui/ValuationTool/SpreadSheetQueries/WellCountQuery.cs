/*
 * Requests shale well counts for every asset flagged Shale, filtered by a caller-supplied
 * commerciality split. The columns are laid out as asset, then measure, then five lifecycle stages
 * per asset. _wellCountType picks started (0), spudded (1) or completed (2) wells. A non-null
 * interpolated factor also adds five scenario-case measures. createPackage must run before
 * processPackage, because it builds wellCountDimension, and processPackage forces the returned
 * table's columns onto that dimension and its rows onto the base rowDimension.
 */
using WelleLia.CubeBrowser.Data;
using WelleLia.CubeBrowser.Package;
using System.Collections.Generic;
using System.Linq;
using Jallalin.ZalnoZa.Datastructure;

namespace Jallalin.ZalnoZa.Gui.ValuationTool.SpreadSheetQueries
{
    public class WellCountQuery : SpreadSheetQuery
    {
        private readonly Dictionary<int, ValuationToolAssetInfo> _assetInfos;
        private readonly ValuationToolItemIDs _uvtIDs;
        /// <summary>
        /// Set only in createPackage and read in processPackage; it stays null if no request was
        /// built.
        /// </summary>
        private DataDimension wellCountDimension;
        /// <summary>
        /// Holds the constructor's factor only when it is an InterpolatedMeasureField. Its being
        /// non-null is the sole switch for the scenario-case values and their processing.
        /// </summary>
        private InterpolatedMeasureField _factor;
        private readonly int _wellCountType;
        private readonly PackedSplitField _commercialitySplitField;

        /// <summary>
        /// A factor that is not an InterpolatedMeasureField yields null. A null factor turns off
        /// the scenario-case values.
        /// </summary>
        public WellCountQuery(Dictionary<int, ValuationToolAssetInfo> assetInfos, PackedSplitField commercialitySplitField, ValuationToolItemIDs uvtIDs, MeasureField factor, int wellCountType) : base("Well Count package")
        {
            _assetInfos = assetInfos;
            _uvtIDs = uvtIDs;
            _factor = factor as InterpolatedMeasureField;
            _wellCountType = wellCountType;
            _commercialitySplitField = commercialitySplitField;
        }

        protected override TableRequestPackage createPackage()
        {
            // Assets not flagged Shale are ignored throughout. When none is flagged, no request is
            // built and null is returned before wellCountDimension is assigned.
            var numberOfBreakEvenPriceAssets = _assetInfos.Count(r => r.Value.Shale);

            if (numberOfBreakEvenPriceAssets == 0)
                return null;
            // Axis 0 holds assets, axis 1 the well-count measure and axis 2 the lifecycle stage.
            wellCountDimension = new DataDimension();
            wellCountDimension.AxisList.Add(new DataAxis{Item = _uvtIDs.Asset});
            wellCountDimension.AxisList.Add(new DataAxis{Item = _uvtIDs.NULL});
            wellCountDimension.AxisList.Add(new DataAxis {Item = _uvtIDs.LifeCycleItem});

            foreach (var asset in _assetInfos)
            {
                if (asset.Value.Shale)
                {
                    // SpanAlong 5 makes each asset, and its measure on axis 1, span the five
                    // lifecycle items added to axis 2 below. For example, three shale assets give
                    // 15 leaf columns.
                    wellCountDimension.AddItem(new DataAxisItem { Item = (uint)asset.Key, SpanAlong = 5 }, 0);
                    // A _wellCountType outside 0–2 matches no case, so no axis-1 item is added for
                    // the asset, and no value field is added further down either.
                    switch (_wellCountType)
                    {
                        case 0:
                            wellCountDimension.AddItem(new DataAxisItem { Item = _uvtIDs.ShaleStartedWells, SpanAlong = 5 }, 1);
                            break;
                        case 1:
                            wellCountDimension.AddItem(new DataAxisItem { Item = _uvtIDs.ShaleSpuddedWells, SpanAlong = 5 }, 1);
                            break;
                        case 2:
                            wellCountDimension.AddItem(new DataAxisItem { Item = _uvtIDs.ShaleCompletedWells, SpanAlong = 5 }, 1);
                            break;
                    }

                    // These five stage items are added for every shale asset in this order,
                    // matching the span of 5 above.
                    wellCountDimension.AddItem(new DataAxisItem { Item = _uvtIDs.WellProducing }, 2);
                    wellCountDimension.AddItem(new DataAxisItem { Item = _uvtIDs.WellUnderDevelopment }, 2);
                    wellCountDimension.AddItem(new DataAxisItem { Item = _uvtIDs.WellFieldEvaluation }, 2);
                    wellCountDimension.AddItem(new DataAxisItem { Item = _uvtIDs.WellDiscovery }, 2);
                    wellCountDimension.AddItem(new DataAxisItem { Item = _uvtIDs.WellUndiscovered }, 2);
                }
            }

            // The request is built on the custom column dimension together with the base class's
            // rowDimension.
            var package = new TableRequestPackage(wellCountDimension, rowDimension);
            switch (_wellCountType)
            {
                
                case 0:
                    package.Values.Add(new PackedValueField(_uvtIDs.ShaleStartedWells));
                    break;
                case 1:
                    package.Values.Add(new PackedValueField(_uvtIDs.ShaleSpuddedWells));
                    break;
                case 2:
                    package.Values.Add(new PackedValueField(_uvtIDs.ShaleCompletedWells));
                    break;
            }

            // The five case measures run LowLow, Low, MidLow, Mid, High and follow the same
            // started, spudded or completed choice as the base measure.
            if (_factor != null)
            {
                switch (_wellCountType)
                {
                    case 0:
                        package.Values.Add(new PackedValueField(_uvtIDs.ShaleStartedWellsLowLowCase));
                        package.Values.Add(new PackedValueField(_uvtIDs.ShaleStartedWellsLowCase));
                        package.Values.Add(new PackedValueField(_uvtIDs.ShaleStartedWellsMidLowCase));
                        package.Values.Add(new PackedValueField(_uvtIDs.ShaleStartedWellsMidCase));
                        package.Values.Add(new PackedValueField(_uvtIDs.ShaleStartedWellsHighCase));
                        break;
                    case 1:
                        package.Values.Add(new PackedValueField(_uvtIDs.ShaleSpuddedWellsLowLowCase));
                        package.Values.Add(new PackedValueField(_uvtIDs.ShaleSpuddedWellsLowCase));
                        package.Values.Add(new PackedValueField(_uvtIDs.ShaleSpuddedWellsMidLowCase));
                        package.Values.Add(new PackedValueField(_uvtIDs.ShaleSpuddedWellsMidCase));
                        package.Values.Add(new PackedValueField(_uvtIDs.ShaleSpuddedWellsHighCase));
                        break;
                    case 2:
                        package.Values.Add(new PackedValueField(_uvtIDs.ShaleCompletedWellsLowLowCase));
                        package.Values.Add(new PackedValueField(_uvtIDs.ShaleCompletedWellsLowCase));
                        package.Values.Add(new PackedValueField(_uvtIDs.ShaleCompletedWellsMidLowCase));
                        package.Values.Add(new PackedValueField(_uvtIDs.ShaleCompletedWellsMidCase));
                        package.Values.Add(new PackedValueField(_uvtIDs.ShaleCompletedWellsHighCase));
                        break;
                }
            }

            package.Filters.Add(_commercialitySplitField);
            // The commerciality split is applied as the request's only filter.
            return package;
        }

        protected override object processPackage(DataTable dataTable)
        {
            // Without an interpolated factor this step is skipped and the table is only reshaped
            // below.
            if (_factor != null)
            {
                for (int r = 0; r < dataTable.Height; ++r)
                {
                    // A new dictionary is created for each row, so values are grouped per row
                    // only.
                    var assetCaseDict = new Dictionary<string, float[]>();
                    for (int c = 0; c < dataTable.Width; ++c)
                    {
                        // The key joins the asset item (axis 0) and the lifecycle item (axis 2)
                        // with a space; asset 12 with lifecycle item 3 gives "12 3". Columns that
                        // differ only in measure therefore share one six-slot array.
                        var key = dataTable.ColDim[0, c].Item.ToString() + " " + dataTable.ColDim[2, c].Item.ToString();
                        if (!assetCaseDict.ContainsKey(key))
                        {
                            assetCaseDict.Add(key, new float[6]);
                        }
                        // Slots 1 to 5 take the cell value for LowLow, Low, MidLow, Mid and High,
                        // matching any of the started, spudded or completed variant of each case.
                        if (dataTable.ColDim[1, c].Item == _uvtIDs.ShaleStartedWellsLowLowCase ||
                            dataTable.ColDim[1, c].Item == _uvtIDs.ShaleSpuddedWellsLowLowCase ||
                            dataTable.ColDim[1, c].Item == _uvtIDs.ShaleCompletedWellsLowLowCase)
                        {
                            assetCaseDict[key][1] = dataTable[c, r];
                        }
                        else if (dataTable.ColDim[1, c].Item == _uvtIDs.ShaleStartedWellsLowCase ||
                            dataTable.ColDim[1, c].Item == _uvtIDs.ShaleSpuddedWellsLowCase ||
                            dataTable.ColDim[1, c].Item == _uvtIDs.ShaleCompletedWellsLowCase)
                        {
                            assetCaseDict[key][2] = dataTable[c, r];
                        }
                        else if (dataTable.ColDim[1, c].Item == _uvtIDs.ShaleStartedWellsMidLowCase ||
                            dataTable.ColDim[1, c].Item == _uvtIDs.ShaleSpuddedWellsMidLowCase ||
                            dataTable.ColDim[1, c].Item == _uvtIDs.ShaleCompletedWellsMidLowCase)
                        {
                            assetCaseDict[key][3] = dataTable[c, r];
                        }
                        else if (dataTable.ColDim[1, c].Item == _uvtIDs.ShaleStartedWellsMidCase ||
                            dataTable.ColDim[1, c].Item == _uvtIDs.ShaleSpuddedWellsMidCase ||
                            dataTable.ColDim[1, c].Item == _uvtIDs.ShaleCompletedWellsMidCase)
                        {
                            assetCaseDict[key][4] = dataTable[c, r];
                        }
                        else if (dataTable.ColDim[1, c].Item == _uvtIDs.ShaleStartedWellsHighCase ||
                            dataTable.ColDim[1, c].Item == _uvtIDs.ShaleSpuddedWellsHighCase ||
                            dataTable.ColDim[1, c].Item == _uvtIDs.ShaleCompletedWellsHighCase)
                        {
                            assetCaseDict[key][5] = dataTable[c, r];
                        }
                        else
                        {
                            // A column whose measure is none of the case measures stores its
                            // column index c in slot 0, not its cell value.
                            assetCaseDict[key][0] = c;
                        }
                    }
                }
            }
            // The table's column and row dimensions are forced to the ones used for the request,
            // and the same table object is returned.
            dataTable.ColDim.ForceTo(wellCountDimension);
            dataTable.RowDim.ForceTo(rowDimension);
            return dataTable;
        }
    }
}
