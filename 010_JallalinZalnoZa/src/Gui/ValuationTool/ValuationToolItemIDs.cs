/*
 * Turns fixed string keys into numeric item identifiers for the valuation tool, using a
 * name-to-number dictionary handed in at construction. Each public property looks up its own key
 * in that dictionary every time it is read, so nothing is cached and a missing key surfaces as an
 * exception at the read, not at construction. A second piece of state, the selected scenario, is
 * set through SetScenario and steers the group properties such as Production or EconomicsReal,
 * which pick one of their case-specific identifiers with a switch. Callers set the scenario before
 * reading those group properties, and reads after a later SetScenario follow the new choice.
 */
using System.Collections.Generic;

namespace Jallalin.ZalnoZa.Gui.ValuationTool
{
    /// <summary>
    /// Holds no identifiers itself; every value comes from the dictionary passed to the
    /// constructor. In every property that calls GetId, the key string is the same text as the
    /// property name, so adding a property means adding that same key to the dictionary the caller
    /// supplies.
    /// </summary>
    public class ValuationToolItemIDs
    {
        /// <summary>
        /// The caller's dictionary reference is stored as is, not copied, so entries the caller
        /// adds or changes later are seen by the next property read. Key matching follows whichever
        /// comparer that dictionary was built with.
        /// </summary>
        private Dictionary<string, uint> Mappings;
        /// <summary>
        /// Holds the enum's default value (the member whose value is zero) until SetScenario runs;
        /// only the eight switch-based properties read it.
        /// </summary>
        private ValuationToolScenarioType scenario;

        /// <summary>
        /// Looks up the literal key "NULL" like any other entry; it is an ordinary dictionary key,
        /// not a C# null, and it throws KeyNotFoundException if the dictionary lacks it.
        /// </summary>
        public uint NULL => GetId("NULL");

        /// <summary>
        /// First group of plain lookups. Each read goes through GetId, so each costs one dictionary
        /// lookup and fails with KeyNotFoundException when the key is absent.
        /// </summary>
        public uint Asset => GetId("Asset");
        public uint REID => GetId("REID");
        public uint AssetShortName => GetId("AssetShortName");
        public uint Province => GetId("Province");
        public uint Country => GetId("Country");
        public uint Continent => GetId("Continent");
        public uint Company => GetId("Company");
        public uint TaxUnit => GetId("TaxUnit");
        public uint MainTaxUnitAsset => GetId("MainTaxUnitAsset");
        public uint DefaultTaxModelID => GetId("DefaultTaxModelID");
        public uint Commerciality => GetId("Commerciality");
        public uint TaxModel => GetId("TaxModel");
        public uint FieldTypeCategory => GetId("FieldTypeCategory");
        public uint Participation => GetId("Participation");
        public uint NOCInHomeland => GetId("NOCInHomeland");
        public uint LifecycleCategory => GetId("LifecycleCategory");
        public uint Operator => GetId("Operator");
        public uint FacilityCategory => GetId("FacilityCategory");

        /// <summary>
        /// Like the group above, these return the same value whatever scenario is set.
        /// </summary>
        public uint DiscoveryYear => GetId("DiscoveryYear");
        public uint ApprovalYear => GetId("ApprovalYear");
        public uint StartUpYear => GetId("StartUpYear");
        public uint HostAssetREID => GetId("HostAssetREID");
        public uint HostAsset => GetId("HostAsset");
        public uint HubRole => GetId("HubRole");
        public uint SupplySegmentGroup => GetId("SupplySegmentGroup");
        public uint ContractExpiryDate => GetId("ContractExpiryDate");
        public uint TerminalDecline => GetId("TerminalDecline");
        public uint WellSpacing => GetId("WellSpacing");
        public uint InitialDeclineDiPerWell => GetId("InitialDeclineDiPerWell");
        public uint HyperbolicFactorBPerWell => GetId("HyperbolicFactorBPerWell");
        public uint GasMarket => GetId("GasMarket");
        public uint OilReferencePrice => GetId("OilReferencePrice");
        public uint UnconventionalDetail => GetId("UnconventionalDetail");
        public uint OilAndGasCategory => GetId("OilAndGasCategory");
        public uint OilAndGasDetail => GetId("OilAndGasDetail");
        public uint PlateauStartYearOil => GetId("PlateauStartYearOil");

        /// <summary>
        /// The keys here are the property names verbatim, including the short ones, so the
        /// dictionary must hold "Di" and "b" with that exact spelling under its comparer.
        /// </summary>
        public uint EconomicsCategory => GetId("EconomicsCategory");
        public uint Year => GetId("Year");
        public uint LifeCycleItem => GetId("LifeCycleItem");
        public uint WaterDepthLm => GetId("WaterDepthLm");
        public uint API => GetId("API");
        public uint ModeledShaleAcreageAkm => GetId("ModeledShaleAcreageAkm");
        public uint ResourcesVr => GetId("ResourcesVr");
        public uint IP24 => GetId("IP24");
        public uint Di => GetId("Di");
        public uint b => GetId("b");

