/*
 * Loads the ribbon's icons once and shares them through LoadImages, which builds the instance on
 * its first call and returns the cached one afterwards. Every icon is read in the private
 * constructor with GeneralImages.LoadImage from Graphics/Ribbon/icon, and each one is null when
 * its file is missing or fails to load. The properties are getter-only, so they can be set only in
 * the constructor and stay fixed for the life of the instance. Many chart types come as a pair, a
 * plain icon and an Active icon, kept as two separate properties for callers to choose between.
 */
using System.Drawing;

namespace Jallalin.ZalnoZa.Design.ImageLibraries
{
    internal class RibbonIcons
    {
        /// <summary>
        /// View icons for chart, table and map, loaded from files named after each view.
        /// </summary>
        public Image Chart { get; }

        public Image Table { get; }

        public Image Map { get; }

        /// <summary>
        /// Pie icons: a group icon plus the normal pie type in plain and Active form.
        /// </summary>
        public Image PieGroup { get; }

        public Image PieNormal { get; }

        public Image PieNormalActive { get; }

        /// <summary>
        /// Area chart icons. Each variant (clustered, stacked and stacked 100) has a plain image
        /// and an Active image.
        /// </summary>
        public Image AreaGroup { get; }

        public Image AreaClustered { get; }

        public Image AreaClusteredActive { get; }

        public Image AreaStacked { get; }

        public Image AreaStackedActive { get; }

        public Image AreaStacked100 { get; }

        public Image AreaStacked100Active { get; }

        /// <summary>
        /// Bar chart icons with the same plain and Active pairs, plus the Gant pair and, further
        /// down, the waterfall pair.
        /// </summary>
        public Image BarGroup { get; }

        public Image BarClustered { get; }

        public Image BarClusteredActive { get; }

        public Image BarStacked { get; }

        public Image BarStackedActive { get; }

        public Image BarStacked100 { get; }

        public Image BarStacked100Active { get; }

        public Image BarGant { get; }

        public Image BarGantActive { get; }

        /// <summary>
        /// Column chart icons, laid out like the bar icons, with clustered, stacked, stacked 100,
        /// waterfall and Gant pairs.
        /// </summary>
        public Image ColumnGroup { get; }

        public Image ColumnClustered { get; }

        public Image ColumnClusteredActive { get; }

        public Image ColumnStacked { get; }

        public Image ColumnStackedActive { get; }

        public Image ColumnStacked100 { get; }

        public Image ColumnStacked100Active { get; }

        public Image ColumnWaterfall { get; }

        public Image ColumnWaterfallActive { get; }

        public Image BarWaterfall { get; }

        public Image BarWaterfallActive { get; }

        public Image ColumnGant { get; }

        public Image ColumnGantActive { get; }

        /// <summary>
        /// Line chart icons: a group icon and clustered, stacked and stacked 100 pairs.
        /// </summary>
        public Image LineGroup { get; }

        public Image LineClustered { get; }

        public Image LineClusteredActive { get; }

        public Image LineStacked { get; }

        public Image LineStackedActive { get; }

        public Image LineStacked100 { get; }

        public Image LineStacked100Active { get; }

        /// <summary>
        /// XY icons: a group icon followed by the scatter and bubble pairs.
        /// </summary>
        public Image XYGroup { get; }

        public Image Scatter { get; }

        public Image ScatterActive { get; }

        public Image Bubble { get; }

        public Image BubbleActive { get; }

        /// <summary>
        /// Chart preference icons. The constructor loads them from files whose names start with
        /// pref, so Preferences comes from prefAll.png and ChartAxes from prefAxes.png.
        /// </summary>
        public Image Preferences { get; }

        public Image ChartTitle { get; }

        public Image ChartAxes { get; }

        public Image ChartGrid { get; }

        public Image ChartLegend { get; }

        public Image ChartPalette { get; }

        /// <summary>
        /// Update is loaded from refresh.png, not from a file named update.
        /// </summary>
        public Image Update { get; }

        public Image Notifications { get; }

        public Image Help { get; }

        public Image Cancel { get; }

        /// <summary>
        /// Table tool icons for decimals, copying with or without headers, totals, locked rows and
        /// the two transpose forms.
        /// </summary>
        public Image MoreDecimals { get; }

