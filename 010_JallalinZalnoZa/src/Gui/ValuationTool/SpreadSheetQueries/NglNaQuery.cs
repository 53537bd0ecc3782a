/*
 * Builds a cube request for the ten EconomicsPrBbl value fields (BaseCase, HighCase, LowCase,
 * MidCase and ForwardCase, each also in Real form), filtered to the AmericaN continent member and
 * the NGL oil-and-gas category, with yearField on the rows. It then turns the returned table into
 * one NglQueryResult per column. createPackage and processPackage override SpreadSheetQuery hooks,
 * and yearField and the helper calls come from that base.
 */
using System.Collections.Generic;
using Jallalin.ZalnoZa.Datastructure;
using WelleLia.CubeBrowser.Data;
using WelleLia.CubeBrowser.Package;

namespace Jallalin.ZalnoZa.Gui.ValuationTool.SpreadSheetQueries
{
    public class NglNaQuery : SpreadSheetQuery
    {
        private readonly ValuationToolItemIDs _uvtIDs;

        public NglNaQuery(ValuationToolItemIDs uvtIDs) : base("NGL price package for North America")
        {
            _uvtIDs = uvtIDs;
        }

        protected override TableRequestPackage createPackage()
        {
            // The split item looked up for the Continent id is passed to tryAddMember along with
            // the new split field and AmericaN, so the filter's membership is decided through that
            // helper.
            var splitItemContinent = getSplitItemFromId(_uvtIDs.Continent);
            var naSplitField = new PackedSplitField(_uvtIDs.Continent);
            tryAddMember(splitItemContinent, naSplitField, _uvtIDs.AmericaN);

            // IncludeAll is set false and NGL is the one included member, which narrows the
            // category filter to NGL.
            var oilCategorySplitField = new PackedSplitField(_uvtIDs.OilAndGasCategory) { IncludeAll = false };
            oilCategorySplitField.IncludedMembers.Add(new PackedMemberField(_uvtIDs.NGL));

            var package = new TableRequestPackage
            {
                Values =
                {
                    new PackedValueField(_uvtIDs.EconomicsPrBblBaseCase),
                    new PackedValueField(_uvtIDs.EconomicsPrBblHighCase),
                    new PackedValueField(_uvtIDs.EconomicsPrBblLowCase),
                    new PackedValueField(_uvtIDs.EconomicsPrBblMidCase),
                    new PackedValueField(_uvtIDs.EconomicsPrBblForwardCase),

                    new PackedValueField(_uvtIDs.EconomicsPrBblBaseCaseReal),
                    new PackedValueField(_uvtIDs.EconomicsPrBblHighCaseReal),
                    new PackedValueField(_uvtIDs.EconomicsPrBblLowCaseReal),
                    new PackedValueField(_uvtIDs.EconomicsPrBblMidCaseReal),
                    new PackedValueField(_uvtIDs.EconomicsPrBblForwardCaseReal)
                }
            };

            package.Filters.Add(naSplitField);
            package.Filters.Add(oilCategorySplitField);

            package.Columns.Add(new PackedSplitField(_uvtIDs.NULL));

            package.Rows.Add(yearField);

            return package;
        }

        /// <summary>
        /// Walks the table column by column and resolves each column's first column-axis item to
        /// its cube field. It copies that column's cells into a new float array of length Height,
        /// in row order. The indexer takes the column first, then the row. A table with zero width
        /// yields an empty list.
        /// </summary>
        protected override object processPackage(DataTable dataTable)
        {
            var results = new List<NglQueryResult>();
            for (int i = 0; i < dataTable.Width; ++i)
            {
                var cubeField = CubeStructure.Structure.GetField(dataTable.ColDim[0, i].Item);
                var priceStrip = new float[dataTable.Height];

                for (int j = 0; j < dataTable.Height; ++j)
                    priceStrip[j] = dataTable[i, j];
                results.Add(new NglQueryResult(cubeField, priceStrip));
            }

            return results;
        }
    }
}