        /// <summary>
        /// Each of these families has seven case-specific keys: Base, LowLow, Low, MidLow, Mid,
        /// High and Forward. The switch below never selects LowLowCase or MidLowCase; those
        /// identifiers are reachable only through their own properties.
        /// </summary>
        public uint EconomicsPrBblBaseCase => GetId("EconomicsPrBblBaseCase");
        public uint EconomicsPrBblLowLowCase => GetId("EconomicsPrBblLowLowCase");
        public uint EconomicsPrBblLowCase => GetId("EconomicsPrBblLowCase");
        public uint EconomicsPrBblMidLowCase => GetId("EconomicsPrBblMidLowCase");
        public uint EconomicsPrBblMidCase => GetId("EconomicsPrBblMidCase");
        public uint EconomicsPrBblHighCase => GetId("EconomicsPrBblHighCase");
        public uint EconomicsPrBblForwardCase => GetId("EconomicsPrBblForwardCase");
        /// <summary>
        /// Resolved on every read from the current scenario. For example, after
        /// SetScenario(ValuationToolScenarioType.High) it evaluates EconomicsPrBblHighCase, which
        /// calls GetId("EconomicsPrBblHighCase"). Any scenario value not named in an arm, including
        /// one cast from an unlisted integer, takes the discard arm and falls back to the base
        /// case. The switch itself therefore never throws; only the lookup of the chosen key can.
        /// </summary>
        public uint EconomicsPrBblNominal => scenario switch
        {
            ValuationToolScenarioType.Low => EconomicsPrBblLowCase,
            ValuationToolScenarioType.Mid => EconomicsPrBblMidCase,
            ValuationToolScenarioType.High => EconomicsPrBblHighCase,
            ValuationToolScenarioType.Forward => EconomicsPrBblForwardCase,
            ValuationToolScenarioType.Base => EconomicsPrBblBaseCase,
            _ => EconomicsPrBblBaseCase
        };

        /// <summary>
        /// Same seven-case layout with Real appended to each key. The Real and non-Real families
        /// are separate dictionary entries, so each switch needs its own set of keys present.
        /// </summary>
        public uint EconomicsPrBblBaseCaseReal => GetId("EconomicsPrBblBaseCaseReal");
        public uint EconomicsPrBblLowLowCaseReal => GetId("EconomicsPrBblLowLowCaseReal");
        public uint EconomicsPrBblLowCaseReal => GetId("EconomicsPrBblLowCaseReal");
        public uint EconomicsPrBblMidLowCaseReal => GetId("EconomicsPrBblMidLowCaseReal");
        public uint EconomicsPrBblMidCaseReal => GetId("EconomicsPrBblMidCaseReal");
        public uint EconomicsPrBblHighCaseReal => GetId("EconomicsPrBblHighCaseReal");
        public uint EconomicsPrBblForwardCaseReal => GetId("EconomicsPrBblForwardCaseReal");
        /// <summary>
        /// Mirrors EconomicsPrBblNominal but over the Real keys. Base and the discard arm both
        /// resolve to EconomicsPrBblBaseCaseReal, so a scenario not listed in the arms gives the
        /// same identifier as Base.
        /// </summary>
        public uint EconomicsPrBblReal => scenario switch
        {
            ValuationToolScenarioType.Low => EconomicsPrBblLowCaseReal,
            ValuationToolScenarioType.Mid => EconomicsPrBblMidCaseReal,
            ValuationToolScenarioType.High => EconomicsPrBblHighCaseReal,
            ValuationToolScenarioType.Forward => EconomicsPrBblForwardCaseReal,
            ValuationToolScenarioType.Base => EconomicsPrBblBaseCaseReal,
            _ => EconomicsPrBblBaseCaseReal
        };

        /// <summary>
        /// Keys without the PrBbl part, again seven cases, chosen among by the switch below in the
        /// same way.
        /// </summary>
        public uint EconomicsBaseCase => GetId("EconomicsBaseCase");
        public uint EconomicsLowLowCase => GetId("EconomicsLowLowCase");
        public uint EconomicsLowCase => GetId("EconomicsLowCase");
        public uint EconomicsMidLowCase => GetId("EconomicsMidLowCase");
        public uint EconomicsMidCase => GetId("EconomicsMidCase");
        public uint EconomicsHighCase => GetId("EconomicsHighCase");
        public uint EconomicsForwardCase => GetId("EconomicsForwardCase");
        /// <summary>
        /// For example, with scenario Mid, reading EconomicsNominal reads EconomicsMidCase, which
        /// looks up "EconomicsMidCase". Because the lookup is lazy, a dictionary missing
        /// "EconomicsHighCase" only fails when the scenario is High and this property is read.
        /// </summary>
        public uint EconomicsNominal => scenario switch
        {
            ValuationToolScenarioType.Low => EconomicsLowCase,
            ValuationToolScenarioType.Mid => EconomicsMidCase,
            ValuationToolScenarioType.High => EconomicsHighCase,
            ValuationToolScenarioType.Forward => EconomicsForwardCase,
            ValuationToolScenarioType.Base => EconomicsBaseCase,
            _ => EconomicsBaseCase
        };