        public Image LessDecimals { get; }

        public Image Copy { get; }

        public Image CopyWithHeaders { get; }

        public Image Totals { get; }

        public Image LockedRows { get; }

        public Image Transpose { get; }

        public Image TransposeAlternate { get; }

        /// <summary>
        /// Export icons, each loaded from its own file named after the export target.
        /// </summary>
        public Image ExportToPowerPoint { get; }

        public Image ExportToExcel { get; }

        public Image CustomCalculatedField { get; }

        /// <summary>
        /// Backing field for MapProjection. Because it is readonly, it can be assigned only in the
        /// constructor, so it behaves like the getter-only auto-properties around it.
        /// </summary>
        private readonly Image _mapProjection;

        public Image CompoundChart { get; }

        public Image MapLayers { get; }

        public Image MapProjection
        {
            get { return _mapProjection; }
        }

        /// <summary>
        /// Loaded from mapProjectionsAlt.png, with the plural in the file name, just as
        /// MapProjection is loaded from mapProjections.png.
        /// </summary>
        public Image MapProjectionAlt { get; }

        /// <summary>
        /// Map tool icons for auto zoom, polygon, line, basemap and the map tools group.
        /// </summary>
        public Image AutoZoom { get; }
        public Image Polygon { get; }
        public Image Line { get; }
        public Image Basemap { get; }
        public Image MapTools { get; }

        /// <summary>
        /// Enabled and disabled forms of the custom layers icon, loaded from files with _enabled
        /// and _disabled suffixes.
        /// </summary>
        public Image CustomLayersEnabled { get; }

        public Image CustomLayersDisabled { get; }

        /// <summary>
        /// UCubeEM and FactSheets come from all-lower-case file names, and the shale well model
        /// icon comes as an Enabled and Disabled pair.
        /// </summary>
        public Image UCubeEM { get; }
        public Image FactSheets { get; }
        public Image ShaleWellModelEnabled { get; }
        public Image ShaleWellModelDisabled { get; }

