using Jallalin.ZalnoZa.DataView.ChartEssentials;
using Jallalin.ZalnoZa.DataView.ChartTypes;
using Jallalin.ZalnoZa.DataView.Helpers;
using WelleLia.QuariVio;
using WelleLia.QuariVio.ShapeFile;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Controls.TabElements;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Properties;
using Jallalin.MeldeRo.Package;
using PatternInfo = WelleLia.CubeBrowser.Datastructure.PatternInfo;

namespace Jallalin.ZalnoZa.DataView.MapEssentials
{
    /// <summary>
    /// Represents a point in a pie chart, has the member that the point represents, point location, name and values (shares)
    /// </summary>
    internal class MapPoint
    {
        /// <summary>
        /// patterninfo for point
        /// </summary>
        public PatternInfo PatternInfo { get; set; }
        /// <summary>
        /// brush that is used to draw the point
        /// </summary>
        public Brush Brush { get; set; }
        /// <summary>
        /// pen that is used to draw the point border
        /// </summary>
        public Pen Pen { get; set; }
        /// <summary>
        /// all series that the point contains
        /// </summary>
        public List<MapSeries> MapSeries { get; } = new List<MapSeries>();
        /// <summary>
        /// Longitude part of posiiton in world
        /// </summary>
        public float Longitude { get; set; }
        /// <summary>
        /// Latitude part of posiiton in world
        /// </summary>
        public float Latitude { get; set; }
        /// <summary>
        /// Total of all values in point, used to know if the point shold be drawn
        /// </summary>
        public float Total { get; set; }
        /// <summary>
        /// name of point
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Values of all series in point, used for tooltip
        /// </summary>
        public List<float> Values { get; } = new List<float>();
        /// <summary>
        /// The member for the map point
        /// </summary>
        public MemberItem Member { get; }


        /// <summary>
        /// Without a member, the point takes the pattern of an empty field and leaves Name and
        /// Member null. Total always starts at 0.
        /// </summary>
        public MapPoint(MemberItem member)
        {
            if (member != null)
            {
                PatternInfo = Datastructure.CubeStructure.Structure.GetPatternInfo(member.MemberField);
                Name = member.MemberField.Caption;
                Member = member;
            }
            else
            {
                PatternInfo = Datastructure.CubeStructure.Structure.GetPatternInfo(new MemberField(Core.MemberFieldMask.None));//use no field as default
            }
            Total = 0;
        }
    }


    /// <summary>
    /// Represents one series in a pie chart in a point, has the member that the series represents and its relative size in the point
    /// </summary>
    internal class MapSeries
    {
        /// <summary>
        /// The field that this series represents
        /// </summary>
        private CubeField field;


        /// <summary>
        /// Use the name of the field if it has one, otherwise use "Sum"
        /// </summary>
        public string Name
        {
            // A series without a field is named "Sum", and the tooltip matches series by this
            // name.
            get
            {
                if (field != null)
                    return field.Name;
                else
                    return "Sum";
            }
        }
        /// <summary>
        /// patterninfo for series
        /// </summary>
        public PatternInfo PatternInfo { get; set; }
        /// <summary>
        /// brush used to draw series
        /// </summary>
        public Brush Brush { get; set; }
        /// <summary>
        /// pen used to draw series
        /// </summary>
        public Pen Pen { get; set; }
        /// <summary>
        /// index of this field has in list of all other active fields
        /// </summary>
        public int Index { get; set; }
        /// <summary>
        /// if the field is the a total in the map value types
        /// </summary>
        public bool IsTotal { get; set; }
        /// <summary>
        /// the sort type
        /// </summary>
        public float SortValue { get; set; }
        /// <summary>
        /// sorting on series as specified by client
        /// </summary>
        public int SortIndex { get; set; }


