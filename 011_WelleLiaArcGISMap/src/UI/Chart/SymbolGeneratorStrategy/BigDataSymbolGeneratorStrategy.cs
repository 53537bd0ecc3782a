/*
 * Variant of the simple strategy for many points: it sorts points into buckets by the square root
 * of Total and reuses one symbol per bucket and split value. The constructor splits 0 to
 * sqrt(largest Total) into equal ranges. GenerateSymbol renders through the base only on a cache
 * miss.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Esri.ArcGISRuntime.Symbology;
using WelleLia.ArcGISMap.Helpers;
using WelleLia.ArcGISMap.Models;
using WelleLia.CubeBrowser.Data.Configuration;

namespace WelleLia.ArcGISMap.UI.Chart.SymbolGeneratorStrategy
{
    public class BigDataSymbolGeneratorStrategy : SimpleSymbolGeneratorStrategy
    {
        private readonly IList<Range<float>> _ranges = new List<Range<float>>();

        private readonly IDictionary<(Range<float> Range, string SplitField), PictureMarkerSymbol> _symbolsCache;

        public BigDataSymbolGeneratorStrategy(IList<MapDataPoint> data, MapConfiguration configuration, int numberOfIntervals = 50) : base(configuration)
        { 
            _symbolsCache = new Dictionary<(Range<float> Range, string SplitField), PictureMarkerSymbol>();

            var minimum = 0f;
            // The lower bound is always 0, so only the largest Total sets the spread.
            var maximum = data.Select(point => point.Total).Max();

            // When the largest Total is 0, a single range [0, 0] is kept and no step is computed.
            if(minimum.Equals(maximum) )
            {
                _ranges.Add(new Range<float>(minimum, maximum));
                return;
            }

            // Example: largest Total 10000 with 50 intervals gives sqrt 100 and step 2, so ranges
            // run 0–2, 2–4, … up to 98–100.
            var step = (float)Math.Sqrt(maximum) / numberOfIntervals;
            System.Linq.Enumerable.Range(0, numberOfIntervals).Aggregate(minimum, (accumulate, index) =>
            {
                _ranges.Add(new Range<float>(accumulate, accumulate + step));
                return accumulate + step;
            });
        }

        public override PictureMarkerSymbol GenerateSymbol(MapDataPoint dataPoint, double max = 0)
        {
            // Total 441 has root 21 and lands in the 20–22 range, so it shares a symbol with
            // nearby totals; the cached image is whichever point filled it first.
            var matchingRange = _ranges.FirstOrDefault(range => range.Contains((float)Math.Sqrt(dataPoint.Total)));
            // First() requires DataSeries to contain at least one item.
            var key = (matchingRange, dataPoint.DataSeries.First().CombinedDataSplitFieldValue);

            if (_symbolsCache.TryGetValue(key, out var symbol))
                return symbol;

            symbol = base.GenerateSymbol(dataPoint, max);
            _symbolsCache.Add(key, symbol);

            return symbol;
        }
    }
}
