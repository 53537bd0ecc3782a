/*
 * Four field list change kinds; Major is zero and the default.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    public enum FieldListChangedType
    {
        Major,
        FieldsChanged,
        Sorting,
        Calculation
    }
}