        /// <summary>
        /// A null member gives a total series with Index 0 and no field.
        /// </summary>
        public MapSeries(MemberItem member, int index)
        {
            if (member != null)
            {
                field = member.MemberField;
                PatternInfo = Datastructure.CubeStructure.Structure.GetPatternInfo(member.MemberField);
                Index = index;
                IsTotal = member.Total;
            }
            else
            {
                PatternInfo = Datastructure.CubeStructure.Structure.GetPatternInfo(new MemberField(Core.MemberFieldMask.None));//use no field as default
                IsTotal = true;
            }
        }
    }


    /// <summary>
    /// Class that holds all configurations that can be changed on a map
    /// </summary>
    [Serializable()]
    public class MapConfiguration
    {
        /// <summary>
        /// Subscribers are not serialized, so a Clone copy starts without listeners until they are
        /// added again.
        /// </summary>
        [NonSerialized]
        private MapConfigurationChangedHandler mapConfigurationChanged;


        #region Fields
        // Pie chart
        private float fixedPieSize = 1f; //percent of page area (480*640)
        private bool useFixedPieSize = false;
        private float autoPieSize = 1f;

        // Pie data values
        private LabelDrawType drawLabels = LabelDrawType.Largest;

        // Color palette
        private ColorPalette palette = new ColorPalette();
        private ColorPalette mapPalette = new ColorPalette();

        private bool drawLegend = false;
        private Legend legend = new Legend();


        // Font
        private Font font = new Font("Arial", 8);

        // Custom texts
        private bool drawSource = true;
        private bool drawCubeVersion = true;
        private bool drawDateStamp = true;
        private bool drawLicenseName = true;


        private Point legendPoint = new Point(2, 4);
        private int legendCustomRows = 0;
        private int legendCustomColumns = 1;
        private bool legendBackground = true;

        private int drawLabelsTopNumber = 50;
        private int tooltipDecimals = 2;


        private List<StickyMapTooltip> stickedMapTooltips = new List<StickyMapTooltip>();

        public string userDefinedDynamicMapLayer;

        #endregion

        /// <summary>
        /// GetDefaultSettings runs first, and then the palette lines below override its fill type
        /// and text setting. A new configuration therefore always starts with a green colour fade,
        /// whatever the saved setting is. The static events subscribed here keep this instance
        /// referenced.
        /// </summary>
        public MapConfiguration()
        {
            Jallalin.ZalnoZa.Properties.MapSettings.Default.PropertyChanged += Default_PropertyChanged;

            GetDefaultSettings();

            mapPalette.FillType = Jallalin.ZalnoZa.DataView.Helpers.FillType.ColorFade;
            mapPalette.DrawText = false;
            mapPalette.ColorFadeStart = Color.DarkGreen;
            mapPalette.ColorFadeEnd = Color.LightGreen;

            legend.AutoMargin.Left = 5;

            legend.ChartConfigurationChanged += legend_ChartConfigurationChanged;
            mapPalette.Change += mapPalette_Change;
            palette.Change += palette_Change;
            Jallalin.ZalnoZa.DataView.Helpers.ColorPalette.GlobalChange += ColorPalette_GlobalChange;
        }



        /// <summary>
        /// The same delegate is added only once, so re-attaching a view does not make it receive
        /// each change twice.
        /// </summary>
        internal event MapConfigurationChangedHandler MapConfigurationChanged
        {
            add
            {
                if (mapConfigurationChanged == null)
                {
                    mapConfigurationChanged += value;
                }
                else
                {
                    if (!(new List<Delegate>(mapConfigurationChanged.GetInvocationList()).Contains(value)))
                        mapConfigurationChanged += value;
                }
            }
            remove { mapConfigurationChanged -= value; }
        }


        /// <summary>
        /// Create new event handlers for all events in class, call this whenever a map has been copied
        /// </summary>
        public void CreateHandles()
        {
            Jallalin.ZalnoZa.Properties.MapSettings.Default.PropertyChanged += Default_PropertyChanged;
            legend.ChartConfigurationChanged += legend_ChartConfigurationChanged;
            mapPalette.Change += mapPalette_Change;
            palette.Change += palette_Change;
            Jallalin.ZalnoZa.DataView.Helpers.ColorPalette.GlobalChange += ColorPalette_GlobalChange;
        }




