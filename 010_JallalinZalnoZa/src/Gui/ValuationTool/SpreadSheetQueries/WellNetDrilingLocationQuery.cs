/*
 * Asks the cube for the ShaleSpuddedWells value per asset, for every asset in the dictionary. The
 * request is filtered to five lifecycle categories and to the caller's commerciality split.
 * processPackage turns the table into a map from asset item ID to the value in column 0 of that
 * asset's row.
 */
using WelleLia.CubeBrowser.Data;
using WelleLia.CubeBrowser.Package;
using System.Collections.Generic;

namespace Jallalin.ZalnoZa.Gui.ValuationTool.SpreadSheetQueries
{
    public class WellNetDrilingLocationQuery : SpreadSheetQuery
    {
        private readonly Dictionary<int, ValuationToolAssetInfo> _assetInfos;
        private readonly ValuationToolItemIDs _uvtIDs;
        private WelleLia.CubeBrowser.Package.PackedSplitField _commercialitySplitField;

        public WellNetDrilingLocationQuery(Dictionary<int, ValuationToolAssetInfo> assetInfos, PackedSplitField commercialitySplitField, ValuationToolItemIDs uvtIDs) : base("Well Net Driling Location package")
        {
            _assetInfos = assetInfos;
            _uvtIDs = uvtIDs;
            _commercialitySplitField = commercialitySplitField;
        }

        protected override TableRequestPackage createPackage()
        {
            TableRequestPackage package = new TableRequestPackage();

            PackedSplitField assetDim = new PackedSplitField(_uvtIDs.Asset);
            assetDim.IncludeAll = false;
            // Every asset key is included, shale or not. Each int key is cast to uint and used as
            // the member ID.
            foreach (var assetInfo in _assetInfos)
            {
                assetDim.IncludedMembers.Add(new PackedMemberField((uint)assetInfo.Key));
            }
            package.Values.Add(new PackedValueField(_uvtIDs.ShaleSpuddedWells));
            package.Columns.Add(new PackedSplitField(0u));
            package.Rows.Add(assetDim);

            // IncludeAll false limits the lifecycle split to the five members added below, so rows
            // in any other lifecycle category are left out.
            PackedSplitField lifeCycleFilter = new PackedSplitField(_uvtIDs.LifecycleCategory);
            lifeCycleFilter.IncludeAll = false;
            lifeCycleFilter.IncludedMembers.Add(new PackedMemberField(_uvtIDs.Abandoned));
            lifeCycleFilter.IncludedMembers.Add(new PackedMemberField(_uvtIDs.Discovery));
            lifeCycleFilter.IncludedMembers.Add(new PackedMemberField(_uvtIDs.Producing));
            lifeCycleFilter.IncludedMembers.Add(new PackedMemberField(_uvtIDs.Seasonal));
            lifeCycleFilter.IncludedMembers.Add(new PackedMemberField(_uvtIDs.UnderDevelopment));

            package.Filters.Add(lifeCycleFilter);
            package.Filters.Add(_commercialitySplitField);

            return package;
        }

        /// <summary>
        /// Reads column 0 for each row index of the row dimension. When the same asset item appears
        /// on more than one row, the first row's value is kept and later ones are ignored: rows for
        /// asset 12 holding 4 and then 7 give 12 → 4. A table with no rows yields an empty
        /// dictionary.
        /// </summary>
        protected override object processPackage(DataTable dataTable)
        {
            Dictionary<uint, float> assetDict = new Dictionary<uint, float>();

            for (int i = 0; i < dataTable.RowDim.IndexCount; ++i)
            {
                uint assetId = dataTable.RowDim[0, i].Item;
                if (!assetDict.ContainsKey(assetId))
                {
                    // dataTable[0, i] is column 0 at row i; any further columns are not read.
                    var netLocations = dataTable[0, i];
                    assetDict.Add(assetId, netLocations);
                }
            }

            return assetDict;
        }

    }
}
