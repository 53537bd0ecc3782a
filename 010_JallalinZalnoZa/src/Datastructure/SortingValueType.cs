/*
 * Six sorting values numbered 0 to 5, Sum set explicitly to zero.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    enum SortingValueType
    {
        Sum = 0,
        Average,
        Count,
        Max,
        Min,
        Percentile
    }
}
