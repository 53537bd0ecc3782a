/*
 * Data quality levels coded 0 to 2; the default is unknown.
 */
namespace DalbeRa
{
    public enum Quality
    {
        unknown = 0,
        Modeled = 1,
        Researched = 2
    }
}
