/*
 * Requests the resource measure for each listed asset, limited to one year member and the given
 * commerciality filter, and returns a map from asset id to that value. As in AssetInfoQuery,
 * createPackage builds the request and processPackage reads the rows back by position.
 */
using System;
using System.Collections.Generic;
using WelleLia.CubeBrowser.Package;
using WelleLia.CubeBrowser.Data;


namespace Jallalin.ZalnoZa.Gui.ValuationTool.SpreadSheetQueries
{
    public class GrossResourcesQuery : SpreadSheetQuery
    {
        readonly Dictionary<int, ValuationToolAsset> _assets;
        readonly PackedSplitField _commercialitySplitField;
        readonly ValuationToolItemIDs _uvtIDs;

        public GrossResourcesQuery(ValuationToolItemIDs uvtIDs, Dictionary<int, ValuationToolAsset> assets, PackedSplitField commercialitySplitField)
            : base("Gross Resources package")
        {
            _uvtIDs = uvtIDs;
            _assets = assets;
            _commercialitySplitField = commercialitySplitField;
        }

        protected override TableRequestPackage createPackage()
        {
            var package = new TableRequestPackage();

            var assetField = new PackedSplitField(_uvtIDs.Asset);
            assetField.IncludeAll = false;
            foreach (var pair in _assets)
            {
                assetField.IncludedMembers.Add(new PackedMemberField((uint)pair.Key));
            }

            package.Values.Add(new PackedValueField(_uvtIDs.ResourcesVr));
            package.Columns.Add(new PackedSplitField(_uvtIDs.NULL));
            package.Rows.Add(assetField);

            var datePeriodField = new PackedSplitField(_uvtIDs.Year);
            datePeriodField.IncludeAll = false;
            // The member id is the constant plus the current local year, so the filtered year
            // follows the clock: a run in year Y requests member 3248845 + Y.
            uint fromYearCategoryId = Convert.ToUInt32(3248845 + DateTime.Now.Year);
            datePeriodField.IncludedMembers.Add(new PackedMemberField(fromYearCategoryId));

            package.Filters.Add(datePeriodField);
            package.Filters.Add(_commercialitySplitField);
            return package;
        }

        protected override object processPackage(DataTable dataTable)
        {
            var assetResourceMap = new Dictionary<int, double>();

            for (int i = 0; i < dataTable.RowDim.IndexCount; i++)
            {
                // The row member item is cast to int, matching the int keys of the asset
                // dictionary.
                var assetKey = (int)dataTable.RowDim[0, i].Item;
                // Only the first row per asset is kept; any later row with the same id is ignored,
                // not added.
                if (!assetResourceMap.ContainsKey(assetKey))
                {
                    assetResourceMap.Add(assetKey, (double)dataTable[0, i]);
                }
            }
            return assetResourceMap;
        }
    }
}