        /// <summary>
        /// These keys put Real before the case name (EconomicsRealLowCase), while the PrBbl family
        /// above puts it after (EconomicsPrBblLowCaseReal). The dictionary keys must follow each
        /// spelling exactly.
        /// </summary>
        public uint EconomicsRealBaseCase => GetId("EconomicsRealBaseCase");
        public uint EconomicsRealLowLowCase => GetId("EconomicsRealLowLowCase");
        public uint EconomicsRealLowCase => GetId("EconomicsRealLowCase");
        public uint EconomicsRealMidLowCase => GetId("EconomicsRealMidLowCase");
        public uint EconomicsRealMidCase => GetId("EconomicsRealMidCase");
        public uint EconomicsRealHighCase => GetId("EconomicsRealHighCase");
        public uint EconomicsRealForwardCase => GetId("EconomicsRealForwardCase");
        /// <summary>
        /// Same five-arm mapping over the EconomicsReal keys, with the base case as the fallback
        /// for any unlisted scenario.
        /// </summary>
        public uint EconomicsReal => scenario switch
        {
            ValuationToolScenarioType.Low => EconomicsRealLowCase,
            ValuationToolScenarioType.Mid => EconomicsRealMidCase,
            ValuationToolScenarioType.High => EconomicsRealHighCase,
            ValuationToolScenarioType.Forward => EconomicsRealForwardCase,
            ValuationToolScenarioType.Base => EconomicsRealBaseCase,
            _ => EconomicsRealBaseCase
        };

        /// <summary>
        /// Production keys per case; as with the other families, LowLow and MidLow have no scenario
        /// arm.
        /// </summary>
        public uint ProductionBaseCase => GetId("ProductionBaseCase");
        public uint ProductionLowLowCase => GetId("ProductionLowLowCase");
        public uint ProductionLowCase => GetId("ProductionLowCase");
        public uint ProductionMidLowCase => GetId("ProductionMidLowCase");
        public uint ProductionMidCase => GetId("ProductionMidCase");
        public uint ProductionHighCase => GetId("ProductionHighCase");
        public uint ProductionForwardCase => GetId("ProductionForwardCase");
        /// <summary>
        /// Returns the production identifier for the current scenario. Reading it before
        /// SetScenario uses whatever the enum's default value maps to, which is the base case only
        /// if that value is Base or is not listed in the arms.
        /// </summary>
        public uint Production => scenario switch
        {
            ValuationToolScenarioType.Low => ProductionLowCase,
            ValuationToolScenarioType.Mid => ProductionMidCase,
            ValuationToolScenarioType.High => ProductionHighCase,
            ValuationToolScenarioType.Forward => ProductionForwardCase,
            ValuationToolScenarioType.Base => ProductionBaseCase,
            _ => ProductionBaseCase
        };

        /// <summary>
        /// Each of the three Shale families that follows has seven keys plus one switch property,
        /// built the same way as Production.
        /// </summary>
        public uint ShaleCompletedWellsBaseCase => GetId("ShaleCompletedWellsBaseCase");
        public uint ShaleCompletedWellsLowLowCase => GetId("ShaleCompletedWellsLowLowCase");
        public uint ShaleCompletedWellsLowCase => GetId("ShaleCompletedWellsLowCase");
        public uint ShaleCompletedWellsMidLowCase => GetId("ShaleCompletedWellsMidLowCase");
        public uint ShaleCompletedWellsMidCase => GetId("ShaleCompletedWellsMidCase");
        public uint ShaleCompletedWellsHighCase => GetId("ShaleCompletedWellsHighCase");
        public uint ShaleCompletedWellsForwardCase => GetId("ShaleCompletedWellsForwardCase");
        /// <summary>
        /// Chooses among the completed-wells keys by the current scenario. A later SetScenario
        /// changes the result of the next read, not values already returned to callers.
        /// </summary>
        public uint ShaleCompletedWells => scenario switch
        {
            ValuationToolScenarioType.Low => ShaleCompletedWellsLowCase,
            ValuationToolScenarioType.Mid => ShaleCompletedWellsMidCase,
            ValuationToolScenarioType.High => ShaleCompletedWellsHighCase,
            ValuationToolScenarioType.Forward => ShaleCompletedWellsForwardCase,
            ValuationToolScenarioType.Base => ShaleCompletedWellsBaseCase,
            _ => ShaleCompletedWellsBaseCase
        };

