/*
 * Holds the display settings of a chart legend as serializable fields behind properties. Every
 * setter goes through Set, which stores the value and raises ChartConfigurationChanged only when
 * it differs from the stored one. Each setter passes the same LegendAlignment change type,
 * whichever setting changed, so a listener learns that the legend changed but not which part.
 * AutoMargin has no setter, and changing its contents raises no event.
 */
using System;
using System.Drawing;
using Jallalin.ZalnoZa.DataView.ChartTypes;

namespace Jallalin.ZalnoZa.DataView.ChartEssentials
{
    /// <summary>
    /// Settings of a chart legend. Each setting change raises ChartConfigurationChanged.
    /// </summary>
    [Serializable]
    internal class Legend
    {
        /// <summary>
        /// Applying NonSerialized to the compiler-generated field keeps subscribers out of the
        /// serialized data, so a deserialized legend starts with a null event until someone
        /// subscribes again.
        /// </summary>
        [field: NonSerialized]
        public event ChartConfigurationChangedHandler ChartConfigurationChanged;

        private LegendAlignment legendAlignment = LegendAlignment.Right;
        private bool inverted;
        private bool clipText;
        private int clipTextNumChars = 30;
        private bool hideCalculation;
        private bool topSort;
        private int topCount = 10;
        private float patternSize = 1f;
        private string fontName = "Arial";
        private float fontSize = 1f;
        private Point legendPoint = new Point(10, 10);
        private int legendCustomRows = 1;
        private int legendCustomColumns = 1;
        private bool legendBackground = true;
        private LegendMargin autoMargin = new LegendMargin();

        private void Set<T>(ref T field, T value, ChartConfigurationChangedType change)
        {
            // The static object.Equals compares boxed value types by value and treats two nulls as
            // equal, so assigning the value already stored fires nothing.
            if (Equals(field, value))
                return;
            field = value;
            // The null check covers a legend with no subscribers, such as one just deserialized or
            // cloned.
            if (ChartConfigurationChanged != null)
                ChartConfigurationChanged(change);
        }

        public LegendAlignment LegendAlignment { get { return legendAlignment; } set { Set(ref legendAlignment, value, ChartConfigurationChangedType.LegendAlignment); } }
        /// <summary>List the series in reverse order.</summary>
        public bool Inverted { get { return inverted; } set { Set(ref inverted, value, ChartConfigurationChangedType.LegendAlignment); } }
        /// <summary>Cut captions longer than ClipTextNumChars.</summary>
        public bool ClipText { get { return clipText; } set { Set(ref clipText, value, ChartConfigurationChangedType.LegendAlignment); } }
        /// <summary>
        /// No range check: zero or negative counts are stored as given and still raise the event.
        /// </summary>
        public int ClipTextNumChars { get { return clipTextNumChars; } set { Set(ref clipTextNumChars, value, ChartConfigurationChangedType.LegendAlignment); } }
        /// <summary>Leave the calculation name out of the captions.</summary>
        public bool HideCalculation { get { return hideCalculation; } set { Set(ref hideCalculation, value, ChartConfigurationChangedType.LegendAlignment); } }
        /// <summary>Show only the TopCount largest series.</summary>
        public bool TopSort { get { return topSort; } set { Set(ref topSort, value, ChartConfigurationChangedType.LegendAlignment); } }
        /// <summary>
        /// Defaults to 10 and, like ClipTextNumChars, accepts any integer without bounds.
        /// </summary>
        public int TopCount { get { return topCount; } set { Set(ref topCount, value, ChartConfigurationChangedType.LegendAlignment); } }
        /// <summary>Scale of the colour boxes (1 = text height).</summary>
        public float PatternSize { get { return patternSize; } set { Set(ref patternSize, value, ChartConfigurationChangedType.LegendAlignment); } }
        public string FontName { get { return fontName; } set { Set(ref fontName, value, ChartConfigurationChangedType.LegendAlignment); } }
        public float FontSize { get { return fontSize; } set { Set(ref fontSize, value, ChartConfigurationChangedType.LegendAlignment); } }
        /// <summary>Top left corner of a Custom legend, in pixels from the chart's corner.</summary>
        public Point LegendPoint { get { return legendPoint; } set { Set(ref legendPoint, value, ChartConfigurationChangedType.LegendAlignment); } }
        public int LegendCustomRows { get { return legendCustomRows; } set { Set(ref legendCustomRows, value, ChartConfigurationChangedType.LegendAlignment); } }
        public int LegendCustomColumns { get { return legendCustomColumns; } set { Set(ref legendCustomColumns, value, ChartConfigurationChangedType.LegendAlignment); } }
        /// <summary>Paint a white box behind a Custom legend.</summary>
        public bool LegendBackground { get { return legendBackground; } set { Set(ref legendBackground, value, ChartConfigurationChangedType.LegendAlignment); } }
        /// <summary>Margins, in pixels, kept around a legend that sizes itself to its entries.</summary>
        public LegendMargin AutoMargin { get { return autoMargin; } }

        /// <summary>
        /// MemberwiseClone copies fields shallowly: Point and primitive settings are copied, but
        /// the clone and the original share one LegendMargin instance, so setting AutoMargin.Left
        /// on either shows on both.
        /// </summary>
        public Legend Clone()
        {
            var clone = (Legend)MemberwiseClone();
            // Clearing the event stops handlers subscribed to the original from being called when
            // the clone's settings change.
            clone.ChartConfigurationChanged = null;
            return clone;
        }
    }
}
