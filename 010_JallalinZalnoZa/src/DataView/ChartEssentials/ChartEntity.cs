/*
 * Records one drawn chart element: the series and value index it belongs to, its name, the visual
 * settings to paint it with, the graphics path for its shape and the split-field series that owns
 * it. The three shorter constructors chain into the full one. A missing settings object is taken
 * from the series' own SeriesSettings, and a missing path becomes a new empty GraphicsPath.
 */
using System.Drawing.Drawing2D;
using Jallalin.ZalnoZa.DataView.Drawing;
using Jallalin.ZalnoZa.DataView.ChartTypes;
using WelleLia.CubeBrowser.Datastructure;
using Jallalin.ZalnoZa.Datastructure;
using static Jallalin.ZalnoZa.Datastructure.CubeStructure;

namespace Jallalin.ZalnoZa.DataView.ChartEssentials
{
    /// <summary>
    /// Holds relevant data specific to a particular entity
    /// </summary>
    class ChartEntity
    {
        public Series Series { get; private set; }
        public int ValueIndex { get; private set; }
        public GraphicsPath Path { get; set; }
        public GraphicsPath DrawPath { get; set; }
        public string PointName { get; set; }
        public SeriesSettings VisualSettings { get; private set; }
        public SplitFieldSeries SplitFieldSeries { get; private set; }

        /// <summary>
        /// Origninal sort order for each history year
        /// </summary>
        public int[] IndexQuarivio { get; set; }

        /// <summary>
        /// Stores the supplied path in Path, while DrawPath and IndexQuarivio stay unset until
        /// assigned.
        /// </summary>
        public ChartEntity(SplitFieldSeries splitFieldSeries, Series series, int valueIndex, string pointName, SeriesSettings visualSettings, GraphicsPath drawPath)
        {
            this.Series = series;
            ValueIndex = valueIndex;
            this.Path = drawPath;
            this.PointName = pointName;
            this.VisualSettings = visualSettings;
            this.SplitFieldSeries = splitFieldSeries;
        }

        /// <summary>
        /// Reads series.SeriesSettings, so series must not be null with this constructor or the one
        /// taking neither settings nor path.
        /// </summary>
        public ChartEntity(SplitFieldSeries splitFieldSeries, Series series, int valueIndex, string pointName, GraphicsPath drawPath) : this(splitFieldSeries, series, valueIndex,pointName, series.SeriesSettings, drawPath) { }
        public ChartEntity(SplitFieldSeries splitFieldSeries, Series series, int valueIndex, string pointName, SeriesSettings visualSettings) : this(splitFieldSeries, series, valueIndex, pointName, visualSettings, new GraphicsPath()) { }
        public ChartEntity(SplitFieldSeries splitFieldSeries, Series series, int valueIndex, string pointName) : this(splitFieldSeries, series, valueIndex, pointName, series.SeriesSettings, new GraphicsPath()) { }




    }
}