        /// <summary>
        /// Spudded-wells keys in the same seven-case layout.
        /// </summary>
        public uint ShaleSpuddedWellsBaseCase => GetId("ShaleSpuddedWellsBaseCase");
        public uint ShaleSpuddedWellsLowLowCase => GetId("ShaleSpuddedWellsLowLowCase");
        public uint ShaleSpuddedWellsLowCase => GetId("ShaleSpuddedWellsLowCase");
        public uint ShaleSpuddedWellsMidLowCase => GetId("ShaleSpuddedWellsMidLowCase");
        public uint ShaleSpuddedWellsMidCase => GetId("ShaleSpuddedWellsMidCase");
        public uint ShaleSpuddedWellsHighCase => GetId("ShaleSpuddedWellsHighCase");
        public uint ShaleSpuddedWellsForwardCase => GetId("ShaleSpuddedWellsForwardCase");
        /// <summary>
        /// Same switch pattern for spudded wells, with the base case for any unlisted scenario.
        /// </summary>
        public uint ShaleSpuddedWells => scenario switch
        {
            ValuationToolScenarioType.Low => ShaleSpuddedWellsLowCase,
            ValuationToolScenarioType.Mid => ShaleSpuddedWellsMidCase,
            ValuationToolScenarioType.High => ShaleSpuddedWellsHighCase,
            ValuationToolScenarioType.Forward => ShaleSpuddedWellsForwardCase,
            ValuationToolScenarioType.Base => ShaleSpuddedWellsBaseCase,
            _ => ShaleSpuddedWellsBaseCase
        };

        /// <summary>
        /// Started-wells keys in the same seven-case layout.
        /// </summary>
        public uint ShaleStartedWellsBaseCase => GetId("ShaleStartedWellsBaseCase");
        public uint ShaleStartedWellsLowLowCase => GetId("ShaleStartedWellsLowLowCase");
        public uint ShaleStartedWellsLowCase => GetId("ShaleStartedWellsLowCase");
        public uint ShaleStartedWellsMidLowCase => GetId("ShaleStartedWellsMidLowCase");
        public uint ShaleStartedWellsMidCase => GetId("ShaleStartedWellsMidCase");
        public uint ShaleStartedWellsHighCase => GetId("ShaleStartedWellsHighCase");
        public uint ShaleStartedWellsForwardCase => GetId("ShaleStartedWellsForwardCase");
        /// <summary>
        /// Last of the eight properties that read the scenario field; every property below returns
        /// the same identifier regardless of SetScenario.
        /// </summary>
        public uint ShaleStartedWells => scenario switch
        {
            ValuationToolScenarioType.Low => ShaleStartedWellsLowCase,
            ValuationToolScenarioType.Mid => ShaleStartedWellsMidCase,
            ValuationToolScenarioType.High => ShaleStartedWellsHighCase,
            ValuationToolScenarioType.Forward => ShaleStartedWellsForwardCase,
            ValuationToolScenarioType.Base => ShaleStartedWellsBaseCase,
            _ => ShaleStartedWellsBaseCase
        };