        /// <summary>
        /// Private, so the only instance is the one cached by LoadImages. The order of loads does
        /// not matter: each call is independent, and a failure leaves only its own property null.
        /// </summary>
        private RibbonIcons()
        {
            // Each path is relative, and LoadImage resolves it against the program folder.
            Chart = GeneralImages.LoadImage("Graphics/Ribbon/icon/chart.png");
            Table = GeneralImages.LoadImage("Graphics/Ribbon/icon/table.png");
            Map = GeneralImages.LoadImage("Graphics/Ribbon/icon/map.png");
            PieGroup = GeneralImages.LoadImage("Graphics/Ribbon/icon/pieGroup.png");

            Update = GeneralImages.LoadImage("Graphics/Ribbon/icon/refresh.png");
            Help = GeneralImages.LoadImage("Graphics/Ribbon/icon/help.png");
            Cancel = GeneralImages.LoadImage("Graphics/Ribbon/icon/cancel.png");
            Notifications = GeneralImages.LoadImage("Graphics/Ribbon/icon/notifications.png");

            // Group icons are loaded first, then each chart family's plain and Active images. The
            // grouping mirrors the property declarations, but the code does not depend on it.
            AreaGroup = GeneralImages.LoadImage("Graphics/Ribbon/icon/areaGroup.png");
            BarGroup = GeneralImages.LoadImage("Graphics/Ribbon/icon/barGroup.png");
            ColumnGroup = GeneralImages.LoadImage("Graphics/Ribbon/icon/columnGroup.png");
            LineGroup = GeneralImages.LoadImage("Graphics/Ribbon/icon/lineGroup.png");
            XYGroup = GeneralImages.LoadImage("Graphics/Ribbon/icon/xyGroup.png");

            PieNormal = GeneralImages.LoadImage("Graphics/Ribbon/icon/pieNormal.png");
            PieNormalActive = GeneralImages.LoadImage("Graphics/Ribbon/icon/pieNormalActive.png");

            AreaClustered = GeneralImages.LoadImage("Graphics/Ribbon/icon/areaClustered.png");
            AreaClusteredActive = GeneralImages.LoadImage("Graphics/Ribbon/icon/areaClusteredActive.png");
            AreaStacked = GeneralImages.LoadImage("Graphics/Ribbon/icon/areaStacked.png");
            AreaStackedActive = GeneralImages.LoadImage("Graphics/Ribbon/icon/areaStackedActive.png");
            AreaStacked100 = GeneralImages.LoadImage("Graphics/Ribbon/icon/areaStacked100.png");
            AreaStacked100Active = GeneralImages.LoadImage("Graphics/Ribbon/icon/areaStacked100Active.png");

            BarClustered = GeneralImages.LoadImage("Graphics/Ribbon/icon/barClustered.png");
            BarClusteredActive = GeneralImages.LoadImage("Graphics/Ribbon/icon/barClusteredActive.png");
            BarStacked = GeneralImages.LoadImage("Graphics/Ribbon/icon/barStacked.png");
            BarStackedActive = GeneralImages.LoadImage("Graphics/Ribbon/icon/barStackedActive.png");
            BarStacked100 = GeneralImages.LoadImage("Graphics/Ribbon/icon/barStacked100.png");
            BarStacked100Active = GeneralImages.LoadImage("Graphics/Ribbon/icon/barStacked100Active.png");
            BarGant = GeneralImages.LoadImage("Graphics/Ribbon/icon/barGant.png");
            BarGantActive = GeneralImages.LoadImage("Graphics/Ribbon/icon/barGantActive.png");
            BarWaterfall = GeneralImages.LoadImage("Graphics/Ribbon/icon/barWaterfall.png");
            BarWaterfallActive = GeneralImages.LoadImage("Graphics/Ribbon/icon/barWaterfallActive.png");

            ColumnClustered = GeneralImages.LoadImage("Graphics/Ribbon/icon/columnClustered.png");
            ColumnClusteredActive = GeneralImages.LoadImage("Graphics/Ribbon/icon/columnClusteredActive.png");
            ColumnStacked = GeneralImages.LoadImage("Graphics/Ribbon/icon/columnStacked.png");
            ColumnStackedActive = GeneralImages.LoadImage("Graphics/Ribbon/icon/columnStackedActive.png");
            ColumnStacked100 = GeneralImages.LoadImage("Graphics/Ribbon/icon/columnStacked100.png");
            ColumnStacked100Active = GeneralImages.LoadImage("Graphics/Ribbon/icon/columnStacked100Active.png");
            ColumnGant = GeneralImages.LoadImage("Graphics/Ribbon/icon/columnGant.png");
            ColumnGantActive = GeneralImages.LoadImage("Graphics/Ribbon/icon/columnGantActive.png");
            ColumnWaterfall = GeneralImages.LoadImage("Graphics/Ribbon/icon/columnWaterfall.png");
            ColumnWaterfallActive = GeneralImages.LoadImage("Graphics/Ribbon/icon/columnWaterfallActive.png");

            LineClustered = GeneralImages.LoadImage("Graphics/Ribbon/icon/lineClustered.png");
            LineClusteredActive = GeneralImages.LoadImage("Graphics/Ribbon/icon/lineClusteredActive.png");
            LineStacked = GeneralImages.LoadImage("Graphics/Ribbon/icon/lineStacked.png");
            LineStackedActive = GeneralImages.LoadImage("Graphics/Ribbon/icon/lineStackedActive.png");
            LineStacked100 = GeneralImages.LoadImage("Graphics/Ribbon/icon/lineStacked100.png");
            LineStacked100Active = GeneralImages.LoadImage("Graphics/Ribbon/icon/lineStacked100Active.png");

            Bubble = GeneralImages.LoadImage("Graphics/Ribbon/icon/bubble.png");
            BubbleActive = GeneralImages.LoadImage("Graphics/Ribbon/icon/bubbleActive.png");
            
            Scatter = GeneralImages.LoadImage("Graphics/Ribbon/icon/scatter.png");
            ScatterActive = GeneralImages.LoadImage("Graphics/Ribbon/icon/scatterActive.png");

            MoreDecimals = GeneralImages.LoadImage("Graphics/Ribbon/icon/moreDecimals.png");

            LessDecimals = GeneralImages.LoadImage("Graphics/Ribbon/icon/lessDecimals.png");

            CopyWithHeaders = GeneralImages.LoadImage("Graphics/Ribbon/icon/copyWithHeaders.png");

            Copy = GeneralImages.LoadImage("Graphics/Ribbon/icon/copy.png");

            Totals = GeneralImages.LoadImage("Graphics/Ribbon/icon/totals.png");

            LockedRows = GeneralImages.LoadImage("Graphics/Ribbon/icon/lockedRows.png");

            ExportToPowerPoint = GeneralImages.LoadImage("Graphics/Ribbon/icon/exportToPowerPoint.png");

            ExportToExcel = GeneralImages.LoadImage("Graphics/Ribbon/icon/exportToExcel.png");

            CustomCalculatedField = GeneralImages.LoadImage("Graphics/Ribbon/icon/customCalculatedField.png");

            // All the preference icons use file names starting with pref rather than the property
            // names.
            Preferences = GeneralImages.LoadImage("Graphics/Ribbon/icon/prefAll.png");
            ChartAxes = GeneralImages.LoadImage("Graphics/Ribbon/icon/prefAxes.png");
            ChartGrid = GeneralImages.LoadImage("Graphics/Ribbon/icon/prefGrid.png");
            ChartLegend = GeneralImages.LoadImage("Graphics/Ribbon/icon/prefLegend.png");
            ChartPalette = GeneralImages.LoadImage("Graphics/Ribbon/icon/prefPalette.png");
            ChartTitle = GeneralImages.LoadImage("Graphics/Ribbon/icon/prefTitle.png");

            CompoundChart = GeneralImages.LoadImage("Graphics/Ribbon/icon/compoundChart.png");

            Transpose = GeneralImages.LoadImage("Graphics/Ribbon/icon/transpose.png");

            TransposeAlternate = GeneralImages.LoadImage("Graphics/Ribbon/icon/transposeAlternate.png");

            MapLayers = GeneralImages.LoadImage("Graphics/Ribbon/icon/mapLayers.png");

            MapProjectionAlt = GeneralImages.LoadImage("Graphics/Ribbon/icon/mapProjectionsAlt.png");

            // Assigned to the field directly because MapProjection has no setter. A readonly field
            // can be set only here or in an initializer.
            _mapProjection = GeneralImages.LoadImage("Graphics/Ribbon/icon/mapProjections.png");

            AutoZoom = GeneralImages.LoadImage("Graphics/Ribbon/icon/autoZoom.png");
            Polygon = GeneralImages.LoadImage("Graphics/Ribbon/icon/table.png");
            Line = GeneralImages.LoadImage("Graphics/Ribbon/icon/lineStacked100Active.png");
            Basemap = GeneralImages.LoadImage("Graphics/Ribbon/icon/basemap.png");
            MapTools = GeneralImages.LoadImage("Graphics/Ribbon/icon/maptools.png");

            // The enabled and disabled states are two separate files, so each can be null on its
            // own.
            CustomLayersEnabled = GeneralImages.LoadImage("Graphics/Ribbon/icon/customLayers_enabled.png");
            CustomLayersDisabled = GeneralImages.LoadImage("Graphics/Ribbon/icon/customLayers_disabled.png");

            UCubeEM = GeneralImages.LoadImage("Graphics/Ribbon/icon/ucubeem.png");
            FactSheets = GeneralImages.LoadImage("Graphics/Ribbon/icon/factsheets.png");
            ShaleWellModelEnabled = GeneralImages.LoadImage("Graphics/Ribbon/icon/shaleWellModelEnabled.png");
            ShaleWellModelDisabled = GeneralImages.LoadImage("Graphics/Ribbon/icon/shaleWellModelDisabled.png");
        }

        #region Static construction

        /// <summary>
        /// Cached instance, null until the first LoadImages call.
        /// </summary>
        private static RibbonIcons _instance;

        /// <summary>
        /// The ?? assignment builds the instance only when _instance is null. The first call
        /// therefore pays for loading every icon, and later calls return the same object.
        /// </summary>
        public static RibbonIcons LoadImages()
        {
            return _instance ?? (_instance = new RibbonIcons());
        }

        #endregion
    }
}
