/*
 * Callback signature taking one CustomCalculatedMeasureField, a type imported by the using.
 */
using Jallalin.ZalnoZa.Datastructure.Calculation.Fields;

namespace Jallalin.ZalnoZa.Datastructure
{
    delegate void CalculatedMeasureFieldChangedHandler(CustomCalculatedMeasureField ccmf);
}
