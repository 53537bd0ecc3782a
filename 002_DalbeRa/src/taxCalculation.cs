/*
 * Eleven tax calculation kinds coded 0 to 10; default(taxCalculation) is ServiceAgreement because
 * it holds 0.
 */
namespace DalbeRa
{
    public enum taxCalculation
    {
        ServiceAgreement = 0,
        Royalty = 1,
        DeductableCosts = 2, 
        POshare = 3,
        Tax = 4,
        ExportTax = 5,
        AdditionalTax = 6,
        WithHoldingTax = 7,
        InLieuTax = 8, 
        PriceCap = 9,
        FCF = 10
    }
}
