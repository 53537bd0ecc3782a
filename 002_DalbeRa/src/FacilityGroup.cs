/*
 * Sorts facilities into five broad groups coded 1 to 5; 0 is unnamed.
 */
namespace DalbeRa
{
    public enum FacilityGroup
    {
        Fixed = 1,
        Onshore = 2,
        Unknown = 3,
        Floater = 4,
        Subsea = 5
    }
}
