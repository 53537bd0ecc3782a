/*
 * Callback signature taking the sending MeasureField and returning nothing.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    delegate void AddMeasureFieldHandler(MeasureField sender);
}
