/*
 * Callback signature taking the DataManager, a FieldPosition, an index and a CubeField.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    delegate void FieldInsertedHandler(DataManager source, FieldPosition fieldPosition, int index, CubeField field);
}
