/*
 * Terrain and water depth groups coded 1 to 8; 0 is unnamed.
 */
namespace DalbeRa
{
    public enum WaterDepthGroup
    {
        unknown = 1,
        UltraDeep = 2,
        Deep = 3,
        Shelf = 4,
        TransitionArea = 5,
        LowLand = 6,
        HighLand = 7,
        Mountain = 8
    }
}
