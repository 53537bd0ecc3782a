/*
 * Builds the same ten-value NGL price request as the North America query, but its continent filter
 * is given seven other continent members: Australia, Asia, MiddleEast, Africa, AmericaS, Europe
 * and Russia. It also defines NglQueryResult, the pairing of a cube field with its per-row price
 * strip that both NGL queries return. The request still has a NULL column split and yearField
 * rows. The returned table is read column by column in the same way as the North America query.
 */
using System.Collections.Generic;
using Jallalin.ZalnoZa.Datastructure;
using WelleLia.CubeBrowser.Data;
using WelleLia.CubeBrowser.Package;

namespace Jallalin.ZalnoZa.Gui.ValuationTool.SpreadSheetQueries
{
    public class NglRoWQuery : SpreadSheetQuery
    {
        private readonly ValuationToolItemIDs _uvtIDs;

        public NglRoWQuery(ValuationToolItemIDs uvtIDs) : base("NGL price package for RoW")
        {
            _uvtIDs = uvtIDs;
        }

        protected override TableRequestPackage createPackage()
        {
            // The continent split item is fetched before the value fields are added, and each
            // tryAddMember call below receives it to judge one member id against the
            // continentSplitField.
            var splitItemContinent = getSplitItemFromId(_uvtIDs.Continent);
            var continentSplitField = new PackedSplitField(_uvtIDs.Continent);
            var package = new TableRequestPackage();
            package.Values.Add(new PackedValueField(_uvtIDs.EconomicsPrBblBaseCase));
            package.Values.Add(new PackedValueField(_uvtIDs.EconomicsPrBblHighCase));
            package.Values.Add(new PackedValueField(_uvtIDs.EconomicsPrBblLowCase));
            package.Values.Add(new PackedValueField(_uvtIDs.EconomicsPrBblMidCase));
            package.Values.Add(new PackedValueField(_uvtIDs.EconomicsPrBblForwardCase));
            package.Values.Add(new PackedValueField(_uvtIDs.EconomicsPrBblBaseCaseReal));
            package.Values.Add(new PackedValueField(_uvtIDs.EconomicsPrBblHighCaseReal));
            package.Values.Add(new PackedValueField(_uvtIDs.EconomicsPrBblLowCaseReal));
            package.Values.Add(new PackedValueField(_uvtIDs.EconomicsPrBblMidCaseReal));
            package.Values.Add(new PackedValueField(_uvtIDs.EconomicsPrBblForwardCaseReal));

            // Seven members are offered to the continent filter; AmericaN is not among them, while
            // the North America query offers only AmericaN.
            tryAddMember(splitItemContinent, continentSplitField, _uvtIDs.Australia);
            tryAddMember(splitItemContinent, continentSplitField, _uvtIDs.Asia);
            tryAddMember(splitItemContinent, continentSplitField, _uvtIDs.MiddleEast);
            tryAddMember(splitItemContinent, continentSplitField, _uvtIDs.Africa);
            tryAddMember(splitItemContinent, continentSplitField, _uvtIDs.AmericaS);
            tryAddMember(splitItemContinent, continentSplitField, _uvtIDs.Europe);
            tryAddMember(splitItemContinent, continentSplitField, _uvtIDs.Russia);

            // With IncludeAll false and NGL as the only included member, the category filter keeps
            // just NGL.
            var oilCategorySplitField = new PackedSplitField(_uvtIDs.OilAndGasCategory) { IncludeAll = false };
            oilCategorySplitField.IncludedMembers.Add(new PackedMemberField(_uvtIDs.NGL));

            package.Filters.Add(continentSplitField);
            package.Filters.Add(oilCategorySplitField);

            package.Columns.Add(new PackedSplitField(_uvtIDs.NULL));

            package.Rows.Add(yearField);

            return package;
        }

        /// <summary>
        /// For each column i, ColDim[0, i].Item is resolved through CubeStructure.Structure to a
        /// field. dataTable[i, j] is copied for every row j, so a table with 3 rows gives 3-element
        /// strips. One result is produced per column, in column order.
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

    /// <summary>
    /// Pairs a cube field with the float strip read for it. Field and CubeField return the same
    /// stored value. PriceStrip holds the array reference passed to the constructor, not a copy.
    /// </summary>
    public struct NglQueryResult
    {
        public NglQueryResult(CubeField cubeField, float[] priceStrip)
        {
            CubeField = cubeField;
            PriceStrip = priceStrip;
        }

        public CubeField Field
        {
            get { return CubeField; }
        }

        public float[] PriceStrip { get; }

        public CubeField CubeField { get; }
    }
}
