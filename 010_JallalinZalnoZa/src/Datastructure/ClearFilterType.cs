/*
 * Four filter-clearing modes, ClearAll being zero and so the default.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    enum ClearFilterType
    {
        ClearAll,
        Filters,
        Items,
        All
    }
}
