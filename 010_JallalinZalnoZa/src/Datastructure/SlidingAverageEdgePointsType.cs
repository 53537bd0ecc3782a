/*
 * Three edge point options, DoubleCount being zero and so the default.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    public enum SlidingAverageEdgePointsType
    {
        DoubleCount,
        Ignore,
        Exclude
    }
}
