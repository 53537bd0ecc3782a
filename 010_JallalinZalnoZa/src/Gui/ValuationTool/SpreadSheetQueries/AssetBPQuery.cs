/*
 * Builds a table request for two value fields per asset and groups the returned cells by asset.
 * createPackage limits the rows to the given assets and adds a filter on a single member.
 * processPackage turns the returned DataTable into a dictionary from row item to floats.
 */
using System.Collections.Generic;
using WelleLia.CubeBrowser.Data;
using WelleLia.CubeBrowser.Package;

namespace Jallalin.ZalnoZa.Gui.ValuationTool.SpreadSheetQueries
{
    public class AssetBPQuery : SpreadSheetQuery
    {
        private readonly Dictionary<int, ValuationToolAssetInfo> _assets; 

        public AssetBPQuery(Dictionary<int, ValuationToolAssetInfo> assets) : base("Asset BP  package")
        {
            _assets = assets;
        }

        protected override TableRequestPackage createPackage()
        {
            var r = new TableRequestPackage();
            // Only member 48265607 of split field 48265599 is included, and this split is added as
            // a filter rather than as a row or column.
            var colSplit = new PackedSplitField(48265599) {IncludeAll = false};
            colSplit.IncludedMembers.Add(new PackedMemberField(48265607));
            //Row

            var rowSplitMember = new PackedSplitField(543) {IncludeAll = false};

            // Only the dictionary keys are used here, cast to uint to match member IDs; the asset
            // info values are not read.
            foreach (var asset in _assets)
            {
                rowSplitMember.IncludedMembers.Add(new PackedMemberField((uint)asset.Key));
            }

            //Value
            r.Values.Add(new PackedValueField(75688878));
            r.Values.Add(new PackedValueField(87927151));
            //Filter
            r.Columns.Add(new PackedSplitField(0));
            r.Rows.Add(rowSplitMember);
            r.Filters.Add(colSplit);

            return r;
        }

        protected override object processPackage(DataTable dataTable)
        {
            var ret = new Dictionary<uint, List<float>>(); // Key is asset, List will always contain 2 value. LmittedValue + Value.

            // One pass per row index; the item on row axis 0 names the asset.
            for (var r = 0; r < dataTable.RowDim.IndexCount; r++)
            {
                var asset = dataTable.RowDim[0, r].Item;

                List<float> valueList;
                if (!ret.ContainsKey(asset))
                {
                    valueList = new List<float>();
                    ret.Add(asset, valueList);
                }
                else
                {
                    valueList = ret[asset];
                }

                // Each row appends two cells, at first index 0 then 1, so an asset with one row
                // ends up with exactly two values.
                valueList.Add(dataTable[0, r]);
                valueList.Add(dataTable[1, r]);
            }

            return ret;
        }
    }
}
