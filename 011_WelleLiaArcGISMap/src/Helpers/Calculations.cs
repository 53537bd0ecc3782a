/*
 * Extension helpers that read a nullable double as zero when null, then replace a non-positive
 * value or a value at or below a minimum.
 */
namespace WelleLia.ArcGISMap.Helpers
{
    public static class Calculations
    {
        public static double GetValueOrNonZeroDefault(this double? param, double zeroSubstitute) =>
            param.GetValueOrDefault() > 0 ? param.GetValueOrDefault() : zeroSubstitute;

        public static double GetValueOrMinDefault(this double? param, double minimum) =>
            param.GetValueOrDefault() > minimum ? param.GetValueOrDefault() : minimum;
    }
}
