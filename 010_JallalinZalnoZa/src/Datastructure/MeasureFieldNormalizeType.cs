/*
 * OnPoint is set to 1, so OnMax is 2 and OnSum 3; those three captions all share N.
 */
using Jallalin.ZalnoZa.Attributes;

namespace Jallalin.ZalnoZa.Datastructure
{
    public enum MeasureFieldNormalizeType
    {
        [Caption("Off", "")]
        Off = 0x0,
        [Caption("On Point", "N")]
        OnPoint = 0x1,
        [Caption("On Max", "N")]
        OnMax,
        [Caption("On Sum", "N")]
        OnSum
    }
}
