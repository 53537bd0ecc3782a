/*
 * Fill kinds are numbered from 1, so the zero default matches none of them.
 */
namespace Jallalin.ZalnoZa.DataView.Helpers
{
    public enum FillType
    {
        Pattern = 0x1,
        ColorFade = 0x2,
        ColorSpread = 0x3,
        CustomPalette = 0x4,
        BlackWhitePattern = 0x5
    }
}
