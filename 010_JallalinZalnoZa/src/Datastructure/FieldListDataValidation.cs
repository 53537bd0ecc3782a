/*
 * Mixed numbering: Valid 0, LocalChange 1, MembersExcluded 2, MembersIncluded 3, Invalid 10.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    enum FieldListDataValidation
    {
        Valid,
        LocalChange,
        Invalid = 10,
        MembersExcluded = 2,
        MembersIncluded = 3
    }
}