        /// <summary>
        /// Oil price keys per benchmark, each with only Base, Forward, High, Low and Mid cases. No
        /// property in this class picks among them by scenario.
        /// </summary>
        public uint BrentOilPriceBaseCase => GetId("BrentOilPriceBaseCase");
        public uint BrentOilPriceForwardCase => GetId("BrentOilPriceForwardCase");
        public uint BrentOilPriceHighCase => GetId("BrentOilPriceHighCase");
        public uint BrentOilPriceLowCase => GetId("BrentOilPriceLowCase");
        public uint BrentOilPriceMidCase => GetId("BrentOilPriceMidCase");
        public uint ClearbrookOilPriceBaseCase => GetId("ClearbrookOilPriceBaseCase");
        public uint ClearbrookOilPriceForwardCase => GetId("ClearbrookOilPriceForwardCase");
        public uint ClearbrookOilPriceHighCase => GetId("ClearbrookOilPriceHighCase");
        public uint ClearbrookOilPriceLowCase => GetId("ClearbrookOilPriceLowCase");
        public uint ClearbrookOilPriceMidCase => GetId("ClearbrookOilPriceMidCase");
        public uint LightLouisianaSweetOilPriceBaseCase => GetId("LightLouisianaSweetOilPriceBaseCase");
        public uint LightLouisianaSweetOilPriceForwardCase => GetId("LightLouisianaSweetOilPriceForwardCase");
        public uint LightLouisianaSweetOilPriceHighCase => GetId("LightLouisianaSweetOilPriceHighCase");
        public uint LightLouisianaSweetOilPriceLowCase => GetId("LightLouisianaSweetOilPriceLowCase");
        public uint LightLouisianaSweetOilPriceMidCase => GetId("LightLouisianaSweetOilPriceMidCase");
        public uint WcsOilPriceBaseCase => GetId("WcsOilPriceBaseCase");
        public uint WcsOilPriceForwardCase => GetId("WcsOilPriceForwardCase");
        public uint WcsOilPriceHighCase => GetId("WcsOilPriceHighCase");
        public uint WcsOilPriceLowCase => GetId("WcsOilPriceLowCase");
        public uint WcsOilPriceMidCase => GetId("WcsOilPriceMidCase");
        public uint WtiCushingOilPriceBaseCase => GetId("WtiCushingOilPriceBaseCase");
        public uint WtiCushingOilPriceForwardCase => GetId("WtiCushingOilPriceForwardCase");
        public uint WtiCushingOilPriceHighCase => GetId("WtiCushingOilPriceHighCase");
        public uint WtiCushingOilPriceLowCase => GetId("WtiCushingOilPriceLowCase");
        public uint WtiCushingOilPriceMidCase => GetId("WtiCushingOilPriceMidCase");
        public uint WtiMidlandOilPriceBaseCase => GetId("WtiMidlandOilPriceBaseCase");
        public uint WtiMidlandOilPriceForwardCase => GetId("WtiMidlandOilPriceForwardCase");
        public uint WtiMidlandOilPriceHighCase => GetId("WtiMidlandOilPriceHighCase");
        public uint WtiMidlandOilPriceLowCase => GetId("WtiMidlandOilPriceLowCase");
        public uint WtiMidlandOilPriceMidCase => GetId("WtiMidlandOilPriceMidCase");
        /// <summary>
        /// Real counterparts of the oil price keys: five cases per benchmark, with Real appended
        /// after the case name.
        /// </summary>
        public uint BrentOilPriceBaseCaseReal => GetId("BrentOilPriceBaseCaseReal");
        public uint BrentOilPriceForwardCaseReal => GetId("BrentOilPriceForwardCaseReal");
        public uint BrentOilPriceHighCaseReal => GetId("BrentOilPriceHighCaseReal");
        public uint BrentOilPriceLowCaseReal => GetId("BrentOilPriceLowCaseReal");
        public uint BrentOilPriceMidCaseReal => GetId("BrentOilPriceMidCaseReal");
        public uint ClearbrookOilPriceBaseCaseReal => GetId("ClearbrookOilPriceBaseCaseReal");
        public uint ClearbrookOilPriceForwardCaseReal => GetId("ClearbrookOilPriceForwardCaseReal");
        public uint ClearbrookOilPriceHighCaseReal => GetId("ClearbrookOilPriceHighCaseReal");
        public uint ClearbrookOilPriceLowCaseReal => GetId("ClearbrookOilPriceLowCaseReal");
        public uint ClearbrookOilPriceMidCaseReal => GetId("ClearbrookOilPriceMidCaseReal");
        public uint LightLouisianaSweetOilPriceBaseCaseReal => GetId("LightLouisianaSweetOilPriceBaseCaseReal");
        public uint LightLouisianaSweetOilPriceForwardCaseReal => GetId("LightLouisianaSweetOilPriceForwardCaseReal");
        public uint LightLouisianaSweetOilPriceHighCaseReal => GetId("LightLouisianaSweetOilPriceHighCaseReal");
        public uint LightLouisianaSweetOilPriceLowCaseReal => GetId("LightLouisianaSweetOilPriceLowCaseReal");
        public uint LightLouisianaSweetOilPriceMidCaseReal => GetId("LightLouisianaSweetOilPriceMidCaseReal");
        public uint WcsOilPriceBaseCaseReal => GetId("WcsOilPriceBaseCaseReal");
        public uint WcsOilPriceForwardCaseReal => GetId("WcsOilPriceForwardCaseReal");
        public uint WcsOilPriceHighCaseReal => GetId("WcsOilPriceHighCaseReal");
        public uint WcsOilPriceLowCaseReal => GetId("WcsOilPriceLowCaseReal");
        public uint WcsOilPriceMidCaseReal => GetId("WcsOilPriceMidCaseReal");
        public uint WtiCushingOilPriceBaseCaseReal => GetId("WtiCushingOilPriceBaseCaseReal");
        public uint WtiCushingOilPriceForwardCaseReal => GetId("WtiCushingOilPriceForwardCaseReal");
        public uint WtiCushingOilPriceHighCaseReal => GetId("WtiCushingOilPriceHighCaseReal");
        public uint WtiCushingOilPriceLowCaseReal => GetId("WtiCushingOilPriceLowCaseReal");
        public uint WtiCushingOilPriceMidCaseReal => GetId("WtiCushingOilPriceMidCaseReal");
        public uint WtiMidlandOilPriceBaseCaseReal => GetId("WtiMidlandOilPriceBaseCaseReal");
        public uint WtiMidlandOilPriceForwardCaseReal => GetId("WtiMidlandOilPriceForwardCaseReal");
        public uint WtiMidlandOilPriceHighCaseReal => GetId("WtiMidlandOilPriceHighCaseReal");
        public uint WtiMidlandOilPriceLowCaseReal => GetId("WtiMidlandOilPriceLowCaseReal");
        public uint WtiMidlandOilPriceMidCaseReal => GetId("WtiMidlandOilPriceMidCaseReal");