        /// <summary>
        /// This runs before the stored field values are restored, so fields present in the stream
        /// overwrite it. Only values missing from older saved projects keep the true set here.
        /// </summary>
        [OnDeserializing] //make sure properties are updated whenever user swaps to old project containing not all nescessary properties - 
        private void SetDefault(StreamingContext sc)
        {
            //properties that did not previuously exist but are required new properties, those that has defaulted on creation will populate with correct default values!
            drawSource = true;
        }



        /// <summary>
        /// reset map configurations when changes are made in Options for Maps
        /// NOTE: also called upon construction
        /// </summary>
        public void GetDefaultSettings()
        {
            // These values are taken again from the map options whenever those options change,
            // which replaces this tab's own choices.
            drawCubeVersion = Jallalin.ZalnoZa.Properties.MapSettings.Default.DrawCubeVersion;
            drawDateStamp = Jallalin.ZalnoZa.Properties.MapSettings.Default.DrawDateStamp;
            drawLicenseName = Jallalin.ZalnoZa.Properties.MapSettings.Default.DrawLicenseName;

            palette.DrawBorder = true;

            //palette
            mapPalette.FillType = (FillType)Jallalin.ZalnoZa.Properties.MapSettings.Default.ColorPallette;
            mapPalette.DrawText = Jallalin.ZalnoZa.Properties.MapSettings.Default.ColorShowText;
            // Saturation is stored as a percentage, e.g. 75 becomes 0.75.
            mapPalette.Saturation = Jallalin.ZalnoZa.Properties.MapSettings.Default.ColorSaturation / 100f;
            mapPalette.DrawBorder = true;
            // Only Blue, Green and Orange are applied; any other stored value leaves the current
            // mono colour in place.
            switch ((MonoColor)Jallalin.ZalnoZa.Properties.MapSettings.Default.ColorMonoColor)
            {
                case MonoColor.Blue:
                    mapPalette.MonoColor = MonoColor.Blue;
                    break;
                case MonoColor.Green:
                    mapPalette.MonoColor = MonoColor.Green;
                    break;
                case MonoColor.Orange:
                    mapPalette.MonoColor = MonoColor.Orange;
                    break;
            }

            //Legend
            drawLegend = Jallalin.ZalnoZa.Properties.MapSettings.Default.LegendDraw;
            legend.Inverted = Jallalin.ZalnoZa.Properties.MapSettings.Default.LegendInvert;
            legend.ClipText = Jallalin.ZalnoZa.Properties.MapSettings.Default.LegendClip;


            //map layers (visibility)
            if (TabPanel.MainInstance != null && TabPanel.MainInstance.MapView != null)
            {
                MapLayerList mll = TabPanel.MainInstance.MapView.MapLayers;
                resetLayersToDefault(mll);

                //set layer visibility
                foreach (KeyValuePair<Guid, bool> item in Jallalin.ZalnoZa.Properties.MapSettings.Default.Layers)
                {
                    foreach (MapLayerAbstract layer in mll)
                    {
                        if (layer.Guid == item.Key)
                        {
                            layer.DefaultVisibility = item.Value;
                            break;
                        }
                    }
                }
            }

            // Deserialized instances do not run the constructor or field initializers, so missing
            // members are created here.
            if (this.MapDisplay == null)
                this.MapDisplay = new MapDisplay(Guid.Empty);

            if (stickedMapTooltips == null)
                stickedMapTooltips = new List<StickyMapTooltip>();
        }

        private void resetLayersToDefault(MapLayerList layers)
        {
            foreach (MapLayerAbstract layer in layers)
            {
                if (Jallalin.ZalnoZa.Properties.MapSettings.Default.Layers.ContainsKey(layer.Guid))
                    layer.DefaultVisibility = Jallalin.ZalnoZa.Properties.MapSettings.Default.Layers[layer.Guid];
                if (layer is MapLayerFolder)
                {
                    MapLayerFolder mlf = (layer as MapLayerFolder);
                    resetLayersToDefault(mlf.Children);
                }
            }
        }


