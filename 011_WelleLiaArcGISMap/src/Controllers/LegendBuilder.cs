/*
 * Builds data-size legend entries for proportional circles. The largest total is rounded up to a
 * nice value and split into 75, 50 and 25 percent breakpoints. Each circle's area is the
 * breakpoint times 7850 divided by the real maximum, so area stays proportional to value. Each
 * entry gets its label and diameter from CreateDataSizeLegendInfo. Subclasses override
 * BuildDataSizeLegend, and LegendBuildersFactory sets MapChartConfiguration.
 */
using WelleLia.ArcGISMap.Models;
using WelleLia.ArcGISMap.ViewModels;
using WelleLia.CubeBrowser.Data.Configuration.Map;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelleLia.ArcGISMap.Controllers
{
    internal class LegendBuilder : ILayerLegendBuilder
    {
        public MapChartConfiguration MapChartConfiguration { get; set; }

        /// <summary>
        /// Builds a default data size legend based on the list of map data points.
        /// </summary>
        /// <returns>
        /// The list of legend labels to use for a legend based on the given data.
        /// </returns>
        public virtual List<DataSizeLegendInfo> BuildDataSizeLegend(IList<MapDataPoint> mapDataPoints)
        {
            float minTotal = 0;
            float maxTotal = mapDataPoints.Max(x => x.Total);

            var niceMaxTotal = GetNiceMaxTotal(maxTotal);
            var niceThreeQuartersMaxTotal = niceMaxTotal * 75 / 100;
            var niceHalfMaxTotal = niceMaxTotal * 50 / 100;
            var niceQuarterMaxTotal = niceMaxTotal * 25 / 100;
            var area1KG = 7850;
            // For a maximum total of 437, the nice maximum is 440, so largestArea = 440 * 7850 /
            // 437 ≈ 7903.9. That gives a radius of about 50.2 and a top circle about 100.3 across.
            var largestArea = Math.Abs(minTotal - maxTotal) < 0.0001f ? area1KG : niceMaxTotal * area1KG / maxTotal;

            var radius = Math.Sqrt(largestArea / Math.PI);
            // Dividing by the real maximum rather than the nice one keeps circle areas
            // proportional to value. For example, 330 * 7850 / 437 ≈ 5928 gives a radius of about
            // 43.4.
            var radius75 = Math.Sqrt(niceThreeQuartersMaxTotal * area1KG / maxTotal / Math.PI);
            var radius50 = Math.Sqrt(niceHalfMaxTotal * area1KG / maxTotal / Math.PI);
            var radius25 = Math.Sqrt(niceQuarterMaxTotal * area1KG / maxTotal / Math.PI);

            var defaultLegend = new List<DataSizeLegendInfo>();

            if (Math.Abs(minTotal - maxTotal) < 0.0001f)
            {
                defaultLegend.Add(CreateDataSizeLegendInfo(radius * 2, maxTotal, maxTotal, radius * 2));
            }
            else
            {
                DataSizeLegendInfo max = CreateDataSizeLegendInfo(radius * 2, niceMaxTotal, niceMaxTotal, radius * 2);
                // The zero entry is drawn at the 4.5 minimum diameter and has no lower bound, so
                // it gets the ≥ operator.
                DataSizeLegendInfo zero = CreateDataSizeLegendInfo(4.5, minTotal, maxDiameter: radius * 2);
                DataSizeLegendInfo quarter = CreateDataSizeLegendInfo(radius25 * 2, niceQuarterMaxTotal, niceQuarterMaxTotal, radius * 2);
                DataSizeLegendInfo half = CreateDataSizeLegendInfo(radius50 * 2, niceHalfMaxTotal, niceHalfMaxTotal, radius * 2);
                DataSizeLegendInfo threeQuarters = CreateDataSizeLegendInfo(radius75 * 2, niceThreeQuartersMaxTotal, niceThreeQuartersMaxTotal, radius * 2);
                defaultLegend.AddRange(new[] { max, threeQuarters, half, quarter, zero });
            }

            return defaultLegend;
        }

        /// <summary>
        /// Clamps the diameter to at least 4.5. Without a bound, values of 1 or more are rounded
        /// and labelled with ≥. A value equal to its bound is rounded up. BuildDataSizeLegend
        /// always passes the value as its own bound, so the remaining branches are reached only by
        /// other callers.
        /// </summary>
        public DataSizeLegendInfo CreateDataSizeLegendInfo(double circleDiameter, double totalValue, double? notLessThan = null, double? maxDiameter = null)
        {
            //4.5 -> minimum circle diameter
            var legendInfo = new DataSizeLegendInfo
            {
                CircleDiameter = circleDiameter - 4.5 > 0.0001 ? circleDiameter : 4.5,
                MaxDiameter = maxDiameter ?? 0
            };

            if (notLessThan == null)
            {
                legendInfo.TotalValue = totalValue < 1 ? totalValue : Math.Round(totalValue);
                legendInfo.ComparisonOperator = "≥";
                return legendInfo;
            }

            // if both are equal, use the value rounded up
            if (Math.Abs(totalValue - notLessThan.Value) < 0.0001)
            {
                legendInfo.TotalValue = totalValue < 1 ? totalValue : Math.Ceiling(totalValue);
                legendInfo.ComparisonOperator = string.Empty;
                return legendInfo;
            }

            //For any other value, get first number -> 501 => 5, 0.0004 => 4
            var power = Math.Floor(Math.Log10(totalValue));
            var baseValue = Math.Pow(10, power);
            var firstNumber = totalValue / baseValue;

            if (firstNumber < 1)
            {
                legendInfo.TotalValue = totalValue;
                legendInfo.ComparisonOperator = string.Empty;
                return legendInfo;
            }

            var floorValue = ((int)firstNumber) * baseValue;
            var floorDisplayValue = floorValue;

            //if the rounded-down value is greater than the lower bound, we use it
            if (floorDisplayValue > notLessThan)
            {
                legendInfo.TotalValue = floorValue;
                legendInfo.ComparisonOperator = string.Empty;
                return legendInfo;
            }

            //In other case, we get value using ceiling method
            legendInfo.TotalValue = Math.Ceiling(firstNumber) * baseValue;
            legendInfo.ComparisonOperator = string.Empty;

            return legendInfo;
        }

        /// <summary>
        /// The integer part of log10 sets the magnitude, then the mantissa is rounded up to one
        /// decimal. For 437, the exponent is 2, 4.37 rounds up to 4.4, and the result is 440. For
        /// 0.37, the cast truncates -0.43 to 0, giving 0.4.
        /// </summary>
        public double GetNiceMaxTotal(double maxTotal)
        {
            var exponent = RoundDown((int)Math.Log10(maxTotal), 0);
            var firstBinaryFigureBase = Math.Pow(10, exponent); //first representation of 1 => 1000 in 10^3
            var niceMaxTotal = RoundUp(maxTotal / firstBinaryFigureBase, 1) * firstBinaryFigureBase;
            return niceMaxTotal;
        }

        public double RoundDown(double figure, int precision)
        {
            return Math.Floor(figure * Math.Pow(10, precision)) / Math.Pow(10, precision);
        }

        /// <summary>
        /// With precision 1, 4.37 becomes 43.7, its ceiling 44, then 4.4.
        /// </summary>
        public double RoundUp(double figure, int precision)
        {
            return Math.Ceiling(figure * Math.Pow(10, precision)) / Math.Pow(10, precision);
        }
    }
}
