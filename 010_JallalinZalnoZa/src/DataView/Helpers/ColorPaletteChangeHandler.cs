/*
 * Public parameterless callback signature with no return value, for palette changes.
 */
namespace Jallalin.ZalnoZa.DataView.Helpers
{
    public delegate void ColorPaletteChangeHandler();
}
