/*
 * Callback signature passing an object source and a ValidationState value.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    delegate void ValidationChangedHandler(object source, ValidationState validationState);
}
