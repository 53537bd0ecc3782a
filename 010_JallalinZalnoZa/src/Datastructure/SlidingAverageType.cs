/*
 * Three sliding average kinds, Trailing being zero and so the default.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    public enum SlidingAverageType
    {
        Trailing,
        Midpoint,
        Leading
    }
}
