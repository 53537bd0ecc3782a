using System;

namespace Jallalin.ZalnoZa.DataView.ChartEssentials
{
    /// <summary>
    /// Margins, in pixels, around a legend (Legend.AutoMargin).
    /// </summary>
    [Serializable]
    internal class LegendMargin
    {
        public int Left { get; set; }
    }
}
