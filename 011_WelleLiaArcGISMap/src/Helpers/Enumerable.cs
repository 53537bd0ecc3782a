/*
 * Generic collection extensions: recursive tree flattening, adding to a blocking collection only
 * when the value is not null, and finding a position by predicate.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using Esri.ArcGISRuntime.Geometry;
using WelleLia.ArcGISMap.Enums;
using WelleLia.ArcGISMap.Models;
using Enum = System.Enum;

namespace WelleLia.ArcGISMap.Helpers
{
    public static class Enumerable
    {
        public static IEnumerable<T> Flatten<T>(this IEnumerable<T> nodes, Func<T, IEnumerable<T>> childrenFunc)
        {
            // Descendants come before their ancestors: for root R with child C and grandchild G
            // the result is G, C, R; recursion ends where childrenFunc yields nothing.
            return nodes.SelectMany(node => childrenFunc(node).Flatten(childrenFunc)).Concat(nodes);
        }

        public static void AddNotNull<T>(this BlockingCollection<T> list, T value)
        {
            if (value != null)
                list.Add(value);
        }

        public static int FindIndex<T>(this IEnumerable<T> items, Func<T, bool> predicate)
        {
            // The nullable cast keeps a match at index 0 apart from no match, which returns -1, as
            // does an empty sequence.
            return items
                .Select((item, index) => new { Item = item, Index = index })
                .Where(itemWithIndex => predicate(itemWithIndex.Item))
                .Select(itemWithIndex => (int?)itemWithIndex.Index)
                .FirstOrDefault() ?? -1;
        }
    }
}
