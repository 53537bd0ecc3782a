/*
 * Immutable pair returned from a discount rate query: asset infos keyed by int, together with the
 * DataTable the query produced.
 */
using System.Collections.Generic;
using WelleLia.CubeBrowser.Data;

namespace Jallalin.ZalnoZa.Gui.ValuationTool.SpreadSheetQueries
{
    public struct DiscountRateQueryResult
    {
        public DiscountRateQueryResult(Dictionary<int, ValuationToolAssetInfo> assetInfos, DataTable dataTable)
        {
            AssetInfos = assetInfos;
            EpbDataTable = dataTable;
        }

        public DataTable EpbDataTable { get;}
        public Dictionary<int, ValuationToolAssetInfo> AssetInfos { get;}
    }
}
