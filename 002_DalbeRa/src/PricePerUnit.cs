/*
 * Price units coded 1 to 8; each sits one above its ProductionUnit, e.g. usdPerBoe is 1 and boe is
 * 0.
 */
namespace DalbeRa
{
    public enum PricePerUnit
    {
        usdPerBoe = 1,
        usdPerMboe = 2 ,
        usdPerMmboe = 3,
        usdPerBboe = 4,
        usdPerCfe = 5,
        usdPerMcfe = 6,
        usdPerMmcfe = 7,
        usdPerBcfe = 8
    }
}
