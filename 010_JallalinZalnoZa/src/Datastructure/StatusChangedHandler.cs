/*
 * Callback signature passing an object source and a DataManagerStatus value.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    delegate void StatusChangedHandler(object source, DataManagerStatus status);
}
