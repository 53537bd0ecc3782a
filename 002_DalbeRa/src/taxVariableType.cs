/*
 * Seventeen fiscal variable types coded 1 to 17 in list order, from POshare to CostCeilingOpex; no
 * member holds 0, so default(taxVariableType) matches none.
 */
namespace DalbeRa
{
    public enum taxVariableType
    {
        POshare = 1,
        ProductionBonus = 2,
        Royalty = 3,
        CostCeilingCapex = 4,
        TaxRatePetroleum = 5,
        TaxRateCorporate = 6,
        TaxPaidbyGov = 7,
        DeprYears = 8,
        AdditionalTax = 9,
        PriceCap = 10,
        DMO = 11,
        BaseProduction = 12,
        RoyaltyType = 13,
        WithHoldingTax = 14,
        ExportTax = 15,
        Uplift = 16,
        CostCeilingOpex = 17
    }
}
