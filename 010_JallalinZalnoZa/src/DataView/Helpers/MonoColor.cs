/*
 * Three colors numbered 1 to 3; a zero value names no member.
 */
namespace Jallalin.ZalnoZa.DataView.Helpers
{
    public enum MonoColor
    {
        Blue = 0x1,
        Green = 0x2,
        Orange = 0x3
    }
}
