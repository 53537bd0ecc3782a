/*
 * Eleven cash flow categories coded 1 to 11, covering capex, opex, tax and free cash flow; 0 is
 * unnamed.
 */
namespace DalbeRa
{
    public enum RevenueCategory
    {
        ExplorationCapex = 1,
        FacilityCapex = 2,
        WellCapex = 3,
        FreeCashFlow = 4,
        RoyaltyEffects = 5, 
        AbandonmentCost = 6,
        ProductionOpex = 7, 
        IncomeTax = 8, 
        OpexTaxes = 9, 
        OpexSGA=10, 
        OpexTransportation=11 

    }
}
