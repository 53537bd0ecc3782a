/*
 * Public callback signature taking an object source and FieldListChangedArgs.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    public delegate void FieldListChangedHandler(object source, FieldListChangedArgs args);
}
