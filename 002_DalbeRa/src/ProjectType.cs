/*
 * Fifteen project types coded 1 to 15, mixing the broad labels Conventional (11) and
 * Unconventional (12) with specific resource kinds; 0 is unnamed.
 */
namespace DalbeRa
{
    public enum ProjectType 
    {
        Unknown=1, 
        CBM  = 2, 
        Arctic = 3, 
        ShaleGas =4, 
        OilSands=5, 
        UltraDeepwater=6, 
        ShaleOil=7, 
        GTL= 8,
        ExtraHeavyOil = 9,
        TightGas = 10,
        Conventional = 11,
        Unconventional = 12,
        OilShale = 13,
        TightSands = 14,
        TightLiquids = 15
    }
}
