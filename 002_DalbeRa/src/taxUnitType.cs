/*
 * Thirteen tax unit kinds coded 1 to 13; 0 is unnamed, so a default value matches none.
 */
namespace DalbeRa
{
    public enum taxUnitType
    {
        Rfactor = 1,
        KB_D = 2,
        Cum = 3,
        Wdepth = 4,
        IRR = 5,
        YEARNR = 6,
        Constant = 7,
        API = 8,
        Price = 9,
        NOCshare = 10,
        Share = 11,
        OilPrice = 12,
        YRS = 13
    }
}
