/*
 * Internal callback signature taking the sending CubeField, returning nothing.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    internal delegate void OriginalFieldChangedHandler(CubeField sender);
}
