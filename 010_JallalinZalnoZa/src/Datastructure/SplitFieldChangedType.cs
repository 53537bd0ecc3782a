/*
 * Change kinds numbered 1 to 4, so a zero value matches none.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    enum SplitFieldChangedType
    {
        MemberIncluded = 1,
        MemberExcluded = 2,
        SortingChanged = 3,
        CollapseModeChanged = 4
    }
}
