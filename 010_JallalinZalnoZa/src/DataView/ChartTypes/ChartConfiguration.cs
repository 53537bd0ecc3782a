/*
 * Holds every saved setting of one chart and turns each change into a ChartConfigurationChanged
 * event that names what changed. Most properties write through Set, which skips equal values and
 * passes on to Fire. The axes and legend raise their own events, and CreateHandles routes those
 * into the same Fire; palette changes first mark every series' pattern dirty. Fire drops events
 * while a suspend count is above zero, and the ChartType setter uses this so the new chart type
 * can write its defaults silently before two events of its own are raised. The layout object, the
 * series settings dictionary and the field name lists are not serialized: they are made lazily or
 * by CreateHandles, which must run again after any BinaryFormatter read, as Clone does.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Jallalin.ZalnoZa.DataView.ChartEssentials;
using Jallalin.ZalnoZa.DataView.Drawing;
using Jallalin.ZalnoZa.DataView.Helpers;

namespace Jallalin.ZalnoZa.DataView.ChartTypes
{
    /// <summary>
    /// Every setting of one tab's chart: the chart type with its axes, legend and palette, titles,
    /// value labels, gaps, line styles, pie and compound options. Each change raises
    /// ChartConfigurationChanged with what changed, except between SuspendChangedEvent and
    /// ResumeChangedEvent, where changes are dropped (the chart type writes its layout then).
    /// Saved with the tab by BinaryFormatter; the series settings are saved apart, and
    /// CreateHandles must run after reading.
    /// </summary>
    [Serializable]
    internal class ChartConfiguration
    {
        /// <summary>
        /// The event field is not serialized, so a configuration that was read or cloned starts
        /// with no listeners, and CreateHandles does not restore them.
        /// </summary>
        [field: NonSerialized]
        public event ChartConfigurationChangedHandler ChartConfigurationChanged;

        /// <summary>
        /// Not serialized, so every configuration that was read or cloned starts at zero, that is,
        /// unsuspended.
        /// </summary>
        [NonSerialized] private int suspendCount;
        /// <summary>
        /// Made on first use by Chart or replaced by the ChartType setter; null after reading, in
        /// which case Chart rebuilds it from chartType.
        /// </summary>
        [NonSerialized] private AbstractChartType chart;
        /// <summary>
        /// Null after reading until CreateHandles or the getter creates an empty one. The
        /// dictionary object also serves as the lock for MarkPatternsDirty, Clone and the ChartType
        /// setter.
        /// </summary>
        [NonSerialized] private Dictionary<UintArray, SeriesSettings> seriesSettingsDictNew;
        /// <summary>
        /// Null after reading or cloning; the getters below create empty lists on demand.
        /// </summary>
        [NonSerialized] private List<string> columnFieldNames, rowFieldNames, filterFieldNames, valueFieldNames, unitNames;

        /// <summary>
        /// Default type; the constructor initializes its layout object through Chart.
        /// </summary>
        private ChartType chartType = ChartType.ColumnClustred;
        /// <summary>
        /// Both axes exist from construction and are never replaced by this class, so CreateHandles
        /// and the XAxis/YAxis getters use them without a null check.
        /// </summary>
        private Axis xAxis = new Axis(Orientation.Horizontal);
        private Axis yAxis = new Axis(Orientation.Vertical);
        private Legend legend = new Legend();
        /// <summary>
        /// Can only become null through the Palette setter, which is why CreateHandles checks it
        /// and the axes and legend are not checked.
        /// </summary>
        private ColorPalette palette = new ColorPalette();

        private bool isLogarithmic, logarithmicAxises, logarithmicAxisZoom;
        /// <summary>
        /// Default base 10 with 10 grid lines per decade.
        /// </summary>
        private double logBase = 10;
        private int factorsPerDecade = 10;
        private bool proptionalScale, drawFill = true, useMasterAxis = true, combineAxes, drawAll;
        private string title = string.Empty;
        private StringAlignment titleAlignment = StringAlignment.Center;
        private bool drawTitle, drawLegend = true;
        private string fontName = "Arial";
        private float fontSize = 1f;
        private Font valueLabelFont = new Font("Arial", 7f);
        private Orientation valueLabelOrientation = Orientation.Horizontal;
        private bool valueLabelAutomaticOrientation = true, valueLabelformatPercent, drawValueLabels;
        private int valueLabelDecimals = 1;
        private float gap = 0.2f, inlineGap;
        private bool compoundStackedOffset, compoundAlignZero = true, compoundAlignGrid = true;
        private bool useLineTypes, useLineMarker, useMarkersOnly;
        private float markerScale = 10f, bubbleScale = 100f;
        private LineTypeType defaultLineLineType = LineTypeType.Solid, defaultScatterLineType = LineTypeType.None;
        private LineMarkerType defaultLinerMarkerType = LineMarkerType.None, defaultScatterMarkerType = LineMarkerType.Circle;
        private bool pieChartCounterClockwise, pieChartDynamicStart, pieChartUseGap;
        private float pieChartGapSize = 0.01f;
        private PieStartType pieChartStart = PieStartType.Up;
        private float maxPieSize = 1f, minPieSize;
        private ShowBlanksAsType showBlankAs = ShowBlanksAsType.Hide;
        private Color backgroundColor = Color.White;
        private bool useBackgroundColorOnExport, drawCubeVersion, drawDateStamp, drawLicenseName;
        private bool cumulativeChart, nullAsZero, useDataValues = true, useAlternateBitmapLogic, useBottomPointBitmapLogic;

        /// <summary>
        /// The field initializers have already built the axes, legend and palette when this body
        /// runs.
        /// </summary>
        public ChartConfiguration()
        {
            // Hooks those parts so their changes reach Fire. No listener can be attached yet, so
            // any change made during construction goes nowhere.
            CreateHandles();
            // Chart lazily creates the default ColumnClustred layout object. The ChartType setter
            // is not used here, so no ChartType event is raised and no line settings are marked
            // dirty.
            Chart.InitializeChartType(this);
        }

        #region Change event

        /// <summary>Holds back change events until the matching ResumeChangedEvent.</summary>
        public void SuspendChangedEvent()
        {
            // A counter, not a flag, so nested pairs work: after two suspends and one resume the
            // count is 1 and events are still dropped.
            suspendCount++;
        }

        /// <summary>Ends one SuspendChangedEvent; a resume without a suspend does nothing.</summary>
        public void ResumeChangedEvent()
        {
            // The guard keeps the count from going negative, so a stray resume cannot make a later
            // suspend ineffective. Events dropped meanwhile are not replayed; the caller must fire
            // afterwards, as the ChartType setter does.
            if (suspendCount > 0)
                suspendCount--;
        }

        /// <summary>
        /// Every change event leaves through here, including those from the axes and legend hooked
        /// by CreateHandles, so a suspend silences them too.
        /// </summary>
        private void Fire(ChartConfigurationChangedType change)
        {
            // Changes made while suspended are discarded, not queued.
            if (suspendCount > 0)
                return;
            if (ChartConfigurationChanged != null)
                ChartConfigurationChanged(change);
        }

        /// <summary>
        /// Shared by almost every property setter below; the change kind passed in is what
        /// listeners receive.
        /// </summary>
        private void Set<T>(ref T field, T value, ChartConfigurationChangedType change)
        {
            // Equals on object compares boxed values, so value types and strings compare by value:
            // setting Title to its current text raises nothing.
            if (Equals(field, value))
                return;
            // The field is written before Fire, so listeners already read the new value.
            field = value;
            Fire(change);
        }

        /// <summary>
        /// Hooks the axes, legend and palette to this configuration's change event and creates the
        /// parts that are not saved. Runs in the constructor and after reading from a file.
        /// </summary>
        public void CreateHandles()
        {
            // Null only after reading or cloning, because the field is not serialized; an existing
            // dictionary keeps its entries.
            if (seriesSettingsDictNew == null)
                seriesSettingsDictNew = new Dictionary<UintArray, SeriesSettings>();
            // Removing before adding makes the call repeatable: running it in the constructor and
            // again after reading still leaves exactly one subscription per source.
            xAxis.ChartConfigurationChanged -= Fire;
            xAxis.ChartConfigurationChanged += Fire;
            yAxis.ChartConfigurationChanged -= Fire;
            yAxis.ChartConfigurationChanged += Fire;
            legend.ChartConfigurationChanged -= Fire;
            legend.ChartConfigurationChanged += Fire;
            // The palette may have been set to null, while the axes and legend always exist.
            if (palette != null)
            {
                palette.PropertyChanged -= Palette_PropertyChanged;
                palette.PropertyChanged += Palette_PropertyChanged;
            }
        }

        /// <summary>
        /// Sender and arguments are ignored, so any palette property change counts as a full
        /// palette change.
        /// </summary>
        private void Palette_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            palette_Change();
        }

        /// <summary>The palette changed: every series gets its colours again.</summary>
        public void palette_Change()
        {
            // Marks the patterns before firing, so listeners that redraw find every series already
            // flagged.
            MarkPatternsDirty();
            Fire(ChartConfigurationChangedType.PatternStyle);
        }

        /// <summary>The user's pattern file was read again: every series gets its pattern again.</summary>
        public void RefreshCustomBitmaps()
        {
            // Same effect as palette_Change: every saved series is flagged, then one PatternStyle
            // event is raised unless suspended.
            MarkPatternsDirty();
            Fire(ChartConfigurationChangedType.PatternStyle);
        }

        private void MarkPatternsDirty()
        {
            // Locks the dictionary object itself, the same object Clone and the ChartType setter
            // lock, so none of them walks it while another holds it.
            lock (SeriesSettingsDictNew)
            {
                foreach (SeriesSettings settings in SeriesSettingsDictNew.Values)
                    settings.IsPatternDirty = true;
            }
        }

        /// <summary>
        /// A copy with its own axes, legend and palette and no listeners. Saved series settings
        /// keep their marker and line type; their colours are made again for the copy.
        /// </summary>
        public ChartConfiguration Clone()
        {
            ChartConfiguration clone;
            // A BinaryFormatter round trip deep-copies the axes, legend, palette and value label
            // font. The non-serialized fields (event, suspend count, layout object, series
            // settings, field name lists) come back empty or null.
            var formatter = new BinaryFormatter();
            using (var ms = new MemoryStream())
            {
                formatter.Serialize(ms, this);
                ms.Position = 0;
                clone = (ChartConfiguration)formatter.Deserialize(ms);
            }
            // Must run before the dictionary is filled: it creates the copy's dictionary and hooks
            // the copy's own axes, legend and palette to the copy's Fire.
            clone.CreateHandles();
            // Locks this configuration's dictionary, not the clone's, while it is read.
            lock (SeriesSettingsDictNew)
            {
                foreach (KeyValuePair<UintArray, SeriesSettings> item in SeriesSettingsDictNew)
                {
                    // The copy gets new SeriesSettings objects but the same key objects as this
                    // configuration. IsChanged is carried over explicitly.
                    SeriesSettings settings = item.Value.CloneDirty();
                    settings.IsChanged = item.Value.IsChanged;
                    clone.SeriesSettingsDictNew.Add(item.Key, settings);
                }
            }
            // The clone's layout object is still null, so its Chart getter creates one for the
            // copied type on first use.
            return clone;
        }

        /// <summary>
        /// Runs after each BinaryFormatter read, including the one inside Clone, so the result
        /// always starts unsuspended and raises events.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            suspendCount = 0;
        }

        #endregion

        #region Chart type, axes, legend, palette

        public ChartType ChartType
        {
            get { return chartType; }
            set
            {
                // Only skips when the layout object already exists. Because it is null after
                // reading, assigning the saved type once still creates and initializes it.
                if (chartType == value && chart != null)
                    return;
                chartType = value;
                // A new layout object on every change of type; it is never shared between
                // configurations.
                chart = CreateChart(value);
                // InitializeChartType writes settings through this configuration, so listeners see
                // only the two events below instead of one per setting. The try/finally restores
                // the count even if initialization throws.
                SuspendChangedEvent();
                try
                {
                    chart.InitializeChartType(this);
                }
                finally
                {
                    ResumeChangedEvent();
                }
                // Every saved series must pick its line and marker again for the new type.
                lock (SeriesSettingsDictNew)
                {
                    foreach (SeriesSettings settings in SeriesSettingsDictNew.Values)
                        settings.IsLineSettingsDirty = true;
                }
                // Two events, ChartType first and then ChangeFieldOrChartType, both raised after
                // the resume so they are not dropped.
                Fire(ChartConfigurationChangedType.ChartType);
                Fire(ChartConfigurationChangedType.ChangeFieldOrChartType);
            }
        }

        /// <summary>The chart type's layout logic.</summary>
        public AbstractChartType Chart
        {
            // Creates the layout object lazily but does not call InitializeChartType, so settings
            // that were read stay as they are.
            get { return chart ?? (chart = CreateChart(chartType)); }
        }

        /// <summary>
        /// Each call returns a new object. ColumnClustred and any value not listed fall through to
        /// the default.
        /// </summary>
        internal static AbstractChartType CreateChart(ChartType type)
        {
            switch (type)
            {
                case ChartType.AreaStacked: return new AreaStacked();
                case ChartType.ColumnStacked: return new ColumnStacked();
                case ChartType.LineStacked: return new LineStacked();
                case ChartType.AreaStacked100: return new AreaStacked100();
                case ChartType.ColumnStacked100: return new ColumnStacked100();
                case ChartType.LineStacked100: return new LineStacked100();
                case ChartType.Line: return new Line();
                case ChartType.Area: return new Area();
                case ChartType.BarStacked: return new BarStacked();
                case ChartType.BarStacked100: return new BarStacked100();
                case ChartType.BarClustred: return new BarClustred();
                case ChartType.BarGant: return new BarGant();
                case ChartType.ColumnGant: return new ColumnGant();
                case ChartType.Pie: return new Pie();
                case ChartType.PieSuper: return new PieSuper();
                case ChartType.XyChart: return new XyChart();
                case ChartType.Scatter: return new Scatter();
                case ChartType.ColumnWaterfall: return new ColumnWaterfall();
                case ChartType.BarWaterfall: return new BarWaterfall();
                case ChartType.XYvff: return new XYVFF();
                case ChartType.XyBox: return new XyBox();
                default: return new ColumnClustred();
            }
        }

        /// <summary>
        /// Getters only, so the axes and legend are replaced only by reading or cloning, after
        /// which CreateHandles hooks the new objects.
        /// </summary>
        public Axis XAxis { get { return xAxis; } }
        public Axis YAxis { get { return yAxis; } }
        public Legend Legend { get { return legend; } }

        public ColorPalette Palette
        {
            get { return palette; }
            // Has no equality check: assigning the same instance still marks patterns dirty and
            // fires PatternStyle, and the remove-then-add keeps one subscription. Null is accepted
            // and simply left unhooked.
            set
            {
                if (palette != null)
                    palette.PropertyChanged -= Palette_PropertyChanged;
                palette = value;
                if (palette != null)
                    palette.PropertyChanged += Palette_PropertyChanged;
                palette_Change();
            }
        }

        /// <summary>Saved look of each series, keyed by the series' member ids; saved apart from the configuration.</summary>
        public Dictionary<UintArray, SeriesSettings> SeriesSettingsDictNew
        {
            // Lazily created, so callers never see null even before CreateHandles has run.
            get { return seriesSettingsDictNew ?? (seriesSettingsDictNew = new Dictionary<UintArray, SeriesSettings>()); }
        }

        #endregion

        #region Scale

        /// <summary>The chart's values are logarithms (the measure's calculation is Logarithmic).</summary>
        public bool IsLogarithmic { get { return isLogarithmic; } set { Set(ref isLogarithmic, value, ChartConfigurationChangedType.IsLogarithmicChart); } }
        /// <summary>Show the logarithms themselves on the axis rather than LogBase raised to them.</summary>
        public bool LogarithmicAxises { get { return logarithmicAxises; } set { Set(ref logarithmicAxises, value, ChartConfigurationChangedType.LogarithmicAxises); } }
        public double LogBase { get { return logBase; } set { Set(ref logBase, value, ChartConfigurationChangedType.LogBase); } }
        /// <summary>Let the value axis start at the smallest value rather than at zero.</summary>
        public bool LogarithmicAxisZoom { get { return logarithmicAxisZoom; } set { Set(ref logarithmicAxisZoom, value, ChartConfigurationChangedType.LogarithmicAxisZoom); } }
        /// <summary>Grid lines per decade of a logarithmic axis (10, 3, 2 or 1).</summary>
        public int FactorsPerDecade { get { return factorsPerDecade; } set { Set(ref factorsPerDecade, value, ChartConfigurationChangedType.FactorsPerDecade); } }
        /// <summary>Same scale on both axes (pies).</summary>
        public bool ProptionalScale { get { return proptionalScale; } set { Set(ref proptionalScale, value, ChartConfigurationChangedType.ProptionalScale); } }
        public bool DrawFill { get { return drawFill; } set { Set(ref drawFill, value, ChartConfigurationChangedType.DrawFill); } }

        #endregion

        #region Compound charts

        /// <summary>A sub tab's chart uses the master tab's value axis.</summary>
        public bool UseMasterAxis { get { return useMasterAxis; } set { Set(ref useMasterAxis, value, ChartConfigurationChangedType.DrawAxes); } }
        /// <summary>Master and sub tabs share one value axis.</summary>
        public bool CombineAxes { get { return combineAxes; } set { Set(ref combineAxes, value, ChartConfigurationChangedType.DrawAxes); } }
        /// <summary>Draw the master and every sub tab in one chart.</summary>
        public bool DrawAll { get { return drawAll; } set { Set(ref drawAll, value, ChartConfigurationChangedType.DrawAxes); } }
        /// <summary>Stack a sub tab's chart on top of the master's.</summary>
        public bool CompoundStackedOffset { get { return compoundStackedOffset; } set { Set(ref compoundStackedOffset, value, ChartConfigurationChangedType.DrawAxes); } }
        /// <summary>
        /// All compound options report the DrawAxes kind, the same kind the axes' DrawAxis flag
        /// raises.
        /// </summary>
        public bool CompoundAlignZero { get { return compoundAlignZero; } set { Set(ref compoundAlignZero, value, ChartConfigurationChangedType.DrawAxes); } }
        public bool CompoundAlignGrid { get { return compoundAlignGrid; } set { Set(ref compoundAlignGrid, value, ChartConfigurationChangedType.DrawAxes); } }

        #endregion

        #region Title, legend, fonts, value labels

        public string Title { get { return title; } set { Set(ref title, value, ChartConfigurationChangedType.Title); } }
        public StringAlignment TitleAlignment { get { return titleAlignment; } set { Set(ref titleAlignment, value, ChartConfigurationChangedType.TitleAlignment); } }
        public bool DrawTitle { get { return drawTitle; } set { Set(ref drawTitle, value, ChartConfigurationChangedType.DrawTitle); } }
        public bool DrawLegend { get { return drawLegend; } set { Set(ref drawLegend, value, ChartConfigurationChangedType.DrawLegend); } }
        /// <summary>
        /// Font name and size report the Title kind rather than a font kind of their own.
        /// </summary>
        public string FontName { get { return fontName; } set { Set(ref fontName, value, ChartConfigurationChangedType.Title); } }
        public float FontSize { get { return fontSize; } set { Set(ref fontSize, value, ChartConfigurationChangedType.Title); } }
        /// <summary>
        /// Set compares the old and new Font with Equals. Font, decimals, percent format and the
        /// show flag of the value labels all report the Padding kind.
        /// </summary>
        public Font ValueLabelFont { get { return valueLabelFont; } set { Set(ref valueLabelFont, value, ChartConfigurationChangedType.Padding); } }
        /// <summary>
        /// Both orientation settings of the value labels report the Orientation kind, the same kind
        /// as the axes' fixed label orientation.
        /// </summary>
        public Orientation ValueLabelOrientation { get { return valueLabelOrientation; } set { Set(ref valueLabelOrientation, value, ChartConfigurationChangedType.Orientation); } }
        public bool ValueLabelAutomaticOrientation { get { return valueLabelAutomaticOrientation; } set { Set(ref valueLabelAutomaticOrientation, value, ChartConfigurationChangedType.Orientation); } }
        /// <summary>Value labels show percentages (100% charts, pies).</summary>
        public bool ValueLabelformatPercent { get { return valueLabelformatPercent; } set { Set(ref valueLabelformatPercent, value, ChartConfigurationChangedType.Padding); } }
        public int ValueLabelDecimals { get { return valueLabelDecimals; } set { Set(ref valueLabelDecimals, value, ChartConfigurationChangedType.Padding); } }
        public bool DrawValueLabels { get { return drawValueLabels; } set { Set(ref drawValueLabels, value, ChartConfigurationChangedType.Padding); } }

        #endregion

        #region Layout, lines and markers, pies

        /// <summary>Share of a category slot left empty between groups (0..1).</summary>
        public float Gap { get { return gap; } set { Set(ref gap, value, ChartConfigurationChangedType.Gap); } }
        /// <summary>Share of a series' slot left empty between the columns of one group (0..1).</summary>
        public float InlineGap { get { return inlineGap; } set { Set(ref inlineGap, value, ChartConfigurationChangedType.InlineGap); } }
        /// <summary>
        /// The on/off switches and the marker scale report LineMarkerType, while the default line
        /// and marker types below report LineSettings.
        /// </summary>
        public bool UseLineTypes { get { return useLineTypes; } set { Set(ref useLineTypes, value, ChartConfigurationChangedType.LineMarkerType); } }
        public bool UseLineMarker { get { return useLineMarker; } set { Set(ref useLineMarker, value, ChartConfigurationChangedType.LineMarkerType); } }
        public bool UseMarkersOnly { get { return useMarkersOnly; } set { Set(ref useMarkersOnly, value, ChartConfigurationChangedType.LineMarkerType); } }
        public float MarkerScale { get { return markerScale; } set { Set(ref markerScale, value, ChartConfigurationChangedType.LineMarkerType); } }
        /// <summary>Size factor of the bubbles of an XY chart.</summary>
        public float BubbleScale { get { return bubbleScale; } set { Set(ref bubbleScale, value, ChartConfigurationChangedType.LineSettings); } }
        public LineTypeType DefaultLineLineType { get { return defaultLineLineType; } set { Set(ref defaultLineLineType, value, ChartConfigurationChangedType.LineSettings); } }
        public LineMarkerType DefaultLinerMarkerType { get { return defaultLinerMarkerType; } set { Set(ref defaultLinerMarkerType, value, ChartConfigurationChangedType.LineSettings); } }
        public LineTypeType DefaultScatterLineType { get { return defaultScatterLineType; } set { Set(ref defaultScatterLineType, value, ChartConfigurationChangedType.LineSettings); } }
        public LineMarkerType DefaultScatterMarkerType { get { return defaultScatterMarkerType; } set { Set(ref defaultScatterMarkerType, value, ChartConfigurationChangedType.LineSettings); } }

        /// <summary>
        /// Pie options report the ChartType kind, as the ChartType setter does first. Only the
        /// setter, however, replaces the layout object and flags line settings.
        /// </summary>
        public bool PieChartCounterClockwise { get { return pieChartCounterClockwise; } set { Set(ref pieChartCounterClockwise, value, ChartConfigurationChangedType.ChartType); } }
        public bool PieChartDynamicStart { get { return pieChartDynamicStart; } set { Set(ref pieChartDynamicStart, value, ChartConfigurationChangedType.ChartType); } }
        public bool PieChartUseGap { get { return pieChartUseGap; } set { Set(ref pieChartUseGap, value, ChartConfigurationChangedType.ChartType); } }
        public float PieChartGapSize { get { return pieChartGapSize; } set { Set(ref pieChartGapSize, value, ChartConfigurationChangedType.ChartType); } }
        public PieStartType PieChartStart { get { return pieChartStart; } set { Set(ref pieChartStart, value, ChartConfigurationChangedType.ChartType); } }
        /// <summary>Largest and smallest size value of the bubbles or boxes (written by the chart type).</summary>
        public float MaxPieSize { get { return maxPieSize; } set { Set(ref maxPieSize, value, ChartConfigurationChangedType.ChartType); } }
        public float MinPieSize { get { return minPieSize; } set { Set(ref minPieSize, value, ChartConfigurationChangedType.ChartType); } }

        #endregion

        #region Drawing and data options

        /// <summary>
        /// Blank handling, background and the stamp options all report DrawPlotArea.
        /// </summary>
        public ShowBlanksAsType ShowBlankAs { get { return showBlankAs; } set { Set(ref showBlankAs, value, ChartConfigurationChangedType.DrawPlotArea); } }
        public Color BackgroundColor { get { return backgroundColor; } set { Set(ref backgroundColor, value, ChartConfigurationChangedType.DrawPlotArea); } }
        public bool UseBackgroundColorOnExport { get { return useBackgroundColorOnExport; } set { Set(ref useBackgroundColorOnExport, value, ChartConfigurationChangedType.DrawPlotArea); } }
        public bool DrawCubeVersion { get { return drawCubeVersion; } set { Set(ref drawCubeVersion, value, ChartConfigurationChangedType.DrawPlotArea); } }
        public bool DrawDateStamp { get { return drawDateStamp; } set { Set(ref drawDateStamp, value, ChartConfigurationChangedType.DrawPlotArea); } }
        public bool DrawLicenseName { get { return drawLicenseName; } set { Set(ref drawLicenseName, value, ChartConfigurationChangedType.DrawPlotArea); } }
        /// <summary>
        /// The cumulative, null-as-zero and data-value options report the ChartType kind.
        /// </summary>
        public bool CumulativeChart { get { return cumulativeChart; } set { Set(ref cumulativeChart, value, ChartConfigurationChangedType.ChartType); } }
        public bool NullAsZero { get { return nullAsZero; } set { Set(ref nullAsZero, value, ChartConfigurationChangedType.ChartType); } }
        public bool UseDataValues { get { return useDataValues; } set { Set(ref useDataValues, value, ChartConfigurationChangedType.ChartType); } }
        /// <summary>Let the chart pick the series from the rows when the columns hold none.</summary>
        public bool UseAlternateBitmapLogic { get { return useAlternateBitmapLogic; } set { Set(ref useAlternateBitmapLogic, value, ChartConfigurationChangedType.SplitMultipleLevels); } }
        public bool UseBottomPointBitmapLogic { get { return useBottomPointBitmapLogic; } set { Set(ref useBottomPointBitmapLogic, value, ChartConfigurationChangedType.SplitMultipleLevels); } }

        #endregion

        #region Field names (rebuilt on each layout, for titles)

        /// <summary>
        /// Not serialized and not copied by Clone. After reading or cloning, each getter starts a
        /// new empty list that layout code fills again.
        /// </summary>
        public List<string> ColumnFieldNames { get { return columnFieldNames ?? (columnFieldNames = new List<string>()); } }
        public List<string> RowFieldNames { get { return rowFieldNames ?? (rowFieldNames = new List<string>()); } }
        public List<string> FilterFieldNames { get { return filterFieldNames ?? (filterFieldNames = new List<string>()); } }
        public List<string> ValueFieldNames { get { return valueFieldNames ?? (valueFieldNames = new List<string>()); } }
        public List<string> UnitNames { get { return unitNames ?? (unitNames = new List<string>()); } }

        #endregion
    }
}
