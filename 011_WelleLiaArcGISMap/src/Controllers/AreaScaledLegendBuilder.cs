/*
 * Builds the same five-entry size legend as LegendBuilder, but multiplies the largest circle's
 * area by AreaScaleFactor divided by 100. The 75, 50 and 25 percent circles are taken as fractions
 * of that scaled area, so their radii shrink by the square root. For example, a maximum total of
 * 437 gives a nice maximum of 440 and an area of 440 * 7850 / 437 ≈ 7903.9. A factor of 200
 * doubles that to ≈ 15807.8, for a diameter of about 142.
 */
using WelleLia.ArcGISMap.Models;
using WelleLia.CubeBrowser.Data.Configuration.Map;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelleLia.ArcGISMap.Controllers
{
    internal class AreaScaledLegendBuilder : LegendBuilder
    {
        public override List<DataSizeLegendInfo> BuildDataSizeLegend(IList<MapDataPoint> mapDataPoints)
        {
            float minTotal = 0;
            // An empty point list makes Max throw. minTotal stays 0, so the legend always runs
            // down to zero.
            float maxTotal = mapDataPoints.Max(x => x.Total);
            var niceMaxTotal = GetNiceMaxTotal(maxTotal);
            var niceThreeQuartersMaxTotal = niceMaxTotal * 75 / 100;
            var niceHalfMaxTotal = niceMaxTotal * 50 / 100;
            var niceQuarterMaxTotal = niceMaxTotal * 25 / 100;

            // When every total is zero, the base area 7850 is used directly, which keeps maxTotal
            // out of the divisor.
            var largestArea = Math.Abs(minTotal - maxTotal) < 0.0001f ? 7850 : niceMaxTotal * 7850 / maxTotal;

            // A null AreaScaleFactor leaves the area unscaled.
            var scaleFactor = MapChartConfiguration.AreaScaleFactor / 100 ?? 1;
            var scaledLargestArea = largestArea * scaleFactor;

            var scaledThreeQuartersMaxSize = scaledLargestArea * 75 / 100;
            var scaledHalfMaxSize = scaledLargestArea * 50 / 100;
            var scaledQuarterMaxSize = scaledLargestArea * 25 / 100;

            var radius = Math.Sqrt(scaledLargestArea / Math.PI);
            var radius75 = Math.Sqrt(scaledThreeQuartersMaxSize / Math.PI);
            var radius50 = Math.Sqrt(scaledHalfMaxSize / Math.PI);
            var radius25 = Math.Sqrt(scaledQuarterMaxSize / Math.PI);

            var defaultLegend = new List<DataSizeLegendInfo>();

            if (Math.Abs(minTotal - maxTotal) < 0.0001f)
            {
                defaultLegend.Add(CreateDataSizeLegendInfo(radius * 2, maxTotal, maxTotal, radius * 2));
            }
            else
            {
                DataSizeLegendInfo max = CreateDataSizeLegendInfo(radius * 2, niceMaxTotal, niceMaxTotal, radius * 2);
                DataSizeLegendInfo zero = CreateDataSizeLegendInfo(4.5, minTotal, maxDiameter: radius * 2);
                DataSizeLegendInfo quarter = CreateDataSizeLegendInfo(radius25 * 2, niceQuarterMaxTotal, niceQuarterMaxTotal, radius * 2);
                DataSizeLegendInfo half = CreateDataSizeLegendInfo(radius50 * 2, niceHalfMaxTotal, niceHalfMaxTotal, radius * 2);
                DataSizeLegendInfo threeQuarters = CreateDataSizeLegendInfo(radius75 * 2, niceThreeQuartersMaxTotal, niceThreeQuartersMaxTotal, radius * 2);
                defaultLegend.AddRange(new[] { max, threeQuarters, half, quarter, zero });
            }

            return defaultLegend;
        }
    }
}
