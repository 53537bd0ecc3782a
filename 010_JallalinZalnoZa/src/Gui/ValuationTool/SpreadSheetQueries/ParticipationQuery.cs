/*
 * Requests each listed asset's participation per company and returns it as a dictionary from asset
 * ID to a ValuationToolAssetParticipation holding one ValuationToolCompany per company.
 * createPackage splits columns by asset, restricted to the keys of the assets dictionary, then by
 * company and the NULL item, and filters by the commerciality split. processPackage walks the
 * columns one asset block at a time and names each company from the company split field.
 */
using System.Collections.Generic;
using Jallalin.ZalnoZa.Datastructure;
using WelleLia.CubeBrowser.Data;
using WelleLia.CubeBrowser.Package;

namespace Jallalin.ZalnoZa.Gui.ValuationTool.SpreadSheetQueries
{
    /// <summary>
    /// <para>
    /// Description: Upside valuationtool participation spreadsheet QUERY
    /// </para>
    /// </summary>
    public class ParticipationQuery : SpreadSheetQuery
    {
        private readonly Dictionary<int, ValuationToolAsset> _assets;
        private readonly PackedSplitField _commercialitySplitField;
        private readonly ValuationToolItemIDs _uvtIDs;

        /// <summary>
        /// Constructor for the ParticipationQuery class
        /// </summary>
        public ParticipationQuery(ValuationToolItemIDs uvtIDs, Dictionary<int, ValuationToolAsset> assets, PackedSplitField commercialitySplitField)
            : base("Participation package")
        {
            _uvtIDs = uvtIDs;
            _assets = assets;
            _commercialitySplitField = commercialitySplitField;
        }

        /// <summary>
        /// Creates a TableRequestPackage for the participation.
        /// </summary>
        protected override TableRequestPackage createPackage()
        {
            var package = new TableRequestPackage();
            // IncludeAll false limits the asset split to the members added below, so only assets
            // in the dictionary are requested; the int keys are cast to uint.
            var forcedAssetSplit = new PackedSplitField(_uvtIDs.Asset) { IncludeAll = false };
            foreach (var a in _assets)
            {
                forcedAssetSplit.IncludedMembers.Add(new PackedMemberField((uint)a.Key));
            }
            package.Values.Add(new PackedValueField(_uvtIDs.Participation));
            package.Columns.Add(forcedAssetSplit);
            package.Columns.Add(new PackedSplitField(_uvtIDs.Company));
            package.Columns.Add(new PackedSplitField(_uvtIDs.NULL));
            package.Filters.Add(_commercialitySplitField);

            return package;
        }

        /// <summary>
        /// Processes the DataTable from the Data portal
        /// </summary>
        /// <param name="dataTable">
        /// DataTable to process
        /// </param>
        protected override object processPackage(WelleLia.CubeBrowser.Data.DataTable dataTable)
        {

            var participation = new Dictionary<uint, ValuationToolAssetParticipation>();

            // The split field on column axis 1 is cloned and used only to look up company names.
            var companySplit = CubeStructure.Structure.GetField(dataTable.ColDim.AxisList[1].Item).Clone() as SplitItem;
            // c jumps by the span of the asset header at c, so each pass covers one asset block;
            // an asset spanning three companies at columns 0 to 2 moves c to 3.
            for (var c = 0; c < dataTable.ColDim.IndexCount; c += dataTable.ColDim[0, c].SpanAlong)
            {
                var asset = dataTable.ColDim[0, c].Item;
                ValuationToolAssetParticipation ownership;
                // Get-or-create, so an asset found in more than one block is merged into one
                // entry.
                if (!participation.ContainsKey(asset))
                {
                    ownership = new ValuationToolAssetParticipation();
                    participation.Add(asset, ownership);
                }
                else
                {
                    ownership = participation[asset];
                }

                for (var i = 0; i < dataTable.ColDim[0, c].SpanAlong; i++)
                {
                    var companyID = dataTable.ColDim[1, i + c].Item;
                    var memberField = companySplit.GetMember(companyID);
                    // Only row 0 is read; any other rows are ignored.
                    var participationValue = dataTable[i + c, 0];

                    // Entries are keyed by company ID and carry the company name from the split
                    // and the participation value.
                    ownership.Ownership.Add(companyID, new ValuationToolCompany(companyID, memberField.Name, participationValue));
                }
            }
            return participation;
        }
    }
}
