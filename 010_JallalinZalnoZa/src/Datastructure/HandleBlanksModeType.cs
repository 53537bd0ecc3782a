/*
 * Four public modes for blanks, each with a Caption; Default is the zero member and is captioned
 * Gaps.
 */
using Jallalin.ZalnoZa.Attributes;

namespace Jallalin.ZalnoZa.Datastructure
{
    public enum HandleBlanksModeType
    {
        [Caption("Gaps", "")]
        Default,
        [Caption("Zero", "")]
        Zero,
        [Caption("Continue value", "")]
        Connect,
        [Caption("Interpolate", "")]
        Interpolate,
    }
}
