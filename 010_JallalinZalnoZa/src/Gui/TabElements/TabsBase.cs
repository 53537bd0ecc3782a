/*
 * Tab objects built on TabBase hold a session and per-tab chart, map, table-view and general
 * options, and copy option changes onto the session's DataManager. Reassigning GeneralOptions or
 * ChartConfiguration moves this tab's change handler from the old object to the new one, and Close
 * detaches both handlers. TabSlave is a numbered tab that belongs to a parent Tab. It hands its
 * view, refresh and data-change events to that parent and draws its own button image with its
 * number centred on it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.DataView;
using Jallalin.ZalnoZa.DataView.ChartTypes;
using Jallalin.ZalnoZa.Controls.TabElements;
using WelleLia.CubeBrowser.Data.Configuration;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Design.DesignLibraries;

namespace Jallalin.ZalnoZa.Gui.TabElements
{
    /// <summary>Base for the tabs. A class so that methods and common stuffs can be reached directly from sublcasses</summary>
    internal abstract class TabBase
    {
        protected Session session;
        protected TabDesign design;
        protected Design.StateImages tabLeft, tabMiddle, tabRight;
        protected ChartConfiguration chartConfiguration;
        protected MapConfiguration mapConfiguration;

        /// <summary>
        /// Created in the constructor and exposed read-only, so each tab has its own table-view
        /// configuration.
        /// </summary>
        private TableViewConfiguration tableViewConfiguration;

        private bool isLayerActive;
        protected GeneralOptions generalOptions;

        abstract internal ViewType ActiveView { set; get; }
        internal Design.StateImages TabLayer { set; get; }
        internal Session Session { get { return session; } }
        /// <summary>
        /// Returns null when there is no session. Code that uses Manager directly, such as
        /// generalOptions_OptionsChanged and the TabSlave constructor, therefore needs a session.
        /// </summary>
        internal DataManager Manager { get { if (session == null) return null; else return session.DataManager; } }

        public GeneralOptions GeneralOptions
        {
            get { return generalOptions; }
            set
            {
                // The old options are unsubscribed first, so they no longer call into this tab
                // after they are replaced.
                if (generalOptions != null)
                    generalOptions.OptionsChanged -= new OptionsChangedHandler(generalOptions_OptionsChanged);
                generalOptions = value;

                if (generalOptions != null)
                    generalOptions.OptionsChanged += new OptionsChangedHandler(generalOptions_OptionsChanged);
            }
        }

        private void generalOptions_OptionsChanged(DataView.OptionsChangedType change)
        {
            // Each general option is copied one by one onto the DataManager's options, whatever
            // change type was fired.
            Manager.Options.CalculationType = generalOptions.CalculationType;
            Manager.Options.NormalChartTypePointIndex = generalOptions.NormalChartTypePointIndex;
            Manager.Options.SlidingAverageCount = generalOptions.SlidingAverageCount;
            Manager.Options.SplitMultilevelExtraChartTypes = generalOptions.SplitMultilevelExtraChartTypes;
            Manager.Options.UseNormalChartType = generalOptions.UseNormalChartType;
            Manager.Options.UseSlidingAverage = generalOptions.UseSlidingAverage;
            Manager.Options.BlankAsZero = generalOptions.BlankAsZero;
        }

        internal ChartConfiguration ChartConfiguration
        {
            get { return chartConfiguration; }
            set
            {
                if (chartConfiguration != null)
                    chartConfiguration.ChartConfigurationChanged -= new ChartConfigurationChangedHandler(chartConfiguration_ChartConfigurationChanged);
                chartConfiguration = value;
                if (chartConfiguration != null)
                    chartConfiguration.ChartConfigurationChanged += new ChartConfigurationChangedHandler(chartConfiguration_ChartConfigurationChanged);
            }
        }

        private void chartConfiguration_ChartConfigurationChanged(ChartConfigurationChangedType change)
        {
            // Categories are pushed to the session only for field or chart-type changes while the
            // chart view is active. Other change types, and changes made in other views, are
            // ignored here.
            if (change == ChartConfigurationChangedType.ChangeFieldOrChartType)
            {
                if (ActiveView == ViewType.Chart)
                {
                    Session.SetMeasureFieldCategories(chartConfiguration.Chart.MeasureFieldCategories);
                    Session.SetSplitFieldCategories(ChartConfiguration.Chart.SplitFieldCategories);
                }
            }
        }

        public TabBase(Session session, ChartConfiguration chartConfiguration, MapConfiguration mapConfiguration,
            GeneralOptions generalOptions)
        {
            design = TabDesign.LoadDesign();
            this.session = session;
            // A null argument is replaced with a new instance, so both configurations are non-null
            // after construction. The ChartConfiguration setter can still store null later.
            if (chartConfiguration != null)
                this.chartConfiguration = chartConfiguration;
            else
                this.chartConfiguration = new ChartConfiguration();
            this.chartConfiguration.ChartConfigurationChanged += new ChartConfigurationChangedHandler(chartConfiguration_ChartConfigurationChanged);

            if (mapConfiguration != null)
                this.mapConfiguration = mapConfiguration;
            else
                this.mapConfiguration = new MapConfiguration();

            if (generalOptions != null)
            {
                this.generalOptions = generalOptions;
                this.generalOptions.OptionsChanged += new OptionsChangedHandler(generalOptions_OptionsChanged);
                // Firing ReCalculate right after subscribing runs generalOptions_OptionsChanged,
                // so the passed options are copied into Manager.Options at once. The default
                // branch below does not fire, and leaves the manager's options as they are.
                this.generalOptions.FireOptionsChanged(DataView.OptionsChangedType.ReCalculate); // Makes sure that we update the calculator. 
            }
            else
            {
                this.generalOptions = new GeneralOptions(); //This is needed to remember zoom, movement for the maps
                this.generalOptions.OptionsChanged += new OptionsChangedHandler(generalOptions_OptionsChanged);
            }

            tableViewConfiguration = new TableViewConfiguration();
        }

        public virtual void RefreshData()
        {
        }

        /// <summary>
        /// Removing a newly created delegate works because delegates compare equal when their
        /// target and method match, so this detaches the handlers added earlier.
        /// </summary>
        public virtual void Close()
        {
            if (generalOptions != null) generalOptions.OptionsChanged -= new OptionsChangedHandler(generalOptions_OptionsChanged);
            if (chartConfiguration != null) chartConfiguration.ChartConfigurationChanged -= new ChartConfigurationChangedHandler(chartConfiguration_ChartConfigurationChanged);
        }

        internal TableViewConfiguration TableViewConfiguration { get { return tableViewConfiguration; } }

        /// <summary>
        /// The setter needs TabLayer to be assigned, as the TabSlave constructor does. True selects
        /// the Selected image and false selects Standard.
        /// </summary>
        internal virtual bool IsLayerActive
        {
            set
            {
                isLayerActive = value;
                if (value)
                    TabLayer.ActiveImage = Design.EnumImage.Selected;
                else
                    TabLayer.ActiveImage = Design.EnumImage.Standard;

            }
            get { return isLayerActive; }
        }

        internal MapConfiguration MapConfiguration { set { mapConfiguration = value; } get { return mapConfiguration; } }

        internal Design.EnumImage TabState
        {
            set
            {
                // tabLeft, tabMiddle and tabRight are set together, and the whole assignment is
                // skipped while tabLeft is null.
                if (tabLeft != null)
                {
                    tabLeft.ActiveImage = value;
                    tabMiddle.ActiveImage = value;
                    tabRight.ActiveImage = value;
                }
            }
            get
            {
                return tabLeft.ActiveImage;
            }
        }

        public virtual Rectangle Bounds { set; get; }

        internal bool ContainsLocation(Point location)
        {
            // Rectangle.Contains includes the left and top edges but not the right and bottom
            // ones. For example, with Bounds (0,0,20,10) the point (20,5) is outside.
            if (Bounds.Contains(location)) return true;
            return false;
        }
    }


    /// <summary>A tab with a index</summary>
    internal class TabSlave : TabBase
    {
        public Tab Parent { set; get; }
        public int Index { get; private set; }

        /// <summary>
        /// Both get and set go to the parent, so Parent must be assigned before ActiveView is used.
        /// </summary>
        internal override ViewType ActiveView { set { Parent.ActiveView = value; } get { return Parent.ActiveView; } }

        internal TabSlave(Session session, Tab parent, int index)
            : this(session, null, null, null, parent, index)
        {
        }

        /// <summary>A slave read from a file gets default options; FileHandler passes no parent yet.</summary>
        internal TabSlave(Session session, ChartConfiguration chartConfiguration, MapConfiguration mapConfiguration, Tab parent, int index)
            : this(session, chartConfiguration, mapConfiguration, null, parent, index)
        {
        }

        internal TabSlave(Session session, ChartConfiguration chartConfiguration, MapConfiguration mapConfiguration,
            GeneralOptions generalOptions, Tab parent, int index)
            : base(session, chartConfiguration, mapConfiguration, generalOptions)
        {
            Parent = parent;
            // The index is stored 1-based: a slave created with index 0 displays "1".
            Index = index + 1;

            // TabLayer is a clone of the design's tab-button images, and its ActiveImage is set
            // through IsLayerActive.
            TabLayer = design.Images.TabButton.Clone();

            // This subscription runs during construction, so the session and its DataManager must
            // exist. Every data change is passed to the parent's FireDataChanged.
            Manager.DataChanged += new DataChangedHandler(Manager_DataChanged);
        }

        private void Manager_DataChanged(object source, DataChangedArgs args)
        {
            Parent.FireDataChanged();
        }

        public override void RefreshData()
        {
            Parent.RefreshData();
        }

        public void Draw(Graphics g)
        {
            g.DrawImage(TabLayer.Image, Bounds);
            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.LineAlignment = StringAlignment.Center;
            SolidBrush brush;
            // A selected tab draws its number in the fixed colour (246,136,4); any other tab uses
            // the design's active brush.
            if (TabLayer.ActiveImage == Design.EnumImage.Selected)
                brush = new SolidBrush(Color.FromArgb(246, 136, 4));
            else
                brush = (SolidBrush)design.ActiveBrush;
            // The index text is centred both ways in the same Bounds the tab image fills.
            g.DrawString(Index.ToString(), design.Font, brush, Bounds, stringFormat);
        }
    }
}
