/*
 * Fiscal regime types coded 1 to 4; Unkown is 1, leaving 0 unnamed.
 */
namespace DalbeRa
{
    public enum TaxSystem
    {
        Unkown=1,
        RoyaltyTax = 2,
        PSC = 3,
        ServiceAgreement = 4
    }
}
