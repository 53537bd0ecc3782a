/*
 * Four top-level revenue groups coded 1 to 4; 0 is unnamed.
 */
namespace DalbeRa
{
    public enum RevenueGroup
    {
        Capex = 1,
        Opex = 2,
        FCF = 3, 
        GovTake = 4
    }
}
