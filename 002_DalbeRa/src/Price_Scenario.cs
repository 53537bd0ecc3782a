/*
 * Seven price scenarios coded 0 to 6; default(Price_Scenario) is BC.
 */
namespace DalbeRa
{
    public enum Price_Scenario
    {
        BC = 0,
        LC = 1,
        MC = 2,
        FC = 3,
        HC = 4,
        LLC = 5,
        MLC = 6

    }
}
