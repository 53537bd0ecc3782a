/*
 * Forty-four detailed cash flow line items coded 1 to 44 once each, spanning exploration, capex,
 * opex, taxes and government take.
 */
namespace DalbeRa
{
    public enum RevenueDetail
    {
        SignatureBonus = 1,
        WildcatWells = 2,
        AppraisalWells = 3,
        Seismics = 4,
        LeaseholdCosts = 5,
        OtherExplorationCosts = 6,
        ExpansionCapex = 7,
        DevelopmentCapex = 8,
        MMOCapex = 9,
        OtherWellCapex = 10,
        FreeCashFlow = 11,
        GovernmentProfitOil = 12,
        BonusProduction = 13,
        AbandonmentCost = 14,
        FixedOpex = 15,
        VariableOpex = 16,
        Rent = 17,
        Royalty = 18,
        AdditionalTax = 19,
        CorporateTax = 20,
        ExportTax = 21,
        PetroleumTax = 22,
        WithholdingTax = 23,
        Royalty_inkind = 24,
        ExpexCapitalized = 25,
        ExpexExpensed = 26,
        WindfallProfitTax = 27,
        OrgGG = 28, //General and Administration
        /// <summary>
        /// RigWellCapex holds 41 yet sits between 28 and 29, so listing order does not follow the
        /// codes.
        /// </summary>
        RigWellCapex = 41,
        WellsDry = 29,
        SeismicOpex = 30,
        SeismicCapex = 31,
        OrgGGExpensed = 32,
        OrgGGCapitalized = 33,
        SubseaBrownfieldCapex = 34,
        /// <summary>
        /// Codes 29 to 40 run in order from WellsDry to TaxesOpex, then 42 to 44 follow.
        /// </summary>
        actualDepreciationValue =35,
        FreeCashFlowOption = 36,
        LeaseCost = 37,
        TransportationOpex=38,
        SGAOpex = 39 , 
        TaxesOpex = 40,
        ConceptStudiesCapex = 42,
        FEEDCapex = 43,
        PowerCost = 44
    }
}
