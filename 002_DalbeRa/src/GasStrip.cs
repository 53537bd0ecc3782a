/*
 * Gas price strips coded 1 to 9; by number, HenryHub (2) lines up with GasMarkets.NorthAmerica.
 */
namespace DalbeRa
{
    public enum GasStrip
    {
        Simulation = 1,
        HenryHub = 2,
        EastAsia = 3,
        Russia = 4,
        UK = 5,
        Europe = 6,
        Other = 7,
        ChinaDomestic = 8,
        AustraliaDomestic = 9

    }
}
