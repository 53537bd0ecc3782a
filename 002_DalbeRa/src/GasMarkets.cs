/*
 * Gas market regions coded 1 to 9; unknown is 1, so 0 is unnamed.
 */
namespace DalbeRa
{
    public enum GasMarkets
    {
        unknown = 1,
        NorthAmerica  = 2,
        EastAsia = 3,
        Russia = 4,
        UK = 5,
        Europe = 6,
        Local = 7,
        ChinaDomestic = 8,
        AustraliaDomestic = 9
    }
}
