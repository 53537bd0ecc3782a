/*
 * Shows the main window's tab strip above a ribbon row, a status bar and a data area that holds a
 * chart view, a table view and, for licensed users, a map view. Each master Tab wraps a session:
 * AddTab(bool) asks SessionManager for a session, and the SessionInserted handler wraps it in a
 * Tab and activates it. Setting ActiveTab raises ActiveTabChanged, whose first handler rebinds the
 * views, status bar and ribbons to that tab's DataManager and configurations and restores the
 * tab's stored view. MeasureTabs lays out the strip, OnPaint draws it, and the mouse handlers
 * select, close, rename, reorder and merge tabs. The static mainInstance exposes one panel to the
 * other helpers, and status bar updates are moved onto the UI thread before they touch controls.
 */
using Newtonsoft.Json;
using WelleLia.ArcGISMap.Controllers;
using WelleLia.ArcGISMap.Controllers.Interfaces;
using WelleLia.ArcGISMap.Data;
using WelleLia.CoreApiClientExtensions;
using WelleLia.CubeBrowser.Data.Configuration.CustomLayers;
using Jallalin.ZalnoZa.Controls.TabElements;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Auth.Business;
using Jallalin.ZalnoZa.Controls;
using Jallalin.ZalnoZa.DataView;
using Jallalin.ZalnoZa.DataView.ChartTypes;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Design.DesignLibraries;
using Jallalin.ZalnoZa.Feedback;
using Jallalin.ZalnoZa.Gui.Asset_Report;
using Jallalin.ZalnoZa.Gui.CbScript;
using Jallalin.ZalnoZa.Gui.RibbonElements;
using Jallalin.ZalnoZa.IO;
using Jallalin.ZalnoZa.Package;
using Jallalin.ZalnoZa.Properties;
using WelleLia.FileControl;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Jallalin.ZalnoZa.Gui.TabElements
{
    /// <summary>
    /// Panel that owns both the tab strip and the view area below it. Master tabs live in Tabs,
    /// while a TabSlave hangs off its parent's SlaveTabs. The pattern "activeTab is Tab ? activeTab
    /// : activeMasterTab", which recurs below, yields the master tab that owns whatever tab is
    /// active.
    /// </summary>
    internal class TabPanel : Panel
    {

        /// <summary>
        /// Filled once in the constructor from AssetReportWindow.GetFactSheetTypes.
        /// </summary>
        public List<FactSheetType> factSheetTypes;
        /// <summary>
        /// Created only in CreateMapView and handed to the map view. It stays null when the user
        /// has no map license or when building the map fails.
        /// </summary>
        private IMapManager _mapManager;

        /// <summary>
        /// Raised by the ActiveTab setter after activeTab has changed. The constructor subscribes
        /// this panel's own handler before the chart ribbon's, and delegates run in subscription
        /// order, so the views are rebound to the new tab before RibbonChart reacts.
        /// </summary>
        internal event ActiveTabChangedHandler ActiveTabChanged;
        /// <summary>
        /// Relays ChartConfigurationChanged from the active tab's chart configuration.
        /// TabPanel_ActiveTabChanged moves the subscription from the old configuration to the new
        /// one.
        /// </summary>
        internal event ChartConfigurationChangedHandler ActiveChartConfigurationChanged;
        /// <summary>
        /// Raised by the View setter only when the value actually changes.
        /// </summary>
        internal event ViewTypeChangedHandler ViewTypeChanged;
        /// <summary>
        /// Starts as Chart, which matches ChartView.Active being set true in the constructor while
        /// the table and map start inactive.
        /// </summary>
        private ViewType view = ViewType.Chart;
        /// <summary>
        /// The constructor sets this only while it is still null, and CreateTabPanel overwrites it
        /// unconditionally. MainInstance returns it, and several public methods read tabs through
        /// it rather than through this.
        /// </summary>
        private static TabPanel mainInstance;
        /// <summary>
        /// Master tabs in display order. MeasureTabs lays them out left to right in list order and
        /// hides any that do not fit before the overflow button.
        /// </summary>
        internal List<Tab> Tabs { get; set; } = new List<Tab>();
        /// <summary>
        /// Base width in pixels of a master tab. MeasureTabs adds 19 pixels for each slave tab, so
        /// a tab with 2 slaves is 140 + 38 = 178 wide.
        /// </summary>
        private int tabWidth = 140;
        /// <summary>
        /// Left edge of the first tab. The New Tab button drawn in OnPaint spans x 4 to 74, so the
        /// tabs begin just to its right.
        /// </summary>
        private readonly int tabStartX = 76;
        private RibbonFixed ribbonFixed;
        internal RibbonFixed RibbonFixed => ribbonFixed;
        private RibbonStatusbar ribbonStatusbar;
        private RibbonChart ribbonChart;
        private RibbonTable ribbonTable;
        private RibbonMap ribbonMap;
        private FindControl findControl;
        /// <summary>
        /// Recomputed on every OnPaint as (4, 3, 70, 17). Mouse hit tests use whatever the last
        /// paint stored, and an empty rectangle before the first paint.
        /// </summary>
        private Rectangle addTabRect;
        /// <summary>
        /// Set in OnSizeChanged. Its left edge is the limit MeasureTabs uses when deciding which
        /// tabs overflow.
        /// </summary>
        private Rectangle tabListRect;
        /// <summary>
        /// Set by MeasureTabs when at least one tab is pushed into overflow. OnPaint draws the
        /// overflow button only while this is true.
        /// </summary>
        private bool showTabList;
        private readonly TabDesign design;
        private DataManager dataManager;
        /// <summary>
        /// Either a master Tab or a TabSlave. Most code maps it back to the owning master tab
        /// before indexing Tabs.
        /// </summary>
        private TabBase activeTab;
        /// <summary>
        /// Slot i is true while the automatic name "Tab i+1" is in use. Once all 100 slots are
        /// taken, a new tab keeps the name it already has.
        /// </summary>
        private readonly bool[] tabNames = new bool[100];
        /// <summary>
        /// Merge candidates marked by OnMouseMove during a drag. OnMouseUp uses them and then
        /// clears both, together with their Merging and MergingTo flags.
        /// </summary>
        private Tab mergingTab;
        private Tab mergingToTab;
        /// <summary>
        /// Set when a left press lands on a tab body, which turns later mouse moves into a drag.
        /// OnMouseUp and OnMouseLeave clear it.
        /// </summary>
        private bool mouseDown;
        /// <summary>
        /// Single-line rename box placed over a tab by a double-click. Return keeps the typed name,
        /// Escape restores the current one, and losing focus keeps the typed name.
        /// </summary>
        private TextBox tbName;

        /// <summary>
        /// Builds the ribbons and views, subscribes to the session events, then creates the first
        /// tab. The order matters: the views must exist before AddTab, because the first activation
        /// binds them to the new tab's data.
        /// </summary>
        internal TabPanel(ICustomLayersPovider customLayersProvider = null)
        {
            // Double buffering stops the tab strip from flickering, since OnPaint clears and
            // redraws the whole panel on each invalidate.
            SetDoubleBuffered();

            factSheetTypes = AssetReportWindow.GetFactSheetTypes();

            // Only the first panel built becomes mainInstance here; CreateTabPanel overwrites it
            // afterwards.
            if (mainInstance == null)
                mainInstance = this;
            design = DesignLibrary.TabDesign;

            // These handlers are attached before AddTab runs at the end of the constructor, so the
            // session created there reaches the panel through Instance_SessionAdded and becomes
            // its first tab.
            SessionManager.Instance.SessionInserted += Instance_SessionAdded;
            SessionManager.Instance.SessionRemoved += Instance_SessionRemoved;
            SessionManager.Instance.SessionMoved += Instance_SessionMoved;

            // Subscribed ahead of ribbonChart's handler, so the panel has already rebound
            // dataManager and ActiveChartConfiguration when the chart ribbon is notified.
            ActiveTabChanged += TabPanel_ActiveTabChanged;

            // The ribbon positions below are computed from Width, so the size has to be set first.
            // Setting Size also runs OnSizeChanged, which fills tabListRect before any tab is
            // measured.
            Size = new Size(700, 700);

            // The view selector sits at the left of the ribbon row, one padding in from the edge
            // and below the top container image.
            var ribbonViewSelect = new RibbonViewSelect
            {
                Left = design.ToolBarPadding,
                Top = design.Images.GroupContainerTopLeft.Height + design.ToolBarPadding,
                Anchor = AnchorStyles.Top | AnchorStyles.Left
            };
            Controls.Add(ribbonViewSelect);

            ribbonFixed = new RibbonFixed();
            // Placed at the right end of the row with a 3-pixel margin for the border drawn in
            // OnPaint. The right anchor keeps it at that end when the panel is resized.
            ribbonFixed.Left = Width - ribbonFixed.Width - design.ToolBarPadding - 3;
            ribbonFixed.Top = design.Images.GroupContainerTopLeft.Height + design.ToolBarPadding;
            ribbonFixed.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            Controls.Add(ribbonFixed);

            ribbonTable = new RibbonTable();
            ribbonTable.Left = design.ToolBarPadding + ribbonViewSelect.Right;
            ribbonTable.Top = design.Images.GroupContainerTopLeft.Height + design.ToolBarPadding;
            // Fills the space between the view selector and the fixed ribbon, with one padding on
            // each side. For example, with padding 5, selector right edge 100 and fixed ribbon
            // left 600, the table ribbon spans x 105 to 595, a width of 490.
            ribbonTable.Width = ribbonFixed.Left - design.ToolBarPadding * 2 - ribbonViewSelect.Right;
            ribbonTable.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // The chart is the starting view, so the table and map ribbons start hidden. The View
            // setter shows exactly one of the three.
            ribbonTable.Visible = false;
            Controls.Add(ribbonTable);

            ribbonChart = new RibbonChart();
            ribbonChart.Left = design.ToolBarPadding + ribbonViewSelect.Right;
            ribbonChart.Top = design.Images.GroupContainerTopLeft.Height + design.ToolBarPadding;
            ribbonChart.Width = ribbonFixed.Left - design.ToolBarPadding * 2 - ribbonViewSelect.Right;
            ribbonChart.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(ribbonChart);
            // Lets the chart ribbon follow the active tab. It runs after this panel's own
            // ActiveTabChanged handler.
            ActiveTabChanged += ribbonChart.TabPanel_ActiveTabChanged;

            ribbonMap = new RibbonMap();
            ribbonMap.Left = design.ToolBarPadding + ribbonViewSelect.Right;
            ribbonMap.Top = design.Images.GroupContainerTopLeft.Height + design.ToolBarPadding;
            ribbonMap.Width = ribbonFixed.Left - design.ToolBarPadding * 2 - ribbonViewSelect.Right;
            ribbonMap.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ribbonMap.Visible = false;
            Controls.Add(ribbonMap);

            ribbonStatusbar = new RibbonStatusbar();
            // Sits one toolbar row lower, across the full width less the border. It starts hidden,
            // and its VisibleChanged handler re-lays the views because the table moves down while
            // the bar is shown.
            ribbonStatusbar.SetBounds(design.ToolBarPadding, design.Images.GroupContainerTopLeft.Height + 2 * design.ToolBarPadding + design.ToolBarHeight,
                Width - 3 - 2 * design.ToolBarPadding, ribbonStatusbar.Height);
            ribbonStatusbar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ribbonStatusbar.Visible = false;
            ribbonStatusbar.VisibleChanged += ribbonStatusbar_VisibleChanged;
            Controls.Add(ribbonStatusbar);

            // Created active to match the initial view field. State changes from all three views
            // go to the same handler, which filters them by the current view.
            ChartView = new ChartView();
            ChartView.Active = true;
            ChartView.DataViewStateChanged += chartView_DataViewStateChanged;
            setViewAreaBounds(ChartView);
            Controls.Add(ChartView);

            TableView = new TableView();
            TableView.Active = false;
            TableView.DataViewStateChanged += chartView_DataViewStateChanged;
            setViewAreaBounds(TableView);
            Controls.Add(TableView);

            // The map is only built for licensed users, in a method of its own: where WPF cannot
            // load (Mono) the call fails as a whole and the program goes on without the map.
            if (UserLicense.Instance.Map)
            {
                CreateMapView(customLayersProvider);
            }

            // When a last session exists, AddTab(false) runs with no active tab yet and takes its
            // final branch, a plain InsertSession. Otherwise AddTab(true) tries the template files
            // first.
            var sessionLoadResult = LastSessionExist();
            AddTab(!sessionLoadResult);
            // The rename box is created after the first tab is added. The ActiveTab setter and
            // CloseTab check tbName for null because they can run before this line.
            addTextBox();
            // Lays the first tab out using the tabListRect set while Size was assigned.
            MeasureTabs();
        }

        /// <summary>
        /// Builds the map view. If any step fails, MapView is reset to null. Every map access
        /// checks for null, and View refuses to switch to Map.
        /// </summary>
        private void CreateMapView(ICustomLayersPovider customLayersProvider)
        {
            // Every map step sits in one try block. Any failure is reported, and MapView is set
            // back to null so that the rest of the panel runs as though the map were unlicensed.
            try
            {
                _mapManager = new ArcGisMapManager();
                MapView = new ArcGisMapView(_mapManager);
                MapView.Active = false;
                // The portal connection is started as a separate task and not awaited, so the
                // constructor does not wait for it. Connection states come back through
                // DataViewStateChanged.
                Task.Factory.StartNew(MapView.ConnectToArcGisPortalAsync);
                MapView.DataViewStateChanged += chartView_DataViewStateChanged;
                setViewAreaBounds(MapView);
                Controls.Add(MapView);
                
                // Keeps a configuration that is already set. A non-null result from the provider
                // replaces it, and a null provider or null result leaves the existing or new empty
                // configuration in place.
                CustomLayersConfiguration = CustomLayersConfiguration ?? new CustomLayersConfiguration();
                
                var loadedConfiguration = customLayersProvider?.LoadCustomLayersConfiguration();
                if (loadedConfiguration != null)
                    CustomLayersConfiguration = loadedConfiguration;
                // The list the Custom layers form edits is the one the map shows.
                MapView.CustomLayersConfiguration = CustomLayersConfiguration;
            }
            catch (Exception e1)
            {
                ErrorCatcher.FeedBackException(e1, "Map not initialized.");
                MapView = null;
            }
        }

        private static bool LastSessionExist()
        {
            var lastTab =
                $"{FilePath.UserData}\\Last\\{ClientConnection.Connection.UserName}_{UserLicense.Instance.ActiveCube.Id}_2.rep";
            return General.Default.ContinueFromLast && File.Exists(lastTab);
        }

        private void SetDoubleBuffered()
        {
            DoubleBuffered = true;
        }

        /// <summary>
        /// Passes a view's state to the status bar only when that view is the one on screen, so a
        /// background view, such as the map while it connects, cannot overwrite the state being
        /// shown.
        /// </summary>
        private void chartView_DataViewStateChanged(DataView.DataView source, DataViewStates state)
        {
            if (View == ViewType.Chart && source is ChartView)
            {
                setRibbonStatusbarDataViewState(state);
            }
            else if (View == ViewType.Map && source is ArcGisMapView)
            {
                setRibbonStatusbarDataViewState(state);
            }
            else if (View == ViewType.Table && source is TableView)
            {
                setRibbonStatusbarDataViewState(state);
            }
        }

        /// <summary>
        /// Replaces mainInstance even when the constructor has already set it, so the panel built
        /// here becomes the one MainInstance returns.
        /// </summary>
        internal static void CreateTabPanel(ICustomLayersPovider customLayerProvider = null)
        {
            mainInstance = new TabPanel(customLayerProvider);
        }

        internal static TabPanel MainInstance
        {
            get
            {
                return TabPanel.mainInstance;
            }
        }

        internal ArcGisMapView MapView { get; set; }
        internal ChartConfiguration ActiveChartConfiguration { get; private set; }

        /// <summary>
        /// Switching the view changes the active view on the active tab, toggles the matching
        /// ribbon and data view, and refreshes the status bar.
        /// </summary>
        internal ViewType View
        {
            get
            {
                return view;
            }
            set
            {
                if (view != value)
                {
                    // A request for the map is ignored when the map was never built; the current
                    // view stays and no event is raised.
                    if (value == ViewType.Map && MapView == null)
                        return;

                    view = value;
                    // Stores the choice on the active tab so that activating the tab again
                    // restores it. activeTab must already be set when the view actually changes.
                    activeTab.ActiveView = view;
                    switch (view)
                    {
                        case ViewType.Table:

                            ribbonTable.Visible = true;
                            ribbonChart.Visible = false;
                            ribbonMap.Visible = false;
                            TableView.Active = true;
                            ChartView.Active = false;
                            if (MapView != null)
                                MapView.Active = false;

                            // The search results depend on the current view, so an open find box
                            // re-runs its text against the table.
                            if (findControl != null)
                                reFind();
                            break;
                        case ViewType.Chart:

                            ribbonChart.Visible = true;
                            ribbonTable.Visible = false;
                            ribbonMap.Visible = false;
                            ChartView.Active = true;
                            TableView.Active = false;
                            if (MapView != null)
                                MapView.Active = false;

                            break;
                        case ViewType.Map:

                            ribbonChart.Visible = false;
                            ribbonTable.Visible = false;
                            ribbonMap.Visible = true;
                            ChartView.Active = false;
                            TableView.Active = false;
                            if (MapView != null)
                                MapView.Active = true;

                            break;
                        default:
                            break;
                    }

                    // The status bar takes the state of the view now shown. The table always
                    // reports Idle, and its bounds are recomputed because its top depends on
                    // whether the status bar is visible.
                    if (view == ViewType.Map)
                    {
                        if (MapView != null)
                            setRibbonStatusbarDataViewState(MapView.State);
                    }
                    else if (view == ViewType.Chart)
                    {
                        setRibbonStatusbarDataViewState(ChartView.State);
                    }
                    else
                    {
                        setRibbonStatusbarDataViewState(DataViewStates.Idle);
                        setViewAreaBounds(TableView);
                    }
                    // Stops any chart drawing in progress once the chart is no longer on screen.
                    if (view != ViewType.Chart)
                    {
                        ChartView.AbortDrawer();
                    }
                    if(ViewTypeChanged != null)
                        ViewTypeChanged(view);
                }
                // These calls sit outside the change check, so all three views are notified even
                // when the same view is assigned again, for example on each tab activation.
                TableView.ActiveViewChanged();
                ChartView.ActiveViewChanged();
                MapView?.ActiveViewChanged();
            }
        }

        internal ChartView ChartView { get; }

        internal TableView TableView { get; }

        /// <summary>
        /// The master tab whose slave is active. It is null while a master tab itself is active.
        /// </summary>
        private Tab activeMasterTab = null;
        public Tab ActiveMasterTab
        {
            get
            {
                return activeMasterTab;
            }
            set
            {
                // Clears IsActive on the previous master tab before flagging the new one, so this
                // setter leaves at most one master tab flagged.
                if (activeMasterTab != value)
                {
                    if (activeMasterTab != null)
                        activeMasterTab.IsActive = false;
                    activeMasterTab = value;
                    if (activeMasterTab != null)
                        activeMasterTab.IsActive = true;
                }
            }
        }

        /// <summary>
        /// Setting a new value updates the master tab, commits any pending rename, marks the new
        /// tab's layer active, repaints and raises ActiveTabChanged. Assigning the current tab
        /// again does nothing.
        /// </summary>
        public TabBase ActiveTab
        {
            get
            {
                return activeTab;
            }
            set
            {
                if (activeTab != value)
                {
                    // Only a master Tab carries IsActive, so a TabSlave that loses focus is not
                    // touched here.
                    if (activeTab != null && activeTab is Tab)
                        ((Tab)activeTab).IsActive = false;

                    // A master tab clears ActiveMasterTab, while a slave makes its parent the
                    // ActiveMasterTab.
                    if (value is Tab)
                        ActiveMasterTab = null;
                    else if (value is TabSlave)
                        ActiveMasterTab = ((TabSlave)value).Parent;

                    // An open rename box renames the old tab before activeTab changes.
                    if (tbName != null && tbName.Visible)
                        changeSessionName();
                    activeTab = value;
                    // The flag is set on the new tab only. Instance_SessionAdded reads it to
                    // decide whether a new tab should inherit the current view.
                    activeTab.IsLayerActive = true;
                    this.Invalidate();
                    // This handler list includes TabPanel_ActiveTabChanged, which rebinds the
                    // views. Callers therefore see the new tab's data bound once this setter
                    // returns.
                    ActiveTabChanged?.Invoke(activeTab);
                }
            }
        }
        
        public CustomLayersConfiguration CustomLayersConfiguration { get; set; }

        /// <summary>
        /// Writes the box text, empty or not, to the session of the owning master tab, so a rename
        /// with a slave active renames its parent, and then hides the box.
        /// </summary>
        private void changeSessionName()
        {
            TabBase t;
            if (activeTab is Tab)
                t = (Tab)activeTab;
            else
                t = activeMasterTab;

            t.Session.Name = tbName.Text;
            tbName.Visible = false;
        }

        private void tb_LostFocus(object sender, EventArgs e)
        {
            // Under Mono a hidden box keeps the focus, and loses it later to any dialog.
            if (tbName.Visible)
                changeSessionName();
        }

        /// <summary>
        /// Escape is caught for the whole panel, even while the rename box is hidden, and handled
        /// as an Escape in the rename box. Returning true stops the key from reaching any other
        /// handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                tb_KeyDown(tbName, new KeyEventArgs(keyData));
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Reports Escape as an input key, so the panel receives it rather than having it taken by
        /// dialog key processing.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                return true;
            }

            return base.IsInputKey(keyData);
        }

        private void tb_KeyDown(object sender, KeyEventArgs e)
        {
            // Return keeps the typed name. SuppressKeyPress stops the key from reaching the
            // single-line box.
            if (e.KeyCode == Keys.Return)
            {
                changeSessionName();
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // Escape throws away the edit by putting the owning master tab's current name back
                // before the box is hidden.
                TabBase t;
                if (activeTab is Tab)
                    t = (Tab)activeTab;
                else
                    t = activeMasterTab;

                tbName.Text = t.Session.Name;
                tbName.Visible = false;
            }
        }

        private void addTextBox()
        {
            tbName = new TextBox();
            // Uses the tab design's font family at 7 points so the box fits inside the
            // 18-pixel-high tab.
            tbName.Font = new Font(design.Font.FontFamily, 7);
            tbName.Multiline = false;
            tbName.Visible = false;

            tbName.KeyDown += tb_KeyDown;
            tbName.LostFocus += tb_LostFocus;
            Controls.Add(tbName);
        }

        private delegate void ribbonStatusbarLoadingStateHandler(DataManagerStatus loadingState, float progress);
        /// <summary>
        /// Data managers can report from other threads. If so, the call posts itself to the UI
        /// thread with BeginInvoke and returns at once, and the update happens later there. The
        /// fixed ribbon gets the same loading state as the status bar.
        /// </summary>
        private void setRibbonStatusbarLoadingStatus(DataManagerStatus loadingState, float progress)
        {
            if (ribbonStatusbar.InvokeRequired)
            {
                ribbonStatusbar.BeginInvoke(new ribbonStatusbarLoadingStateHandler(setRibbonStatusbarLoadingStatus), loadingState, progress);
                return;
            }

            ribbonStatusbar.LoadingState = loadingState;
            ribbonStatusbar.Progress = progress;
            ribbonFixed.LoadingState = loadingState;
        }

        private delegate void ribbonStatusbarValidationStateHandler(ValidationState validationState);
        /// <summary>
        /// Same pattern as the loading status: a call from another thread is posted to the UI
        /// thread and returns before the state is shown.
        /// </summary>
        private void setRibbonStatusbarValidationState(ValidationState validationState)
        {
            if (ribbonStatusbar.InvokeRequired)
            {
                ribbonStatusbar.BeginInvoke(new ribbonStatusbarValidationStateHandler(setRibbonStatusbarValidationState), validationState);
                return;
            }

            ribbonStatusbar.ValidationState = validationState;
        }

        private delegate void setRibbonStatusbarDataViewStateHandler(DataViewStates dataViewState);
        /// <summary>
        /// Posts itself to the UI thread when needed. The status bar and the fixed ribbon show the
        /// same view state.
        /// </summary>
        private void setRibbonStatusbarDataViewState(DataViewStates dataViewState)
        {
            if (ribbonStatusbar.InvokeRequired)
            {
                ribbonStatusbar.BeginInvoke(new setRibbonStatusbarDataViewStateHandler(setRibbonStatusbarDataViewState), dataViewState);
                return;
            }

            ribbonStatusbar.DataViewState = dataViewState;
            ribbonFixed.DataViewState = dataViewState;
        }

        /// <summary>
        /// Runs first among the ActiveTabChanged handlers. It unhooks the old manager and chart
        /// configuration, binds the views to the new tab, restores that tab's view, hooks the new
        /// manager and pushes its current states to the status bar.
        /// </summary>
        private void TabPanel_ActiveTabChanged(TabBase tab)
        {
            var useTopCount = false;

            if (IsFindControlVisible)
            {
                cleanFindControl();
            }

            if (dataManager != null)
            {
                dataManager.ValidationChanged -= dataManager_ValidationChanged;
                dataManager.StatusChanged -= dataManager_OnStatusChanged;
                useTopCount = dataManager.UseTopCount;
            }

            if (ActiveChartConfiguration != null)
                ActiveChartConfiguration.ChartConfigurationChanged -= onChartConfigurationChanged;

            // Reads activeTab, which the ActiveTab setter assigned just before raising the event,
            // so it equals the tab argument.
            dataManager = activeTab.Manager;
            ActiveChartConfiguration = activeTab.ChartConfiguration;

            if (MapView != null)
            {
                MapView.Manager = activeTab.Manager;
                MapView.MapConfiguration = activeTab.MapConfiguration;
                // The map is given the new tab's manager and configuration, and any reload started
                // for the previous tab is cancelled.
                MapView.CancelReload();
            }

            // Restores the view stored on the tab. When it equals the current view, the setter
            // skips the switch but still notifies all views.
            View = tab.ActiveView;

            if (dataManager != null)
            {
                dataManager.ValidationChanged += dataManager_ValidationChanged;
                dataManager.StatusChanged += dataManager_OnStatusChanged;
                // The new manager's current validation and loading state are pushed at once,
                // because its events only report later changes.
                setRibbonStatusbarValidationState(dataManager.ValidationState);
                setRibbonStatusbarLoadingStatus(dataManager.Status, dataManager.Progress);
                dataManager.UseTopCount = useTopCount;
            }

            if (ActiveChartConfiguration != null)
                ActiveChartConfiguration.ChartConfigurationChanged += onChartConfigurationChanged;
        }

        private void onChartConfigurationChanged(ChartConfigurationChangedType change)
        {
            if (ActiveChartConfigurationChanged != null)
                ActiveChartConfigurationChanged(change);
        }

        private void dataManager_OnStatusChanged(object source, DataManagerStatus status)
        {
            // The sender must be a DataManager, since the cast takes the progress from it.
            setRibbonStatusbarLoadingStatus(status, ((DataManager)source).Progress);
        }

        private void dataManager_ValidationChanged(object source, ValidationState validationState)
        {
            setRibbonStatusbarValidationState(validationState);
        }

        /// <summary>
        /// The status bar's visibility changes where the table starts, so all three views are
        /// re-laid. MapView may be null, and setViewAreaBounds returns early for it.
        /// </summary>
        private void ribbonStatusbar_VisibleChanged(object sender, EventArgs e)
        {
            setViewAreaBounds(ChartView);
            setViewAreaBounds(TableView);
            setViewAreaBounds(MapView);
        }

        void Instance_SessionMoved(Session session, int index)
        {
        }

        /// <summary>
        /// Acts only while more than one tab exists, so a single remaining tab is never dropped
        /// from Tabs here.
        /// </summary>
        void Instance_SessionRemoved(Session session)
        {
            if (Tabs.Count > 1)
            {
                for (int i = 0; i < Tabs.Count; i++)
                {
                    if (Tabs[i].Session == session)
                    {
                        // An active tab being removed hands activity to its right neighbour, or to
                        // its left neighbour when it is last. The neighbour's last selected slave
                        // is preferred. With tabs A, B, C, removing active B activates C, and
                        // removing active C activates B.
                        if (Tabs[i].IsActive)
                        {
                            if (i + 1 < Tabs.Count)
                            {
                                Tab nextTab = Tabs[i + 1];
                                var lastSelected = nextTab.GetLastSelected();
                                if (lastSelected != null)
                                    ActiveTab = lastSelected;
                                else
                                    ActiveTab = nextTab;
                            }
                            else
                            {
                                Tab prevTab = Tabs[i - 1];
                                var lastSelected = prevTab.GetLastSelected();
                                if (lastSelected != null)
                                    ActiveTab = lastSelected;
                                else
                                    ActiveTab = prevTab;
                            }
                        }
                        // The tab is removed only after activity has moved, so ActiveTab never
                        // points at a tab that has already left the list.
                        Tabs.RemoveAt(i);
                        MeasureTabs();
                        break;
                    }
                }
            }
        }

        void Instance_SessionAdded(Session session, int index, Jallalin.ZalnoZa.DataView.ChartTypes.ChartConfiguration chartConfiguration, WelleLia.CubeBrowser.Data.Configuration.MapConfiguration mapConfiguration, GeneralOptions generalOptions)
        {
            Tab tmpTab;
            // A tab created by duplicating, opening or merging comes with configurations and uses
            // the full constructor. A plain session gets a tab with default configurations.
            if (chartConfiguration != null || mapConfiguration != null)
                tmpTab = new Tab(session, chartConfiguration, mapConfiguration, generalOptions);
            else
                tmpTab = new Tab(session);
            // A new tab opens in the same view as the current tab, provided the current tab's
            // layer is active.
            if (activeTab != null && activeTab.IsLayerActive)
                tmpTab.ActiveView = activeTab.ActiveView;
            AddTab(tmpTab);
        }

        /// <summary>
        /// Adds a slave to the owning master tab, so a slave can be added while a slave is active.
        /// </summary>
        public void AddSlaveTab()
        {
            Tab t;
            if (activeTab is Tab)
                t = (Tab)activeTab;
            else
                t = activeMasterTab;

            AddSlaveTab(t);
        }

        public void AddSlaveTab(Tab tab)
        {
            // The previously selected slave drops its Selected image, so only the new slave shows
            // as selected.
            var lastSelected = tab.GetLastSelected();
            if (lastSelected != null)
            {
                if (lastSelected.TabLayer.ActiveImage == EnumImage.Selected)
                    lastSelected.TabLayer.ActiveImage = EnumImage.Standard;
            }

            // The Tab.AddSlaveTab call on the owning tab returns the new slave, which becomes
            // active. MeasureTabs then widens that tab by 19 pixels.
            ActiveTab = tab.AddSlaveTab();

            MeasureTabs();
            this.Invalidate();
        }

        public void RemoveSlaveTab()
        {
            if (!(activeTab is TabSlave))
                return;

            RemoveSlaveTab((TabSlave)activeTab);
        }

        /// <summary>
        /// Removes a slave and activates the slave that now holds its index, clamped to the last
        /// one. With slaves s0, s1, s2, removing s2 activates s1 and removing s0 activates the
        /// former s1. Removing the only slave clamps the index to -1, and the master tab becomes
        /// active.
        /// </summary>
        public void RemoveSlaveTab(TabSlave slaveTab)
        {
            var tab = slaveTab.Parent;
            var index = tab.SlaveTabs.IndexOf(slaveTab);

            tab.RemoveSlaveTab(slaveTab);

            if (index > tab.SlaveTabs.Count - 1)
                index = tab.SlaveTabs.Count - 1;

            if (index < 0)
            {
                ActiveMasterTab = null;
                ActiveTab = tab;
            }
            else
                ActiveTab = tab.SlaveTabs[index];

            MeasureTabs();
            this.Invalidate();
        }

        internal void AddTab(bool newTab)
        {
            AddTab(newTab, new List<ItemDescriptor>());
        }

        /// <summary>
        /// Three paths. Duplicating the active tab clones its data and configurations. A new tab
        /// tries the saved templates. Any other call, for example at startup when the last session
        /// is continued and no tab exists yet, inserts a plain session. Problems reported while
        /// opening a template are appended to tabErrors.
        /// </summary>
        internal void AddTab(bool newTab, List<ItemDescriptor> tabErrors)
        {
            // Duplicates only when a tab with a session is active. The active tab's chart, map and
            // general options must be non-null, because all three are cloned.
            if (ActiveTab != null && ActiveTab.Session != null && !newTab)
            {
                Session session = new Session(ActiveTab.Session.DataManager.Clone());

                // A clone without a custom name is called "Default tab", which AddTab(Tab) then
                // replaces with the next free "Tab N".
                if (!session.CustomName)
                    session.Name = "Default tab";

                SessionManager.Instance.InsertSession(session, ActiveTab.ChartConfiguration.Clone(), ActiveTab.MapConfiguration.Clone(), (GeneralOptions)ActiveTab.GeneralOptions.Clone());
            }
            else if (newTab)
            {

                string path;
                bool openNewEmptyTab;
                try
                {
                    // Template files are tried for the active cube first and then for each
                    // compatible cube. With active cube 7 and compatible cubes 3 and 5,
                    // cbdef_7.red, cbdef_3.red and cbdef_5.red are checked in that order under the
                    // user's Templates folder.
                    var cubes = new List<int>(CubeAccess.GetCubeCompatibility());
                    cubes.Insert(0, UserLicense.Instance.ActiveCube.Id);

                    foreach (var cube in cubes)
                    {
                        path = FilePath.CombineUserData("SystemFiles", UserLicense.Instance.Username, "Templates", $"cbdef_{cube}.red");
                        if (File.Exists(path))
                        {
                            // openNewEmptyTab stays true only when OpenFile returns without
                            // throwing. A throwing file moves the search on to the next cube.
                            openNewEmptyTab = true;
                            try
                            {
                                var errors = FileHandler.OpenFile(path, false);
                                tabErrors.AddRange(errors);
                            }
                            catch (Exception)
                            {
                                openNewEmptyTab = false;
                            }

                            if (openNewEmptyTab)
                            {
                                // The first template that opens ends the method, and no extra
                                // empty session is inserted.
                                return;
                            }
                        }
                    }
                    // Reached when no template exists or every template threw. Any failure while
                    // listing cubes also ends in an empty session, through the catch block below.
                    SessionManager.Instance.InsertSession();
                }
                catch
                {
                    SessionManager.Instance.InsertSession();
                }

            }
            else
            {
                SessionManager.Instance.InsertSession();
            }
        }

        internal void AddTab(Tab tab)
        {
            AddTab(tab, false);
        }

        /// <summary>
        /// With suspend true, the tab is appended without being activated or moved to the front.
        /// Otherwise it becomes active and, if it would sit in overflow, is moved to the first
        /// position.
        /// </summary>
        internal void AddTab(Tab tab, bool suspend)
        {
            Tabs.Add(tab);
            if (!suspend)
                ActiveTab = tab;
            MeasureTabs();

            // Tabs named "Default tab", tabs without a custom name, and tabs whose name starts
            // with "Tab " take the lowest free number, and their CustomName is cleared. With "Tab
            // 1" and "Tab 3" in use, the next such tab becomes "Tab 2" and slot 1 is marked.
            if (tab.Session.Name == "Default tab" || !tab.Session.CustomName || tab.Session.Name.StartsWith("Tab "))
            {
                for (int i = 0; i < tabNames.Length; i++)
                {
                    if (!tabNames[i])
                    {
                        tab.Session.Name = "Tab " + (i + 1);
                        tab.Session.CustomName = false;
                        tabNames[i] = true;
                        break;
                    }
                }
            }

            // An active tab left in overflow is moved to the front and the strip is measured
            // again, so the tab just opened is visible.
            if (!suspend && !tab.Visible)
            {
                Tabs.Remove(tab);
                Tabs.Insert(0, tab);
                MeasureTabs();
            }

            // Asks the map to select its layers again for the newly added tab's data.
            if (MapView != null)
                MapView.NeedSelectLayers = true;
            tab.RefreshData();
        }

        /// <summary>
        /// Frees the tab's number slot, removes the session, moves or hides the rename box, closes
        /// the tab, and keeps at least one tab open.
        /// </summary>
        public void CloseTab(Tab tab)
        {
            // Only automatic names give their number back. "Tab 12" parses to 12 and frees slot
            // 11. Text that does not parse leaves 0, and no slot is freed.
            if (!tab.Session.CustomName && tab.Session.Name.StartsWith("Tab "))
            {
                int tabNumber;
                int.TryParse(tab.Session.Name.Substring(4), out tabNumber);
                if (tabNumber > 0)
                    tabNames[tabNumber - 1] = false;
            }

            SessionManager.Instance.RemoveSession(tab.Session);
            // An open rename box is hidden when it belongs to the closing tab. Otherwise it is
            // moved back over the active tab, whose position may have shifted.
            if (tbName != null && tbName.Visible)
            {
                if (tab == activeTab)
                    tbName.Visible = false;
                else
                    tbName.SetBounds(activeTab.Bounds.X + 5, activeTab.Bounds.Y + 2, activeTab.Bounds.Width - 5 - 18, activeTab.Bounds.Height - 2);
            }

            tab.Close();

            // The Contains check covers the case where Instance_SessionRemoved has already taken
            // the tab out of Tabs.
            if (Tabs.Contains(tab))
            {
                Tabs.Remove(tab);
                // Closing the last tab opens a new one through the template path. When the closed
                // tab was active, the first tab takes over.
                if (Tabs.Count == 0)
                    AddTab(true);
                if (activeTab == tab)
                    ActiveTab = Tabs[0];

                MeasureTabs();
            }
        }

        /// <summary>
        /// Replaces the panel's ContextMenu with a list of the tabs hidden in overflow and shows it
        /// under the overflow button. Nothing is shown when every tab is visible.
        /// </summary>
        public void OpenOverflow()
        {
            ContextMenu = new ContextMenu();

            foreach (var tab in Tabs)
            {
                if (!tab.Visible)
                {
                    var mi = new MenuItem(tab.Session.Name);
                    mi.Tag = tab;
                    mi.Click += mi_Click;
                    ContextMenu.MenuItems.Add(mi);
                }
            }
            if (ContextMenu.MenuItems.Count > 0)
                ContextMenu.Show(this, new Point(tabListRect.Left, tabListRect.Bottom));
        }

        public void CloseAllTabs()
        {
            CloseAllTabs(null);
        }

        /// <summary>
        /// Walks from the end so that each removal by CloseTab leaves the lower indices valid.
        /// Passing null closes every tab, and the final check opens a fresh tab if none remain.
        /// </summary>
        public void CloseAllTabs(Tab exceptTab)
        {
            for (int i = Tabs.Count - 1; i >= 0; i--)
            {
                if (Tabs[i] != exceptTab)
                    CloseTab(Tabs[i]);
            }

            if (Tabs.Count == 0)
                AddTab(true);
        }

        /// <summary>
        /// The start index is fixed once, and last counts down to just past it. With five tabs and
        /// the kept tab at index 1, tabs 4, 3 and 2 are closed.
        /// </summary>
        private void CloseAllTabsToTheRight(Tab exceptTab)
        {
            for (int i = Tabs.IndexOf(exceptTab), last = Tabs.Count - 1; last > i; --last)
                CloseTab(Tabs[last]);
        }

        /// <summary>
        /// Closing index i only shifts the tabs to its right, so counting down from just left of
        /// the kept tab reaches every index. With the kept tab at 3, tabs 2, 1 and 0 are closed.
        /// </summary>
        private void CloseAllTabsToTheLeft(Tab exceptTab)
        {
            for (int i = Tabs.IndexOf(exceptTab) - 1; i >= 0; --i)
                CloseTab(Tabs[i]);
        }

        /// <summary>
        /// Builds the right-click menu. Close, save and send act on the clicked tab through each
        /// item's Tag. New tab, Duplicate tab and Copy CubeScript act on the active tab; a right
        /// press does not activate the clicked tab.
        /// </summary>
        private void createTabContextMenu(Tab tab, Point location)
        {
            if (ContextMenu == null)
                ContextMenu = new ContextMenu();

            ContextMenu.MenuItems.Clear();

            var miNewTab = new MenuItem("New tab");
            miNewTab.Click += newTab_Click;
            ContextMenu.MenuItems.Add(miNewTab);

            ContextMenu.MenuItems.Add("-");

            var miDuplicateTab = new MenuItem("Duplicate tab");
            miDuplicateTab.Click += duplicateTab_Click;
            ContextMenu.MenuItems.Add(miDuplicateTab);

            var miCloseTab = new MenuItem("Close tab");
            miCloseTab.Tag = tab;
            miCloseTab.Click += closeActiveTab_Click;
            ContextMenu.MenuItems.Add(miCloseTab);

            var miCloseAllTabs = new MenuItem("Close all tabs");
            miCloseAllTabs.Click += cloaseAllTabs_Click;
            ContextMenu.MenuItems.Add(miCloseAllTabs);

            var miCloseAllButThisTab = new MenuItem("Close all but this");
            miCloseAllButThisTab.Tag = tab;
            miCloseAllButThisTab.Click += CloseAllButThisTabsOnClick;
            ContextMenu.MenuItems.Add(miCloseAllButThisTab);

            var miCloseAllTabsRight = new MenuItem("Close all to the right");
            miCloseAllTabsRight.Tag = tab;
            miCloseAllTabsRight.Click += CloseAllTabsToTheRight;
            ContextMenu.MenuItems.Add(miCloseAllTabsRight);

            var miCloseAllTabsLeft = new MenuItem("Close all to the left");
            miCloseAllTabsLeft.Tag = tab;
            miCloseAllTabsLeft.Click += CloseAllTabsToTheLeft;
            ContextMenu.MenuItems.Add(miCloseAllTabsLeft);

            ContextMenu.MenuItems.Add("-");

            var miSaveTab = new MenuItem("Save tab");
            miSaveTab.Tag = tab;
            miSaveTab.Click += saveTab_Click;
            ContextMenu.MenuItems.Add(miSaveTab);

            // The send item is offered only when Outlook is installed, because sending builds the
            // mail through Outlook's COM interop.
            if (ClientForm.IsMSOutlookInstalled())
            {
                var sendTabItem = new MenuItem("Send tab");
                sendTabItem.Tag = tab;
                sendTabItem.Click += sendTab_Click;
                ContextMenu.MenuItems.Add(sendTabItem);
            }

            var miCopyEnergyScript = new MenuItem("Copy CubeScript");
            miCopyEnergyScript.Click += copyCubeScript_Click;
            ContextMenu.MenuItems.Add(miCopyEnergyScript);

            ContextMenu.Show(this, location, LeftRightAlignment.Right);
        }

        private void sendTab_Click(object sender, EventArgs e)
        {
            MenuItem selectedMenuItem = sender as MenuItem;
            if (selectedMenuItem != null)
            {
                Tab data = selectedMenuItem.Tag as Tab;
                if (data != null)
                    SendTabAsEmailAttachment(data);
            }
        }

        private void saveTab_Click(object sender, EventArgs e)
        {
            MenuItem selectedMenuItem = sender as MenuItem;
            if (selectedMenuItem != null)
            {
                Tab data = selectedMenuItem.Tag as Tab;
                if (data != null)
                    SaveTabAs(data);
            }
        }

        private void duplicateTab_Click(object sender, EventArgs e)
        {
            AddTab(false);
        }

        private void newTab_Click(object sender, EventArgs e)
        {
            AddTab(true);
        }

        /// <summary>
        /// Sends the master tab that owns the active tab, read through MainInstance rather than
        /// this panel.
        /// </summary>
        internal void SendTabAsEmailAttachment()
        {
            Tab t;
            if (MainInstance.ActiveTab is Tab)
                t = (Tab)MainInstance.ActiveTab;
            else
                t = MainInstance.ActiveMasterTab;
            SendTabAsEmailAttachment(t);
        }

        internal void SendTabAsEmailAttachment(Tab tab)
        {
            try
            {
                // Either an install check that fails or an Outlook Application that cannot be
                // created shows the same notice, and nothing is sent.
                Outlook.Application ap;
                try
                {
                    if (!ClientForm.IsMSOutlookInstalled())
                    {
                        MessageBox.Show("This feature only works with Microsoft Outlook. Microsoft Outlook is not installed.");
                        return;
                    }

                    ap = new Outlook.Application();
                }
                catch
                {
                    MessageBox.Show("This feature only works with Microsoft Outlook." + "Microsoft Outlook is not installed.");
                    return;
                }

                // The file name comes from the session name. Each comma and any spaces after it
                // become "-", and each character not valid in a file name becomes a space. "North,
                // South/East" becomes "North-South/East.ret" and then "North-South East.ret".
                string path = Regex.Replace(tab.Session.Name, ",( )*", "-") + ".ret";
                path = string.Join(" ", path.Split(Path.GetInvalidFileNameChars()));

                Outlook.MailItem email = ap.CreateItem(Outlook.OlItemType.olMailItem) as Outlook.MailItem;
                FileHandler.SaveTab(File.Open(FilePath.UserData + path, FileMode.Create), tab);

                if (email != null)
                {
                    // Attaching by value copies the file into the mail item, which is why the
                    // saved file can then be deleted. A failed deletion is ignored.
                    email.Attachments.Add(FilePath.UserData + path, Outlook.OlAttachmentType.olByValue,
                        Type.Missing, Type.Missing);

                    try
                    {
                        File.Delete(FilePath.UserData + path);
                    }
                    catch
                    {
                        // ignored
                    }

                    // Opens the mail window for the user to address and send. Nothing is sent
                    // automatically.
                    email.Display(Type.Missing);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show("Could not send tab.");
                ErrorCatcher.FeedBackException(exception);
            }
        }

        /// <summary>
        /// Opens the CubeScript export dialog as a modal dialog owned by this panel.
        /// </summary>
        private void copyCubeScript_Click(object sender, EventArgs e)
        {
            var f = new CbScriptExport();

            f.ShowDialog(this);
        }

        public void SaveActiveTabAs()
        {
            SaveTabAs(FileHandler.GetActiveTab());
        }

        /// <summary>
        /// The dialog suggests the session name as the file name, or an empty name when no tab is
        /// given. Failures while saving are shown and reported, while a cancelled dialog does
        /// nothing.
        /// </summary>
        public void SaveTabAs(Tab tab)
        {
            SaveFileDialog sd = new SaveFileDialog();
            sd.Filter = "Jallalin Energy Tab (*.ret)|*.ret|All Files(*.*)|*.*";
            sd.FileName = tab != null ? tab.Session.Name : string.Empty;

            if (sd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    FileHandler.SaveTab(sd.OpenFile(), tab);
                }
                catch (Exception exception)
                {
                    MessageBox.Show("Could not save tab!");
                    ErrorCatcher.FeedBackException(exception);
                }
            }
        }

        private void CloseAllButThisTabsOnClick(object sender, EventArgs eventArgs)
        {
            MenuItem selectedMenuItem = sender as MenuItem;
            if (selectedMenuItem != null)
            {
                Tab data = selectedMenuItem.Tag as Tab;
                if (data != null)
                    CloseAllTabs(data);
            }
        }

        private void CloseAllTabsToTheRight(object sender, EventArgs eventArgs)
        {
            MenuItem selectedMenuItem = sender as MenuItem;
            Tab data = selectedMenuItem?.Tag as Tab;
            if (data != null)
                CloseAllTabsToTheRight(data);
        }

        private void CloseAllTabsToTheLeft(object sender, EventArgs eventArgs)
        {
            MenuItem selectedMenuItem = sender as MenuItem;
            Tab data = selectedMenuItem?.Tag as Tab;
            if (data != null)
                CloseAllTabsToTheLeft(data);
        }

        private void cloaseAllTabs_Click(object sender, EventArgs e)
        {
            CloseAllTabs();
        }

        private void closeActiveTab_Click(object sender, EventArgs e)
        {
            MenuItem selectedMenuItem = sender as MenuItem;
            if (selectedMenuItem != null)
            {
                Tab data = selectedMenuItem.Tag as Tab;
                if (data != null)
                    CloseTab(data);
            }
        }

        /// <summary>
        /// Index in MainInstance.Tabs of the master tab owning the active tab, or -1 when neither
        /// is in the list.
        /// </summary>
        public int GetActiveTabIndex()
        {
            Tab iTab = MainInstance.ActiveTab as Tab;
            return MainInstance.Tabs.IndexOf(iTab ?? MainInstance.ActiveMasterTab);
        }

        /// <summary>
        /// A tab hidden in overflow cannot be clicked, so the overflow menu is opened for the user
        /// to pick it.
        /// </summary>
        public void SwitchTab(Tab tab)
        {
            if (!tab.Visible)
                MainInstance.OpenOverflow();
            else
                MainInstance.ActiveTab = tab;
        }

        /// <summary>
        /// Wraps around: an index at or past the last tab returns the first. With three tabs, index
        /// 2 gives Tabs[0].
        /// </summary>
        public Tab GetNextTab(int index)
        {
            if (index >= (MainInstance.Tabs.Count - 1))
                return MainInstance.Tabs[0];
            else
                return MainInstance.Tabs[index + 1];
        }

        /// <summary>
        /// Wraps the other way: index 0 or below returns the last tab.
        /// </summary>
        public Tab GetPrevTab(int index)
        {
            if (index <= 0)
                return MainInstance.Tabs[MainInstance.Tabs.Count - 1];
            else
                return MainInstance.Tabs[index - 1];
        }

        /// <summary>
        /// A left click goes to the New Tab button, the overflow button, a tab's close button or
        /// its body, while a middle click closes a slave or a tab. Each branch repaints and stops
        /// at the first tab hit.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                if (addTabRect.Contains(e.Location))
                {
                    AddTab(true);
                    return;
                }

                if (tabListRect.Contains(e.Location))
                {
                    OpenOverflow();
                }

                for (int i = 0; i < Tabs.Count; i++)
                {
                    Tab t = Tabs[i];
                    if (t.Visible)
                    {
                        if (t.ContainsLocation(e.Location))
                        {
                            // OnMouseDown returns before setting mouseDown when the press lands on
                            // a close button. This test therefore tells a press that began on the
                            // close button from a drag that began on the tab body.
                            if (!mouseDown && t.CloseButtonContainsLocation(e.Location))
                            {
                                // A tab with slaves asks for confirmation when the warning setting
                                // is on. Answering No puts the close button back to its normal
                                // image and keeps the tab.
                                if (t.SlaveTabs.Count > 0 && General.Default.ShowFilterClearWarning)
                                {
                                    var yesNoQuestionForm = new YesNoQuestionForm("Closing", "This will close all sub tabs. Are you sure?");
                                    if (yesNoQuestionForm.ShowDialog() == DialogResult.No)
                                    {
                                        t.CloseButtonState = EnumImage.Standard;
                                        this.Invalidate();

                                        return;
                                    }
                                }


                                CloseTab(t);
                                this.Invalidate();
                                return;
                            }

                            // Read before CheckMouseUp. When the release hits neither a slave nor
                            // the master, the previously selected slave gets its Selected image
                            // back.
                            var lastSelected = t.GetLastSelected();

                            TabBase tab = t.CheckMouseUp(e.Location);

                            if (tab is TabSlave)
                            {
                                ActiveTab = tab;
                                this.Invalidate();
                                return;
                            }
                            else if (tab is Tab)
                            {
                                ActiveTab = t;
                                this.Invalidate();
                                return;
                            }

                            if (lastSelected != null)
                            {
                                lastSelected.TabLayer.ActiveImage = EnumImage.Selected;
                            }

                            this.Invalidate();
                            return;
                        }
                    }
                }
            }

            if ((e.Button & MouseButtons.Middle) == MouseButtons.Middle)
            {
                for (int i = 0; i < Tabs.Count; i++)
                {
                    Tab t = Tabs[i];
                    if (t.ContainsLocation(e.Location))
                    {
                        // A middle click on a slave button removes that slave and leaves its
                        // master active. A middle click on the body closes the tab only while it
                        // has a close button, and MeasureTabs takes the button away from a single
                        // remaining tab.
                        TabBase sT = t.SlaveTabButtonContainsLocation(e.Location);

                        if (!(sT is Tab))
                        {

                            if (sT != null && sT is TabSlave)
                            {
                                if (ActiveTab == t)
                                    ActiveTab = sT;
                                t.RemoveSlaveTab((TabSlave)sT);
                                ActiveTab = t;
                                MeasureTabs();
                            }
                            else if (t.HasCloseButton)
                            {
                                CloseTab(t);
                            }
                        }

                        this.Invalidate();
                        return;
                    }
                }
            }

        }

        /// <summary>
        /// Moves the tab picked from the overflow menu to the front, activates it and measures
        /// again, which makes it visible.
        /// </summary>
        private void mi_Click(object sender, EventArgs e)
        {
            if (((MenuItem)sender).Tag != null && ((MenuItem)sender).Tag is Tab)
            {
                Tab tab = (Tab)((MenuItem)sender).Tag;
                Tabs.Remove(tab);
                Tabs.Insert(0, tab);
                ActiveTab = tab;
                MeasureTabs();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // Set when the press lands on the body of any visible tab. It starts a drag by
                // setting mouseDown.
                bool dragContainsLocation = false;

                for (int i = 0; i < Tabs.Count; i++)
                {
                    Tab t = Tabs[i];
                    if (t.Visible)
                    {
                        if (t.ContainsLocation(e.Location))
                        {
                            // A press on the close button leaves selection and mouseDown alone, so
                            // the click that follows can close the tab.
                            if (t.CloseButtonContainsLocation(e.Location))
                                return;

                            // A non-null result means the press hit a part inside the tab that the
                            // Tab handles itself. Otherwise the tab, or its last selected slave,
                            // becomes active if it is not active already.
                            if (t.CheckMouseDown(e.Location) != null)
                            {
                                this.Invalidate();
                            }
                            else
                            {
                                if (ActiveTab != t)
                                {
                                    var lastSelected = t.GetLastSelected();
                                    if (lastSelected == null)
                                        ActiveTab = t;
                                    else
                                        ActiveTab = lastSelected;
                                }
                                this.Invalidate();
                            }
                            dragContainsLocation = true;
                        }
                    }
                }
                if (dragContainsLocation)
                {
                    mouseDown = true;
                    return;
                }
            }
            else if ((e.Button & MouseButtons.Right) == MouseButtons.Right)
            {
                for (int i = 0; i < Tabs.Count; i++)
                {
                    Tab t = Tabs[i];
                    // A right press on a visible tab, but not on its close button, opens the
                    // context menu for that tab.
                    if (t.Visible && t.ContainsLocation(e.Location))
                    {
                        if (t.CloseButtonContainsLocation(e.Location))
                            return;

                        this.Invalidate();
                        createTabContextMenu(t, e.Location);
                    }
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                mouseDown = false;

                // A drag that ended over a merge zone asks for confirmation. A Yes turns the
                // dragged tab into a new slave of the target tab.
                if (mergingTab != null && mergingToTab != null)
                {
                    if (MessageBox.Show("Do you want to merge these tabs?", "Tab merging", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        DataManager currentDataManager = mergingTab.Session.DataManager;
                        // The new manager starts as a slave clone of the target tab's manager. The
                        // dragged tab's fields are then copied onto it.
                        DataManager newDataManager = mergingToTab.Session.DataManager.CloneSlave(false, false, false, true, false);

                        Session session = new Session(newDataManager);

                        bool suspend = newDataManager.Suspended;
                        // Suspended is set while the fields are added and restored to its earlier
                        // value afterwards.
                        newDataManager.Suspended = true;

                        foreach (CubeField c in currentDataManager.Cols)
                        {
                            // Columns and data fields are copied only when they are not empty.
                            // Filters are copied whatever they contain.
                            if (!c.Empty)
                                newDataManager.AddField(FieldPosition.Columns, c.Clone());
                        }

                        foreach (CubeField f in currentDataManager.Filters)
                        {
                            newDataManager.AddField(FieldPosition.Filters, f.Clone());
                        }

                        foreach (CubeField r in currentDataManager.Rows)
                        {
                            if (!r.Empty)
                            {
                                // A row is taken only when no row with the same Id is already in
                                // the new manager's rows.
                                bool canAdd = true;
                                foreach (CubeField f in newDataManager.Rows)
                                {
                                    if (f.Id == r.Id)
                                    {
                                        canAdd = false;
                                        break;
                                    }
                                }

                                if (canAdd)
                                    newDataManager.AddField(FieldPosition.Filters, r.Clone());
                            }
                        }

                        foreach (CubeField d in currentDataManager.Datas)
                        {
                            if (!d.Empty)
                                newDataManager.AddField(FieldPosition.Datas, d.Clone());
                        }

                        // Built before the dragged tab is closed, because it clones that tab's
                        // chart, map and general options. It goes at the end of the target's
                        // slaves.
                        var newTab = new TabSlave(session, mergingTab.ChartConfiguration.Clone(), mergingTab.MapConfiguration.Clone(), (GeneralOptions)mergingTab.GeneralOptions.Clone(), mergingToTab, mergingToTab.SlaveTabs.Count);
                        CloseTab(mergingTab);

                        newDataManager.Suspended = suspend;
                        mergingToTab.AddSlaveTab(newTab);
                        ActiveTab = newTab;
                    }
                }

                // The merge marks are cleared whether the merge went ahead or not, and MeasureTabs
                // redraws the tabs without them.
                if (mergingTab != null)
                {
                    mergingTab.Merging = false;
                    mergingTab = null;
                }

                if (mergingToTab != null)
                {
                    mergingToTab.MergingTo = false;
                    mergingToTab = null;
                }

                MeasureTabs();
            }
        }

        /// <summary>
        /// A double-click on a visible tab, but not on its close button, opens the rename box over
        /// it.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                for (int i = 0; i < Tabs.Count; i++)
                {
                    Tab t = Tabs[i];
                    if (t.Visible)
                    {
                        if (t.ContainsLocation(e.Location))
                        {
                            if (t.CloseButtonContainsLocation(e.Location))
                                return;

                            tbName.Text = t.Session.Name;
                            // The box leaves 5 pixels on the left and 18 for the close button,
                            // plus 20 for each slave button and one more. A tab with 2 slaves is
                            // 178 wide, which leaves 178 - 5 - 18 - 60 = 95 pixels.
                            tbName.SetBounds(t.Bounds.X + 5, t.Bounds.Y + 2, t.Bounds.Width - 5 - 18 - (t.SlaveTabs.Count + 1) * 20, t.Bounds.Height - 2);
                            tbName.Visible = true;
                            tbName.Focus();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removing and inserting at an adjacent index swaps neighbours. MeasureTabs then gives
        /// both of them new bounds.
        /// </summary>
        private void moveTab(int from, int to)
        {
            Tab tab = Tabs[from];
            Tabs.RemoveAt(from);
            Tabs.Insert(to, tab);

            MeasureTabs();
        }

        /// <summary>
        /// While dragging, the cursor's x against the neighbours' midpoints decides between
        /// swapping and merging. Otherwise the mouse position drives the hover images.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (activeTab != null && mouseDown)
            {
                int index;
                if (activeTab is Tab)
                    index = Tabs.IndexOf((Tab)activeTab);
                else
                    index = Tabs.IndexOf(ActiveMasterTab);

                // Past the right neighbour's midpoint the two tabs swap, unless that neighbour
                // sits hidden in overflow.
                if (index < Tabs.Count - 1 && e.Location.X >= Tabs[index + 1].Bounds.Left + Tabs[index + 1].Bounds.Width / 2)
                {
                    if (!Tabs[index + 1].Visible)
                        return;
                    moveTab(index, index + 1);
                    this.Invalidate();
                }
                else if (index > 0 && e.Location.X <= Tabs[index - 1].Bounds.Left + Tabs[index - 1].Bounds.Width / 2)
                {
                    moveTab(index, index - 1);
                    this.Invalidate();
                }
                else if (index > 0 && e.Location.X > Tabs[index - 1].Bounds.Left + Tabs[index - 1].Bounds.Width / 2 && e.Location.X < Tabs[index].Bounds.Left)
                {
                    // Only a tab without slaves can be merged. Inside a merge zone a tab with
                    // slaves gets no marks.
                    if (Tabs[index].SlaveTabs.Count == 0)
                    {
                        mergingTab = Tabs[index];
                        mergingToTab = Tabs[index - 1];
                        mergingTab.Merging = true;
                        mergingToTab.MergingTo = true;
                    }
                    MeasureTabs();
                }
                else if (index < Tabs.Count - 1 && e.Location.X < Tabs[index + 1].Bounds.Left + Tabs[index + 1].Bounds.Width / 2 && e.Location.X > Tabs[index].Bounds.Right)
                {
                    if (!Tabs[index + 1].Visible)
                        return;
                    if (Tabs[index].SlaveTabs.Count == 0)
                    {
                        mergingTab = Tabs[index];
                        mergingToTab = Tabs[index + 1];
                        mergingTab.Merging = true;
                        mergingToTab.MergingTo = true;
                    }
                    MeasureTabs();
                }
                else
                {
                    // Anywhere else, for example over the tab's own body, any merge mark is
                    // dropped.
                    if (mergingTab != null)
                    {
                        mergingTab.Merging = false;
                        mergingTab = null;
                    }
                    if (mergingToTab != null)
                    {
                        mergingToTab.MergingTo = false;
                        mergingToTab = null;
                    }
                    MeasureTabs();
                }

                // During a drag, hover images are not updated. A held button with no active tab
                // does nothing.
                return;
            }
            else if (mouseDown)
                return;

            // Hover on the New Tab button swaps all three of its images and repaints only its
            // rectangle. Returning after a change leaves tab hover to the next mouse move.
            if (addTabRect.Contains(e.Location))
            {
                if (design.Images.NewTabLeft.ActiveImage != EnumImage.MouseOver)
                {
                    design.Images.NewTabLeft.ActiveImage = EnumImage.MouseOver;
                    design.Images.NewTabMiddle.ActiveImage = EnumImage.MouseOver;
                    design.Images.NewTabRight.ActiveImage = EnumImage.MouseOver;
                    this.Invalidate(addTabRect);
                    return;
                }
            }
            else
            {
                if (design.Images.NewTabLeft.ActiveImage != EnumImage.Standard)
                {
                    design.Images.NewTabLeft.ActiveImage = EnumImage.Standard;
                    design.Images.NewTabMiddle.ActiveImage = EnumImage.Standard;
                    design.Images.NewTabRight.ActiveImage = EnumImage.Standard;
                    this.Invalidate(addTabRect);
                    return;
                }
            }

            if (tabListRect.Contains(e.Location))
            {
                if (design.Images.TabOverflow.ActiveImage != EnumImage.MouseOver)
                {
                    design.Images.TabOverflow.ActiveImage = EnumImage.MouseOver;
                    this.Invalidate(tabListRect);
                    return;
                }
            }
            else
            {
                if (design.Images.TabOverflow.ActiveImage != EnumImage.Standard)
                {
                    design.Images.TabOverflow.ActiveImage = EnumImage.Standard;
                    this.Invalidate(tabListRect);
                    return;
                }
            }

            for (int i = 0; i < Tabs.Count; i++)
            {
                Tab t = Tabs[i];
                if (t.ContainsLocation(e.Location))
                {
                    if (t.CloseButtonContainsLocation(e.Location))
                        t.CloseButtonState = EnumImage.MouseOver;
                    else
                        t.CloseButtonState = EnumImage.Standard;

                    // Each tab updates its own close button and slave buttons. An inactive tab
                    // shows its hover look only while the cursor is over it.
                    t.CheckMouseOver(e.Location);

                    if (!t.IsActive)
                        t.TabState = EnumImage.MouseOver;
                }
                else
                {
                    t.CloseButtonState = EnumImage.Standard;
                    if (!t.IsActive)
                        t.TabState = EnumImage.Standard;
                }
            }
            this.Invalidate();
        }

        /// <summary>
        /// Resets the New Tab button and every tab's hover state. Clearing mouseDown stops a drag
        /// that leaves the panel from going on when the mouse returns.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            if (design.Images.NewTabLeft.ActiveImage != EnumImage.Standard)
            {
                design.Images.NewTabLeft.ActiveImage = EnumImage.Standard;
                design.Images.NewTabMiddle.ActiveImage = EnumImage.Standard;
                design.Images.NewTabRight.ActiveImage = EnumImage.Standard;
                this.Invalidate(addTabRect);
            }

            foreach (Tab t in Tabs)
                t.OnMouseLeave();

            this.Invalidate();
            mouseDown = false;
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Draws the background, the tiled top strip, the right and bottom borders, the top-right
        /// corner, the New Tab button, the overflow button and the tabs, in that order, so the tabs
        /// are drawn on top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            g.Clear(this.BackColor);
            int w = 0;

            g.FillRectangle(new SolidBrush(GeneralDesign.Instance.PanelBackColor),
                0, design.Images.GroupContainerTopLeft.Height, this.Width,
                this.Height - design.Images.GroupContainerTopLeft.Height);

            ImageAttributes imgAttr = new ImageAttributes();
            // Tiling repeats the top-middle image across the panel's width instead of stretching
            // it.
            imgAttr.SetWrapMode(System.Drawing.Drawing2D.WrapMode.Tile);
            g.DrawImage(design.Images.GroupContainerTopMiddle, new Rectangle(0, 0, this.Width - design.Images.GroupContainerTopRight.Width - w, design.Images.GroupContainerTopMiddle.Height), 0, 0, design.Images.GroupContainerTopMiddle.Width, design.Images.GroupContainerTopMiddle.Height, GraphicsUnit.Pixel, imgAttr);

            // Each edge gets two lines: an inner border one pixel in, then the outer border on the
            // last pixel.
            g.DrawLine(design.TabPanelInnerBorder, this.Width - w - 2, design.Images.GroupContainerTopRight.Height, this.Width - w - 2, this.Height - 2);
            g.DrawLine(design.TabPanelInnerBorder, 0, this.Height - 2, this.Width - w - 2, this.Height - 2);

            g.DrawLine(design.TabPanelBorder, this.Width - w - 1, design.Images.GroupContainerTopRight.Height, this.Width - w - 1, this.Height - 1);
            g.DrawLine(design.TabPanelBorder, 0, this.Height - 1, this.Width - w - 1, this.Height - 1);

            g.DrawImage(design.Images.GroupContainerTopRight, this.Width - w - design.Images.GroupContainerTopRight.Width, 0, design.Images.GroupContainerTopRight.Width, design.Images.GroupContainerTopRight.Height);

            // The button's rectangle is set here, and the click and hover code reads the value
            // from the last paint.
            addTabRect.X = 4;
            addTabRect.Y = 3;
            addTabRect.Width = 70;
            addTabRect.Height = 17;
            if (design.Images.NewTabMiddle.HasActiveImage())
            {
                // The middle image is stretched between the left and right cap images. With left
                // cap width L and right cap width R, it runs from x 4 + L to 74 - R.
                g.DrawImage(design.Images.NewTabMiddle.Image, new Rectangle(addTabRect.X + design.Images.NewTabLeft.Image.Width, addTabRect.Y, addTabRect.Right - addTabRect.X - design.Images.NewTabLeft.Image.Width - design.Images.NewTabRight.Image.Width, design.Images.NewTabMiddle.Image.Height), 0, 0, design.Images.NewTabMiddle.Image.Width, design.Images.NewTabMiddle.Image.Height, GraphicsUnit.Pixel, imgAttr);
                g.DrawImage(design.Images.NewTabLeft.Image, new Rectangle(addTabRect.X, addTabRect.Y, design.Images.NewTabLeft.Image.Width, design.Images.NewTabLeft.Image.Height));
                g.DrawImage(design.Images.NewTabRight.Image, new Rectangle(addTabRect.Right - design.Images.NewTabRight.Image.Width, addTabRect.Y, design.Images.NewTabRight.Image.Width, design.Images.NewTabRight.Image.Height));
            }

            g.DrawImage(design.Images.NewTabIcon, addTabRect.X + 4, addTabRect.Y + 2, design.Images.NewTabIcon.Width, design.Images.NewTabIcon.Height);
            g.DrawString("New Tab", design.Font, design.ActiveBrush, addTabRect.X + 4 + design.Images.NewTabIcon.Width, addTabRect.Y + 2);

            if (design.Images.TabOverflow.HasActiveImage())
            {
                if (showTabList)
                    g.DrawImage(design.Images.TabOverflow.Image, tabListRect);
            }

            foreach (Tab t in Tabs)
            {
                t.Draw(g);
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// Gives each tab its bounds from left to right. Tabs that would pass the overflow button
        /// are hidden, and their bounds keep going past it off screen.
        /// </summary>
        private void MeasureTabs()
        {
            // A single tab is always visible and has no close button, so the last tab cannot be
            // closed from the strip.
            if (Tabs.Count == 1)
            {
                Tabs[0].Visible = true;
                Tabs[0].HasCloseButton = false;

                Tabs[0].Bounds = new Rectangle(tabStartX, 3, tabWidth + Tabs[0].SlaveTabs.Count * 19, 18);
            }
            else
            {
                tabWidth = 140;
                showTabList = false;

                int x = tabStartX;

                for (int i = 0; i < Tabs.Count; i++)
                {
                    Tabs[i].Visible = true;
                    Tabs[i].HasCloseButton = true;

                    Tabs[i].Bounds = new Rectangle(x, 3, tabWidth + Tabs[i].SlaveTabs.Count * 19, 18);
                    // Each tab starts one pixel before the end of the last, so their borders
                    // overlap. Two plain tabs sit at x 76 and 215.
                    x += Tabs[i].Bounds.Width - 1;

                    // Checks whether the next tab still fits. With a panel 700 wide the limit is
                    // 655: after four plain tabs x is 632, and a fifth would end at 772, so tabs
                    // from index 4 on are hidden.
                    if (i < Tabs.Count - 1 && x + tabWidth + Tabs[i + 1].SlaveTabs.Count * 19 > tabListRect.Left)
                    {
                        showTabList = true;
                        for (int j = i + 1; j < Tabs.Count; j++)
                        {
                            Tabs[j].Visible = false;
                            Tabs[j].HasCloseButton = true;
                            Tabs[j].Bounds = new Rectangle(x, 3, tabWidth + Tabs[j].SlaveTabs.Count * 19, 18);
                            x += Tabs[j].Bounds.Width - 1;
                        }
                        break;
                    }
                }
            }
            this.Invalidate();
        }

        /// <summary>
        /// The overflow button is 42 by 15, placed 45 pixels in from the right edge. When a resize
        /// pushes the active master tab into overflow, that tab moves to the front so it stays
        /// visible.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            tabListRect = new Rectangle(this.Width - 45, 6, 42, 15);
            MeasureTabs();

            Tab t;

            if (activeTab is Tab)
                t = activeTab as Tab;
            else
                t = activeMasterTab;

            if (t != null && !t.Visible)
            {
                Tabs.Remove(t);
                Tabs.Insert(0, t);

                MeasureTabs();
            }

            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Maps a view type to its view. The chart is the default, and a missing map also falls
        /// back to the chart.
        /// </summary>
        internal void setViewAreaBounds(ViewType viewType)
        {
            DataView.DataView dataView = ChartView;
            switch (viewType)
            {
                case ViewType.Table:
                    dataView = TableView;
                    break;
                case ViewType.Map:
                    if (MapView != null)
                        dataView = MapView;
                    break;
                default:
                    break;
            }
            setViewAreaBounds(dataView);
        }

        /// <summary>
        /// Lays out the status bar and one data view below the ribbon row. The find box, while
        /// visible, pushes both down 25 pixels and takes 25 from the view's height. A null view is
        /// ignored.
        /// </summary>
        internal void setViewAreaBounds(DataView.DataView dataView)
        {
            if (dataView == null)
                return;

            int findControlChange = 0;
            int findControlChange2 = 0;
            if (IsFindControlVisible)
            {
                findControlChange = 25;
                findControlChange2 = -25;
                ribbonStatusbar.SetBounds(design.ToolBarPadding, design.Images.GroupContainerTopLeft.Height + 2 * design.ToolBarPadding + design.ToolBarHeight + 25,
                Width - 3 - 2 * design.ToolBarPadding, ribbonStatusbar.Height);
            }
            else
            {
                ribbonStatusbar.SetBounds(design.ToolBarPadding, design.Images.GroupContainerTopLeft.Height + 2 * design.ToolBarPadding + design.ToolBarHeight,
                Width - 3 - 2 * design.ToolBarPadding, ribbonStatusbar.Height);
            }

            // Only a view in Dock size mode is given bounds and anchored on all sides. Any other
            // mode keeps its own bounds and is anchored top and left.
            if (dataView.SizeMode == DataView.DataView.SizeModes.Dock)
            {
                // Only the table is placed below a visible status bar. Chart and map start right
                // under the ribbon row whatever the bar's visibility.
                if (ribbonStatusbar.Visible && dataView is TableView)
                    dataView.SetBounds(0, design.Images.GroupContainerTopLeft.Height + 3 * design.ToolBarPadding + design.ToolBarHeight + ribbonStatusbar.Height + findControlChange, Width - 4, Height - design.Images.GroupContainerTopLeft.Height - 3 * design.ToolBarPadding - design.ToolBarHeight - 2 - ribbonStatusbar.Height + findControlChange2);
                else
                    dataView.SetBounds(0, design.Images.GroupContainerTopLeft.Height + 2 * design.ToolBarPadding + design.ToolBarHeight + findControlChange, Width - 4, Height - design.Images.GroupContainerTopLeft.Height - 2 * design.ToolBarPadding - design.ToolBarHeight - 2 + findControlChange2);

                dataView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            }
            else
                dataView.Anchor = AnchorStyles.Top | AnchorStyles.Left;
        }

        /// <summary>
        /// The find box is created once and reused until HideFindControl drops it. ChartView can
        /// ask it to clear its text or to search again.
        /// </summary>
        public void ShowFindControl()
        {
            if (findControl == null)
            {
                findControl = new FindControl();
                findControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                // Placed one padding below the ribbon row. setViewAreaBounds moves the status bar
                // down 25 pixels to make room for it.
                findControl.Location = new Point(design.ToolBarPadding, design.Images.GroupContainerTopLeft.Height + 3 * design.ToolBarPadding + design.ToolBarHeight);
                findControl.Size = new Size(Width - 3 - 2 * design.ToolBarPadding, ribbonStatusbar.Height);
                findControl.SearchTextChanged += findControl_SearchTextChanged;
                findControl.PreviousMatchRequested += findControl_PreviousMatchRequested;
                findControl.NextMatchRequested += findControl_NextMatchRequested;
                findControl.CloseRequested += findControl_CloseRequested;
                findControl.VisibleChanged += findControl_VisibleChanged;
                ChartView.CleanFindControl += cleanFindControl;
                ChartView.RefindFindControl += reFind;
            }
            findControl.Visible = true;
            Controls.Add(findControl);
            // Re-lays the current view. The other views follow through the find box's
            // VisibleChanged handler.
            setViewAreaBounds(view);
            PerformLayout();
            findControl.Focus();
        }

        /// <summary>
        /// Runs the current search text again, for example after the view or the chart's content
        /// changes.
        /// </summary>
        private void reFind()
        {
            findControl_SearchTextChanged(findControl.GetFindString());
        }

        private void cleanFindControl()
        {
            findControl.ResetText();
        }

        void findControl_VisibleChanged(object sender, EventArgs e)
        {
            setViewAreaBounds(ChartView);
            setViewAreaBounds(TableView);
            setViewAreaBounds(MapView);
        }

        /// <summary>
        /// Runs the search on the current view and shows the selected match's name and its
        /// position. The index from GetSelectedMatch is 0-based, so the first of 5 matches is shown
        /// as 1 and 5. Any exception clears the search text.
        /// </summary>
        void findControl_SearchTextChanged(string param)
        {
            try
            {
                switch (view)
                {
                    case ViewType.Table:
                        TableView.SetSearchString(param);
                        findControl.SetCounterLabelValue(TableView.GetSelectedMatch() + 1, TableView.GetMatchCount());
                        findControl.SetItemSelectedName(TableView.GetHighlightedSelected());
                        break;
                    case ViewType.Chart:
                        findControl.SetItemSelectedName(ChartView.SetSearchString(param));
                        findControl.SetCounterLabelValue(ChartView.GetSelectedMatch() + 1, ChartView.GetMatchCount());
                        break;
                    case ViewType.Map:
                        // MapView is not null here, because the View setter refuses Map when no
                        // map exists.
                        findControl.SetItemSelectedName(MapView.SetSearchString(param));
                        findControl.SetCounterLabelValue(MapView.GetSelectedMatch() + 1, MapView.GetMatchCount());
                        break;
                    default: break;
                }
            }
            catch
            {
                cleanFindControl();
            }

        }

        /// <summary>
        /// Steps back through the current view's matches and shows the new position and the name of
        /// the selected match.
        /// </summary>
        void findControl_PreviousMatchRequested()
        {
            switch (view)
            {
                case ViewType.Table:
                    TableView.SelectPreviousMatch();
                    findControl.SetCounterLabelValue(TableView.GetSelectedMatch() + 1, TableView.GetMatchCount());
                    findControl.SetItemSelectedName(TableView.GetHighlightedSelected());

                    break;
                case ViewType.Chart:
                    findControl.SetItemSelectedName(ChartView.SelectPreviousMatch());
                    findControl.SetCounterLabelValue(ChartView.GetSelectedMatch() + 1, ChartView.GetMatchCount());
                    break;
                case ViewType.Map:
                    findControl.SetItemSelectedName(MapView.SelectPreviousMatch());
                    findControl.SetCounterLabelValue(MapView.GetSelectedMatch() + 1, MapView.GetMatchCount());
                    break;
                default: break;
            }

        }

        /// <summary>
        /// Steps forward through the current view's matches and refreshes the counter and the
        /// selected name.
        /// </summary>
        void findControl_NextMatchRequested()
        {
            switch (view)
            {
                case ViewType.Table:
                    TableView.SelectNextMatch();
                    findControl.SetCounterLabelValue(TableView.GetSelectedMatch() + 1, TableView.GetMatchCount());
                    findControl.SetItemSelectedName(TableView.GetHighlightedSelected());

                    break;
                case ViewType.Chart:
                    findControl.SetItemSelectedName(ChartView.SelectNextMatch());
                    findControl.SetCounterLabelValue(ChartView.GetSelectedMatch() + 1, ChartView.GetMatchCount());
                    break;
                case ViewType.Map:
                    findControl.SetItemSelectedName(MapView.SelectNextMatch());
                    findControl.SetCounterLabelValue(MapView.GetSelectedMatch() + 1, MapView.GetMatchCount());
                    break;
                default: break;
            }

        }

        void findControl_CloseRequested(object param)
        {
            HideFindControl();
        }

        /// <summary>
        /// Clears the searches, unhooks the chart's requests, hides the box and re-lays the view.
        /// The reference is dropped, so the next ShowFindControl builds a new box with fresh
        /// handlers.
        /// </summary>
        public void HideFindControl()
        {
            TableView.SetSearchString("");
            if (view == ViewType.Chart)
                ChartView.SetSearchString("");
            if (MapView != null)
                MapView.SetSearchString("");

            cleanFindControl();
            ChartView.CleanFindControl -= cleanFindControl;
            ChartView.RefindFindControl -= reFind;

            findControl.Visible = false;
            setViewAreaBounds(view);
            PerformLayout();
            findControl = null;
        }


        /// <summary>
        /// True only while a find box exists and is shown. setViewAreaBounds uses it to decide on
        /// the 25-pixel shift.
        /// </summary>
        public bool IsFindControlVisible
        {
            get
            {
                return findControl != null && findControl.Visible;
            }
        }

    }
}