        /// <summary>
        /// Gas market keys per region, with five cases each and no scenario switch.
        /// </summary>
        public uint LocalMarketBaseCase => GetId("LocalMarketBaseCase");
        public uint LocalMarketForwardCase => GetId("LocalMarketForwardCase");
        public uint LocalMarketHighCase => GetId("LocalMarketHighCase");
        public uint LocalMarketLowCase => GetId("LocalMarketLowCase");
        public uint LocalMarketMidCase => GetId("LocalMarketMidCase");
        public uint AustraliaDomesticBaseCase => GetId("AustraliaDomesticBaseCase");
        public uint AustraliaDomesticForwardCase => GetId("AustraliaDomesticForwardCase");
        public uint AustraliaDomesticHighCase => GetId("AustraliaDomesticHighCase");
        public uint AustraliaDomesticLowCase => GetId("AustraliaDomesticLowCase");
        public uint AustraliaDomesticMidCase => GetId("AustraliaDomesticMidCase");
        public uint EastAsiaLNGspotBaseCase => GetId("EastAsiaLNGspotBaseCase");
        public uint EastAsiaLNGspotForwardCase => GetId("EastAsiaLNGspotForwardCase");
        public uint EastAsiaLNGspotHighCase => GetId("EastAsiaLNGspotHighCase");
        public uint EastAsiaLNGspotLowCase => GetId("EastAsiaLNGspotLowCase");
        public uint EastAsiaLNGspotMidCase => GetId("EastAsiaLNGspotMidCase");
        public uint ChinaDomesticBaseCase => GetId("ChinaDomesticBaseCase");
        public uint ChinaDomesticForwardCase => GetId("ChinaDomesticForwardCase");
        public uint ChinaDomesticHighCase => GetId("ChinaDomesticHighCase");
        public uint ChinaDomesticLowCase => GetId("ChinaDomesticLowCase");
        public uint ChinaDomesticMidCase => GetId("ChinaDomesticMidCase");
        public uint NorthAmericaBaseCase => GetId("NorthAmericaBaseCase");
        public uint NorthAmericaForwardCase => GetId("NorthAmericaForwardCase");
        public uint NorthAmericaHighCase => GetId("NorthAmericaHighCase");
        public uint NorthAmericaLowCase => GetId("NorthAmericaLowCase");
        public uint NorthAmericaMidCase => GetId("NorthAmericaMidCase");
        public uint EuropeContinentalBaseCase => GetId("EuropeContinentalBaseCase");
        public uint EuropeContinentalForwardCase => GetId("EuropeContinentalForwardCase");
        public uint EuropeContinentalHighCase => GetId("EuropeContinentalHighCase");
        public uint EuropeContinentalLowCase => GetId("EuropeContinentalLowCase");
        public uint EuropeContinentalMidCase => GetId("EuropeContinentalMidCase");
        public uint UnitedKingdomBaseCase => GetId("UnitedKingdomBaseCase");
        public uint UnitedKingdomForwardCase => GetId("UnitedKingdomForwardCase");
        public uint UnitedKingdomHighCase => GetId("UnitedKingdomHighCase");
        public uint UnitedKingdomLowCase => GetId("UnitedKingdomLowCase");
        public uint UnitedKingdomMidCase => GetId("UnitedKingdomMidCase");
        public uint RussiaDomesticBaseCase => GetId("RussiaDomesticBaseCase");
        public uint RussiaDomesticForwardCase => GetId("RussiaDomesticForwardCase");
        public uint RussiaDomesticHighCase => GetId("RussiaDomesticHighCase");
        public uint RussiaDomesticLowCase => GetId("RussiaDomesticLowCase");
        public uint RussiaDomesticMidCase => GetId("RussiaDomesticMidCase");
        public uint AECOBaseCase => GetId("AECOBaseCase");
        public uint AECOForwardCase => GetId("AECOForwardCase");
        public uint AECOHighCase => GetId("AECOHighCase");
        public uint AECOLowCase => GetId("AECOLowCase");
        public uint AECOMidCase => GetId("AECOMidCase");
        /// <summary>
        /// Real counterparts of the gas market keys, covering the same regions and cases.
        /// </summary>
        public uint LocalMarketBaseCaseReal => GetId("LocalMarketBaseCaseReal");
        public uint LocalMarketForwardCaseReal => GetId("LocalMarketForwardCaseReal");
        public uint LocalMarketHighCaseReal => GetId("LocalMarketHighCaseReal");
        public uint LocalMarketLowCaseReal => GetId("LocalMarketLowCaseReal");
        public uint LocalMarketMidCaseReal => GetId("LocalMarketMidCaseReal");
        public uint AustraliaDomesticBaseCaseReal => GetId("AustraliaDomesticBaseCaseReal");
        public uint AustraliaDomesticForwardCaseReal => GetId("AustraliaDomesticForwardCaseReal");
        public uint AustraliaDomesticHighCaseReal => GetId("AustraliaDomesticHighCaseReal");
        public uint AustraliaDomesticLowCaseReal => GetId("AustraliaDomesticLowCaseReal");
        public uint AustraliaDomesticMidCaseReal => GetId("AustraliaDomesticMidCaseReal");
        public uint EastAsiaLNGspotBaseCaseReal => GetId("EastAsiaLNGspotBaseCaseReal");
        public uint EastAsiaLNGspotForwardCaseReal => GetId("EastAsiaLNGspotForwardCaseReal");
        public uint EastAsiaLNGspotHighCaseReal => GetId("EastAsiaLNGspotHighCaseReal");
        public uint EastAsiaLNGspotLowCaseReal => GetId("EastAsiaLNGspotLowCaseReal");
        public uint EastAsiaLNGspotMidCaseReal => GetId("EastAsiaLNGspotMidCaseReal");
        public uint ChinaDomesticBaseCaseReal => GetId("ChinaDomesticBaseCaseReal");
        public uint ChinaDomesticForwardCaseReal => GetId("ChinaDomesticForwardCaseReal");
        public uint ChinaDomesticHighCaseReal => GetId("ChinaDomesticHighCaseReal");
        public uint ChinaDomesticLowCaseReal => GetId("ChinaDomesticLowCaseReal");
        public uint ChinaDomesticMidCaseReal => GetId("ChinaDomesticMidCaseReal");
        public uint NorthAmericaBaseCaseReal => GetId("NorthAmericaBaseCaseReal");
        public uint NorthAmericaForwardCaseReal => GetId("NorthAmericaForwardCaseReal");
        public uint NorthAmericaHighCaseReal => GetId("NorthAmericaHighCaseReal");
        public uint NorthAmericaLowCaseReal => GetId("NorthAmericaLowCaseReal");
        public uint NorthAmericaMidCaseReal => GetId("NorthAmericaMidCaseReal");
        public uint EuropeContinentalBaseCaseReal => GetId("EuropeContinentalBaseCaseReal");
        public uint EuropeContinentalForwardCaseReal => GetId("EuropeContinentalForwardCaseReal");
        public uint EuropeContinentalHighCaseReal => GetId("EuropeContinentalHighCaseReal");
        public uint EuropeContinentalLowCaseReal => GetId("EuropeContinentalLowCaseReal");
        public uint EuropeContinentalMidCaseReal => GetId("EuropeContinentalMidCaseReal");
        public uint UnitedKingdomBaseCaseReal => GetId("UnitedKingdomBaseCaseReal");
        public uint UnitedKingdomForwardCaseReal => GetId("UnitedKingdomForwardCaseReal");
        public uint UnitedKingdomHighCaseReal => GetId("UnitedKingdomHighCaseReal");
        public uint UnitedKingdomLowCaseReal => GetId("UnitedKingdomLowCaseReal");
        public uint UnitedKingdomMidCaseReal => GetId("UnitedKingdomMidCaseReal");
        public uint RussiaDomesticBaseCaseReal => GetId("RussiaDomesticBaseCaseReal");
        public uint RussiaDomesticForwardCaseReal => GetId("RussiaDomesticForwardCaseReal");
        public uint RussiaDomesticHighCaseReal => GetId("RussiaDomesticHighCaseReal");
        public uint RussiaDomesticLowCaseReal => GetId("RussiaDomesticLowCaseReal");
        public uint RussiaDomesticMidCaseReal => GetId("RussiaDomesticMidCaseReal");
        public uint AECOBaseCaseReal => GetId("AECOBaseCaseReal");
        public uint AECOForwardCaseReal => GetId("AECOForwardCaseReal");
        public uint AECOHighCaseReal => GetId("AECOHighCaseReal");
        public uint AECOLowCaseReal => GetId("AECOLowCaseReal");
        public uint AECOMidCaseReal => GetId("AECOMidCaseReal");

