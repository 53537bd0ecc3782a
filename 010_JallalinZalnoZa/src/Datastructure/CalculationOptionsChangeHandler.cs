/*
 * Public parameterless callback signature with no return value.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    public delegate void CalculationOptionsChangeHandler();
}
