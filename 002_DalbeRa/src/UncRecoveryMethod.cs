/*
 * Unconventional recovery methods with sparse codes from 5 to 27; unknown is 27, so 0 is unnamed.
 */
namespace DalbeRa
{
    public enum UncRecoveryMethod 
    {
        unknown = 27, 
        Mining_Bitumen = 13, 
        Mining_SyntheticCrudeOil = 14,
        CSS = 5,
        CSS_SAGD = 6,
        SAGD_Bitumen = 21,
        SAGD_SyntheticCrudeOil = 23,
        THAI_ExtraHeavyOil = 26
    }
}