        /// <summary>
        /// Plain keys again, independent of scenario. NOCatHome is a different key from
        /// NOCInHomeland above, so each needs its own dictionary entry.
        /// </summary>
        public uint NOCatHome => GetId("NOCatHome");
        public uint CrudeOil => GetId("CrudeOil");
        public uint Condensate => GetId("Condensate");
        public uint NGL => GetId("NGL");
        public uint Gas => GetId("Gas");
        public uint FeedGasToLNG => GetId("FeedGasToLNG");

        /// <summary>
        /// Plain keys; no value here depends on the scenario or on any other property.
        /// </summary>
        public uint WellCapex => GetId("WellCapex");
        public uint FacilityCapex => GetId("FacilityCapex");
        public uint ExplorationCapex => GetId("ExplorationCapex");
        public uint SGAOpex => GetId("SGAOpex");
        public uint TransportationOpex => GetId("TransportationOpex");
        public uint ProductionOpex => GetId("ProductionOpex");
        public uint AbandonmentCost => GetId("AbandonmentCost");
        public uint CapexPrShaleWell => GetId("CapexPrShaleWell");

        /// <summary>
        /// Region keys. These are entries separate from the Continent key above and from
        /// region-named market keys such as NorthAmerica below.
        /// </summary>
        public uint AmericaN => GetId("AmericaN");
        public uint Australia => GetId("Australia");
        public uint Asia => GetId("Asia");
        public uint MiddleEast => GetId("MiddleEast");
        public uint Africa => GetId("Africa");
        public uint AmericaS => GetId("AmericaS");
        public uint Europe => GetId("Europe");
        public uint Russia => GetId("Russia");

