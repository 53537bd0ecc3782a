/*
 * Internal parameterless callback signature with no return value.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    delegate void TableContentSelectionChanged();
}
