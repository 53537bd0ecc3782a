/*
 * Builds a cube table request for a set of valuation assets and turns the returned table into one
 * ValuationToolAssetInfo per asset. createPackage puts the asset split first among the row levels,
 * limited to the keys of the asset dictionary, and adds one row split per descriptive field plus
 * up to four measures. It filters by the commerciality split field passed in and by the
 * NOCInHomeland split restricted to NOCatHome. processPackage reads every row back by level and
 * measure position, so the order of the Rows and Values lists is a contract with the indices used
 * there. The Shale cube type adds one measure and four row levels that only the Shale branch
 * reads.
 */
using System.Collections.Generic;
using System.Linq;
using WelleLia.CubeBrowser.Package;
using WelleLia.CubeBrowser.Data;
using System.Globalization;
using Jallalin.ZalnoZa.Datastructure;

namespace Jallalin.ZalnoZa.Gui.ValuationTool.SpreadSheetQueries
{
    public class AssetInfoQuery : SpreadSheetQuery
    {
        /// <summary>
        /// Keyed by asset id; only the keys are used here, to restrict the asset split.
        /// </summary>
        readonly Dictionary<int, ValuationToolAsset> _assets;
        readonly PackedSplitField _commercialitySplitField;
        /// <summary>
        /// Chooses the cube variant; Shale adds the acreage measure, four extra row levels and the
        /// acreage sum across rows.
        /// </summary>
        readonly ValuationToolCubeType _cube;
        readonly ValuationToolItemIDs _uvtIDs;

        public AssetInfoQuery(ValuationToolItemIDs uvtIDs, Dictionary<int, ValuationToolAsset> assets, PackedSplitField commercialitySplitField, ValuationToolCubeType cube)
            : base("Info package")
        {
            _assets = assets;
            _commercialitySplitField = commercialitySplitField;
            _cube = cube;
            _uvtIDs = uvtIDs;
        }

