/*
 * Seven sorting modes numbered 0 to 6, Default first, Manual last.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    enum SortingType
    {
        Default,
        DefaultDescending,
        Ascending,
        Descending,
        AscendingValue,
        DescendingValue,
        Manual
    }
}
