/*
 * Requests the participation value per asset short name, limited to the host assets named in the
 * asset info dictionary. It returns only the item ID of each row, as a list of uint.
 */
using Jallalin.ZalnoZa.Datastructure;
using WelleLia.CubeBrowser.Package;
using WelleLia.CubeBrowser.Data;
using System.Collections.Generic;
using System.Linq;

namespace Jallalin.ZalnoZa.Gui.ValuationTool.SpreadSheetQueries
{
    public class HubInfoQuery : SpreadSheetQuery
    {
        private readonly Dictionary<int, ValuationToolAssetInfo> _assetInfos;
        private readonly ValuationToolItemIDs _uvtIDs;

        public HubInfoQuery(ValuationToolItemIDs uvtIDs, Dictionary<int, ValuationToolAssetInfo> assetInfos) : base("Production package")
        {
            _uvtIDs = uvtIDs;
            _assetInfos = assetInfos;
        }

        protected override TableRequestPackage createPackage()
        {
            TableRequestPackage package = new TableRequestPackage();

            PackedSplitField filter = new PackedSplitField(_uvtIDs.HostAssetREID);
            filter.IncludeAll = false;
            foreach (var assetInfo in _assetInfos)
            {
                // Assets whose HostAssetReID is "Unknown" are skipped. Every other ID must equal
                // the Name of a member of the "Host Asset RE ID" split item, or FirstOrDefault
                // yields null and reading Id throws. Two assets sharing a host ID add that member
                // twice.
                if (assetInfo.Value.HostAssetReID != "Unknown")
                    filter.IncludedMembers.Add(new PackedMemberField((CubeStructure.Structure.GetField("Host Asset RE ID") as SplitItem).Members.FirstOrDefault(x => x.Name == assetInfo.Value.HostAssetReID).Id));
            }

            package.Filters.Add(filter);
            package.Columns.Add(new PackedSplitField(_uvtIDs.NULL));
            package.Rows.Add(new PackedSplitField(_uvtIDs.AssetShortName));
            package.Values.Add(new PackedValueField(_uvtIDs.Participation));

            return package;

        }

        /// <summary>
        /// Only row items are kept; the participation values are not read. The list holds one asset
        /// short name item per row, in row order.
        /// </summary>
        protected override object processPackage(DataTable dataTable)
        {
            List<uint> assetList = new List<uint>();

            for (int i = 0; i < dataTable.Height; i++)
                assetList.Add(dataTable.RowDim[0, i].Item);

            return assetList;
        }
    }
}
