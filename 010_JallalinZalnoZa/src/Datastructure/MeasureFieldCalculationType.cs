/*
 * Public calculation kinds numbered 0 to 4, each Caption pairing a name with a short second string
 * that is empty only for Default.
 */
using Jallalin.ZalnoZa.Attributes;

namespace Jallalin.ZalnoZa.Datastructure 
{
    public enum MeasureFieldCalculationType
    {
        [Caption("Default", "")]
        Default = 0x0,
        [Caption("Cumulative", "C")]
        Cumulative = 0x1,
        [Caption("Difference", "D")]
        Difference = 0x2,
        [Caption("Difference %", "D%")]
        DifferencePercent = 0x3,
        [Caption("Logarithmic", "log")]
        Logarithmic = 0x4
    }
}
