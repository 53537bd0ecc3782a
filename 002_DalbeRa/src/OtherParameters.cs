/*
 * Nine further parameter keys coded 1 to 9; the comma after CostPerWell is legal in C#.
 */
namespace DalbeRa
{
    public enum OtherParameters
    {
        Water = 1,
        UnaccountedPressure = 2,
        PumpPressure = 3,
        PumpPower = 4,
        WaterInjected = 5,
        WaterLoss = 6,
        WaterWaste = 7,
        WaterCut = 8,
        CostPerWell = 9,
    }
}
