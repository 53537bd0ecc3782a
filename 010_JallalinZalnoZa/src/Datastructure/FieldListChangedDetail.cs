/*
 * Four change details, with None as the zero default value.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    public enum FieldListChangedDetail
    {
        None,
        Inserted,
        Removed,
        Moved
    }
}
