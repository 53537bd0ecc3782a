/*
 * Builds a request for capex per shale well over a hand-built column dimension that has one entry
 * per shale asset, and returns the raw DataTable reshaped onto that layout. createPackage must run
 * before processPackage, because it creates the wellCapexDimension that processPackage forces the
 * result's columns onto. The row side uses the inherited rowDimension.
 */
using Jallalin.ZalnoZa.Datastructure;
using WelleLia.CubeBrowser.Package;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jallalin.ZalnoZa.Gui.ValuationTool.SpreadSheetQueries
{

    public class WellCapexQuery : SpreadSheetQuery
    {
        private readonly Dictionary<int, ValuationToolAssetInfo> _assetInfos;
        private WelleLia.CubeBrowser.Data.DataDimension wellCapexDimension;
        private PackedSplitField _commercialitySplitField;
        private readonly ValuationToolItemIDs _uvtIDs;

        public WellCapexQuery(ValuationToolItemIDs uvtIDs, Dictionary<int, ValuationToolAssetInfo> assetInfos, PackedSplitField commercialitySplitField) : base("Well Capex package")
        {
            _uvtIDs = uvtIDs;
            _assetInfos = assetInfos;
            _commercialitySplitField = commercialitySplitField;
        }

        protected override TableRequestPackage createPackage()
        {
            // With no shale asset there is nothing to ask for, so null is returned and
            // wellCapexDimension is not rebuilt.
            if (_assetInfos.Count(r => r.Value.Shale) == 0)
            {
                return null;
            }
            // Axis 0 lists assets and axis 1 holds the NULL item. Each shale asset adds one asset
            // entry spanning one cell on axis 0 and one CapexPrShaleWell entry under it on axis 1.
            // For example, three assets of which two are shale give two entries on each axis.
            wellCapexDimension = new WelleLia.CubeBrowser.Data.DataDimension();
            wellCapexDimension.AxisList.Add(new WelleLia.CubeBrowser.Data.DataAxis
            {
                Item = _uvtIDs.Asset
            });

            wellCapexDimension.AxisList.Add(new WelleLia.CubeBrowser.Data.DataAxis
            {
                Item = _uvtIDs.NULL
            });

            foreach (var assetInfo in _assetInfos)
            {
                if (assetInfo.Value.Shale)
                {
                    wellCapexDimension.AddItem(new WelleLia.CubeBrowser.Data.DataAxisItem
                    {
                        Item = (uint)assetInfo.Key,
                        SpanAlong = 1
                    }, 0);

                    wellCapexDimension.AddItem(new WelleLia.CubeBrowser.Data.DataAxisItem
                    {
                        Item = _uvtIDs.CapexPrShaleWell
                    }, 1);
                }
            }
            // The package takes the custom column dimension and the inherited rowDimension
            // directly, adds the capex value, and is filtered by the caller's commerciality split.
            TableRequestPackage package = new TableRequestPackage(wellCapexDimension, rowDimension);
            package.Values.Add(new PackedValueField(_uvtIDs.CapexPrShaleWell));
            package.Filters.Add(_commercialitySplitField);

            return package;

        }

        protected override object processPackage(WelleLia.CubeBrowser.Data.DataTable dataTable)
        {
            // ForceTo is given the same two dimensions that built the request. The table is
            // returned as is, not copied into another structure.
            dataTable.ColDim.ForceTo(wellCapexDimension);
            dataTable.RowDim.ForceTo(rowDimension);
            return dataTable;
        }

    }
}
