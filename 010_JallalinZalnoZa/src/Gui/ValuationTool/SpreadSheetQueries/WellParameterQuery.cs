/*
 * Requests three well parameters (IP24, Di and b) for each shale asset and reshapes the returned
 * table to the requested layout. createPackage builds a two-level column dimension (an asset row
 * over a parameter row), filters by the commerciality split field, and returns null when no asset
 * is shale. processPackage reuses that stored dimension, so createPackage must run before it.
 */
using System.Collections.Generic;
using System.Linq;
using WelleLia.CubeBrowser.Data;
using WelleLia.CubeBrowser.Package;

namespace Jallalin.ZalnoZa.Gui.ValuationTool.SpreadSheetQueries
{
    public class WellParameterQuery : SpreadSheetQuery
    {
        private readonly Dictionary<int, ValuationToolAssetInfo> _assetInfos;
        /// <summary>
        /// Built in createPackage and read again by processPackage to force the result's column
        /// layout.
        /// </summary>
        private DataDimension wellParameterQueryDimension;
        private PackedSplitField _commercialitySplitField;
        private readonly ValuationToolItemIDs _uvtIDs;

        public WellParameterQuery(ValuationToolItemIDs uvtIDs, Dictionary<int, ValuationToolAssetInfo> assetInfos,
            PackedSplitField commercialitySplitField) : base("IP 24 package")
        {
            _uvtIDs = uvtIDs;
            _assetInfos = assetInfos;
            _commercialitySplitField = commercialitySplitField;
        }

        protected override TableRequestPackage createPackage()
        {
            // Any() would also work. With no shale asset nothing is requested and null is returned
            // instead of a package.
            if (_assetInfos.Count(r => r.Value.Shale) == 0)
                return null;

            wellParameterQueryDimension = new DataDimension();
            wellParameterQueryDimension.AxisList.Add(new DataAxis {Item = _uvtIDs.Asset});
            wellParameterQueryDimension.AxisList.Add(new DataAxis {Item = _uvtIDs.NULL}); //space holder for ticker

            foreach (var assetInfo in _assetInfos)
                if (assetInfo.Value.Shale)
                {
                    // SpanAlong=3 makes each asset header cover the three parameter items added at
                    // level 1 just after it. For example, two shale assets give six parameter
                    // columns under two asset headers.
                    wellParameterQueryDimension.AddItem(new DataAxisItem {Item=(uint)assetInfo.Key, SpanAlong=3}, 0);
                    wellParameterQueryDimension.AddItem(new DataAxisItem {Item= _uvtIDs.IP24}, 1);
                    wellParameterQueryDimension.AddItem(new DataAxisItem {Item = _uvtIDs.Di}, 1);
                    wellParameterQueryDimension.AddItem(new DataAxisItem {Item = _uvtIDs.b}, 1);
                }

            return new TableRequestPackage(wellParameterQueryDimension, rowDimension)
            {
                Values =
                {
                    new PackedValueField(_uvtIDs.IP24),
                    new PackedValueField(_uvtIDs.Di),
                    new PackedValueField(_uvtIDs.b)
                },
                Filters = {
                    _commercialitySplitField
                }

            };
        }

        protected override object processPackage(DataTable dataTable)
        {
            try
            {
                // If either dimension cannot be forced onto the returned table, the catch returns
                // null rather than a mismatched table.
                dataTable.ColDim.ForceTo(wellParameterQueryDimension);
                dataTable.RowDim.ForceTo(rowDimension);
            }
            catch
            {
                return null;
            }

            return dataTable;
        }
    }
}
