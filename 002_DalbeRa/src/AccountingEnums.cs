/*
 * Enums that label accounting lines at three levels: AccountingDetail for single cost, tax,
 * royalty, carry-forward and unused-balance items, with AccountingCategory and AccountingGroup as
 * coarser labels. No mapping between the levels is coded here.
 */
namespace DalbeRa
{
    public enum AccountingDetail
    {
        unknown = 0,
        Opex = 1,
        ExpensedExpex,
        Depreciation,
        Uplift,
        CorportateTax,
        PetroleumTax,
        WindfallTax,
        WithholdingTax,
        EarningsBeforeInterest,
        /// <summary>
        /// 29 sits above the implicit run that RoyaltyInKind restarts at 10 and that ends at 28, so
        /// a member appended below needs its own explicit value.
        /// </summary>
        EarningsFromDepreciation = 29,
        RoyaltyInKind = 10,
        RoyaltyInCash,
        GovProfitOil,
        ExportDuties,
        SignatureBonus,
        AdditionalTax,
        opexCF,
        opexUnused,
        upliftCF,
        upliftUnused,
        depreciationCF,
        depreciationUnused,
        IncomeTaxCF,
        historicDepreciation,
        historicDepreciationCF,
        historicDepreciationUnused,
        historicUplift,
        historicUpliftCF,
        historicUpliftUnused
    }

    public enum AccountingCategory
    {
        GrossDeductableCost = 1,
        IncomeTax,
        EarningsBeforeInterest,
        Royalty,
        GovProfitOil,
        OtherGrossTaxes,
        SignaturaBonus
    }

    public enum AccountingGroup
    {
        DeductableCosts = 1,
        Ebit,
        RoyaltyEffects
    }

}
