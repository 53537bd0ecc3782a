/*
 * Volume units coded 0 to 10: barrel-equivalent scales, then cubic-foot-equivalent, then
 * cubic-metre; the default is boe.
 */
namespace DalbeRa
{
    public enum ProductionUnit
    {
        boe = 0,
        mboe = 1,
        mmboe = 2,
        bboe = 3,
        cfe = 4,
        mcfe = 5,
        mmcfe = 6,
        bcfe = 7,
        sm3 = 8,
        msm3 = 9,
        mmsm3 = 10

    }
}
