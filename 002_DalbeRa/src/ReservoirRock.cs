/*
 * Reservoir rock types coded 0 to 5; the default is unknown.
 */
namespace DalbeRa
{
    public enum ReservoirRock
    {
        unknown= 0,
        Carbonate = 1,
        Clastic = 2,
        Clastic_and_Carbonate = 3,
        CBM = 4,
        Shale = 5
    }
}