        protected override TableRequestPackage createPackage()
        {
            var package = new TableRequestPackage();
            // Level 0 of the row dimension; processPackage keys its result on the member found at
            // this level.
            var assetField = new PackedSplitField(_uvtIDs.Asset);
            // With IncludeAll off only the members listed below are requested; each dictionary key
            // is cast to uint to form a member id.
            assetField.IncludeAll = false;
            foreach (var pair in _assets)
            {
                assetField.IncludedMembers.Add(new PackedMemberField((uint)pair.Key));
            }


            package.Values.Add(new PackedValueField(_uvtIDs.WaterDepthLm));
            package.Values.Add(new PackedValueField(_uvtIDs.API));
            package.Values.Add(new PackedValueField(_uvtIDs.Participation));
            // Measure order fixes the first index of dataTable[v, i] in processPackage: 0 water
            // depth, 1 API, 2 participation, and 3 shale acreage only for Shale.
            if (_cube == ValuationToolCubeType.Shale)
            {
                package.Values.Add(new PackedValueField(_uvtIDs.ModeledShaleAcreageAkm));
            }

            package.Columns.Add(new PackedSplitField(_uvtIDs.NULL));
            package.Rows.Add(assetField);
            package.Rows.Add(new PackedSplitField(_uvtIDs.Province));
            package.Rows.Add(new PackedSplitField(_uvtIDs.Country));
            package.Rows.Add(new PackedSplitField(_uvtIDs.Operator));
            package.Rows.Add(new PackedSplitField(_uvtIDs.FacilityCategory));
            package.Rows.Add(new PackedSplitField(_uvtIDs.DiscoveryYear));
            package.Rows.Add(new PackedSplitField(_uvtIDs.ApprovalYear));
            package.Rows.Add(new PackedSplitField(_uvtIDs.StartUpYear));
            package.Rows.Add(new PackedSplitField(_uvtIDs.LifecycleCategory));
            package.Rows.Add(new PackedSplitField(_uvtIDs.GasMarket));
            package.Rows.Add(new PackedSplitField(_uvtIDs.TaxModel));
            package.Rows.Add(new PackedSplitField(_uvtIDs.FieldTypeCategory));
            package.Rows.Add(new PackedSplitField(_uvtIDs.OilReferencePrice));
            package.Rows.Add(new PackedSplitField(_uvtIDs.Continent));
            package.Rows.Add(new PackedSplitField(_uvtIDs.UnconventionalDetail));
            package.Rows.Add(new PackedSplitField(_uvtIDs.HostAssetREID));
            package.Rows.Add(new PackedSplitField(_uvtIDs.AssetShortName));
            package.Rows.Add(new PackedSplitField(_uvtIDs.HostAsset));
            package.Rows.Add(new PackedSplitField(_uvtIDs.HubRole));
            package.Rows.Add(new PackedSplitField(_uvtIDs.SupplySegmentGroup));
            package.Rows.Add(new PackedSplitField(_uvtIDs.REID));
            package.Rows.Add(new PackedSplitField(_uvtIDs.ContractExpiryDate));
            // These four must stay last so that, on Shale, they sit at row levels 22 to 25; the
            // levels before them run from the asset split at 0 through ContractExpiryDate at 21,
            // with UnconventionalDetail at 14.
            if (_cube == ValuationToolCubeType.Shale)
            {
                package.Rows.Add(new PackedSplitField(_uvtIDs.TerminalDecline));
                package.Rows.Add(new PackedSplitField(_uvtIDs.WellSpacing));
                package.Rows.Add(new PackedSplitField(_uvtIDs.InitialDeclineDiPerWell));
                package.Rows.Add(new PackedSplitField(_uvtIDs.HyperbolicFactorBPerWell));
            }
            // Restricted to the single NOCatHome member, so only data under that member of
            // NOCInHomeland reaches the table.
            var nocInHomelandField = new PackedSplitField(_uvtIDs.NOCInHomeland);
            nocInHomelandField.IncludeAll = false;
            nocInHomelandField.IncludedMembers.Add(new PackedMemberField(_uvtIDs.NOCatHome));
            package.Filters.Add(_commercialitySplitField);
            package.Filters.Add(nocInHomelandField);
            return package;
        }