        /// <summary>
        /// Defaults are only reapplied while some view listens for changes.
        /// </summary>
        private void Default_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.mapConfigurationChanged != null)
                GetDefaultSettings();
        }


        #region Event: This happens when any of the sub items change
        private void legend_ChartConfigurationChanged(ChartConfigurationChangedType change)
        {
            if (mapConfigurationChanged != null)
                mapConfigurationChanged(MapConfigurationChangedType.Legend);
        }

        private void ColorPalette_GlobalChange()
        {
            if (mapConfigurationChanged != null)
                mapConfigurationChanged(MapConfigurationChangedType.PaletteChange);
        }

        private void palette_Change() //for fill colors
        {
            if (mapConfigurationChanged != null)
                mapConfigurationChanged(MapConfigurationChangedType.PaletteChange);
        }


        private void mapPalette_Change()
        {
            if (mapConfigurationChanged != null)
                mapConfigurationChanged(MapConfigurationChangedType.MapPaletteChange);
        }

        #endregion


        /// <summary>
        /// Creates a deep copy of the configuration with its own event handlers; falls back to a new configuration if copying fails
        /// </summary>
        public MapConfiguration Clone()
        {
            // The binary round trip needs every reachable field to be serializable. On any failure
            // a fresh default configuration is returned, and all settings of this one are lost.
            MapConfiguration copy = null;
            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(stream, this);
                    stream.Position = 0;
                    copy = (MapConfiguration)formatter.Deserialize(stream);
                }
                // Deserialization does not run the constructor, so the event handlers must be
                // hooked up again here.
                copy.CreateHandles();
            }
            catch (Exception)
            {
                copy = new MapConfiguration();
            }
            return copy;
        }



        private MapColor mapColor;
        /// <summary>
        /// Unlike most setters here, this one raises the change event even when the value is
        /// unchanged.
        /// </summary>
        public MapColor MapColor
        {
            get
            {
                return mapColor;
            }
            set
            {
                mapColor = value;

                if (mapConfigurationChanged != null)
                    mapConfigurationChanged(MapConfigurationChangedType.MapPaletteChange);
            }
        }

        public Point LegendPoint
        {
            get
            {
                return legendPoint;
            }
            set
            {
                if (this.legendPoint != value)
                {
                    this.legendPoint = value;

                    if (mapConfigurationChanged != null)
                        mapConfigurationChanged(MapConfigurationChangedType.Legend);
                }
            }
        }

        public int LegendCustomRows
        {
            get
            {
                return legendCustomRows;
            }
            set
            {
                if (this.legendCustomRows != value)
                {
                    legendCustomRows = value;

                    if (mapConfigurationChanged != null)
                        mapConfigurationChanged(MapConfigurationChangedType.Legend);
                }
            }
        }

        public int LegendCustomColumns
        {
            get
            {
                return legendCustomColumns;
            }
            set
            {
                if (this.legendCustomColumns != value)
                {
                    legendCustomColumns = value;

                    if (mapConfigurationChanged != null)
                        mapConfigurationChanged(MapConfigurationChangedType.Legend);
                }
            }
        }

        public bool LegendBackground
        {
            get
            {
                return legendBackground;
            }
            set
            {
                if (this.legendBackground != value)
                {
                    legendBackground = value;

                    if (mapConfigurationChanged != null)
                        mapConfigurationChanged(MapConfigurationChangedType.Legend);
                }
            }
        }



        public ColorPalette Palette
        {
            get
            {
                return palette;
            }
            set
            {
                // Compared by reference, so setting the same palette object again raises no event.
                if (this.palette != value)
                {
                    palette = value;

                    if (mapConfigurationChanged != null)
                        mapConfigurationChanged(MapConfigurationChangedType.PaletteChange);
                }
            }
        }

        public ColorPalette MapPalette
        {
            get
            {
                return mapPalette;
            }
            set
            {
                if (this.mapPalette != value)
                {
                    mapPalette = value;

                    if (mapConfigurationChanged != null)
                        mapConfigurationChanged(MapConfigurationChangedType.MapPaletteChange);
                }
            }
        }

        /// <summary>
        /// Gets or sets the user defined map color.
        /// </summary>
        /// <value>
        /// The user defined map color.
        /// </value>
        public Color UserDefinedMapColor { get; set; }

        public string UserDefinedDynamicMapLayer
        {
            get
            {
                return userDefinedDynamicMapLayer;
            }
            set
            {
                userDefinedDynamicMapLayer = value;

                if (mapConfigurationChanged != null)
                    mapConfigurationChanged(MapConfigurationChangedType.MapPaletteChange);
            }
        }

        /// <summary>
        /// Size of pie in percent of screen
        /// </summary>
        public float FixedPieSize
        {
            get
            {
                return fixedPieSize;
            }
            set
            {
                if (fixedPieSize != value)
                {
                    fixedPieSize = value;

                    if (mapConfigurationChanged != null)
                        mapConfigurationChanged(MapConfigurationChangedType.Smaller);
                }
            }
        }



        /// <summary>
        /// Changing this raises no event, so no redraw is triggered by it.
        /// </summary>
        public float AutoPieSize
        {
            get
            {
                return autoPieSize;
            }
            set
            {
                autoPieSize = value;
            }
        }

        /// <summary>
        /// pie size currently in use
        /// </summary>
        public float PieSize //READ ONLY
        {
            // Returns the fixed size when enabled, otherwise the automatic size.
            get
            {
                if (useFixedPieSize)
                    return fixedPieSize;
                else
                    return autoPieSize;
            }
        }

        /// <summary>
        /// if pie size should be dynamic or not
        /// </summary>
        public bool UseFixedPieSize
        {
            get
            {
                return useFixedPieSize;
            }
            set
            {
                if (useFixedPieSize != value)
                {
                    useFixedPieSize = value;

                    if (mapConfigurationChanged != null)
                        mapConfigurationChanged(MapConfigurationChangedType.Smaller);
                }
            }
        }

        // What to draw as labels
        public LabelDrawType DrawLabels
        {
            get
            {
                return drawLabels;
            }
            set
            {
                if (drawLabels != value)
                {
                    drawLabels = value;

                    if (mapConfigurationChanged != null)
                        mapConfigurationChanged(MapConfigurationChangedType.Smaller); //not really correct
                }
            }
        }

        public int DrawLabelsTopNumber
        {
            get {
                // Values below 1 read as 50, covering saved projects that stored no number.
                if (drawLabelsTopNumber < 1)
                    return 50; //in case loaded project does not view any number!
                return drawLabelsTopNumber;
            }
            set 
            {
                drawLabelsTopNumber = value;

                if (mapConfigurationChanged != null)
                    mapConfigurationChanged(MapConfigurationChangedType.Smaller); //not really correct
            } 
        }


        // Draw legend
        public bool DrawLegend
        {
            get
            {
                return drawLegend;
            }
            set
            {
                if (drawLegend != value)
                {
                    drawLegend = value;

                    if (mapConfigurationChanged != null)
                        mapConfigurationChanged(MapConfigurationChangedType.Legend);
                }
            }
        }

        /// <summary>
        /// Get the legend
        /// </summary>
        internal Legend Legend
        {
            get { return legend; }
            set { legend = value; }
        }


        /// <summary>
        /// Get or set the font used for all text drawn on the pie chart
        /// </summary>
        public Font Font
        {
            get
            {
                return font;
            }
            set
            {
                if (font != value)
                {
                    font = value;

                    if (mapConfigurationChanged != null)
                        mapConfigurationChanged(MapConfigurationChangedType.Smaller); //not really correct
                }
            }
        }

        /// <summary>
        /// Draw the source on the pie or not
        /// </summary>
        [DefaultValue(true)]
        public bool DrawSource
        {
            get
            {
                return drawSource;


            }
            set
            {
                if (value != drawSource)
                {
                    drawSource = value;

                    if (mapConfigurationChanged != null)
                        mapConfigurationChanged(MapConfigurationChangedType.Smaller); //not really correct
                }
            }
        }

        /// <summary>
        /// Draw the map date stamp or not
        /// </summary>
        public bool DrawDateStamp
        {
            get
            {
                return drawDateStamp;
            }
            set
            {
                if (value != drawDateStamp)
                {
                    drawDateStamp = value;

                    if (mapConfigurationChanged != null)
                        mapConfigurationChanged(MapConfigurationChangedType.Smaller); //not really correct
                }
            }
        }

        /// <summary>
        /// Draw the customers license name on the map diagram
        /// </summary>
        public bool DrawLicenseName
        {
            get { return drawLicenseName; }
            set
            {
                if (value != drawLicenseName)
                {
                    drawLicenseName = value;

                    if (mapConfigurationChanged != null)
                        mapConfigurationChanged(MapConfigurationChangedType.Smaller); //not really correct
                }
            }
        }

        /// <summary>
        /// Draw the cube versionon map diagram
        /// </summary>
        public bool DrawCubeVersion
        {
            get { return drawCubeVersion; }
            set
            {
                if (value != drawCubeVersion)
                {
                    drawCubeVersion = value;

                    if (mapConfigurationChanged != null)
                        mapConfigurationChanged(MapConfigurationChangedType.Smaller); //not really correct
                }
            }
        }



        /// <summary>
        /// Used as the digits argument to Math.Round for tooltip values; changing it raises no
        /// event.
        /// </summary>
        public int TooltipDecimals
        {
            get
            {
                return tooltipDecimals;
            }
            set
            {
                tooltipDecimals = value;
            }
        }


        public List<StickyMapTooltip> StickedMapTooltips
        {
            get
            {
                // Instances created by deserialization may lack the list, so it is created on
                // first read.
                if (stickedMapTooltips == null)//should always have been initiated, but might have been lost in deserialziation - so make sure even the lists are not null
                    stickedMapTooltips = new List<StickyMapTooltip>();
                return stickedMapTooltips;
            }
        }


        public MapDisplay MapDisplay
        {
            get;
            set;
        }


        /// <summary>
        /// If legend on actual maps should be drawn
        /// </summary>
        public bool DrawLayerLegend
        {
            get
            {
                return drawLayerLegend;
            }
            set
            {
                if (drawLayerLegend != value)
                {
                    drawLayerLegend = value;

                    if (this.mapConfigurationChanged != null)
                        mapConfigurationChanged(MapConfigurationChangedType.Legend);
                }
            }
        }
        private bool drawLayerLegend = true;



        /// <summary>
        /// Gets or sets rectangle area for layer containing legend of map diagram.
        /// </summary>
        /// <value>
        /// The map diagram legend area.
        /// </value>
        public Rectangle? LayerLegendArea { get; set; }


        /// <summary>
        /// Gets or sets the layer legend top left corner.
        /// </summary>
        /// <value>
        /// The layer legend top left corner.
        /// </value>
        public PointF LayerLegendTopLeftCorner
        {
            get
            {
                // A missing value falls back to (1, 0).
                if (!layerLegendTopLeftCorner.HasValue)
                    layerLegendTopLeftCorner = new PointF(1, 0); // 1 is topleft
                return layerLegendTopLeftCorner.Value;

            }
            set
            {
                layerLegendTopLeftCorner = value;
            }
        }
        private PointF? layerLegendTopLeftCorner = new PointF(1, 0);
    }


    /// <summary>
    /// Class used to draw a simple map zoom control
    /// </summary>
    internal class ZoomControl
    {
        public event ZoomHandler Zoom;

        public ZoomControlState ZoomState { get; set; }


        private Font buttonFont = new Font("Arial", 9);

        private Rectangle zoomIn;
        private Rectangle zoomOut;
        private Rectangle selectPan;
        private Rectangle selectZoom;
        private Rectangle selectSelect;
        private Rectangle bounds;


        public ZoomControl()
        {
            // Default placement is 15px from the top-left corner of the map.
            SetBounds(new Rectangle(15, 15, 300, 80));
        }


        public void SetBounds(Rectangle rect)
        {
            bounds = rect;
            // Pan, Zoom and Select are 60x19 buttons at left+26, +96 and +166, leaving a 10px gap
            // between them. The zoom-in and zoom-out buttons are 19px squares stacked at top+26
            // and top+50.
            selectPan = new Rectangle(bounds.Left + 26, bounds.Top, 60, 19);
            selectZoom = new Rectangle(bounds.Left + 26 + 70, bounds.Top, 60, 19);
            selectSelect = new Rectangle(bounds.Left + 26 + 140, bounds.Top, 60, 19);
            zoomIn = new Rectangle(bounds.Left, bounds.Top + 26, 19, 19);
            zoomOut = new Rectangle(bounds.Left, bounds.Top + 26 + 24, 19, 19);
        }


        /// <summary>
        /// Each area is tested separately rather than as else-if branches. Zoom fires with 1.5 for
        /// zoom in and 0.7 for zoom out, and only when something is subscribed. The factors are not
        /// inverses: one step in and one out gives 1.05.
        /// </summary>
        public void Click(Point p)
        {
            if (selectPan.Contains(p))
            {
                ZoomState = ZoomControlState.Pan;
            }
            if (selectZoom.Contains(p))
            {
                ZoomState = ZoomControlState.Zoom;
            }
            if (selectSelect.Contains(p))
            {
                ZoomState = ZoomControlState.Select;
            }
            if (zoomIn.Contains(p) && Zoom != null)
            {
                Zoom(1.5f);
            }
            if (zoomOut.Contains(p) && Zoom != null)
            {
                Zoom(0.7f);
            }
        }


        private void drawButton(Graphics g, Rectangle bounds, string text, bool selected)
        {
            Brush bg = Brushes.White;
            if (selected)
            {
                // A selected button gets a light orange background instead of white.
                bg = new SolidBrush(Color.FromArgb(245, 220, 189));
            }
            g.FillRectangle(bg, bounds);
            g.DrawRectangle(Pens.Black, bounds);

            SizeF size = g.MeasureString(text, buttonFont);
            g.DrawString(text, buttonFont, Brushes.Black, bounds.X + bounds.Width / 2 - size.Width / 2, bounds.Y + bounds.Height / 2 - size.Height / 2);
        }

        public void Draw(Graphics g)
        {

            drawButton(g, selectPan, "Pan", ZoomState == ZoomControlState.Pan);
            drawButton(g, selectZoom, "Zoom", ZoomState == ZoomControlState.Zoom);
            drawButton(g, selectSelect, "Select", ZoomState == ZoomControlState.Select);

            g.FillRectangle(Brushes.White, zoomIn);
            g.DrawRectangle(Pens.Black, zoomIn);
            // Draws the plus sign as two 2px bars; zoom-out below draws only the horizontal bar.
            g.FillRectangle(Brushes.Black, zoomIn.X + 5, zoomIn.Y + zoomIn.Height / 2, zoomIn.Width - 4 - 5, 2);
            g.FillRectangle(Brushes.Black, zoomIn.X + zoomIn.Width / 2, zoomIn.Y + 5, 2, zoomIn.Width - 4 - 5);

            g.FillRectangle(Brushes.White, zoomOut);
            g.DrawRectangle(Pens.Black, zoomOut);
            g.FillRectangle(Brushes.Black, zoomOut.X + 5, zoomOut.Y + zoomOut.Height / 2, zoomOut.Width - 4 - 5, 2);
        }
    }
}