        /// <summary>
        /// Plain status keys; the Well-prefixed keys that follow are distinct entries from
        /// Producing and its neighbours here.
        /// </summary>
        public uint Abandoned => GetId("Abandoned");
        public uint Discovery => GetId("Discovery");
        public uint Producing => GetId("Producing");
        public uint Seasonal => GetId("Seasonal");
        public uint UnderDevelopment => GetId("UnderDevelopment");

        /// <summary>
        /// Each of these is its own key, so a dictionary holding only "Producing" does not satisfy
        /// WellProducing.
        /// </summary>
        public uint WellProducing => GetId("WellProducing");
        public uint WellUnderDevelopment => GetId("WellUnderDevelopment");
        public uint WellFieldEvaluation => GetId("WellFieldEvaluation");
        public uint WellDiscovery => GetId("WellDiscovery");
        public uint WellUndiscovered => GetId("WellUndiscovered");

        /// <summary>
        /// Plain keys, independent of scenario.
        /// </summary>
        public uint Commercial => GetId("Commercial");
        public uint Uncertain => GetId("Uncertain");
        public uint Uncommercial => GetId("Uncommercial");

        /// <summary>
        /// The key text is EastAsiaLng, spelled differently from the EastAsiaLNGspot prefix of the
        /// per-case keys, so the dictionary must carry both spellings as separate entries.
        /// </summary>
        public uint EastAsiaLng => GetId("EastAsiaLng");
        public uint LocalMarket => GetId("LocalMarket");
        public uint AustraliaDomestic => GetId("AustraliaDomestic");
        public uint ChinaDomestic => GetId("ChinaDomestic");
        public uint NorthAmerica => GetId("NorthAmerica");
        public uint EuropeContinental => GetId("EuropeContinental");
        public uint UnitedKingdom => GetId("UnitedKingdom");
        public uint RussiaDomestic => GetId("RussiaDomestic");
        public uint AECO => GetId("AECO");

        /// <summary>
        /// Benchmark keys without a case suffix, separate from the per-case price keys above.
        /// </summary>
        public uint BrentOilPrice => GetId("BrentOilPrice");
        public uint ClearbrookOilPrice => GetId("ClearbrookOilPrice");
        public uint LightLouisianaSweetOilPrice => GetId("LightLouisianaSweetOilPrice");
        public uint WcsOilPrice => GetId("WcsOilPrice");
        public uint WtiCushingOilPrice => GetId("WtiCushingOilPrice");
        public uint WtiMidlandOilPrice => GetId("WtiMidlandOilPrice");

        /// <summary>
        /// Looked up like any other key. It does not act as a fallback for missing keys, because
        /// GetId throws rather than returning this value.
        /// </summary>
        public uint Unknown => GetId("Unknown");


        /// <summary>
        /// Takes the mapping by reference and checks nothing. A null dictionary or a missing key is
        /// found only when a property is first read, as NullReferenceException or
        /// KeyNotFoundException respectively. The scenario is not set here.
        /// </summary>
        public ValuationToolItemIDs(Dictionary<string, uint> mappings)  {
            this.Mappings = mappings;
        }

        /// <summary>
        /// Core lookup behind every key-based property: the Dictionary indexer returns the stored
        /// number or throws KeyNotFoundException when the key is absent. Every string literal
        /// argument above resolves to this overload.
        /// </summary>
        private uint GetId(string key) => this.Mappings[key];
        /// <summary>
        /// Returns its argument unchanged, with no dictionary lookup; overload resolution sends
        /// uint arguments here and strings to the overload above.
        /// </summary>
        private uint GetId(uint id) => id;  

        /// <summary>
        /// Stores the scenario that the eight switch properties consult on each read. It does no
        /// validation; an unlisted value makes those properties fall back to their base-case keys.
        /// It can be called any number of times.
        /// </summary>
        public void SetScenario(ValuationToolScenarioType scenario)
        {   
            // Overwrites the previous choice. Nothing is recomputed here, because the dependent
            // properties evaluate the field each time they are read.
            this.scenario = scenario;
        }
    }
}
