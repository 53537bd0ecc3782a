/*
 * Callback signature taking the sending MeasureField and returning nothing.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    delegate void RemoveMeasureFieldHandler(MeasureField sender);
}
