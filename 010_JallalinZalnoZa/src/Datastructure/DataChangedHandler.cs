/*
 * Callback signature in sender-and-arguments form: an object source and DataChangedArgs.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    delegate void DataChangedHandler(object source, DataChangedArgs args);
}
