/*
 * Gas uses coded 0, 4, 5, 8 and 10, the same numbers HCDT uses.
 */
namespace DalbeRa
{
    public enum GasUse
    {
        Sales = 0,
        LNG = 4,
        Injection = 5,
        Fuel = 8,
        Flaring = 10

    }
}