        /// <summary>
        /// Returns a Dictionary&lt;uint, ValuationToolAssetInfo&gt; boxed as object, so the caller
        /// must cast it back.
        /// </summary>
        protected override object processPackage(DataTable dataTable)
        {
            // These instances only translate the gas market and oil reference members into enum
            // types; no price strips are added to them here.
            var gasPrices = new ValuationToolGasPriceData(_uvtIDs);
            var oilPrices = new ValuationToolOilPriceData(_uvtIDs);

            var assetInfoMap = new Dictionary<uint, ValuationToolAssetInfo>();

            // Several rows may carry the same asset id at level 0; the first row seen for an id
            // supplies all descriptive fields.
            for (int i = 0; i < dataTable.RowDim.IndexCount; i++)
            {
                var id = dataTable.RowDim[0, i].Item;
                ValuationToolAssetInfo assetInfo;
                if (!assetInfoMap.ContainsKey(id))
                {
                    assetInfo = new ValuationToolAssetInfo();
                    assetInfoMap.Add(id, assetInfo);
                    assetInfo.Province = extractInfoSegment(dataTable, 1, i);
                    assetInfo.Country = extractInfoSegment(dataTable, 2, i);
                    assetInfo.Operator = extractInfoSegment(dataTable, 3, i);
                    assetInfo.FacilityCategory = extractInfoSegment(dataTable, 4, i);
                    int discoveryYear = 0;
                    // TryParse sets the out value to 0 on failure, so a blank or non-numeric year
                    // becomes 0 instead of throwing.
                    int.TryParse(extractInfoSegment(dataTable, 5, i), out discoveryYear);
                    assetInfo.DiscoveryYear = discoveryYear;
                    int approvalYear = 0;
                    int.TryParse(extractInfoSegment(dataTable, 6, i), out approvalYear);
                    assetInfo.ApprovalYear = approvalYear;
                    int startUpYear = 0;
                    int.TryParse(extractInfoSegment(dataTable, 7, i), out startUpYear);
                    assetInfo.StartUpYear = startUpYear;
                    assetInfo.LifeCycleCategory = extractInfoSegment(dataTable, 8, i);
                    // Level 9 is passed as a cube field, not as text, so the price helper can
                    // match the member's id.
                    assetInfo.GasMarket = gasPrices.GetType(extractCubeField(dataTable, 9, i));
                    // Measures are copied by position without the NaN check used for acreage: 0
                    // water depth here, then 1 API and 2 participation, stored as NOCShare.
                    assetInfo.WaterDepth = dataTable[0, i];
                    assetInfo.TaxModelID = extractInfoSegment(dataTable, 10, i);
                    assetInfo.FieldType = extractInfoSegment(dataTable, 11, i);
                    assetInfo.API = dataTable[1, i];
                    assetInfo.NOCShare = dataTable[2, i];
                    // Level 12 goes through the MemberField branch of
                    // ValuationToolOilPriceData.GetType; an unrecognised member falls back to
                    // Brent.
                    assetInfo.OilPriceReference = oilPrices.GetType(extractCubeField(dataTable, 12, i));
                    assetInfo.Continent = extractInfoSegment(dataTable, 13, i);
                    assetInfo.HostAssetReID = extractInfoSegment(dataTable, 15, i);
                    assetInfo.AssetShortName = extractInfoSegment(dataTable, 16, i);
                    assetInfo.HostAssetName = extractInfoSegment(dataTable, 17, i);
                    assetInfo.HubRole = extractInfoSegment(dataTable, 18, i);
                    assetInfo.SupplySegmentGroup = extractInfoSegment(dataTable, 19, i);
                    assetInfo.REID = extractInfoSegment(dataTable, 20, i);
                    assetInfo.ContractExpiryDate = extractInfoSegment(dataTable, 21, i);

                    if (_cube == ValuationToolCubeType.Shale)
                    {
                        float terminalDecline;
                        // Invariant culture with NumberStyles.Any reads a dot as the decimal
                        // separator whatever the machine locale, so "0.1" gives 0.1; an unparsable
                        // value leaves 0.
                        float.TryParse(extractInfoSegment(dataTable, 22, i), NumberStyles.Any, CultureInfo.InvariantCulture, out terminalDecline);
                        assetInfo.TerminalDecline = terminalDecline;
                        int wellSpacing = 0;
                        int.TryParse(extractInfoSegment(dataTable, 23, i), out wellSpacing);
                        assetInfo.WellSpacing = wellSpacing;
                        // Acreage is a measure, not a row level; a NaN cell counts as 0 so the
                        // running sum below stays a number.
                        assetInfo.ShaleAcreage = float.IsNaN(dataTable[3, i]) ? 0f : (float)dataTable[3, i];
                        float initialDecline;
                        float.TryParse(extractInfoSegment(dataTable, 24, i), NumberStyles.Any, CultureInfo.InvariantCulture, out initialDecline);
                        assetInfo.InitialDecline = initialDecline;
                        float hyperbolicFactor;
                        float.TryParse(extractInfoSegment(dataTable, 25, i), NumberStyles.Any, CultureInfo.InvariantCulture, out hyperbolicFactor);
                        assetInfo.HyperbolicFactor = hyperbolicFactor;
                    }

                }
                else
                {
                    // Later rows for the same asset change nothing but the shale acreage, which is
                    // summed: rows holding 120, NaN and 30 give 150.
                    assetInfo = assetInfoMap[id];
                    if (_cube == ValuationToolCubeType.Shale)
                    {
                        assetInfo.ShaleAcreage += float.IsNaN(dataTable[3, i]) ? 0f : (float)dataTable[3, i];
                    }
                }
            }
            return assetInfoMap;
        }
    }
}
