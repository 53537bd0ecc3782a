/*
 * Callback signature taking the DataManager, a FieldPosition and a CubeField, returning nothing.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    delegate void FieldRemovedHandler(DataManager source, FieldPosition fieldPosition, CubeField field);
}
