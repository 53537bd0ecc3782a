/*
 * Builds the data-size legend for radius-scaled symbols from the largest data point total,
 * adjusted by the inherited GetNiceMaxTotal. It sizes a reference circle from that total. It
 * returns one entry when the maximum is near zero, otherwise five entries from the adjusted
 * maximum down to zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelleLia.ArcGISMap.Models;

namespace WelleLia.ArcGISMap.Controllers
{
    internal class RaduisScaledLegendBuilder : LegendBuilder
    {
        /// <summary>
        ///     Calculates the size legend based on radius-scaled method.
        /// </summary>
        /// <param name="mapDataPoints"></param>
        /// <returns></returns>
        public override List<DataSizeLegendInfo> BuildDataSizeLegend(IList<MapDataPoint> mapDataPoints)
        {
            // Min is fixed at zero, so the single-entry case means the largest total is within
            // 0.0001 of zero.
            float min = 0;
            var max = mapDataPoints.Max(x => x.Total);

            var adjustedMax = GetNiceMaxTotal(max);
            var adjusted3Quarters = adjustedMax * 75 / 100;
            var adjustedHalf = adjustedMax * 50 / 100;
            var adjustedQuarter = adjustedMax * 25 / 100;

            // Scaled down '7850' circle into legend for max adjusted val
            var size7850Circle = Math.Abs(min - max) < 0.0001f ? 7850 : 7850 * adjustedMax / max;

            // A null RadiusScaleFactor gives scale 1; otherwise it acts as a percent, so 200 gives
            // 2.
            var desiredDiameterScale = MapChartConfiguration.RadiusScaleFactor / 100 ?? 1;

            // This is the radius of a circle with area size7850Circle; with scale 1 and
            // adjustedMax equal to max, sqrt(7850/π) ≈ 50.
            var radius7850 = Math.Sqrt(size7850Circle / Math.PI) * desiredDiameterScale;

            var radius3Quarters = radius7850 * 75 / 100;
            var radiusHalf = radius7850 * 50 / 100;
            var radiusQuarter = radius7850 * 25 / 100;

            //Single value - diameter is doubled so that the circle can be placed at the middle
            var dataSizeInfos = new List<DataSizeLegendInfo>();
            if (Math.Abs(min - max) < 0.0001f)
            {
                dataSizeInfos.Add
                (
                    CreateDataSizeLegendInfo
                    (
                        radius7850 * 2, max,
                        max,
                        radius7850 * 2
                    )
                );
                return dataSizeInfos;
            }

            //Min value
            var minDataSizeInfo = CreateDataSizeLegendInfo(4.5, min, null, radius7850 * 2);

            //Max value
            var maxDataSizeInfo = CreateDataSizeLegendInfo(radius7850 * 2, adjustedMax, adjustedMax,
                radius7850 * 2);

            //Quarter
            var quarterDataSizeInfo =
                CreateDataSizeLegendInfo(radiusQuarter * 2, adjustedQuarter, adjustedQuarter, radius7850 * 2);

            //Half
            var halfDataSizeInfo = CreateDataSizeLegendInfo(radiusHalf * 2, adjustedHalf, adjustedHalf,
                radius7850 * 2);

            //3Quearter
            var quarter3DataSizeInfo =
                CreateDataSizeLegendInfo(radius3Quarters * 2, adjusted3Quarters, adjusted3Quarters, radius7850 * 2);

            // Entries run largest first. The min entry uses a fixed 4.5 size, and each entry gets
            // the reference diameter as its last argument.
            dataSizeInfos.AddRange(new[]
            {
                maxDataSizeInfo, quarter3DataSizeInfo, halfDataSizeInfo,
                quarterDataSizeInfo, minDataSizeInfo
            });

            return dataSizeInfos;
        }
    }
}
