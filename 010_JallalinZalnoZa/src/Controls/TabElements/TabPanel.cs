/*
 * A WinForms panel that shows a strip of session tabs above a set of ribbons and the chart, table
 * and, when licensed, map data views. It follows SessionManager: session insert and remove events
 * create or drop Tab objects. Assigning ActiveTab raises ActiveTabChanged, and the panel's own
 * handler then restores that tab's view, moves the data manager and chart configuration
 * subscriptions to it, and refreshes the status bar. MeasureTabs computes tab bounds and OnPaint
 * draws them; the mouse handlers hit-test those bounds to select, close, rename, reorder by
 * dragging, or merge one tab into another as a sub tab. An optional find control sits above the
 * data view and shifts the layout that setViewAreaBounds computes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Jallalin.ZalnoZa;
using Jallalin.ZalnoZa.DataView;
using Jallalin.ZalnoZa.DataView.ChartTypes;
using Jallalin.ZalnoZa.DataView.MapEssentials;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Gui;
using Jallalin.ZalnoZa.Gui.CbScript;
using Jallalin.ZalnoZa.Gui.RibbonElements;
using Jallalin.ZalnoZa.Design.DesignLibraries;
using Jallalin.ZalnoZa.Package;
using Jallalin.ZalnoZa.IO;
using Jallalin.ZalnoZa.Feedback;
using ERROR = Jallalin.ZalnoZa.Feedback.ErrorCatcher;
using FILE = WelleLia.FileControl.FilePath;
using Jallalin.ZalnoZa.Document;
using Jallalin.ZalnoZa.Properties;

namespace Jallalin.ZalnoZa.Controls.TabElements
{
    // ReSharper disable once InconsistentNaming
    internal class TabPanel : Panel
    {
        /// <summary>
        /// Backing field for View. It starts as Chart to match ChartView, which the constructor
        /// creates with Active = true.
        /// </summary>
        private ViewType view = ViewType.Chart;
        /// <summary>
        /// The first panel constructed registers itself here. CreateTabPanel replaces it
        /// unconditionally.
        /// </summary>
        private static TabPanel mainInstance;

        /// <summary>
        /// Raised by the ActiveTab setter after the new tab is stored, so handlers can read
        /// activeTab. The constructor subscribes ribbonChart first and then this panel's own
        /// TabPanel_ActiveTabChanged.
        /// </summary>
        internal event ActiveTabChangedHandler ActiveTabChanged;
        /// <summary>
        /// Relays changes from the chart configuration of whichever tab is active.
        /// onChartConfigurationChanged is moved from one configuration to the next on every tab
        /// switch.
        /// </summary>
        internal event ChartConfigurationChangedHandler ActiveChartConfigurationChanged;

        /// <summary>
        /// Raised by the View setter only when the view really changes and the switch is allowed.
        /// </summary>
        internal event ViewTypeChangedHandler ViewTypeChanged;

        /// <summary>
        /// Anchored to the right edge. The three view ribbons are sized to end just left of it.
        /// </summary>
        private readonly RibbonFixed ribbonFixed;

        private readonly RibbonStatusbar ribbonStatusbar;

        /// <summary>
        /// ribbonChart, ribbonTable and ribbonMap share the same bounds. The View setter keeps
        /// exactly one of them visible.
        /// </summary>
        private readonly RibbonChart ribbonChart;

        private readonly RibbonTable ribbonTable;

        private readonly RibbonMap ribbonMap;

        /// <summary>
        /// Null until ShowFindControl is called, and set back to null by HideFindControl. A new
        /// instance is therefore built each time it is shown after a hide.
        /// </summary>
        private FindControl findControl;

        /// <summary>
        /// Base width of a tab in pixels. MeasureTabs adds 19 px for each sub tab and sets this
        /// back to 140 when laying out several tabs.
        /// </summary>
        private int tabWidth = 140;
        /// <summary>
        /// X of the first tab, placed just right of the New Tab button, which OnPaint puts at x 4
        /// with width 70 (ending at 74).
        /// </summary>
        private readonly int tabStartX = 76;

        /// <summary>
        /// Display order, left to right. Tabs that do not fit are kept in the list but marked
        /// invisible by MeasureTabs and listed by OpenOverflow.
        /// </summary>
        internal List<Tab> Tabs { get; set; } = new List<Tab>();

        /// <summary>
        /// Set to a fixed rectangle on every OnPaint, so mouse hit tests against it only work after
        /// the first paint.
        /// </summary>
        private Rectangle addTabRect;
        /// <summary>
        /// Set by OnSizeChanged to a 42x15 area 45 px from the right edge. MeasureTabs hides every
        /// tab whose right edge would pass its Left.
        /// </summary>
        private Rectangle tabListRect;
        /// <summary>
        /// Set by MeasureTabs when at least one tab overflows. OnPaint draws the overflow button
        /// only while it is true.
        /// </summary>
        private bool showTabList;
        private readonly TabDesign design;

        /// <summary>
        /// Slot i is true while the automatic name "Tab i+1" is in use. AddTab takes the lowest
        /// free slot and CloseTab frees it. Once all 100 slots are taken, new tabs keep their given
        /// name.
        /// </summary>
        private readonly bool[] tabNames = new bool[100];

        /// <summary>
        /// Data manager of the active tab's session. Its ValidationChanged and StatusChanged events
        /// feed the status bar, and the subscriptions move with each tab switch.
        /// </summary>
        private DataManager dataManager;

        /// <summary>
        /// Either a top-level Tab or a TabSlave. When it is a slave, activeMasterTab holds its
        /// parent Tab.
        /// </summary>
        private TabBase activeTab;
        // ReSharper disable once InconsistentNaming
        private TextBox tbName;
        /// <summary>
        /// Set while a drag hovers in the gap next to a neighbour. mergingTab is the dragged tab
        /// and mergingToTab is the neighbour it would join. OnMouseUp acts on the pair and then
        /// clears both.
        /// </summary>
        private Tab mergingTab;
        private Tab mergingToTab;
        /// <summary>
        /// True after a left press on a visible tab body, which starts drag handling in
        /// OnMouseMove. OnMouseUp and OnMouseLeave clear it.
        /// </summary>
        private bool mouseDown;

        /// <summary>
        /// Builds every child control before AddTab(true). Tabs are only appended in
        /// Instance_SessionAdded, which runs the ActiveTab setter and, through it, the View setter
        /// that touches the ribbons and views. The session event subscriptions must therefore exist
        /// before the first tab is requested. The rename box is created after that first tab, which
        /// is why the ActiveTab setter checks tbName for null.
        /// </summary>
        internal TabPanel()
        {
            SetDoubleBuffered();
            // Keeps the first panel as the shared instance. A later panel built this way does not
            // replace it.
            if (mainInstance == null)
                mainInstance = this;

            design = DesignLibrary.TabDesign;

            // Tabs are created and dropped in response to these SessionManager events rather than
            // directly by AddTab(bool).
            SessionManager.Instance.SessionInserted += Instance_SessionAdded;
            SessionManager.Instance.SessionRemoved += Instance_SessionRemoved;
            SessionManager.Instance.SessionMoved += Instance_SessionMoved;
            // Initial size. The children below are positioned against this size and use anchors to
            // follow later resizes.
            Size = new Size(700, 700);

            ribbonStatusbar = new RibbonStatusbar();
            // Places the status bar one padding below the ribbon row: top = header image height +
            // 2 * padding + toolbar height. Its width leaves padding on both sides and 3 px for
            // the border lines drawn in OnPaint.
            ribbonStatusbar.SetBounds(design.ToolBarPadding, design.Images.GroupContainerTopLeft.Height + 2 * design.ToolBarPadding + design.ToolBarHeight, Width - 3 - 2 * design.ToolBarPadding, ribbonStatusbar.Height);
            ribbonStatusbar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ribbonStatusbar.Visible = false;
            // The status bar's height is part of the table view's layout, so showing or hiding it
            // requires a relayout of every view.
            ribbonStatusbar.VisibleChanged += ribbonStatusbar_VisibleChanged;
            Controls.Add(ribbonStatusbar);

            ChartView = new ChartView {Active = true};
            // All three views share one state handler, which only forwards the state of the view
            // currently on screen.
            ChartView.DataViewStateChanged += chartView_DataViewStateChanged;
            setViewAreaBounds(ChartView);
            Controls.Add(ChartView);

            TableView = new TableView {Active = false};
            TableView.DataViewStateChanged += chartView_DataViewStateChanged;
            setViewAreaBounds(TableView);
            Controls.Add(TableView);

            // The map view is created only when the license allows it. Everywhere else it is
            // treated as optional, and the View setter refuses to switch to Map while it is null.
            if (UserLicense.Instance.Map)
            {
                try
                {
                    MapView = new MapView {Active = false};
                    MapView.DataViewStateChanged += chartView_DataViewStateChanged;
                    setViewAreaBounds(MapView);
					Controls.Add(MapView);
                }
                catch
                {
                    // Any failure while building or adding the map view leaves it null, so the
                    // panel continues with chart and table only.
                    MapView = null;
                }
            }

            // The view selector sits at the left of the ribbon row. The three view ribbons start
            // one padding to the right of its Right edge.
            var ribbonViewSelect = new RibbonViewSelect
            {
                Left = design.ToolBarPadding,
                Top = design.Images.GroupContainerTopLeft.Height + design.ToolBarPadding,
                Anchor = AnchorStyles.Top | AnchorStyles.Left
            };
            Controls.Add(ribbonViewSelect);

            ribbonFixed = new RibbonFixed();
            // Right-aligned: the left edge equals Width minus the ribbon's own width, the padding,
            // and the 3 px border.
            ribbonFixed.Left = Width - ribbonFixed.Width - design.ToolBarPadding - 3;
            ribbonFixed.Top = design.Images.GroupContainerTopLeft.Height + design.ToolBarPadding;
            ribbonFixed.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            Controls.Add(ribbonFixed);

            // Fills the space between the view selector and ribbonFixed. For example, with padding
            // 4, selector Right 60 and ribbonFixed.Left 600, it starts at 64 and is 600 - 8 - 60 =
            // 532 wide, ending 4 px before ribbonFixed.
            ribbonTable = new RibbonTable
            {
                Left = design.ToolBarPadding + ribbonViewSelect.Right,
                Top = design.Images.GroupContainerTopLeft.Height + design.ToolBarPadding,
                Width = ribbonFixed.Left - design.ToolBarPadding * 2 - ribbonViewSelect.Right,
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                Visible = false
            };
            Controls.Add(ribbonTable);

            // Same bounds as ribbonTable. This ribbon is the only one left visible at start,
            // matching the initial Chart view.
            ribbonChart = new RibbonChart
            {
                Left = design.ToolBarPadding + ribbonViewSelect.Right,
                Top = design.Images.GroupContainerTopLeft.Height + design.ToolBarPadding,
                Width = ribbonFixed.Left - design.ToolBarPadding * 2 - ribbonViewSelect.Right,
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right
            };

            Controls.Add(ribbonChart);

            // Same bounds again, hidden until View becomes Map.
            ribbonMap = new RibbonMap
            {
                Left = design.ToolBarPadding + ribbonViewSelect.Right,
                Top = design.Images.GroupContainerTopLeft.Height + design.ToolBarPadding,
                Width = ribbonFixed.Left - design.ToolBarPadding * 2 - ribbonViewSelect.Right,
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                Visible = false
            };
            Controls.Add(ribbonMap);

            // Multicast order: the chart ribbon's handler runs before the panel's own
            // TabPanel_ActiveTabChanged on each change.
            ActiveTabChanged += ribbonChart.TabPanel_ActiveTabChanged;
            ActiveTabChanged += TabPanel_ActiveTabChanged;

            // Requests a fresh first tab, either from a template or as an empty session; see
            // AddTab(bool, List).
            AddTab(true);

            addTextBox();
            // Lays out whatever tabs the session events have added so far.
            MeasureTabs();
        }


        /// <summary>
        /// Double buffering lets OnPaint, which redraws the whole strip on almost every mouse move,
        /// draw off screen first and so reduces flicker.
        /// </summary>
        private void SetDoubleBuffered()
        {
            DoubleBuffered = true;
        }

        /// <summary>
        /// Shared by all three views. A view reports its state to the status bar only when it is
        /// the one currently shown, so views working in the background cannot overwrite the status
        /// bar.
        /// </summary>
        private void chartView_DataViewStateChanged(DataView.DataView source, DataViewStates state)
        {
            if (View == ViewType.Chart && source is ChartView)
            {
                setRibbonStatusbarDataViewState(state);
            }
            else if (View == ViewType.Map && source is MapView)
            {
                setRibbonStatusbarDataViewState(state);
            }
            else if (View == ViewType.Table && source is TableView)
            {
                setRibbonStatusbarDataViewState(state);
            }
        }

        /// <summary>
        /// Always builds a new panel and makes it the shared instance, even if one already exists.
        /// </summary>
        internal static void CreateTabPanel()
        {
            mainInstance = new TabPanel();
        }

        /// <summary>
        /// Returns the shared panel, or null before any panel has been constructed.
        /// </summary>
        internal static TabPanel MainInstance
        {
            get
            {
                if (mainInstance != null)
                    return mainInstance;
                return null;
            }
        }

        /// <summary>
        /// Null when the license lacks maps or when building the map view failed.
        /// </summary>
        internal MapView MapView { get; set; }

        /// <summary>
        /// The active tab's chart configuration, assigned in TabPanel_ActiveTabChanged together
        /// with the onChartConfigurationChanged subscription.
        /// </summary>
        internal ChartConfiguration ActiveChartConfiguration { get; private set; } = null;

        /// <summary>
        /// Switches the visible ribbon and the active data view, and stores the view on the active
        /// tab so that switching back to the tab restores it. The setter needs an active tab to
        /// exist. A request for Map without a map view is ignored without raising ViewTypeChanged.
        /// The ActiveViewChanged calls at the end still run on every assignment, including a
        /// repeated or refused value.
        /// </summary>
        internal ViewType View
        {
            get { return view; }
            set
            {
                if (view != value)
                {
                    if (value == ViewType.Map && MapView == null)
                        return;
                    view = value;
                    // Stores the choice on the tab. TabPanel_ActiveTabChanged reads it back
                    // through tab.ActiveView.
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
                            // Reruns the current search so the find counter reflects the table's
                            // matches rather than those of the previous view.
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
                    }

                    // The status bar shows the new view's state right away, because
                    // chartView_DataViewStateChanged only forwards later changes.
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
                        // The table reports no state of its own here, so the status bar is set to
                        // Idle. The table is then re-laid out, since it is the only view whose
                        // bounds depend on the status bar (see setViewAreaBounds).
                        setRibbonStatusbarDataViewState(DataViewStates.Idle);
                        setViewAreaBounds(TableView);
                    }

                    if (view != ViewType.Chart)
                    {
                        // Stops chart drawing while the chart is not shown.
                        ChartView.AbortDrawer();
                    }

                    // Raised after the visibility and status bar updates, so handlers see the
                    // final state.
                    ViewTypeChanged?.Invoke(view);

                }
                // Notifies every view on each assignment, even when the view did not change.
                TableView.ActiveViewChanged();
                ChartView.ActiveViewChanged();
                MapView?.ActiveViewChanged();
            }
        }

        internal ChartView ChartView { get; }

        internal TableView TableView { get; }

        /// <summary>
        /// Parent Tab of the active sub tab. It is null while a top-level Tab is active.
        /// </summary>
        private Tab activeMasterTab;

        /// <summary>
        /// Moves the IsActive highlight from the previous master to the new one. Null clears it,
        /// and assigning the same tab does nothing.
        /// </summary>
        public Tab ActiveMasterTab
        {
            get { return activeMasterTab; }
            set
            {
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
        /// Activates a Tab or a TabSlave. A Tab clears ActiveMasterTab, while a slave makes its
        /// parent the master and highlights it. The value must not be null, because IsLayerActive
        /// is set on it. An open rename box is hidden, since it belongs to the previous tab.
        /// Re-assigning the current tab raises nothing.
        /// </summary>
        public TabBase ActiveTab
        {
            get { return activeTab; }
            set
            {
                if (activeTab != value)
                {
                    // Only a top-level Tab is de-highlighted here. A previous slave's parent loses
                    // its highlight through the ActiveMasterTab assignment below.
                    if (activeTab != null && activeTab is Tab)
                    {
                        (activeTab as Tab).IsActive = false;
                    }

                    if (value is Tab)
                    {
                        ActiveMasterTab = null;
                    }
                    else if (value is TabSlave)
                    {
                        ActiveMasterTab = (value as TabSlave).Parent;
                    }

                    if (tbName != null)
                    {
                        if (tbName.Visible)
                        {
                            tbName.Visible = false;
                        }
                    }

                    activeTab = value;
                    activeTab.IsLayerActive = true;

                    // Repaints the strip before subscribers react to the change.
                    Invalidate();

                    ActiveTabChanged?.Invoke(activeTab);
                }
            }
        }

        /// <summary>
        /// Commits the rename box text to the session of the top-level tab that owns the active
        /// tab. When a sub tab is active, its master's session is renamed. Both Enter and focus
        /// loss reach this method.
        /// </summary>
        private void changeSessionName()
        {
            Tab tab;

            if (activeTab is Tab)
                tab = activeTab as Tab;
            else
                tab = activeMasterTab;

            tab.Session.Name = tbName.Text;
            tbName.Visible = false;
        }

        private void tb_LostFocus(object sender, EventArgs e)
        {
            changeSessionName();
        }

        /// <summary>
        /// Escape is caught at panel level and handled as if it were pressed in the rename box: the
        /// session name is restored and the box hidden, even if the box was not open. Returning
        /// true keeps Escape from reaching other handlers.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                tb_KeyDown(tbName, new KeyEventArgs(keyData));
                return true; // Indicate that the key press has been handled
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Makes the panel treat Escape as an input key, so key events receive it instead of the
        /// dialog handling.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                return true;  // Ensure KeyDown event is triggered
            }
            return base.IsInputKey(keyData);
        }



        private void tb_KeyDown(object sender, KeyEventArgs e)
        {
            // Check if the pressed key is Enter or Return
            if (e.KeyCode == Keys.Return)
            {
                changeSessionName();
                // Stops the Enter key from going on to the single-line TextBox after the rename
                // has been committed.
                e.SuppressKeyPress = true;
            }
            // Check if the pressed key is ESC
            else if (e.KeyCode == Keys.Escape)
            {
                // Escape discards the edit: the box is refilled with the current session name and
                // hidden, without changing the session.
                Tab tab;

                if (activeTab is Tab)
                    tab = activeTab as Tab;
                else
                    tab = activeMasterTab;


                tbName.Text = tab.Session.Name;
                tbName.Visible = false;
            }
        }

        /// <summary>
        /// Creates the hidden inline rename box in the design font at size 7. OnMouseDoubleClick
        /// positions it over a tab and shows it.
        /// </summary>
        private void addTextBox()
        {
            tbName = new TextBox
            {
                Font = new Font(design.Font.FontFamily, 7),
                Multiline = false,
                Visible = false
            };
            tbName.KeyDown += tb_KeyDown;
            tbName.LostFocus += tb_LostFocus;
            Controls.Add(tbName);
        }

        private delegate void ribbonStatusbarLoadingStateHandler(DataManagerStatus loadingState, float progress);
        /// <summary>
        /// Data manager events can come from another thread. In that case the call is re-posted to
        /// the UI thread with BeginInvoke, which returns without waiting, and it runs again there.
        /// The loading state is mirrored on both the status bar and ribbonFixed.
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
        /// Same thread marshalling as setRibbonStatusbarLoadingStatus, for the validation state.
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
        /// Same thread marshalling, for the data view state shown in the status bar.
        /// </summary>
        private void setRibbonStatusbarDataViewState(DataViewStates dataViewState)
        {
            if (ribbonStatusbar.InvokeRequired)
            {
                ribbonStatusbar.BeginInvoke(new setRibbonStatusbarDataViewStateHandler(setRibbonStatusbarDataViewState), dataViewState);
                return;
            }
            ribbonStatusbar.DataViewState = dataViewState;
        }

        /// <summary>
        /// Runs on every tab switch, after ActiveTab has been stored. The order matters: first
        /// restore the tab's view, clear a visible search, then detach from the old data manager
        /// and configuration before attaching to the new ones. The current status is pushed to the
        /// status bar right away, because no event arrives until the next change. UseTopCount
        /// carries over: if the old data manager had it on, the new one is switched on. With no
        /// previous manager it is set to false.
        /// </summary>
        private void TabPanel_ActiveTabChanged(TabBase tab)
        {
            bool useTopCount = false;

            // Uses the tab's own stored view. This can refuse Map when no map view exists.
            View = tab.ActiveView;

            if (IsFindControlVisible)
                cleanFindControl();

            if (dataManager != null)
            {
                dataManager.ValidationChanged -= dataManager_ValidationChanged;
                dataManager.StatusChanged -= dataManager_OnStatusChanged;
                useTopCount = dataManager.UseTopCount;
            }

            if (ActiveChartConfiguration != null)
            {
                ActiveChartConfiguration.ChartConfigurationChanged -= onChartConfigurationChanged;
            }

            // Reads the field instead of the parameter. Both refer to the same tab, because the
            // event is raised after the assignment.
            dataManager = activeTab.Session.DataManager;
            ActiveChartConfiguration = activeTab.ChartConfiguration;

            if (dataManager != null)
            {
                dataManager.ValidationChanged += dataManager_ValidationChanged;
                dataManager.StatusChanged += dataManager_OnStatusChanged;

                setRibbonStatusbarValidationState(dataManager.ValidationState);
                setRibbonStatusbarLoadingStatus(dataManager.Status, dataManager.Progress);

                dataManager.UseTopCount = useTopCount;
            }

            if (ActiveChartConfiguration != null)
            {
                ActiveChartConfiguration.ChartConfigurationChanged += onChartConfigurationChanged;
            }
        }

        private void onChartConfigurationChanged(ChartConfigurationChangedType change)
        {
            ActiveChartConfigurationChanged?.Invoke(change);
        }

        /// <summary>
        /// The source must be a DataManager, since its Progress is read through a cast.
        /// </summary>
        private void dataManager_OnStatusChanged(object source, DataManagerStatus status)
        {
            setRibbonStatusbarLoadingStatus(status, ((DataManager)source).Progress);
        }

        private void dataManager_ValidationChanged(object source, ValidationState validationState)
        {
            setRibbonStatusbarValidationState(validationState);
        }

        /// <summary>
        /// Showing or hiding the status bar changes the space left for the views, so all three are
        /// re-laid out. A null MapView is ignored by setViewAreaBounds.
        /// </summary>
        private void ribbonStatusbar_VisibleChanged(object sender, EventArgs e)
        {
            setViewAreaBounds(ChartView);
            setViewAreaBounds(TableView);
            setViewAreaBounds(MapView);
        }

        private void Instance_SessionMoved(Session session, int index)
        {
        }

        /// <summary>
        /// Removes the tab whose session was removed, but only while more than one tab exists; the
        /// last tab is never dropped here. If the removed tab was active, the right neighbour is
        /// activated, or the left one when the tab was last in the list. The neighbour's last
        /// selected sub tab is preferred. Example: with A, B, C and active B removed, C or its last
        /// selected sub tab becomes active. When the last tab is removed, i - 1 is valid because
        /// the count is at least 2.
        /// </summary>
        private void Instance_SessionRemoved(Session session)
        {
            if (Tabs.Count > 1)
            {
                for (int i = 0; i < Tabs.Count; i++)
                {
                    if (Tabs[i].Session == session)
                    {
                        if (Tabs[i].IsActive)
                        {
                            if ((i + 1) < Tabs.Count)
                            {
                                Tab tab = Tabs[i + 1];
                                TabBase tabBase = tab.GetLastSelected();

                                if (tabBase != null)
                                    ActiveTab = tabBase;
                                else
                                    ActiveTab = tab;

                            }
                            else
                            {
                                Tab tab = Tabs[i - 1];
                                TabBase tabBase = tab.GetLastSelected();

                                if (tabBase != null)
                                    ActiveTab = tabBase;
                                else
                                    ActiveTab = tab;
                            }
                        }
                        // Removes only the first tab matching the session.
                        Tabs.RemoveAt(i);
                        MeasureTabs();

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a Tab for a newly inserted session. Passed configurations (from a duplicate or a
        /// loaded file) are used when either configuration is present; otherwise the default
        /// constructor is used. The tab is always appended at the end of Tabs.
        /// </summary>
        private void Instance_SessionAdded(Session session, int index, ChartConfiguration chartConfiguration, MapConfiguration mapConfiguration, GeneralOptions generalOptions)
        {
            Tab tab;

            if (chartConfiguration != null || mapConfiguration != null)
            {
                tab = new Tab(session, chartConfiguration, mapConfiguration, generalOptions);
            }
            else
            {
                tab = new Tab(session);
            }

            // A new tab opens in the same view as the current tab, provided that tab's layer is
            // active.
            if (activeTab != null && activeTab.IsLayerActive)
                tab.ActiveView = activeTab.ActiveView;

            AddTab(tab);
        }

        /// <summary>
        /// Adds a sub tab to the top-level tab that owns the active tab. When a sub tab is active,
        /// its master is used.
        /// </summary>
        public void AddSlaveTab()
        {
            Tab tab;

            if (activeTab is Tab)
                tab = activeTab as Tab;
            else
                tab = ActiveMasterTab;

            AddSlaveTab(tab);
        }

        /// <summary>
        /// The previously selected sub tab drops from Selected back to Standard, so only the new
        /// one shows as selected. The tab grows by 19 px for the new sub tab, so the strip is
        /// measured again.
        /// </summary>
        public void AddSlaveTab(Tab tab)
        {
            TabBase lastSelected = tab.GetLastSelected();
            if (lastSelected != null && lastSelected.TabLayer.ActiveImage == EnumImage.Selected)
                lastSelected.TabLayer.ActiveImage = EnumImage.Standard;

            ActiveTab = tab.AddSlaveTab();
            MeasureTabs();
            Invalidate();
        }

        /// <summary>
        /// Does nothing unless the active tab is a sub tab.
        /// </summary>
        public void RemoveSlaveTab()
        {
            if (!(activeTab is TabSlave))
            {
                return;
            }

            RemoveSlaveTab(activeTab as TabSlave);
        }

        /// <summary>
        /// Picks the sub tab that now occupies the removed one's position. If the removed one was
        /// last, the new last is chosen. Example: with slaves s0, s1, s2, removing s2 gives pos 2,
        /// which is clamped to 1, so s1 is activated. Removing the only slave leaves pos -1, and
        /// the master itself becomes active.
        /// </summary>
        public void RemoveSlaveTab(TabSlave slaveTab)
        {
            var tab = slaveTab.Parent;

            // The position is read before removal, because removal shifts the list.
            int pos = tab.SlaveTabs.IndexOf(slaveTab);

            tab.RemoveSlaveTab(slaveTab);

            if (pos > tab.SlaveTabs.Count - 1)
            {
                pos = tab.SlaveTabs.Count - 1;
            }

            if (pos < 0)
            {
                ActiveMasterTab = null;
                ActiveTab = tab;
            }
            else
            {
                ActiveTab = tab.SlaveTabs[pos];
            }

            MeasureTabs();
            this.Invalidate();
        }

        /// <summary>
        /// Uses a throwaway list for load errors.
        /// </summary>
        internal void AddTab(bool newTab)
        {
            AddTab(newTab, new List<ItemDescriptor>());
        }

        /// <summary>
        /// Duplicate path (newTab false and an active session): clones the data manager, chart, map
        /// and general options into a new session. The placeholder name "Default tab" is replaced
        /// with a "Tab n" name by AddTab(Tab). New tab path: tries a template file per cube, the
        /// active cube first, then the compatible ones. Template load errors are appended to
        /// tabErrors. If no template opens, or anything throws, an empty session is inserted.
        /// newTab false without an active session also inserts an empty session.
        /// </summary>
        internal void AddTab(bool newTab, List<ItemDescriptor> tabErrors)
        {
            if (ActiveTab != null && ActiveTab.Session != null && !newTab)
            {
                Session newSession = new Session(ActiveTab.Session.DataManager.Clone());
                if (!newSession.CustomName)
                    newSession.Name = "Default tab";
                SessionManager.Instance.InsertSession(newSession, ActiveTab.ChartConfiguration.Clone(), ActiveTab.MapConfiguration.Clone(),
                    (GeneralOptions)ActiveTab.GeneralOptions.Clone());
            }
            else
            {
                if (newTab)
                {
                    try
                    {
                        List<int> cubesId = new List<int>(CubeAccess.GetCubeCompatability());
                        cubesId.Insert(0, UserLicense.Instance.ActiveCube.Id);

                        foreach (int cubeId in cubesId)
                        {
                            // The template name is built from the cube id, for example id 12 gives
                            // cbdef_12.red under SystemFiles/Templates in the user data folder.
                            string templateFile = FILE.CombineUserData("SystemFiles", "Templates", "cbdef_" + cubeId + ".red");
                            if (File.Exists(templateFile))
                            {
                                bool openSuccess = true;
                                try
                                {
                                    // Reported load errors do not count as failure; only an
                                    // exception does. The first template that opens ends the
                                    // method without inserting an empty session.
                                    List<ItemDescriptor> errors = FileHandler.OpenFile(templateFile, false);
                                    tabErrors.AddRange(errors);
                                }
                                catch
                                {
                                    openSuccess = false;
                                }

                                if (openSuccess)
                                    return;
                            }
                        }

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
        }

        internal void AddTab(Tab tab)
        {
            AddTab(tab, false);
        }

        /// <summary>
        /// Appends the tab and activates it unless suspend is set. It is measured first so its
        /// Visible flag is known. Placeholder names ("Default tab", non-custom names, or any name
        /// starting with "Tab ") are replaced with the lowest free slot name. Example: if slots 0
        /// and 1 are taken, the tab becomes "Tab 3" and slot 2 is marked. A newly activated tab
        /// that landed in the overflow is moved to the front so it is shown.
        /// </summary>
        internal void AddTab(Tab tab, bool suspend)
        {
            Tabs.Add(tab);
            if (!suspend)
                ActiveTab = tab;

            MeasureTabs();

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

            if (!suspend && !tab.Visible)
            {
                Tabs.Remove(tab);
                Tabs.Insert(0, tab);
                MeasureTabs();
            }

            // Refreshes the tab's data after it is in place and named.
            tab.RefreshData();

        }

        /// <summary>
        /// Frees the tab's name slot by parsing the number after "Tab ": "Tab 7" frees slot 6. A
        /// parse failure gives 0, and then no slot is freed. Removing the session can make
        /// Instance_SessionRemoved drop the tab and pick a new active tab. The Contains check at
        /// the end covers both that case and the case where the tab is still listed.
        /// </summary>
        public void CloseTab(Tab tab)
        {
            if (!tab.Session.CustomName && tab.Session.Name.StartsWith("Tab "))
            {
                int nr;
                int.TryParse(tab.Session.Name.Substring(4), out nr);
                if (nr > 0)
                    tabNames[nr - 1] = false;
            }

            SessionManager.Instance.RemoveSession(tab.Session);

            if (tbName != null)
            {
                if (tbName.Visible)
                {
                    if (tab == activeTab)
                    {
                        tbName.Visible = false;
                    }
                    else
                    {
                        // The rename box is editing a different tab, so it is moved over the
                        // active tab's new position. 18 px are kept free at the right for the
                        // close button.
                        tbName.SetBounds(
                            activeTab.Bounds.X + 5,
                            activeTab.Bounds.Y + 2,
                            activeTab.Bounds.Width - 5 - 18,
                            activeTab.Bounds.Height - 2);
                    }
                }
            }
            tab.Close();

            if (Tabs.Contains(tab))
            {
                Tabs.Remove(tab);

                // When the last tab has been closed, a fresh one is requested first. Tabs[0] below
                // then exists whenever the closed tab was still active.
                if (Tabs.Count == 0)
                    AddTab(true);

                if (activeTab == tab)
                    ActiveTab = Tabs[0];

                MeasureTabs();
            }
        }

        /// <summary>
        /// Replaces the panel's context menu with a list of the hidden tabs and opens it under the
        /// overflow button. Nothing is shown when every tab fits.
        /// </summary>
        public void OpenOverflow()
        {
            ContextMenu = new ContextMenu();

            foreach (Tab tab in Tabs)
            {
                if (!tab.Visible)
                {
                    MenuItem mi = new MenuItem(tab.Session.Name) { Tag = tab };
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
        /// Close all tabs except the one specified in the parameter "exceptTab"
        /// </summary>
        /// <param name="exceptTab"></param>
        public void CloseAllTabs(Tab exceptTab)
        {
            // Iterates backwards because CloseTab removes entries from Tabs. A null exceptTab
            // closes every tab.
            for (int i = Tabs.Count - 1; i >= 0; i--)
            {
                if (Tabs[i] != exceptTab)
                    CloseTab(Tabs[i]);
            }
            // Ensures at least one tab remains.
            if (Tabs.Count == 0)
                AddTab(true);
        }


        /// <summary>
        /// Closes every tab after exceptTab, starting from the end so the indices still to visit
        /// stay valid.
        /// </summary>
        private void CloseAllTabsToTheRight(Tab exceptTab)
        {
            int startWith = Tabs.IndexOf(exceptTab);

            for (int i = Tabs.Count - 1; i > startWith; i--)
            {
                CloseTab(Tabs[i]);
            }
        }

        /// <summary>
        /// Closes every tab before exceptTab, from its left neighbour down to index 0. exceptTab's
        /// own index does not change while tabs on its left are removed in this order.
        /// </summary>
        private void CloseAllTabsToTheLeft(Tab exceptTab)
        {
            int startWith = Tabs.IndexOf(exceptTab) - 1;

            for (int i = startWith; i >= 0; i--)
            {
                CloseTab(Tabs[i]);
            }
        }

        /// <summary>
        /// Reuses one context menu and rebuilds its items for each right click. Items that act on
        /// the clicked tab carry it in Tag. "New tab" and "Duplicate tab" carry none: duplicating
        /// goes through AddTab(false), which copies ActiveTab.
        /// </summary>
        private void createTabContextMenu(Tab tab, Point location)
        {
            if (ContextMenu == null)
                ContextMenu = new ContextMenu();
            ContextMenu.MenuItems.Clear();

            MenuItem newTab = new MenuItem("New tab");
            newTab.Click += newTab_Click;
            ContextMenu.MenuItems.Add(newTab);
            ContextMenu.MenuItems.Add("-");

            MenuItem duplicateTabMenuItem = new MenuItem("Duplicate tab");
            duplicateTabMenuItem.Click += duplicateTab_Click;
            ContextMenu.MenuItems.Add(duplicateTabMenuItem);

            MenuItem closeTab = new MenuItem("Close tab")
            {
                Tag = tab
            };
            closeTab.Click += closeActiveTab_Click;
            ContextMenu.MenuItems.Add(closeTab);

            MenuItem closeAllTabs = new MenuItem("Close all tabs");
            closeAllTabs.Click += cloaseAllTabs_Click;
            ContextMenu.MenuItems.Add(closeAllTabs);

            MenuItem closeAllButThis = new MenuItem("Close all but this")
            {
                Tag = tab
            };
            closeAllButThis.Click += CloseAllButThisTabsOnClick;
            ContextMenu.MenuItems.Add(closeAllButThis);

            MenuItem closeAllToTheRight = new MenuItem("Close all to the right")
            {
                Tag = tab
            };
            closeAllToTheRight.Click += CloseAllTabsToTheRight;
            ContextMenu.MenuItems.Add(closeAllToTheRight);

            MenuItem closeAllToTheLeft = new MenuItem("Close all to the left")
            {
                Tag = tab
            };
            closeAllToTheLeft.Click += CloseAllTabsToTheLeft;
            ContextMenu.MenuItems.Add(closeAllToTheLeft);

            ContextMenu.MenuItems.Add("-");

            MenuItem saveTabAs = new MenuItem("Save tab")
            {
                Tag = tab
            };
            saveTabAs.Click += saveTab_Click;
            ContextMenu.MenuItems.Add(saveTabAs);

            // "Send tab" is offered only when Outlook is detected.
            if (ClientForm.IsMSOutlookInstalled())
            {
                MenuItem sendTab = new MenuItem("Send tab")
                {
                    Tag = tab
                };
                sendTab.Click += sendTab_Click;
                ContextMenu.MenuItems.Add(sendTab);
            }

            MenuItem copyCubeScriptExport = new MenuItem("Copy CubeScript");
            copyCubeScriptExport.Click += copyCubeScript_Click;
            ContextMenu.MenuItems.Add(copyCubeScriptExport);

            ContextMenu.Show(this, location, LeftRightAlignment.Right);
        }


        #region menu-contextmenu events

        /// <summary>
        /// Menu handlers act only when the sender is a MenuItem whose Tag is a Tab, and ignore
        /// anything else.
        /// </summary>
        private void sendTab_Click(object sender, EventArgs e)
        {
            if (sender is MenuItem)
            {
                MenuItem mi = sender as MenuItem;

                if (mi.Tag is Tab)
                {
                    Tab tab = mi.Tag as Tab;
                    SendTabAsEmailAttachment(tab);
                }
            }
        }

        private void saveTab_Click(object sender, EventArgs e)
        {
            if (sender is MenuItem)
            {
                MenuItem mi = sender as MenuItem;

                if (mi.Tag is Tab)
                {
                    Tab tab = mi.Tag as Tab;
                    SaveTabAs(tab);
                }
            }
        }

        /// <summary>
        /// AddTab(false) duplicates the session of ActiveTab.
        /// </summary>
        private void duplicateTab_Click(object sender, EventArgs e)
        {
            AddTab(false);
        }

        private void newTab_Click(object sender, EventArgs e)
        {
            AddTab(true);
        }
        #endregion       
        
        /// <summary>
        /// Send tab as an attachment via Outlook.
        /// </summary>
        internal void SendTabAsEmailAttachment()
        {
            // Sends the top-level tab owning the active tab. When a sub tab is active, its master
            // is used.
            Tab tab;

            if (MainInstance.ActiveTab is Tab)
                tab = MainInstance.ActiveTab as Tab;
            else
                tab = MainInstance.ActiveMasterTab;

            SendTabAsEmailAttachment(tab);
        }


        /// <summary>
        /// Send a specific tab as an attachment via Outlook.
        /// </summary>
        /// <param name="tab">The tab to send</param>
        internal void SendTabAsEmailAttachment(Tab tab)
        {
            // Starts Outlook through COM: the type is resolved from a class id and cast to the
            // Outlook Application interface. A missing install or a failed start shows a message
            // and returns. Any later failure is reported through the error catcher.
            try
            {
                Microsoft.Office.Interop.Outlook.Application outlook;
                try
                {
                    if (!ClientForm.IsMSOutlookInstalled())
                    {
                        MessageBox.Show("This feature only works with Microsoft Outlook. Microsoft Outlook is not installed.");
                        return;
                    }

                    Type outlookAppType = Marshal.GetTypeFromCLSID(new Guid("0006F03A-0000-0000-C000-000000000046"));

                    outlook = (Microsoft.Office.Interop.Outlook.Application)Activator.CreateInstance(outlookAppType);
                }
                catch
                {
                    MessageBox.Show("This feature only works with Microsoft Outlook.Microsoft Outlook is not installed.");
                    return;
                }

                // Builds a file name from the session name. A comma and any spaces after it become
                // "-", so "North, South" gives "North-South.ret". Characters that are invalid in
                // file names become spaces, so "a/b" gives "a b.ret".
                string fileName = Regex.Replace(tab.Session.Name, ",( )*", "-") + ".ret";
                fileName = string.Join(" ", fileName.Split(Path.GetInvalidFileNameChars()));

                Microsoft.Office.Interop.Outlook.MailItem item = outlook.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem) as Microsoft.Office.Interop.Outlook.MailItem;
                // The tab is written into the user data folder first, because the attachment is
                // added from a path.
                FileHandler.SaveTab(File.Open(FILE.UserData + fileName, FileMode.Create));

                if (item != null)
                {
                    // olByValue stores a copy of the file in the mail item. That is why the
                    // temporary file can be deleted right after. A failed delete is ignored.
                    item.Attachments.Add(FILE.UserData + fileName, Microsoft.Office.Interop.Outlook.OlAttachmentType.olByValue, Type.Missing, Type.Missing);

                    try
                    {
                        File.Delete(FILE.UserData + fileName);
                    }
                    catch
                    {
                    }

                    // Opens the compose window for the user instead of sending.
                    item.Display(Type.Missing);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not send tab.");
                ERROR.FeedBackException(ex);
            }
        }

        #region Callback from context menu / ribbon button press
        /// <summary>
        /// Opens the CubeScript export dialog modally, owned by this panel.
        /// </summary>
        private void copyCubeScript_Click(object sender, EventArgs e)
        {
            CbScriptExport cbScriptExport = new CbScriptExport();
            cbScriptExport.ShowDialog(this);
        }

        public void SaveActiveTabAs()
        {
            SaveTabAs(FileHandler.GetActiveTab());
        }

        /// <summary>
        /// The dialog suggests the session name as file name, or an empty name when tab is null.
        /// The tab is written to the stream the dialog opens. A failed save shows a message and is
        /// reported.
        /// </summary>
        public void SaveTabAs(Tab tab)
        {
            var sfd = new SaveFileDialog()
            {
                Filter = @"Jallalin Energy Tab (*.ret)|*.ret|All Files(*.*)|*.*",
                FileName = tab != null ? tab.Session.Name : string.Empty
            };

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    FileHandler.SaveTab(sfd.OpenFile(), tab);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Could not save tab!");
                    ERROR.FeedBackException(ex);
                }
            }
        }

        #endregion



        /// <summary>
        /// In case of button click close all tabs except the one in scope of the MenuItem's tag
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="eventArgs">EventArgs</param>
        private void CloseAllButThisTabsOnClick(object sender, EventArgs eventArgs)
        {
            if (sender is MenuItem && (sender as MenuItem).Tag is Tab)
            { 
                CloseAllTabs((sender as MenuItem).Tag as Tab);
            }
        }


        /// <summary>
        /// Passes the clicked tab from the menu item's Tag and ignores any other sender.
        /// </summary>
        private void CloseAllTabsToTheRight(object sender, EventArgs eventArgs)
        {
            Tab tab = (sender as MenuItem)?.Tag as Tab;

            if (tab != null)
            {
                CloseAllTabsToTheRight(tab);
            }
        }


        private void CloseAllTabsToTheLeft(object sender, EventArgs eventArgs)
        {
            if ((sender as MenuItem)?.Tag is Tab tab)
            {
                CloseAllTabsToTheLeft(tab);
            }
        }
        
        private void cloaseAllTabs_Click(object sender, EventArgs e)
        {
            CloseAllTabs();
        }

        private void closeActiveTab_Click(object sender, EventArgs e)
        {
            if (sender is MenuItem)
            {
                MenuItem mi = sender as MenuItem;

                if (mi.Tag is Tab)
                {
                    Tab tab = mi.Tag as Tab;
                    CloseTab(tab);
                }
            }
        }

        /// <summary>
        /// Left click order: the New Tab button adds a tab and stops. The overflow button opens the
        /// hidden tab list but still falls through to the tab checks. On a visible tab, the close
        /// button closes it, asking first when the tab has sub tabs and the warning setting is on.
        /// Answering No only resets the button image. A click inside the tab's parts activates the
        /// sub tab or the tab that CheckMouseUp returned. Otherwise the last selected sub tab gets
        /// its Selected image back.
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
                    Tab tab = Tabs[i];

                    if (tab.Visible && tab.ContainsLocation(e.Location))
                    {
                        // OnMouseDown returns before setting mouseDown when the press lands on a
                        // close button. A plain click on the button therefore passes this check,
                        // while the end of a drag does not.
                        if (!mouseDown && tab.CloseButtonContainsLocation(e.Location))
                        {
                            if (tab.SlaveTabs.Count > 0 && General.Default.ShowFilterClearWarning)
                            {
                                YesNoQuestionForm f = new YesNoQuestionForm("Closing", "This will close all sub tabs. Are you sure?");
                                if (f.ShowDialog() == DialogResult.No)
                                {
                                    tab.CloseButtonState = EnumImage.Standard;
                                    Invalidate();
                                    return;
                                }
                            }

                            CloseTab(tab);
                            Invalidate();
                            return;
                        }

                        TabBase lastSelected = tab.GetLastSelected();
                        TabBase tabbase = tab.CheckMouseUp(e.Location);

                        if (tabbase is TabSlave)
                        {
                            ActiveTab = tabbase;
                            Invalidate();
                            return;
                        }

                        if (tabbase is Tab)
                        {
                            ActiveTab = tab;
                            Invalidate();
                            return;
                        }

                        if (lastSelected != null)
                        {
                            lastSelected.TabLayer.ActiveImage = EnumImage.Selected;
                        }

                        Invalidate();
                        return;
                    }
                }
            }
            // Middle click on a tab's sub tab button removes that sub tab and activates the
            // master; on a tab with a close button it closes the tab. The single remaining tab has
            // no close button (see MeasureTabs), so it cannot be closed this way.
            if ((e.Button & MouseButtons.Middle) == MouseButtons.Middle)
            {
                for (int i = 0; i < Tabs.Count; i++)
                {
                    Tab tab = Tabs[i];

                    if (tab.ContainsLocation(e.Location))
                    {
                        TabBase tabBase = tab.SlaveTabButtonContainsLocation(e.Location);

                        if (tabBase is Tab)
                        {
                        }
                        else if (tabBase is TabSlave tabSlave)
                        {
                            // When the master is already active, assigning it again would be
                            // ignored by the ActiveTab setter. Passing through the slave first
                            // makes the final assignment a real change that raises
                            // ActiveTabChanged.
                            if (ActiveTab == tab)
                            {
                                ActiveTab = tabSlave;
                            }
                            tab.RemoveSlaveTab(tabSlave);
                            ActiveTab = tab;
                            MeasureTabs();
                        }
                        else if (tab.HasCloseButton)
                        {
                            CloseTab(tab);
                        }

                        this.Invalidate();
                        return;
                    }
                }
            }
        }


        /// <summary>
        /// Picking a hidden tab from the overflow list moves it to the front, activates it and
        /// measures again so it becomes visible.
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

        /// <summary>
        /// Left press on a visible tab: the close button is skipped so mouseDown stays false. When
        /// CheckMouseDown reports a hit, the tab has handled the press itself. Otherwise the tab,
        /// or its last selected sub tab, is activated unless it is already active. mouseDown then
        /// arms dragging in OnMouseMove. A right press on a tab body opens the tab context menu at
        /// the cursor.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                bool found = false;

                for (int i = 0; i < Tabs.Count; i++)
                {
                    Tab tab = Tabs[i];

                    if (tab.Visible && tab.ContainsLocation(e.Location))
                    {
                        if (tab.CloseButtonContainsLocation(e.Location))
                            return;

                        if (tab.CheckMouseDown(e.Location) != null)
                        {
                            Invalidate();
                        }
                        else
                        {
                            if (ActiveTab != tab)
                            {
                                TabBase last = tab.GetLastSelected();

                                if (last == null)
                                    ActiveTab = tab;
                                else
                                    ActiveTab = last;
                            }

                            Invalidate();
                        }
                        found = true;
                    }
                }
                if (found)
                    mouseDown = true;
            }
            else if ((e.Button & MouseButtons.Right) == MouseButtons.Right)
            {
                for (int i = 0; i < Tabs.Count; i++)
                {
                    Tab tab = Tabs[i];

                    if (tab.Visible && tab.ContainsLocation(e.Location))
                    {
                        if (tab.CloseButtonContainsLocation(e.Location))
                            return;

                        Invalidate();
                        createTabContextMenu(tab, e.Location);
                    }
                }
            }
        }

        /// <summary>
        /// Ends a drag. If a merge target was marked, the user is asked. On Yes, the dragged tab's
        /// data manager fields are copied into a slave clone of the target's data manager:
        /// non-empty columns, every filter, non-empty data fields, and non-empty row fields as
        /// filters when no row in the clone has the same Id. Field adding is done while the clone
        /// is suspended. A new sub tab with the dragged tab's configurations is appended to the
        /// target, the dragged tab is closed, and the sub tab is activated. The merge flags are
        /// cleared in every case.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                mouseDown = false;

                if (mergingTab != null && mergingToTab != null)
                {
                    if (MessageBox.Show("Do you want to merge these tabs?", "Tab merging", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        DataManager dmTo = mergingTab.Session.DataManager;
                        DataManager dmMerge = mergingToTab.Session.DataManager.CloneSlave(false, false, false, true, false);
                        Session session = new Session(dmMerge);

                        bool susp = dmMerge.Suspended;
                        dmMerge.Suspended = true;

                        foreach (CubeField field in dmTo.Cols)
                        {
                            if (!field.Empty)
                                dmMerge.AddField(FieldPosition.Columns, field.Clone());
                        }

                        foreach (CubeField field in dmTo.Filters)
                        {
                            dmMerge.AddField(FieldPosition.Filters, field.Clone());
                        }
                        foreach (CubeField field in dmTo.Rows)
                        {
                            if (!field.Empty)
                            {
                                bool found = true;

                                foreach (CubeField mergeField in dmMerge.Rows)
                                {
                                    if (mergeField.Id == field.Id)
                                    {
                                        found = false;
                                        break;
                                    }
                                }

                                if (found)
                                    dmMerge.AddField(FieldPosition.Filters, field.Clone());
                            }
                        }

                        foreach (CubeField field in dmTo.Datas)
                        {
                            if (!field.Empty)
                                dmMerge.AddField(FieldPosition.Datas, field.Clone());
                        }

                        // The last argument is the position at the end of the target's current sub
                        // tab list.
                        TabSlave tabSlave = new TabSlave(session,
                            mergingTab.ChartConfiguration.Clone(),
                            mergingTab.MapConfiguration.Clone(),
                            (GeneralOptions)mergingTab.GeneralOptions.Clone(),
                            mergingToTab,
                            mergingToTab.SlaveTabs.Count);

                        // The dragged tab is closed before its replacement is attached, and the
                        // clone's suspended state is restored only after the copying is finished.
                        CloseTab(mergingTab);

                        dmMerge.Suspended = susp;
                        mergingToTab.AddSlaveTab(tabSlave);
                        ActiveTab = tabSlave;
                    }
                }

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
        /// Double click on a visible tab body opens the rename box over it. The width leaves 5 px
        /// on the left, 18 for the close button and 20 for each sub tab plus one. Example: a tab
        /// with 2 sub tabs is 140 + 38 = 178 wide, so the box is 178 - 5 - 18 - 60 = 95 wide. Focus
        /// lets a later focus loss commit the name.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                for (int i = 0; i < Tabs.Count; i++)
                {
                    Tab tab = Tabs[i];

                    if (tab.Visible && tab.ContainsLocation(e.Location))
                    {
                        if (tab.CloseButtonContainsLocation(e.Location))
                            return;

                        tbName.Text = tab.Session.Name;
                        tbName.SetBounds(
                            tab.Bounds.X + 5,
                            tab.Bounds.Y + 2,
                            tab.Bounds.Width - 5 - 18 -  (tab.SlaveTabs.Count + 1) * 20,
                            tab.Bounds.Height - 2);
                        tbName.Visible = true;
                        tbName.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Moves a tab to a new index and lays out the strip again. Callers pass adjacent indices.
        /// </summary>
        private void moveTab(int from, int to)
        {
            Tab tab = Tabs[from];
            Tabs.RemoveAt(from);
            Tabs.Insert(to, tab);

            MeasureTabs();
        }

        /// <summary>
        /// While dragging, the active tab (or its master) swaps with a neighbour once the pointer
        /// passes that neighbour's midpoint. A hidden right neighbour blocks the swap. The gap
        /// between the left neighbour's midpoint and the dragged tab's left edge marks a merge into
        /// the left neighbour, and the mirrored gap on the right marks a merge into the right one.
        /// A merge is marked only when the dragged tab has no sub tabs. Anywhere else clears any
        /// pending merge. Without a drag, hover images are updated.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (activeTab != null && mouseDown)
            {
                int currentIndex;

                if (activeTab is Tab)
                    currentIndex = Tabs.IndexOf(activeTab as Tab);
                else
                    currentIndex = Tabs.IndexOf(ActiveMasterTab);


                if (currentIndex < Tabs.Count - 1)
                {
                    // Example: a right neighbour at x 215 with width 140 has its midpoint at 285,
                    // so the swap happens once the pointer reaches 285.
                    if (e.Location.X >= Tabs[currentIndex + 1].Bounds.Left + Tabs[currentIndex + 1].Bounds.Width / 2)
                    {
                        if (!Tabs[currentIndex + 1].Visible)
                            return;

                        moveTab(currentIndex, currentIndex + 1);
                        Invalidate();
                        return;
                    }
                }

                if (currentIndex > 0)
                {
                    if (e.Location.X <= Tabs[currentIndex - 1].Bounds.Left + Tabs[currentIndex - 1].Bounds.Width / 2)
                    {
                        moveTab(currentIndex, currentIndex - 1);
                        Invalidate();
                        return;
                    }
                }

                // Example: a left neighbour at 76 with width 140 has its midpoint at 146, and the
                // dragged tab starts at 215. Any x from 147 to 214 marks a merge into that
                // neighbour.
                if (currentIndex > 0 &&
                    e.Location.X > Tabs[currentIndex - 1].Bounds.Left + Tabs[currentIndex - 1].Bounds.Width / 2 &&
                    e.Location.X < Tabs[currentIndex].Bounds.Left)
                {
                    if (Tabs[currentIndex].SlaveTabs.Count == 0)
                    {
                        mergingTab = Tabs[currentIndex];
                        mergingToTab = Tabs[currentIndex - 1];
                        mergingTab.Merging = true;
                        mergingToTab.MergingTo = true;
                    }
                    MeasureTabs();
                    return;
                }

                if (currentIndex < Tabs.Count - 1 &&
                    e.Location.X < Tabs[currentIndex + 1].Bounds.Left + Tabs[currentIndex + 1].Bounds.Width / 2 &&
                    e.Location.X > Tabs[currentIndex].Bounds.Right)
                {
                    if (!Tabs[currentIndex + 1].Visible)
                        return;

                    if (Tabs[currentIndex].SlaveTabs.Count == 0)
                    {
                        mergingTab = Tabs[currentIndex];
                        mergingToTab = Tabs[currentIndex + 1];
                        mergingTab.Merging = true;
                        mergingToTab.MergingTo = true;
                    }
                    MeasureTabs();
                    return;
                }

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


                return;
            }

            if (mouseDown)
                return;

            // The New Tab and overflow hover changes repaint only their own rectangle and return.
            // Tab hover states are then updated on the next mouse move.
            if (addTabRect.Contains(e.Location))
            {
                if (design.Images.NewTabLeft.ActiveImage != EnumImage.MouseOver)
                {
                    design.Images.NewTabLeft.ActiveImage = EnumImage.MouseOver;
                    design.Images.NewTabMiddle.ActiveImage = EnumImage.MouseOver;
                    design.Images.NewTabRight.ActiveImage = EnumImage.MouseOver;

                    Invalidate(addTabRect);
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

                    Invalidate(addTabRect);
                    return;
                }
            }

            if (tabListRect.Contains(e.Location))
            {
                if (design.Images.TabOverflow.ActiveImage != EnumImage.MouseOver)
                {
                    design.Images.TabOverflow.ActiveImage = EnumImage.MouseOver;
                    Invalidate(tabListRect);
                    return;
                }
            }
            else
            {
                if (design.Images.TabOverflow.ActiveImage != EnumImage.Standard)
                {
                    design.Images.TabOverflow.ActiveImage = EnumImage.Standard;
                    Invalidate(tabListRect);
                    return;
                }
            }

            // Tab hover: the close button image follows the pointer, sub tab hover is left to the
            // tab, and only inactive tabs take the MouseOver look, so the active tab keeps its
            // own.
            foreach (Tab tab in Tabs)
            {
                if (tab.ContainsLocation(e.Location))
                {
                    if (tab.CloseButtonContainsLocation(e.Location))
                        tab.CloseButtonState = EnumImage.MouseOver;
                    else
                        tab.CloseButtonState = EnumImage.Standard;

                    tab.CheckMouseOver(e.Location);

                    if (!tab.IsActive)
                        tab.TabState = EnumImage.MouseOver;
                }
                else
                {
                    tab.CloseButtonState = EnumImage.Standard;
                    if (!tab.IsActive)
                        tab.TabState = EnumImage.Standard;
                }

            }
            Invalidate();
        }

        /// <summary>
        /// Resets the New Tab button and every tab's hover state. mouseDown is cleared so a drag
        /// ends when the pointer leaves the panel.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            if (design.Images.NewTabLeft.ActiveImage != EnumImage.Standard)
            {
                design.Images.NewTabLeft.ActiveImage = EnumImage.Standard;
                design.Images.NewTabMiddle.ActiveImage = EnumImage.Standard;
                design.Images.NewTabRight.ActiveImage = EnumImage.Standard;

                Invalidate(addTabRect);
            }

            foreach (Tab tab in Tabs)
            {
                tab.OnMouseLeave();
            }

            Invalidate();
            mouseDown = false;
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Paints the panel background below the header image, tiles the header strip across the
        /// width except the top-right corner image, then draws the inner and outer border lines on
        /// the right and bottom, and finally the corner. Next come the New Tab button, built from
        /// left, middle and right pieces when an active image exists, with icon and caption always
        /// drawn. The overflow button is drawn only when tabs overflow, and each tab draws itself
        /// last.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            g.Clear(this.BackColor);

            int addWidth = 0;

            g.FillRectangle(new SolidBrush(GeneralDesign.Instance.PanelBackColor), 0, design.Images.GroupContainerTopLeft.Height, this.Width, this.Height - design.Images.GroupContainerTopLeft.Height);

            ImageAttributes ia = new ImageAttributes();
            ia.SetWrapMode(WrapMode.Tile);
            g.DrawImage(design.Images.GroupContainerTopMiddle, new Rectangle(0, 0, this.Width - design.Images.GroupContainerTopRight.Width - addWidth, design.Images.GroupContainerTopMiddle.Height), 0, 0, design.Images.GroupContainerTopMiddle.Width, design.Images.GroupContainerTopMiddle.Height, GraphicsUnit.Pixel, ia);

            g.DrawLine(design.TabPanelInnerBorder, Width - addWidth - 2, design.Images.GroupContainerTopRight.Height, Width - addWidth - 2, Height - 2);
            g.DrawLine(design.TabPanelInnerBorder, 0, Height - 2, Width - addWidth - 2, Height - 2);


            g.DrawLine(design.TabPanelBorder, Width - addWidth - 1, design.Images.GroupContainerTopRight.Height, Width - addWidth - 1, Height - 1);
            g.DrawLine(design.TabPanelBorder, 0, Height - 1, Width - addWidth - 1, Height - 1);

            g.DrawImage(design.Images.GroupContainerTopRight, this.Width - addWidth - design.Images.GroupContainerTopRight.Width, 0, design.Images.GroupContainerTopRight.Width, design.Images.GroupContainerTopRight.Height);

            // addTabRect is fixed at (4, 3, 70x17). Mouse handlers hit-test against the value set
            // here.
            addTabRect.X = 4;
            addTabRect.Y = 3;
            addTabRect.Width = 70;
            addTabRect.Height = 17;

            if (design.Images.NewTabMiddle.HasActiveImage())
            {
                g.DrawImage(design.Images.NewTabMiddle.Image, new Rectangle(addTabRect.X + design.Images.NewTabLeft.Image.Width, addTabRect.Y, addTabRect.Right - addTabRect.X - design.Images.NewTabLeft.Image.Width - design.Images.NewTabRight.Image.Width, design.Images.NewTabMiddle.Image.Height), 0, 0, design.Images.NewTabMiddle.Image.Width, design.Images.NewTabMiddle.Image.Height, GraphicsUnit.Pixel, ia);
                g.DrawImage(design.Images.NewTabLeft.Image, new Rectangle(addTabRect.X, addTabRect.Y, design.Images.NewTabLeft.Image.Width, design.Images.NewTabLeft.Image.Height));
                g.DrawImage(design.Images.NewTabRight.Image, new Rectangle(addTabRect.Right - design.Images.NewTabRight.Image.Width, addTabRect.Y, design.Images.NewTabRight.Image.Width, design.Images.NewTabRight.Image.Height));
            }

            g.DrawImage(design.Images.NewTabIcon, addTabRect.X + 4, addTabRect.Y + 2, design.Images.NewTabIcon.Width, design.Images.NewTabIcon.Height);
            g.DrawString("New Tab", design.Font, design.ActiveBrush, addTabRect.X + 4 + design.Images.NewTabIcon.Width, addTabRect.Y + 2);

            if (design.Images.TabOverflow.HasActiveImage() && showTabList)
            {
                g.DrawImage(design.Images.TabOverflow.Image, tabListRect);
            }

            foreach (Tab tab in Tabs)
            {
                tab.Draw(g);
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// A single tab is always visible and has no close button. With several tabs, the tabs are
        /// laid out from tabStartX at 140 px plus 19 per sub tab, each overlapping the previous one
        /// by 1 px. Once the next tab's right edge would pass tabListRect.Left, that tab and all
        /// later ones are hidden but still get bounds further right. Example: width 700 puts
        /// tabListRect.Left at 655. Tabs without sub tabs start at 76, 215, 354 and 493. The next
        /// would end at 632 + 140 = 772, so tabs from index 4 on are hidden.
        /// </summary>
        private void MeasureTabs()
        {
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

                int absX = tabStartX;

                for (int i = 0; i < Tabs.Count; i++)
                {
                    Tabs[i].Visible = true;
                    Tabs[i].HasCloseButton = true;
                    Tabs[i].Bounds = new Rectangle(absX, 3, tabWidth + Tabs[i].SlaveTabs.Count * 19, 18);

                    absX += Tabs[i].Bounds.Width - 1;

                    if (i < Tabs.Count - 1 && absX + tabWidth + Tabs[i + 1].SlaveTabs.Count * 19 > tabListRect.Left)
                    {
                        showTabList = true;
                        for (int x = i + 1; x < Tabs.Count; x++)
                        {
                            Tabs[x].Visible = false;
                            Tabs[x].HasCloseButton = true;
                            Tabs[x].Bounds = new Rectangle(absX, 3, tabWidth + Tabs[x].SlaveTabs.Count * 19, 18);
                            absX += Tabs[x].Bounds.Width - 1;
                        }



                        break;
                    }
                }
            }

            Invalidate();
        }

        /// <summary>
        /// Places the overflow button at Width - 45; at width 700 it spans x 655 to 697. After
        /// measuring again, a top-level tab that is active, or is the master of the active sub tab,
        /// and has become hidden is moved to the front and measured again so it stays visible.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            tabListRect = new Rectangle(Width - 45, 6, 42, 15);
            MeasureTabs();
            Tab tab = activeTab is Tab ? activeTab as Tab : activeMasterTab;

            if (tab != null && !tab.Visible)
            {
                Tabs.Remove(tab);
                Tabs.Insert(0, tab);
                MeasureTabs();
            }

            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Maps a view type to its view. Map falls back to ChartView when no map view exists.
        /// </summary>
        internal void setViewAreaBounds(ViewType viewType)
        {
            DataView.DataView dataView = viewType switch
            {
                ViewType.Table => TableView,
                ViewType.Map => MapView != null ? MapView : ChartView,
                _ => ChartView
            };
            setViewAreaBounds(dataView);
        }

        /// <summary>
        /// Recomputes the status bar bounds and the given view's bounds. A null view is ignored.
        /// While the find control is visible, both move down by 25 px and the view loses 25 px of
        /// height. Only views in Fixed size mode are resized and anchored on all sides. The others
        /// keep their bounds, anchored top-left. A table view also starts below the status bar
        /// while it is visible. Example: header height 25, padding 4, toolbar 60 and panel height
        /// 700 give top 93 and height 700 - 93 - 2 = 605.
        /// </summary>
        internal void setViewAreaBounds(DataView.DataView dataView)
        {
            if (dataView == null) return;

            int addTop = 0;
            int subHeight = 0;

            if (IsFindControlVisible)
            {
                addTop = 25;
                subHeight = -25;
                ribbonStatusbar.SetBounds(design.ToolBarPadding, design.Images.GroupContainerTopLeft.Height + 2 * design.ToolBarPadding + design.ToolBarHeight + 25, Width - 3 - 2 * design.ToolBarPadding, ribbonStatusbar.Height);
            }
            else
            {
                ribbonStatusbar.SetBounds(design.ToolBarPadding, design.Images.GroupContainerTopLeft.Height + 2 * design.ToolBarPadding + design.ToolBarHeight, Width - 3 - 2 * design.ToolBarPadding, ribbonStatusbar.Height);
            }
            
            if (dataView.SizeMode == ViewSizeMode.Fixed)
            {
                if (ribbonStatusbar.Visible && dataView is TableView)
                {
                    dataView.SetBounds(0, design.Images.GroupContainerTopLeft.Height + 3 * design.ToolBarPadding + design.ToolBarHeight + ribbonStatusbar.Height + addTop, this.Width - 4, this.Height - design.Images.GroupContainerTopLeft.Height - 3 * design.ToolBarPadding - design.ToolBarHeight - 2 - ribbonStatusbar.Height + subHeight);
                }
                else
                {
                    dataView.SetBounds(0, design.Images.GroupContainerTopLeft.Height + 2 * design.ToolBarPadding + design.ToolBarHeight + addTop, this.Width - 4, this.Height - design.Images.GroupContainerTopLeft.Height - 2 * design.ToolBarPadding - design.ToolBarHeight - 2 + subHeight);
                }

                dataView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            }
            else
            {
                dataView.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            }
        }

        /// <summary>
        /// Builds the find control once per show cycle, below the ribbon row with the status bar's
        /// width and height. It is wired to the find events and to the chart and map views' refresh
        /// and clear requests. The current view is re-laid out so the control has room, and then
        /// the control gets focus.
        /// </summary>
        public void ShowFindControl()
        {
            if (findControl == null)
            {
                findControl = new FindControl
                {
                    Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                    Location = new Point(design.ToolBarPadding, design.Images.GroupContainerTopLeft.Height + 3 * design.ToolBarPadding + design.ToolBarHeight),
                    Size = new Size(Width - 3 - 2 * design.ToolBarPadding, ribbonStatusbar.Height)
                };
                findControl.SearchTextChanged += findControl_SearchTextChanged;
                findControl.PreviousMatchRequested += findControl_PreviousMatchRequested;
                findControl.NextMatchRequested += findControl_NextMatchRequested;
                findControl.CloseRequested += findControl_CloseRequested;
                findControl.VisibleChanged += findControl_VisibleChanged;

                ChartView.CleanFindControl += cleanFindControl;
                ChartView.RefindFindControl += reFind;
                if (MapView != null)
                    MapView.RefindFindControl += reFind;
            }

            findControl.Visible = true;
            Controls.Add(findControl);
            setViewAreaBounds(View);
            PerformLayout();
            findControl.Focus();
        }

        /// <summary>
        /// Runs the current search text again against the current view, for example after a view
        /// switch or a data refresh.
        /// </summary>
        private void reFind()
        {
            findControl_SearchTextChanged(findControl.GetFindString());
        }

        /// <summary>
        /// Needs an existing find control. TabPanel_ActiveTabChanged calls it only when
        /// IsFindControlVisible is true.
        /// </summary>
        private void cleanFindControl()
        {
            findControl.ResetText();
        }

        /// <summary>
        /// Showing or hiding the find control shifts the area left for the views, so all three are
        /// re-laid out.
        /// </summary>
        private void findControl_VisibleChanged(object sender, EventArgs e)
        {
            setViewAreaBounds(ChartView);
            setViewAreaBounds(TableView);
            setViewAreaBounds(MapView);
        }

        /// <summary>
        /// Searches in the current view and updates the counter and the selected item name. The
        /// chart and map views return the selected name from SetSearchString, while the table is
        /// queried separately. The counter adds 1 to the index from GetSelectedMatch, so an index
        /// of 2 out of 7 matches is shown as 3 of 7. Any exception resets the find control.
        /// </summary>
        private void findControl_SearchTextChanged(string param)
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
                        findControl.SetItemSelectedName(MapView.SetSearchString(param));
                        findControl.SetCounterLabelValue(MapView.GetSelectedMatch() + 1, MapView.GetMatchCount());
                        break;
                }
            }
            catch
            {
                cleanFindControl();
            }
        }

        /// <summary>
        /// Same per-view pattern as the search, stepping to the previous match. Exceptions are not
        /// caught here.
        /// </summary>
        private void findControl_PreviousMatchRequested()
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
            }
        }

        /// <summary>
        /// Same per-view pattern, stepping to the next match.
        /// </summary>
        private void findControl_NextMatchRequested()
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
            }
        }

        private void findControl_CloseRequested(object param)
        {
            HideFindControl();
        }

        /// <summary>
        /// Clears the search in the table and map views; the chart's search is cleared only while
        /// the chart is shown. The view handlers are detached before the control is dropped, so the
        /// views stop calling into it. Hiding it causes a relayout, and setViewAreaBounds(View)
        /// runs again after IsFindControlVisible has become false, giving the view back its 25 px.
        /// </summary>
        public void HideFindControl()
        {
            TableView.SetSearchString("");
            if (view == ViewType.Chart)
                ChartView.SetSearchString("");

            if (MapView != null)
                MapView.SetSearchString("");

            cleanFindControl();

            // Remove Event Handlers
            ChartView.CleanFindControl -= cleanFindControl;
            ChartView.RefindFindControl -= reFind;
            if (MapView != null)
                MapView.RefindFindControl -= reFind;

            findControl.Visible = false;

            setViewAreaBounds(View);
            PerformLayout();

            findControl = null;
        }

        /// <summary>
        /// True only while a find control exists and is visible. Layout and the tab switch handler
        /// rely on it.
        /// </summary>
        public bool IsFindControlVisible { get { return findControl != null && findControl.Visible; } }
    }
}
