/*
 * Builds the contextual chart ribbon and turns clicks on it into edits of the active tab's chart
 * configuration. The constructor creates the buttons, sorts them into RibbonGroups, wires each
 * click handler and subscribes to the tab panel's chart configuration events. Most buttons answer
 * a click by filling the shared Ribbon.dropDownForm with headers and items, marking the entry that
 * matches the current configuration, placing the form under the button and showing it. Each item
 * handler then writes one value into TabPanel.MainInstance.ActiveTab.ChartConfiguration, or opens
 * ChartPreferencesForm on a given panel. When the chart type changes, or when
 * TabPanel_ActiveTabChanged is called, the category icons and their highlight are brought back in
 * line with the active configuration.
 */
using System.Drawing;
using System.Linq;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.DataView;
using Jallalin.ZalnoZa.Attributes;
using Jallalin.ZalnoZa.DataView.ChartEssentials;
using Jallalin.ZalnoZa.DataView.ChartTypes;
using Jallalin.ZalnoZa.DataView.Helpers;
using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Gui;
using Jallalin.ZalnoZa.Gui.DropDownElements;
using Jallalin.ZalnoZa.Gui.Preferences;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Gui.ValuationTool;
using Jallalin.ZalnoZa.Gui.ShaleWellModel;

namespace Jallalin.ZalnoZa.Gui.RibbonElements {
    /// <summary>
    /// Ribbon shown for chart work. Nearly all of its state lives outside it, in
    /// TabPanel.MainInstance and the static Ribbon.dropDownForm, so the handlers read fresh values
    /// on every click instead of caching them.
    /// </summary>
    class RibbonChart : Ribbon {
        #region UI Elements
        /// <summary>
        /// Category buttons for the chart types. Each opens a drop-down of the variants in its
        /// family, and chartTypeChanged swaps its icon to the active variant's icon.
        /// </summary>
        private RibbonButton chartTypeAreaCategory;
        private RibbonButton chartTypeColumnCategory;
        private RibbonButton chartTypeBarCategory;
        private RibbonButton chartTypeLineCategory;
        private RibbonButton chartTypePieCategory;
        /// <summary>
        /// Buttons that open drop-downs editing axes, title, legend and palette settings of the
        /// active chart configuration.
        /// </summary>
        private RibbonButton chartAxes;
        private RibbonButton chartTitle;
        private RibbonButton chartLegend;
        private RibbonButton chartColor;
        /// <summary>
        /// chartPreferences, exportToPowerpoint and customCalculatedField act at once on click and
        /// open no drop-down.
        /// </summary>
        private RibbonButton chartPreferences;
        private RibbonButton exportToPowerpoint;
        private RibbonButton customCalculatedField;
        private RibbonButton chartGridlines;
        /// <summary>
        /// Created only when ValuationToolDialog.IsValid holds at construction time, so it stays
        /// null otherwise.
        /// </summary>
        private RibbonButton uCubeEM;
        /// <summary>
        /// Created only when ShaleWellModelDialog.IsValid holds at construction time, so it stays
        /// null otherwise.
        /// </summary>
        private RibbonButton shaleWellModel;
        #endregion

        #region Ribbongroups
        /// <summary>
        /// The one group chartTypeChanged calls SetFocus on, so the active chart family is
        /// highlighted among the category buttons.
        /// </summary>
        private RibbonGroup chartTypeGroup;
        /// <summary>
        /// Gridlines, axes, title and legend buttons share this group.
        /// </summary>
        private RibbonGroup chartAdjustmentGroup;
        private RibbonGroup chartColorGroup;
        /// <summary>
        /// Holds the calculated field, options and export buttons.
        /// </summary>
        private RibbonGroup chartPreferencesGroup;
        /// <summary>
        /// Holds the UCube EM button and also the AOI Model button when they are created.
        /// </summary>
        private RibbonGroup uCubeEMGroup;
        #endregion

        /// <summary>
        /// Compound chart button. It opens the layer (master and slave tab) drop-down rather than
        /// choosing a chart type.
        /// </summary>
        private RibbonButtonSimple compoundChart;
        /// <summary>
        /// XY family button covering bubble, scatter, VFF and COS types. It is created with the
        /// other category buttons and added to chartTypeGroup.
        /// </summary>
        private RibbonButton xyChart;
        
        /// <summary>
        /// Requires TabPanel.MainInstance to exist already, because the constructor subscribes to
        /// its ActiveChartConfigurationChanged event. Icons are taken from the design chosen in the
        /// first step, so that assignment must come before any button is built.
        /// </summary>
        internal RibbonChart()
            : base() {
            //Design
            design = DesignLibrary.RibbonContextualDesign;

            //Instantiate Ribbongroups
            #region initiate RibbonGroups and items in them
            chartTypeGroup = new RibbonGroup(true);
            // Only the chart type group is built with true. The other groups use false.
            chartAdjustmentGroup = new RibbonGroup(false);
            chartColorGroup = new RibbonGroup(false);
            chartPreferencesGroup = new RibbonGroup(false);
            uCubeEMGroup = new RibbonGroup(false);

            // Each button follows the same steps: create it with a caption and icon, set its
            // flags, put it in its RibbonGroup, hook the invalidate and click events, then Add it
            // to the ribbon itself. Leaving out the final Add keeps the button off the ribbon even
            // though it is in a group.
            chartTypeAreaCategory = new RibbonButtonSimple("Area", design.Icons.AreaGroup);
            chartTypeAreaCategory.Priority = 79;
            chartTypeAreaCategory.AllowFocus = true;
            // HasDropDown marks the buttons whose click handler fills and shows
            // Ribbon.dropDownForm.
            chartTypeAreaCategory.HasDropDown = true;
            chartTypeGroup.Add(chartTypeAreaCategory);
            // Every button routes its invalidate requests to the ribbon's RibbonElementInvalidate
            // handler, so a button can ask the ribbon to repaint it.
            chartTypeAreaCategory.RibbonElementInvalidate += new RibbonElementInvalidateHandler(RibbonElementInvalidate);
            chartTypeAreaCategory.RibbonButtonClicked += new RibbonButtonClickedHandler(chartTypeAreaCategory_RibbonButtonClicked);
            // Elements appear in the order they are added. The dividers added later separate type,
            // adjustment, preference and optional tool sections.
            Add(chartTypeAreaCategory);

            chartTypeColumnCategory = new RibbonButtonSimple("Column", design.Icons.ColumnGroup);
            chartTypeColumnCategory.Priority = 78;
            chartTypeColumnCategory.AllowFocus = true;
            chartTypeColumnCategory.HasDropDown = true;
            chartTypeGroup.Add(chartTypeColumnCategory);
            chartTypeColumnCategory.RibbonElementInvalidate += new RibbonElementInvalidateHandler(RibbonElementInvalidate);
            chartTypeColumnCategory.RibbonButtonClicked += new RibbonButtonClickedHandler(chartTypeColumnCategory_RibbonButtonClicked);
            Add(chartTypeColumnCategory);


            chartTypeBarCategory = new RibbonButtonSimple("Bar", design.Icons.BarGroup);
            chartTypeBarCategory.Priority = 58;
            chartTypeBarCategory.AllowFocus = true;
            chartTypeBarCategory.HasDropDown = true;
            chartTypeGroup.Add(chartTypeBarCategory);
            chartTypeBarCategory.RibbonElementInvalidate += new RibbonElementInvalidateHandler(RibbonElementInvalidate);
            chartTypeBarCategory.RibbonButtonClicked += new RibbonButtonClickedHandler(chartTypeBarCategory_RibbonButtonClicked);
            Add(chartTypeBarCategory);

            chartTypeLineCategory = new RibbonButtonSimple("Line", design.Icons.LineGroup);
            chartTypeLineCategory.Priority = 77;
            chartTypeLineCategory.AllowFocus = true;
            chartTypeLineCategory.HasDropDown = true;
            chartTypeGroup.Add(chartTypeLineCategory);
            chartTypeLineCategory.RibbonElementInvalidate += new RibbonElementInvalidateHandler(RibbonElementInvalidate);
            chartTypeLineCategory.RibbonButtonClicked += new RibbonButtonClickedHandler(chartTypeLineCategory_RibbonButtonClicked);
            Add(chartTypeLineCategory);

            chartTypePieCategory = new RibbonButtonSimple("Pie", design.Icons.PieGroup);
            chartTypePieCategory.Priority = 48;
            chartTypePieCategory.AllowFocus = true;
            chartTypePieCategory.HasDropDown = true;
            chartTypeGroup.Add(chartTypePieCategory);
            chartTypePieCategory.RibbonElementInvalidate += new RibbonElementInvalidateHandler(RibbonElementInvalidate);
            chartTypePieCategory.RibbonButtonClicked += new RibbonButtonClickedHandler(chartTypePieCategory_RibbonButtonClicked);
            Add(chartTypePieCategory);

            // XY family button. Its handler builds the drop-down of XY variants.
            xyChart = new RibbonButtonSimple("XY Chart", design.Icons.XYGroup);
            xyChart.Priority = 3;
            xyChart.AllowFocus = true;
            xyChart.HasDropDown = true;
            chartTypeGroup.Add(xyChart);
            xyChart.RibbonElementInvalidate += new RibbonElementInvalidateHandler(RibbonElementInvalidate);
            xyChart.RibbonButtonClicked += new RibbonButtonClickedHandler(xyChart_RibbonButtonClicked);
            Add(xyChart);

            // Unlike the category buttons above, AllowFocus is not set here, yet the button is
            // still placed in chartTypeGroup.
            compoundChart = new RibbonButtonSimple("Compound", design.Icons.CompoundChart);
            compoundChart.Priority = 56;
            compoundChart.HasDropDown = true;
            chartTypeGroup.Add(compoundChart);
            compoundChart.RibbonElementInvalidate += new RibbonElementInvalidateHandler(RibbonElementInvalidate);
            compoundChart.RibbonButtonClicked += new RibbonButtonClickedHandler(compoundChart_RibbonButtonClicked);
            Add(compoundChart);

            // Divider between the chart type buttons and the layout adjustment buttons.
            Add(new RibbonDivider());

            // Gridlines, Axes, Title and Legend all open drop-downs whose items toggle or pick one
            // layout setting.
            chartGridlines = new RibbonButtonSimple("Gridlines", design.Icons.ChartGrid);
            chartGridlines.Priority = 10;
            chartGridlines.HasDropDown = true;
            chartAdjustmentGroup.Add(chartGridlines);
            chartGridlines.RibbonElementInvalidate += new RibbonElementInvalidateHandler(RibbonElementInvalidate);
            chartGridlines.RibbonButtonClicked += new RibbonButtonClickedHandler(chartGridlines_RibbonButtonClicked);
            Add(chartGridlines);

            chartAxes = new RibbonButtonSimple("Axes", design.Icons.ChartAxes);
            chartAxes.Priority = 45;
            chartAxes.HasDropDown = true;
            chartAdjustmentGroup.Add(chartAxes);
            chartAxes.RibbonElementInvalidate += new RibbonElementInvalidateHandler(RibbonElementInvalidate);
            chartAxes.RibbonButtonClicked += new RibbonButtonClickedHandler(chartAxes_RibbonButtonClicked);
            Add(chartAxes);

            chartTitle = new RibbonButtonSimple("Title", design.Icons.ChartTitle);
            chartTitle.Priority = 44;
            chartTitle.HasDropDown = true;
            chartAdjustmentGroup.Add(chartTitle);
            chartTitle.RibbonElementInvalidate += new RibbonElementInvalidateHandler(RibbonElementInvalidate);
            chartTitle.RibbonButtonClicked += new RibbonButtonClickedHandler(chartTitle_RibbonButtonClicked);
            Add(chartTitle);

            // The palette button is the only member of chartColorGroup, even though it sits
            // between Title and Legend in the ribbon order.
            chartColor = new RibbonButtonSimple("Palette", design.Icons.ChartPalette);
            chartColor.Priority = 66;
            chartColor.HasDropDown = true;
            chartColorGroup.Add(chartColor);
            chartColor.RibbonElementInvalidate += new RibbonElementInvalidateHandler(RibbonElementInvalidate);
            chartColor.RibbonButtonClicked += new RibbonButtonClickedHandler(chartColor_RibbonButtonClicked);
            Add(chartColor);

            chartLegend = new RibbonButtonSimple("Legend", design.Icons.ChartLegend);
            chartLegend.Priority = 68;
            chartLegend.HasDropDown = true;
            chartAdjustmentGroup.Add(chartLegend);
            chartLegend.RibbonElementInvalidate += new RibbonElementInvalidateHandler(RibbonElementInvalidate);
            chartLegend.RibbonButtonClicked += new RibbonButtonClickedHandler(chartLegend_RibbonButtonClicked);
            Add(chartLegend);

            // Divider before the buttons that open dialogs or export rather than drop-downs.
            Add(new RibbonDivider());

            // No HasDropDown on the next three buttons. Their handlers open a dialog, the
            // preferences form or the export directly.
            customCalculatedField = new RibbonButtonSimple("Calculated", design.Icons.CustomCalculatedField);
            customCalculatedField.Priority = 55;
            chartPreferencesGroup.Add(customCalculatedField);
            customCalculatedField.RibbonElementInvalidate += new RibbonElementInvalidateHandler(RibbonElementInvalidate);
            customCalculatedField.RibbonButtonClicked += new RibbonButtonClickedHandler(customCalculatedField_RibbonButtonClicked);
            Add(customCalculatedField);

            chartPreferences = new RibbonButtonSimple("Options", design.Icons.Preferences);
            chartPreferences.Priority = 100;
            chartPreferencesGroup.Add(chartPreferences);
            chartPreferences.RibbonElementInvalidate += new RibbonElementInvalidateHandler(RibbonElementInvalidate);
            chartPreferences.RibbonButtonClicked += new RibbonButtonClickedHandler(chartPreferences_RibbonButtonClicked);
            Add(chartPreferences);

            exportToPowerpoint = new RibbonButtonSimple("Export", design.Icons.ExportToPowerPoint);
            exportToPowerpoint.Priority = 90;
            chartPreferencesGroup.Add(exportToPowerpoint);
            exportToPowerpoint.RibbonElementInvalidate += new RibbonElementInvalidateHandler(RibbonElementInvalidate);
            exportToPowerpoint.RibbonButtonClicked += new RibbonButtonClickedHandler(exportToPowerpoint_RibbonButtonClicked);
            Add(exportToPowerpoint);

            // The UCube EM section, with its divider, is added only when the valuation tool
            // reports itself valid. This is checked once, at construction.
            if (ValuationToolDialog.IsValid) {
                Add(new RibbonDivider());

                uCubeEM = new RibbonButtonSimple("UCube EM", design.Icons.UCubeEM);
                uCubeEM.Priority = 90;
                uCubeEMGroup.Add(uCubeEM);
                uCubeEM.RibbonElementInvalidate += new RibbonElementInvalidateHandler(RibbonElementInvalidate);
                uCubeEM.RibbonButtonClicked += new RibbonButtonClickedHandler(uCubeEM_RibbonButtonClicked);
                Add(uCubeEM);
            }

            // The AOI Model section is also checked once here. It gets its own divider even when
            // the UCube EM section was added just before it.
            if (ShaleWellModel.ShaleWellModelDialog.IsValid) {
                Add(new RibbonDivider());

                // The icon reflects forecast access at construction time. The click handler checks
                // HasForecastAccess again, so access that changes later affects behaviour but not
                // this icon.
                shaleWellModel = ShaleWellModelDialog.HasForecastAccess
                    ? new RibbonButtonSimple("AOI Model", design.Icons.ShaleWellModelEnabled)
                    : new RibbonButtonSimple("AOI Model", design.Icons.ShaleWellModelDisabled);

                // Method group shorthand, equivalent to the explicit delegate construction used
                // for the other buttons.
                shaleWellModel.RibbonButtonClicked += shaleWellModel_RibbonButtonClicked;
                shaleWellModel.Priority = 90;
                // Shares uCubeEMGroup with the UCube EM button, even when that button was not
                // created.
                uCubeEMGroup.Add(shaleWellModel);
                shaleWellModel.RibbonElementInvalidate += RibbonElementInvalidate;
                Add(shaleWellModel);
            }

            // After this subscription, every chart configuration change on the tab panel reaches
            // TabPanel_ActiveChartConfigurationChanged, which resyncs the ribbon only for chart
            // type changes.
            TabPanel.MainInstance.ActiveChartConfigurationChanged += TabPanel_ActiveChartConfigurationChanged;
            #endregion

            // Height follows the design. The width is a fixed pixel value.
            Height = design.RibbonHeight;
            Width = 196;
        }

        /// <summary>
        /// Opens a new calculated field dialog on each click, owned by this ribbon. No reference to
        /// it is kept.
        /// </summary>
        private void customCalculatedField_RibbonButtonClicked(RibbonButton source) {
            var ccd = new CustomCalcDialog();
            ccd.Show(this);
        }

        /// <summary>
        /// Builds the layer menu. The items shown depend on whether the active tab is a slave
        /// (TabSlave) or a master Tab, and on the master's chart configuration flags.
        /// AllowDropDownOpen is checked first, so a click that must not open the menu returns
        /// before anything is added to the shared form.
        /// </summary>
        private void compoundChart_RibbonButtonClicked(RibbonButton source) {
            if (!compoundChart.AllowDropDownOpen()) {
                return;
            }
            // This menu has its own header and uses the Fixed theme. The category menus use
            // Contextual.
            DropDownHeader h1 = new DropDownHeader("Compound Chart Options");
            Ribbon.dropDownForm.AddElement(h1);

            // Chart type of the active tab, whether master or slave. It decides whether a layer
            // can be added.
            ChartConfiguration c = TabPanel.MainInstance.ActiveTab.ChartConfiguration;

            // A single-line action button: ToggleButton and the checkbox icon are turned off, so
            // it just runs AddSlaveTab.
            DropDownSingleLineButton mni1 = new DropDownSingleLineButton("Add layer", true);
            mni1.DropDownButtonClicked += new DropDownButtonClickedHandler(addSlave_DropDownButtonClicked);
            mni1.ToggleButton = false;
            mni1.DisplayCheckboxIcon = false;
            Ribbon.dropDownForm.AddElement(mni1);


            // Adding a layer is disabled for pie and all bar types. TabPanel_ActiveTabChanged
            // likewise disables the Bar and Pie buttons once layers exist, so layering and these
            // types exclude each other from both sides.
            if (c.ChartType == ChartType.Pie || c.ChartType == ChartType.PieSuper || c.ChartType == ChartType.BarClustred || c.ChartType == ChartType.BarGant || c.ChartType == ChartType.BarStacked || c.ChartType == ChartType.BarStacked100 || c.ChartType == ChartType.BarWaterfall) {
                mni1.Enabled = false;
            }

            // Close layer is offered only when a slave tab is active, since RemoveSlaveTab is what
            // the item runs.
            if (TabPanel.MainInstance.ActiveTab is TabSlave) {
                DropDownSingleLineButton mni1a = new DropDownSingleLineButton("Close layer", true);
                mni1a.DropDownButtonClicked += new DropDownButtonClickedHandler(closeSlave_DropDownButtonClicked);
                mni1a.ToggleButton = false;
                mni1a.DisplayCheckboxIcon = false;
                Ribbon.dropDownForm.AddElement(mni1a);
            }


            // The same free action is labelled "Free layer" on a slave and "Free master" on a
            // master. Both run freeSlave_DropDownButtonClicked.
            DropDownSingleLineButton mni2;
            if (TabPanel.MainInstance.ActiveTab is TabSlave)
                mni2 = new DropDownSingleLineButton("Free layer", true);
            else
                mni2 = new DropDownSingleLineButton("Free master", true);
            mni2.DropDownButtonClicked += new DropDownButtonClickedHandler(freeSlave_DropDownButtonClicked);
            mni2.ToggleButton = false;
            mni2.DisplayCheckboxIcon = false;
            // && binds tighter than ||, so this reads: active tab is a slave, or it is a Tab that
            // has at least one slave. A lone master with zero slaves gets no free item.
            if (TabPanel.MainInstance.ActiveTab is TabSlave || TabPanel.MainInstance.ActiveTab is Tab && ((Tab)TabPanel.MainInstance.ActiveTab).SlaveTabs.Count > 0)
                Ribbon.dropDownForm.AddElement(mni2);

            // Full-width divider between the layer actions and the shared compound settings.
            Ribbon.dropDownForm.AddElement(new DropDownDivider(DropDownDividerStyle.FullDivider));

            // CombineAxes and DrawAll are read from the master: the active tab itself when it is a
            // Tab, otherwise TabPanel.MainInstance.ActiveMasterTab. The handlers below select t
            // the same way, so the checkmarks and the edits refer to the same configuration.
            Tab t;
            if (TabPanel.MainInstance.ActiveTab is Tab)
                t = (Tab)TabPanel.MainInstance.ActiveTab;
            else
                t = TabPanel.MainInstance.ActiveMasterTab;

            // With ToggleButton off but the checkbox icon on, the check mark is kept in step by
            // combineAxes_DropDownButtonClicked, which calls SetFocus or RemoveFocus on it.
            DropDownSingleLineButton mn1 = new DropDownSingleLineButton("Combine axes", true);
            mn1.DropDownButtonClicked += new DropDownButtonClickedHandler(combineAxes_DropDownButtonClicked);
            mn1.ToggleButton = false;
            mn1.DisplayCheckboxIcon = true;
            // SetFocus shows the check when the option is already on as the menu opens.
            if (t.ChartConfiguration.CombineAxes) {
                mn1.SetFocus();
            }
            Ribbon.dropDownForm.AddElement(mn1);

            // Same checkbox pattern as Combine axes, backed by ChartConfiguration.DrawAll on the
            // master.
            DropDownSingleLineButton mnDrawAll = new DropDownSingleLineButton("Draw all", true);
            mnDrawAll.DropDownButtonClicked += new DropDownButtonClickedHandler(drawAll_DropDownButtonClicked);
            mnDrawAll.ToggleButton = false;
            mnDrawAll.DisplayCheckboxIcon = true;
            if (t.ChartConfiguration.DrawAll)
                mnDrawAll.SetFocus();
            Ribbon.dropDownForm.AddElement(mnDrawAll);

            Ribbon.dropDownForm.AddElement(new DropDownDivider(DropDownDividerStyle.FullDivider));

            // Opens the preferences form on the compound chart options panel.
            DropDownSingleLineButton mni5 = new DropDownSingleLineButton("More compound chart options", true);
            mni5.DropDownButtonClicked += new DropDownButtonClickedHandler(moreCOptions_DropDownButtonClicked);
            Ribbon.dropDownForm.AddElement(mni5);

            // The drop-down is anchored at the button's left edge. Top + Height - 1 places its top
            // one pixel above the button's bottom edge: for example Top 4 and Height 60 give y 63
            // in ribbon coordinates. PointToScreen then converts that point to screen coordinates.
            Ribbon.dropDownForm.Location = PointToScreen(new Point(compoundChart.Left, compoundChart.Top + compoundChart.Height - 1));
            Ribbon.dropDownForm.DropDownTheme = DropDownTheme.Fixed;
            // DropDownParent and DropDownOpen tie the shared form to this button.
            // AllowDropDownOpen at the top of each handler is consulted before any later open.
            Ribbon.dropDownForm.DropDownParent = compoundChart;
            compoundChart.DropDownOpen = true;
            Ribbon.dropDownForm.Show();
        }



        /// <summary>
        /// Turns the active tab, slave or master, into a new stand-alone Tab. The new tab is built
        /// from the Clone() results of its session, chart, map and general options, and added
        /// through AddTab.
        /// </summary>
        private void freeSlave_DropDownButtonClicked(DropDownButton source) {
            TabBase t = TabPanel.MainInstance.ActiveTab;

            // GeneralOptions.Clone() is cast back to GeneralOptions because the Tab constructor
            // needs that type. The other three Clone calls are passed as they are.
            TabPanel.MainInstance.AddTab(new Tab(t.Session.Clone(), t.ChartConfiguration.Clone(), t.MapConfiguration.Clone(), (GeneralOptions)t.GeneralOptions.Clone()));
        }
        /// <summary>
        /// Opens the preferences form on the compound chart options panel.
        /// </summary>
        private void moreCOptions_DropDownButtonClicked(DropDownButton source) {
            ChartPreferencesForm.ShowD(PreferencesFormAvailablePanels.CompoundChartOptions);
        }



        /// <summary>
        /// Flips DrawAll on the master configuration, chosen as in the compound menu, and updates
        /// the clicked item's check mark to match. Clicking twice restores the original value.
        /// </summary>
        private void drawAll_DropDownButtonClicked(DropDownButton source) {
            Tab t;
            if (TabPanel.MainInstance.ActiveTab is Tab)
                t = (Tab)TabPanel.MainInstance.ActiveTab;
            else
                t = TabPanel.MainInstance.ActiveMasterTab;

            // The check mark is only cleared or set alongside the value, so it cannot drift from
            // DrawAll while the menu is open.
            if (t.ChartConfiguration.DrawAll) {
                t.ChartConfiguration.DrawAll = false;
                source.RemoveFocus();
            } else {
                t.ChartConfiguration.DrawAll = true;
                source.SetFocus();
            }
        }

        /// <summary>
        /// Same toggle as DrawAll, applied to CombineAxes on the master configuration.
        /// </summary>
        private void combineAxes_DropDownButtonClicked(DropDownButton source) {
            Tab t;
            if (TabPanel.MainInstance.ActiveTab is Tab)
                t = (Tab)TabPanel.MainInstance.ActiveTab;
            else
                t = TabPanel.MainInstance.ActiveMasterTab;

            if (t.ChartConfiguration.CombineAxes) {
                t.ChartConfiguration.CombineAxes = false;
                source.RemoveFocus();
            } else {
                t.ChartConfiguration.CombineAxes = true;
                source.SetFocus();

            }
        }



        /// <summary>
        /// Runs RemoveSlaveTab on the tab panel. The menu offers this item only while a slave tab
        /// is active.
        /// </summary>
        private void closeSlave_DropDownButtonClicked(DropDownButton source) {
            TabPanel.MainInstance.RemoveSlaveTab();
        }


        /// <summary>
        /// Runs AddSlaveTab on the tab panel. The menu item is disabled for pie and bar chart
        /// types.
        /// </summary>
        private void addSlave_DropDownButtonClicked(DropDownButton source) {
            TabPanel.MainInstance.AddSlaveTab();
        }

        /// <summary>
        /// Brings the category buttons in line with the active chart type. First every category
        /// gets its plain group icon back, then the owning category is highlighted in
        /// chartTypeGroup, then its icon is replaced by the active variant's icon.
        /// </summary>
        private void chartTypeChanged() {
            // Must come first. Otherwise the category that was active before would keep its
            // active-variant icon after the type moves to another family.
            resetIcons();
            // Maps each type to its family button. For example, ColumnStacked100 highlights the
            // Column button. A type with no case here leaves the group's highlight unchanged.
            switch (TabPanel.MainInstance.ActiveTab.ChartConfiguration.ChartType) {
                case ChartType.Area: chartTypeGroup.SetFocus(chartTypeAreaCategory); break;
                case ChartType.AreaStacked: chartTypeGroup.SetFocus(chartTypeAreaCategory); break;
                case ChartType.AreaStacked100: chartTypeGroup.SetFocus(chartTypeAreaCategory); break;
                case ChartType.BarStacked: chartTypeGroup.SetFocus(chartTypeBarCategory); break;
                case ChartType.BarStacked100: chartTypeGroup.SetFocus(chartTypeBarCategory); break;
                case ChartType.BarClustred: chartTypeGroup.SetFocus(chartTypeBarCategory); break;
                case ChartType.BarGant: chartTypeGroup.SetFocus(chartTypeBarCategory); break;
                case ChartType.BarWaterfall: chartTypeGroup.SetFocus(chartTypeBarCategory); break;
                case ChartType.ColumnStacked: chartTypeGroup.SetFocus(chartTypeColumnCategory); break;
                case ChartType.ColumnStacked100: chartTypeGroup.SetFocus(chartTypeColumnCategory); break;
                case ChartType.ColumnClustred: chartTypeGroup.SetFocus(chartTypeColumnCategory); break;
                case ChartType.ColumnGant: chartTypeGroup.SetFocus(chartTypeColumnCategory); break;
                case ChartType.ColumnWaterfall: chartTypeGroup.SetFocus(chartTypeColumnCategory); break;
                case ChartType.LineStacked: chartTypeGroup.SetFocus(chartTypeLineCategory); break;
                case ChartType.LineStacked100: chartTypeGroup.SetFocus(chartTypeLineCategory); break;
                case ChartType.Line: chartTypeGroup.SetFocus(chartTypeLineCategory); break;
                case ChartType.Pie: chartTypeGroup.SetFocus(chartTypePieCategory); break;
                case ChartType.XyChart: chartTypeGroup.SetFocus(xyChart); break;
                case ChartType.Scatter: chartTypeGroup.SetFocus(xyChart); break;
                case ChartType.XYvff: chartTypeGroup.SetFocus(xyChart); break;
                case ChartType.XyBox: chartTypeGroup.SetFocus(xyChart); break;
            }
            // Runs after resetIcons, so exactly one category shows an active icon whenever setIcon
            // has a case for the type.
            setIcon(TabPanel.MainInstance.ActiveTab.ChartConfiguration.ChartType);
        }

        /// <summary>
        /// Restores the plain group icon on all six category buttons.
        /// </summary>
        private void resetIcons() {
            chartTypeAreaCategory.setIcon(design.Icons.AreaGroup);
            chartTypeBarCategory.setIcon(design.Icons.BarGroup);
            chartTypeColumnCategory.setIcon(design.Icons.ColumnGroup);
            chartTypeLineCategory.setIcon(design.Icons.LineGroup);
            chartTypePieCategory.setIcon(design.Icons.PieGroup);
            xyChart.setIcon(design.Icons.XYGroup);
        }

        /// <summary>
        /// Picks the icon that shows which variant within a family is active. For example,
        /// BarWaterfall puts BarWaterfallActive on the Bar button. Types without a case leave the
        /// plain icon that resetIcons set.
        /// </summary>
        private void setIcon(ChartType chartType) {
            switch (chartType) {
                case ChartType.Area:
                    chartTypeAreaCategory.setIcon(design.Icons.AreaClusteredActive);
                    break;
                case ChartType.AreaStacked:
                    chartTypeAreaCategory.setIcon(design.Icons.AreaStackedActive);
                    break;
                case ChartType.AreaStacked100:
                    chartTypeAreaCategory.setIcon(design.Icons.AreaStacked100Active);
                    break;
                case ChartType.BarClustred:
                    chartTypeBarCategory.setIcon(design.Icons.BarClusteredActive);
                    break;
                case ChartType.BarGant:
                    chartTypeBarCategory.setIcon(design.Icons.BarGantActive);
                    break;
                case ChartType.BarStacked:
                    chartTypeBarCategory.setIcon(design.Icons.BarStackedActive);
                    break;
                case ChartType.BarStacked100:
                    chartTypeBarCategory.setIcon(design.Icons.BarStacked100Active);
                    break;
                case ChartType.BarWaterfall:
                    chartTypeBarCategory.setIcon(design.Icons.BarWaterfallActive);
                    break;
                case ChartType.ColumnClustred:
                    chartTypeColumnCategory.setIcon(design.Icons.ColumnClusteredActive);
                    break;
                case ChartType.ColumnGant:
                    chartTypeColumnCategory.setIcon(design.Icons.ColumnGantActive);
                    break;
                case ChartType.ColumnStacked:
                    chartTypeColumnCategory.setIcon(design.Icons.ColumnStackedActive);
                    break;
                case ChartType.ColumnStacked100:
                    chartTypeColumnCategory.setIcon(design.Icons.ColumnStacked100Active);
                    break;
                case ChartType.ColumnWaterfall:
                    chartTypeColumnCategory.setIcon(design.Icons.ColumnWaterfallActive);
                    break;
                case ChartType.Line:
                    chartTypeLineCategory.setIcon(design.Icons.LineClusteredActive);
                    break;
                case ChartType.LineStacked:
                    chartTypeLineCategory.setIcon(design.Icons.LineStackedActive);
                    break;
                case ChartType.LineStacked100:
                    chartTypeLineCategory.setIcon(design.Icons.LineStacked100Active);
                    break;
                // Pie and PieSuper share one active icon.
                case ChartType.Pie:
                case ChartType.PieSuper:
                    chartTypePieCategory.setIcon(design.Icons.PieNormalActive);
                    break;
                // XyChart and XyBox both show the bubble active icon. Scatter has its own.
                case ChartType.Scatter: xyChart.setIcon(design.Icons.ScatterActive); break;
                case ChartType.XyChart: xyChart.setIcon(design.Icons.BubbleActive); break;
                case ChartType.XyBox: xyChart.setIcon(design.Icons.BubbleActive); break;
            }
        }

        /// <summary>
        /// Only writes the new type into the active tab's configuration. The ribbon icons are
        /// updated separately, through the ChartType notification handled in
        /// TabPanel_ActiveChartConfigurationChanged.
        /// </summary>
        private void chartTypeChanged(ChartType changeTo) {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.ChartType = changeTo;
        }


        /// <summary>
        /// Builds the XY drop-down. Headers take their text from the CaptionAttribute of the
        /// matching ChartType, so renaming a type's caption renames the header too.
        /// </summary>
        private void xyChart_RibbonButtonClicked(RibbonButton source) {
            if (!source.AllowDropDownOpen()) {
                return;
            }
            // g1 holds the items whose highlight marks the active XY type. SetFocus on the group
            // is used further down, after all items exist.
            DropDownGroup g1 = new DropDownGroup(true);


            // Fully qualified CaptionAttribute.Get looks up the caption attached to an enum value.
            // Only its Text is used.
            var h1 = new DropDownHeader(Jallalin.ZalnoZa.Attributes.CaptionAttribute.Get(ChartType.XyChart).Text);
            DropDownMultiLineButton mni1 = new DropDownMultiLineButton("Bubble", true, design.Icons.Bubble);
            mni1.DropDownButtonClicked += bubble_DropDownButtonClicked;
            var h2 = new DropDownHeader(Jallalin.ZalnoZa.Attributes.CaptionAttribute.Get(ChartType.Scatter).Text);
            DropDownMultiLineButton mni2 = new DropDownMultiLineButton("Scatter", true, design.Icons.Scatter);
            mni2.DropDownButtonClicked += scatter_DropDownButtonClicked;
            var h3 = new DropDownHeader(Jallalin.ZalnoZa.Attributes.CaptionAttribute.Get(ChartType.XYvff).Text);
            DropDownMultiLineButton mni3 = new DropDownMultiLineButton("VFF", true, design.Icons.Scatter);
            mni3.DropDownButtonClicked += xyVFF_DropDownButtonClicked;
            var h4 = new DropDownHeader(Jallalin.ZalnoZa.Attributes.CaptionAttribute.Get(ChartType.XYvff).Text);
            DropDownMultiLineButton mni4 = new DropDownMultiLineButton("COS", true, design.Icons.Scatter);
            mni4.DropDownButtonClicked += cos_DropDownButtonClicked;

            // Scatter is added to the group first, matching the order in which the items are shown
            // below.
            g1.Add(mni2);
            g1.Add(mni1);
            g1.Add(mni4);

            // Shown order is Scatter, then Bubble, then the COS section.
            Ribbon.dropDownForm.AddElement(h2);
            Ribbon.dropDownForm.AddElement(mni2);
            Ribbon.dropDownForm.AddElement(h1);
            Ribbon.dropDownForm.AddElement(mni1);
            Ribbon.dropDownForm.AddElement(h4);
            // The COS item is added to the form only for licenses whose Internal flag is set.
            if (UserLicense.Instance.Internal) {
                Ribbon.dropDownForm.AddElement(mni4);
            }
            Ribbon.dropDownForm.AddElement(new DropDownDivider(DropDownDividerStyle.FullDivider));

            DropDownSingleLineButton mni5 = new DropDownSingleLineButton("More chart type options", true);
            mni5.DropDownButtonClicked += moreXYOptions_DropDownButtonClicked;
            Ribbon.dropDownForm.AddElement(mni5);

            // Highlights the item for the current type. This reads ActiveChartConfiguration from
            // the tab panel, while the item handlers write through ActiveTab.ChartConfiguration.
            switch (TabPanel.MainInstance.ActiveChartConfiguration.ChartType) {
                case ChartType.XyChart:
                    g1.SetFocus(mni1);
                    break;
                case ChartType.Scatter:
                    g1.SetFocus(mni2);
                    break;
                case ChartType.XYvff:
                    g1.SetFocus(mni3);
                    break;
                case ChartType.XyBox:
                    g1.SetFocus(mni4);
                    break;
            }

            // Same anchoring as the other drop-downs: left edge of the button, one pixel above its
            // bottom.
            Ribbon.dropDownForm.Location = PointToScreen(new Point(source.Left, source.Top + source.Height - 1));
            Ribbon.dropDownForm.DropDownTheme = DropDownTheme.Contextual;
            Ribbon.dropDownForm.DropDownParent = source;
            source.DropDownOpen = true;
            // Refresh is called before Show here and in the area drop-down. The other drop-downs
            // only call Show.
            Ribbon.dropDownForm.Refresh();
            Ribbon.dropDownForm.Show();
        }

        /// <summary>
        /// COS item: switches the active chart to XyBox.
        /// </summary>
        private void cos_DropDownButtonClicked(DropDownButton source) {
            chartTypeChanged(ChartType.XyBox);
        }

        /// <summary>
        /// Switches the active chart to XYvff.
        /// </summary>
        private void xyVFF_DropDownButtonClicked(DropDownButton source) {
            chartTypeChanged(ChartType.XYvff);
        }

        /// <summary>
        /// Opens the preferences form on the chart type panel, the same panel as
        /// moreChartOptions_DropDownButtonClicked.
        /// </summary>
        private void moreXYOptions_DropDownButtonClicked(DropDownButton source) {
            ChartPreferencesForm.ShowD(PreferencesFormAvailablePanels.ChartTypeOptions);
        }

        /// <summary>
        /// Switches the active chart to Scatter.
        /// </summary>
        private void scatter_DropDownButtonClicked(DropDownButton source) {
            chartTypeChanged(ChartType.Scatter);
        }

        /// <summary>
        /// The Bubble item maps to the XyChart type.
        /// </summary>
        private void bubble_DropDownButtonClicked(DropDownButton source) {
            chartTypeChanged(ChartType.XyChart);
        }

        /// <summary>
        /// Area drop-down with three variants. Each header is the type's caption, followed by an
        /// item with a description and icon. The item for the current type is highlighted.
        /// </summary>
        private void chartTypeAreaCategory_RibbonButtonClicked(RibbonButton source) {
            if (!source.AllowDropDownOpen()) {
                return;
            }

            var h1 = new DropDownHeader(Jallalin.ZalnoZa.Attributes.CaptionAttribute.Get(ChartType.Area).Text);
            var h2 = new DropDownHeader(Jallalin.ZalnoZa.Attributes.CaptionAttribute.Get(ChartType.AreaStacked).Text);
            var h3 = new DropDownHeader(Jallalin.ZalnoZa.Attributes.CaptionAttribute.Get(ChartType.AreaStacked100).Text);

            // g1 makes the three variants one group, so the switch below can highlight exactly one
            // of them.
            DropDownGroup g1 = new DropDownGroup(true);
            DropDownMultiLineButton mni1 = new DropDownMultiLineButton("Displays trend of values over time or other categories. Value areas overlap.", true, design.Icons.AreaClustered);
            DropDownMultiLineButton mni2 = new DropDownMultiLineButton("Displays totals of values typically over a period of time. Use for e.g. Production", true, design.Icons.AreaStacked);
            DropDownMultiLineButton mni3 = new DropDownMultiLineButton("Displays totals of values in percent typically over a period of time. Use for e.g. Production", true, design.Icons.AreaStacked100);

            // Each item's handler calls chartTypeChanged with its type, which sets
            // ActiveTab.ChartConfiguration.ChartType.
            mni1.DropDownButtonClicked += areaClustered_DropDownButtonClicked;
            mni2.DropDownButtonClicked += areaStacked_DropDownButtonClicked;
            mni3.DropDownButtonClicked += areaStacked100_DropDownButtonClicked;

            g1.Add(mni1);
            g1.Add(mni2);
            g1.Add(mni3);

            // Each header goes in right before its item, so each caption labels the description
            // beneath it.
            Ribbon.dropDownForm.AddElement(h1);
            Ribbon.dropDownForm.AddElement(mni1);

            Ribbon.dropDownForm.AddElement(h2);
            Ribbon.dropDownForm.AddElement(mni2);

            Ribbon.dropDownForm.AddElement(h3);
            Ribbon.dropDownForm.AddElement(mni3);

            Ribbon.dropDownForm.AddElement(new DropDownDivider(DropDownDividerStyle.FullDivider));

            // Opens the chart type options panel of the preferences form.
            DropDownSingleLineButton mni4 = new DropDownSingleLineButton("More chart type options", true);
            mni4.DropDownButtonClicked += moreChartOptions_DropDownButtonClicked;
            Ribbon.dropDownForm.AddElement(mni4);

            // No case matches when the active type belongs to another family, and then no area
            // item is highlighted.
            switch (TabPanel.MainInstance.ActiveChartConfiguration.ChartType) {
                case ChartType.AreaStacked:
                    g1.SetFocus(mni2);
                    break;
                case ChartType.AreaStacked100:
                    g1.SetFocus(mni3);
                    break;
                case ChartType.Area:
                    g1.SetFocus(mni1);
                    break;
            }

            // Positions, themes and binds the shared form to this button before showing it, the
            // same way as the other drop-downs.
            Ribbon.dropDownForm.Location = PointToScreen(new Point(source.Left, source.Top + source.Height - 1));
            Ribbon.dropDownForm.DropDownTheme = DropDownTheme.Contextual;
            Ribbon.dropDownForm.DropDownParent = source;
            source.DropDownOpen = true;
            Ribbon.dropDownForm.Refresh();
            Ribbon.dropDownForm.Show();
        }

        /// <summary>
        /// Bar drop-down with five variants, built the same way as the area menu.
        /// </summary>
        private void chartTypeBarCategory_RibbonButtonClicked(RibbonButton source) {
            if (!source.AllowDropDownOpen()) {
                return;
            }
            var h1 = new DropDownHeader(Jallalin.ZalnoZa.Attributes.CaptionAttribute.Get(ChartType.BarClustred).Text);
            var h2 = new DropDownHeader(Jallalin.ZalnoZa.Attributes.CaptionAttribute.Get(ChartType.BarStacked).Text);
            var h3 = new DropDownHeader(Jallalin.ZalnoZa.Attributes.CaptionAttribute.Get(ChartType.BarStacked100).Text);
            var h4 = new DropDownHeader(Jallalin.ZalnoZa.Attributes.CaptionAttribute.Get(ChartType.BarGant).Text);
            var h5 = new DropDownHeader(Jallalin.ZalnoZa.Attributes.CaptionAttribute.Get(ChartType.BarWaterfall).Text);

            // Members of g1 receive the highlight in the switch below.
            DropDownGroup g1 = new DropDownGroup(true);
            DropDownMultiLineButton mni1 = new DropDownMultiLineButton("Compare values across categories using horizontal bars.", true, design.Icons.BarClustered);
            DropDownMultiLineButton mni2 = new DropDownMultiLineButton("Compare contribution of values to totals across categories. Use for e.g. benchmarking.", true, design.Icons.BarStacked);
            DropDownMultiLineButton mni3 = new DropDownMultiLineButton("Compare contribution in percent of values to totals across categories.", true, design.Icons.BarStacked100);
            DropDownMultiLineButton mni4 = new DropDownMultiLineButton("\"Floating bar\" diagram. Displays one value bar after a non-displayed base value.", true, design.Icons.BarGant);
            DropDownMultiLineButton mni5 = new DropDownMultiLineButton("Bar stacked with values shifted. Use for Waterfall diagrams.", true, design.Icons.BarWaterfall);
            mni1.DropDownButtonClicked += barClustered_DropDownButtonClicked;
            mni2.DropDownButtonClicked += barStacked_DropDownButtonClicked;
            mni3.DropDownButtonClicked += barStacked100_DropDownButtonClicked;
            mni4.DropDownButtonClicked += barGant_DropDownButtonClicked;
            mni5.DropDownButtonClicked += barWaterfall_DropDownButtonClicked;
            // Waterfall is added to g1 before Gant, matching the shown order: clustered, stacked,
            // stacked 100, waterfall, Gant.
            g1.Add(mni1);
            g1.Add(mni2);
            g1.Add(mni3);
            g1.Add(mni5);
            g1.Add(mni4);

            Ribbon.dropDownForm.AddElement(h1);
            Ribbon.dropDownForm.AddElement(mni1);

            Ribbon.dropDownForm.AddElement(h2);
            Ribbon.dropDownForm.AddElement(mni2);

            Ribbon.dropDownForm.AddElement(h3);
            Ribbon.dropDownForm.AddElement(mni3);

            // h5 and mni5 (waterfall) come before h4 and mni4 (Gant), even though the variables
            // are numbered the other way.
            Ribbon.dropDownForm.AddElement(h5);
            Ribbon.dropDownForm.AddElement(mni5);

            Ribbon.dropDownForm.AddElement(h4);
            Ribbon.dropDownForm.AddElement(mni4);

            Ribbon.dropDownForm.AddElement(new DropDownDivider(DropDownDividerStyle.FullDivider));

            DropDownSingleLineButton mni10 = new DropDownSingleLineButton("More chart type options", true);
            mni10.DropDownButtonClicked += moreChartOptions_DropDownButtonClicked;
            Ribbon.dropDownForm.AddElement(mni10);

            // Highlights by type, not by position. For example, BarGant selects mni4, which sits
            // last in the menu.
            switch (TabPanel.MainInstance.ActiveChartConfiguration.ChartType) {
                case ChartType.BarClustred:
                    g1.SetFocus(mni1);
                    break;
                case ChartType.BarStacked:
                    g1.SetFocus(mni2);
                    break;
                case ChartType.BarStacked100:
                    g1.SetFocus(mni3);
                    break;
                case ChartType.BarGant:
                    g1.SetFocus(mni4);
                    break;
                case ChartType.BarWaterfall:
                    g1.SetFocus(mni5);
                    break;
            }

            Ribbon.dropDownForm.Location = PointToScreen(new Point(source.Left, source.Top + source.Height - 1));
            Ribbon.dropDownForm.DropDownTheme = DropDownTheme.Contextual;
            Ribbon.dropDownForm.DropDownParent = source;
            source.DropDownOpen = true;
            Ribbon.dropDownForm.Show();
        }

        /// <summary>
        /// Sets the active chart type to BarWaterfall.
        /// </summary>
        private void barWaterfall_DropDownButtonClicked(DropDownButton source) {
            chartTypeChanged(ChartType.BarWaterfall);
        }

        /// <summary>
        /// Opens a new valuation tool dialog owned by this ribbon. This handler is wired only when
        /// the valuation tool was valid at construction.
        /// </summary>
        private void uCubeEM_RibbonButtonClicked(RibbonButton source) {
            var valuationTool = new ValuationToolDialog();
            valuationTool.Show(this);
        }

        /// <summary>
        /// Without forecast access the click opens the readme instead of the dialog. Access is
        /// checked on each click, not taken from the icon chosen at construction.
        /// </summary>
        private void shaleWellModel_RibbonButtonClicked(RibbonButton source) {
            if (!ShaleWellModelDialog.HasForecastAccess) {
                ShaleWellModelDialog.OpenReadme();
                return;
            }

            var shaleWellModelTool = new ShaleWellModelDialog();
            shaleWellModelTool.Show(this);
        }

        /// <summary>
        /// Column drop-down. It mirrors the bar menu, with the same order and the waterfall item
        /// shown before Gant.
        /// </summary>
        private void chartTypeColumnCategory_RibbonButtonClicked(RibbonButton source) {
            if (!source.AllowDropDownOpen()) {
                return;
            }
            var h1 = new DropDownHeader(Jallalin.ZalnoZa.Attributes.CaptionAttribute.Get(ChartType.ColumnClustred).Text);
            var h2 = new DropDownHeader(Jallalin.ZalnoZa.Attributes.CaptionAttribute.Get(ChartType.ColumnStacked).Text);
            var h3 = new DropDownHeader(Jallalin.ZalnoZa.Attributes.CaptionAttribute.Get(ChartType.ColumnStacked100).Text);
            var h4 = new DropDownHeader(Jallalin.ZalnoZa.Attributes.CaptionAttribute.Get(ChartType.ColumnGant).Text);
            var h5 = new DropDownHeader(Jallalin.ZalnoZa.Attributes.CaptionAttribute.Get(ChartType.ColumnWaterfall).Text);

            // Collects the five column items so that exactly one can be highlighted.
            DropDownGroup g1 = new DropDownGroup(true);
            DropDownMultiLineButton mni1 = new DropDownMultiLineButton("Compare values across categories.", true, design.Icons.ColumnClustered);
            DropDownMultiLineButton mni2 = new DropDownMultiLineButton("Compare contribution of values to totals across categories. Use for e.g. Economics", true, design.Icons.ColumnStacked);
            DropDownMultiLineButton mni3 = new DropDownMultiLineButton("Compare contribution in percent of values to totals across categories.", true, design.Icons.ColumnStacked100);
            DropDownMultiLineButton mni4 = new DropDownMultiLineButton("\"Floating column\" diagram. Displays one value column over a non-displayed base value.", true, design.Icons.ColumnGant);
            DropDownMultiLineButton mni5 = new DropDownMultiLineButton("Column stacked with values shifted. Use for Waterfall diagrams.", true, design.Icons.ColumnWaterfall);
            mni1.DropDownButtonClicked += columnClustered_DropDownButtonClicked;
            mni2.DropDownButtonClicked += columnStacked_DropDownButtonClicked;
            mni3.DropDownButtonClicked += columnStacked100_DropDownButtonClicked;
            mni4.DropDownButtonClicked += columnGant_DropDownButtonClicked;
            // The waterfall item uses waterfall_DropDownButtonClicked, which sets ColumnWaterfall.
            // The bar family has its own barWaterfall handler.
            mni5.DropDownButtonClicked += waterfall_DropDownButtonClicked;

            g1.Add(mni1);
            g1.Add(mni2);
            g1.Add(mni3);
            g1.Add(mni5);
            g1.Add(mni4);

            Ribbon.dropDownForm.AddElement(h1);
            Ribbon.dropDownForm.AddElement(mni1);

            Ribbon.dropDownForm.AddElement(h2);
            Ribbon.dropDownForm.AddElement(mni2);

            Ribbon.dropDownForm.AddElement(h3);
            Ribbon.dropDownForm.AddElement(mni3);

            Ribbon.dropDownForm.AddElement(h5);
            Ribbon.dropDownForm.AddElement(mni5);

            Ribbon.dropDownForm.AddElement(h4);
            Ribbon.dropDownForm.AddElement(mni4);

            Ribbon.dropDownForm.AddElement(new DropDownDivider(DropDownDividerStyle.FullDivider));
            DropDownSingleLineButton mni10 = new DropDownSingleLineButton("More chart type options", true);
            mni10.DropDownButtonClicked += moreChartOptions_DropDownButtonClicked;
            Ribbon.dropDownForm.AddElement(mni10);

            // Highlights the current column variant. Types from other families match no case.
            switch (TabPanel.MainInstance.ActiveChartConfiguration.ChartType) {
                case ChartType.ColumnClustred:
                    g1.SetFocus(mni1);
                    break;
                case ChartType.ColumnStacked:
                    g1.SetFocus(mni2);
                    break;
                case ChartType.ColumnStacked100:
                    g1.SetFocus(mni3);
                    break;
                case ChartType.ColumnGant:
                    g1.SetFocus(mni4);
                    break;
                case ChartType.ColumnWaterfall:
                    g1.SetFocus(mni5);
                    break;
            }

            Ribbon.dropDownForm.Location = PointToScreen(new Point(source.Left, source.Top + source.Height - 1));
            Ribbon.dropDownForm.DropDownTheme = DropDownTheme.Contextual;
            Ribbon.dropDownForm.DropDownParent = source;
            source.DropDownOpen = true;
            Ribbon.dropDownForm.Show();
        }

        /// <summary>
        /// Sets the active chart type to ColumnWaterfall.
        /// </summary>
        private void waterfall_DropDownButtonClicked(DropDownButton source) {
            chartTypeChanged(ChartType.ColumnWaterfall);
        }

        /// <summary>
        /// Line drop-down with three variants, built the same way as the area menu.
        /// </summary>
        private void chartTypeLineCategory_RibbonButtonClicked(RibbonButton source) {
            if (!source.AllowDropDownOpen()) {
                return;
            }
            var h1 = new DropDownHeader(Jallalin.ZalnoZa.Attributes.CaptionAttribute.Get(ChartType.Line).Text);
            var h2 = new DropDownHeader(Jallalin.ZalnoZa.Attributes.CaptionAttribute.Get(ChartType.LineStacked).Text);
            var h3 = new DropDownHeader(Jallalin.ZalnoZa.Attributes.CaptionAttribute.Get(ChartType.LineStacked100).Text);

            DropDownGroup g1 = new DropDownGroup(true);
            DropDownMultiLineButton mni1 = new DropDownMultiLineButton("Display the trend of values over time or ordered categories.", true, design.Icons.LineClustered);
            DropDownMultiLineButton mni2 = new DropDownMultiLineButton("Display the trend of the contribution of each value over time or ordered categories.", true, design.Icons.LineStacked);
            DropDownMultiLineButton mni3 = new DropDownMultiLineButton("Display the trend of the contribution of each value in percent over time or ordered categories.", true, design.Icons.LineStacked100);

            mni1.DropDownButtonClicked += lineClustered_DropDownButtonClicked;
            mni2.DropDownButtonClicked += lineStacked_DropDownButtonClicked;
            mni3.DropDownButtonClicked += lineStacked100_DropDownButtonClicked;

            g1.Add(mni1);
            g1.Add(mni2);
            g1.Add(mni3);

            Ribbon.dropDownForm.AddElement(h1);
            Ribbon.dropDownForm.AddElement(mni1);

            Ribbon.dropDownForm.AddElement(h2);
            Ribbon.dropDownForm.AddElement(mni2);

            Ribbon.dropDownForm.AddElement(h3);
            Ribbon.dropDownForm.AddElement(mni3);

            Ribbon.dropDownForm.AddElement(new DropDownDivider(DropDownDividerStyle.FullDivider));

            DropDownSingleLineButton mni4 = new DropDownSingleLineButton("More chart type options", true);
            mni4.DropDownButtonClicked += moreChartOptions_DropDownButtonClicked;
            Ribbon.dropDownForm.AddElement(mni4);

            // The plain Line type maps to the first item.
            switch (TabPanel.MainInstance.ActiveChartConfiguration.ChartType) {
                case ChartType.Line:
                    g1.SetFocus(mni1);
                    break;
                case ChartType.LineStacked:
                    g1.SetFocus(mni2);
                    break;
                case ChartType.LineStacked100:
                    g1.SetFocus(mni3);
                    break;
            }

            Ribbon.dropDownForm.Location = PointToScreen(new Point(source.Left, source.Top + source.Height - 1));
            Ribbon.dropDownForm.DropDownTheme = DropDownTheme.Contextual;
            Ribbon.dropDownForm.DropDownParent = source;
            source.DropDownOpen = true;
            Ribbon.dropDownForm.Show();
        }

        /// <summary>
        /// Pie drop-down with a single variant item plus the options link.
        /// </summary>
        private void chartTypePieCategory_RibbonButtonClicked(RibbonButton source) {
            if (!source.AllowDropDownOpen()) {
                return;
            }
            var h1 = new DropDownHeader(Jallalin.ZalnoZa.Attributes.CaptionAttribute.Get(ChartType.Pie).Text);
            DropDownGroup g1 = new DropDownGroup(true);
            DropDownMultiLineButton mni1 = new DropDownMultiLineButton("Display the relative contribution of each value to the total.", true, design.Icons.PieNormal);
            mni1.DropDownButtonClicked += pie_DropDownButtonClicked;
            g1.Add(mni1);

            Ribbon.dropDownForm.AddElement(h1);
            Ribbon.dropDownForm.AddElement(mni1);

            Ribbon.dropDownForm.AddElement(new DropDownDivider(DropDownDividerStyle.FullDivider));

            DropDownSingleLineButton mni2 = new DropDownSingleLineButton("More chart type options", true);
            mni2.DropDownButtonClicked += moreChartOptions_DropDownButtonClicked;
            Ribbon.dropDownForm.AddElement(mni2);

            // Both Pie and PieSuper highlight the one pie item.
            switch (TabPanel.MainInstance.ActiveChartConfiguration.ChartType) {
                case ChartType.Pie:
                    g1.SetFocus(mni1);
                    break;
                case ChartType.PieSuper:
                    g1.SetFocus(mni1);
                    break;
            }

            Ribbon.dropDownForm.Location = PointToScreen(new Point(source.Left, source.Top + source.Height - 1));
            Ribbon.dropDownForm.DropDownTheme = DropDownTheme.Contextual;
            Ribbon.dropDownForm.DropDownParent = source;
            source.DropDownOpen = true;
            Ribbon.dropDownForm.Show();
        }

        /// <summary>
        /// Axes drop-down. Two checkable items toggle drawing of the horizontal (XAxis) and
        /// vertical (YAxis) axes. A three-way group sets how the horizontal axis labels are
        /// oriented.
        /// </summary>
        private void chartAxes_RibbonButtonClicked(RibbonButton source) {
            if (!source.AllowDropDownOpen()) {
                return;
            }
            // ToggleButton is set on both items. Their handlers only flip the DrawAxis flags.
            DropDownSingleLineButton mni1 = new DropDownSingleLineButton("Display horizontal axis", false);
            DropDownSingleLineButton mni2 = new DropDownSingleLineButton("Display vertical axis", false);
            mni1.ToggleButton = true;
            mni2.ToggleButton = true;

            mni1.DropDownButtonClicked += horizontalAxis_DropDownButtonClicked;
            mni2.DropDownButtonClicked += verticalAxis_DropDownButtonClicked;


            Ribbon.dropDownForm.AddElement(new DropDownHeader("Chart Axes"));
            Ribbon.dropDownForm.AddElement(mni1);
            Ribbon.dropDownForm.AddElement(mni2);
            // Automatic, Horizontal and Vertical exclude one another through g1.
            DropDownGroup g1 = new DropDownGroup(true);
            DropDownSingleLineButton mni3 = new DropDownSingleLineButton("Automatic", false);
            DropDownSingleLineButton mni4 = new DropDownSingleLineButton("Horizontal", false);
            DropDownSingleLineButton mni5 = new DropDownSingleLineButton("Vertical", false);

            // Automatic turns off the fixed orientation. The other two turn it on and set the
            // direction.
            mni3.DropDownButtonClicked += horizontalAxisOrientationAutomatic_DropDownButtonClicked;
            mni4.DropDownButtonClicked += horizontalAxisOrientationHorizontal_DropDownButtonClicked;
            mni5.DropDownButtonClicked += horizontalAxisOrientationVertical_DropDownButtonClicked;

            g1.Add(mni3);
            g1.Add(mni4);
            g1.Add(mni5);

            Ribbon.dropDownForm.AddElement(new DropDownHeader("Horizontal Axis Label Orientation"));
            Ribbon.dropDownForm.AddElement(mni3);
            Ribbon.dropDownForm.AddElement(mni4);
            Ribbon.dropDownForm.AddElement(mni5);

            Ribbon.dropDownForm.AddElement(new DropDownDivider(DropDownDividerStyle.FullDivider));

            DropDownSingleLineButton mni55 = new DropDownSingleLineButton("More axes options", true);
            mni55.DropDownButtonClicked += moreAxesOptions_DropDownButtonClicked;
            Ribbon.dropDownForm.AddElement(mni55);

            // Each item is checked when the matching axis is currently drawn.
            if (TabPanel.MainInstance.ActiveChartConfiguration.XAxis.DrawAxis) {
                mni1.SetFocus();
            }
            if (TabPanel.MainInstance.ActiveChartConfiguration.YAxis.DrawAxis) {
                mni2.SetFocus();
            }
            // Order matters: if UseFixedLabelOrientation is false, Automatic wins whatever
            // FixedLabelOrientation holds. With a fixed orientation, Vertical selects mni5 and any
            // other value falls through to Horizontal.
            if (!TabPanel.MainInstance.ActiveChartConfiguration.XAxis.UseFixedLabelOrientation) {
                g1.SetFocus(mni3);
            } else if (TabPanel.MainInstance.ActiveChartConfiguration.XAxis.FixedLabelOrientation == AxisLabelOrientation.Vertical) {
                g1.SetFocus(mni5);
            } else {
                g1.SetFocus(mni4);
            }

            Ribbon.dropDownForm.Location = PointToScreen(new Point(source.Left, source.Top + source.Height - 1));
            Ribbon.dropDownForm.DropDownTheme = DropDownTheme.Contextual;
            Ribbon.dropDownForm.DropDownParent = source;
            source.DropDownOpen = true;
            Ribbon.dropDownForm.Show();
        }

        /// <summary>
        /// Title drop-down: a toggle for drawing the title and three alignment choices.
        /// </summary>
        private void chartTitle_RibbonButtonClicked(RibbonButton source) {
            if (!source.AllowDropDownOpen()) {
                return;
            }
            DropDownSingleLineButton mni1 = new DropDownSingleLineButton("Display chart title", false);
            mni1.ToggleButton = true;
            mni1.DropDownButtonClicked += showTitle_DropDownButtonClicked;

            Ribbon.dropDownForm.AddElement(new DropDownHeader("Chart Title"));
            Ribbon.dropDownForm.AddElement(mni1);
            DropDownGroup g1 = new DropDownGroup(true);
            // Left, Center and Right map to StringAlignment Near, Center and Far in the handlers
            // and the switch below.
            DropDownSingleLineButton mni2 = new DropDownSingleLineButton("Align left", false);
            DropDownSingleLineButton mni3 = new DropDownSingleLineButton("Align Center", false);
            DropDownSingleLineButton mni4 = new DropDownSingleLineButton("Align right", false);

            mni2.DropDownButtonClicked += titleOrientationLeft_DropDownButtonClicked;
            mni3.DropDownButtonClicked += titleOrientationCenter_DropDownButtonClicked;
            mni4.DropDownButtonClicked += titleOrientationRight_DropDownButtonClicked;

            g1.Add(mni2);
            g1.Add(mni3);
            g1.Add(mni4);

            Ribbon.dropDownForm.AddElement(new DropDownHeader("Chart Title Alignment"));
            Ribbon.dropDownForm.AddElement(mni2);
            Ribbon.dropDownForm.AddElement(mni3);
            Ribbon.dropDownForm.AddElement(mni4);

            Ribbon.dropDownForm.AddElement(new DropDownDivider(DropDownDividerStyle.FullDivider));

            DropDownSingleLineButton mni5 = new DropDownSingleLineButton("More chart title options", true);
            mni5.DropDownButtonClicked += moreTitleOptions_DropDownButtonClicked;
            Ribbon.dropDownForm.AddElement(mni5);

            // Checks the toggle when the title is drawn.
            if (TabPanel.MainInstance.ActiveChartConfiguration.DrawTitle) {
                mni1.SetFocus();
            }
            // Highlights the alignment item that matches the current TitleAlignment.
            switch (TabPanel.MainInstance.ActiveChartConfiguration.TitleAlignment) {
                case StringAlignment.Near:
                    g1.SetFocus(mni2);
                    break;
                case StringAlignment.Center:
                    g1.SetFocus(mni3);
                    break;
                case StringAlignment.Far:
                    g1.SetFocus(mni4);
                    break;
            }

            Ribbon.dropDownForm.Location = PointToScreen(new Point(source.Left, source.Top + source.Height - 1));
            Ribbon.dropDownForm.DropDownTheme = DropDownTheme.Contextual;
            Ribbon.dropDownForm.DropDownParent = source;
            source.DropDownOpen = true;
            Ribbon.dropDownForm.Show();
        }

        /// <summary>
        /// Legend drop-down: a show toggle plus four alignment choices, in the order top, right,
        /// bottom, left.
        /// </summary>
        private void chartLegend_RibbonButtonClicked(RibbonButton source) {
            if (!source.AllowDropDownOpen()) {
                return;
            }
            DropDownSingleLineButton mni1 = new DropDownSingleLineButton("Display chart legend", false);
            mni1.ToggleButton = true;
            mni1.DropDownButtonClicked += showLegend_DropDownButtonClicked;

            Ribbon.dropDownForm.AddElement(new DropDownHeader("Chart Legend"));
            Ribbon.dropDownForm.AddElement(mni1);
            DropDownGroup g1 = new DropDownGroup(true);
            DropDownSingleLineButton mni2 = new DropDownSingleLineButton("Align top", false);
            DropDownSingleLineButton mni3 = new DropDownSingleLineButton("Align right", false);
            DropDownSingleLineButton mni4 = new DropDownSingleLineButton("Align bottom", false);
            DropDownSingleLineButton mni5 = new DropDownSingleLineButton("Align left", false);

            mni2.DropDownButtonClicked += legendAlignmentTop_DropDownButtonClicked;
            mni3.DropDownButtonClicked += legendAlignmentRight_DropDownButtonClicked;
            mni4.DropDownButtonClicked += legendAlignmentBottom_DropDownButtonClicked;
            mni5.DropDownButtonClicked += legendAlignmentLeft_DropDownButtonClicked;

            g1.Add(mni2);
            g1.Add(mni3);
            g1.Add(mni4);
            g1.Add(mni5);

            Ribbon.dropDownForm.AddElement(new DropDownHeader("Chart Legend Alignment"));
            Ribbon.dropDownForm.AddElement(mni2);
            Ribbon.dropDownForm.AddElement(mni3);
            Ribbon.dropDownForm.AddElement(mni4);
            Ribbon.dropDownForm.AddElement(mni5);

            Ribbon.dropDownForm.AddElement(new DropDownDivider(DropDownDividerStyle.FullDivider));

            DropDownSingleLineButton mni7 = new DropDownSingleLineButton("More legend options", true);
            mni7.DropDownButtonClicked += moreLegendOptions_DropDownButtonClicked;
            Ribbon.dropDownForm.AddElement(mni7);

            if (TabPanel.MainInstance.ActiveChartConfiguration.DrawLegend) {
                mni1.SetFocus();
            }
            // Each LegendAlignment value selects its item. A value with no case leaves none
            // highlighted.
            switch (TabPanel.MainInstance.ActiveChartConfiguration.Legend.LegendAlignment) {
                case LegendAlignment.Top:
                    g1.SetFocus(mni2);
                    break;
                case LegendAlignment.Right:
                    g1.SetFocus(mni3);
                    break;
                case LegendAlignment.Bottom:
                    g1.SetFocus(mni4);
                    break;
                case LegendAlignment.Left:
                    g1.SetFocus(mni5);
                    break;
            }

            Ribbon.dropDownForm.Location = PointToScreen(new Point(source.Left, source.Top + source.Height - 1));
            Ribbon.dropDownForm.DropDownTheme = DropDownTheme.Contextual;
            Ribbon.dropDownForm.DropDownParent = source;
            source.DropDownOpen = true;
            Ribbon.dropDownForm.Show();
        }

        /// <summary>
        /// Palette drop-down: two independent toggles (text in pattern, full saturation) followed
        /// by one exclusive choice of fill type.
        /// </summary>
        private void chartColor_RibbonButtonClicked(RibbonButton source) {
            if (!source.AllowDropDownOpen()) {
                return;
            }

            // Toggle buttons backed by Palette.DrawText and Palette.FullSaturation. Their handlers
            // negate the current value.
            DropDownSingleLineButton mni1 = new DropDownSingleLineButton("Show text in pattern", false);
            mni1.ToggleButton = true;
            mni1.DropDownButtonClicked += new DropDownButtonClickedHandler(showText_DropDownButtonClicked);
            DropDownSingleLineButton mni2 = new DropDownSingleLineButton("Full color saturation", false);
            mni2.ToggleButton = true;
            mni2.DropDownButtonClicked += new DropDownButtonClickedHandler(fullSat_DropDownButtonClicked);

            Ribbon.dropDownForm.AddElement(new DropDownHeader("Chart Color"));
            Ribbon.dropDownForm.AddElement(mni1);
            Ribbon.dropDownForm.AddElement(mni2);
            // Five fill types: Default maps to FillType.Pattern and Mono color maps to
            // FillType.ColorFade. The other three match their captions.
            DropDownGroup g1 = new DropDownGroup(true);
            DropDownSingleLineButton mni3 = new DropDownSingleLineButton("Default palette", false);
            DropDownSingleLineButton mni4 = new DropDownSingleLineButton("Mono color palette", false);
            DropDownSingleLineButton mni5 = new DropDownSingleLineButton("Full color spread", false);
            DropDownSingleLineButton mni6 = new DropDownSingleLineButton("Custom palette", false);
            DropDownSingleLineButton mni7 = new DropDownSingleLineButton("Black and white palette", false);

            mni3.DropDownButtonClicked += patternPattern_DropDownButtonClicked;
            mni4.DropDownButtonClicked += patternColor_DropDownButtonClicked;
            mni5.DropDownButtonClicked += patternSpread_DropDownButtonClicked;
            mni6.DropDownButtonClicked += patternCustom_DropDownButtonClicked;
            mni7.DropDownButtonClicked += patternBlackWhite_DropDownButtonClicked;

            g1.Add(mni3);
            g1.Add(mni4);
            g1.Add(mni5);
            g1.Add(mni6);
            g1.Add(mni7);

            // Shown order puts Full color spread before Mono color, unlike the group order above.
            // Highlighting is by FillType, so the order does not matter to it.
            Ribbon.dropDownForm.AddElement(new DropDownHeader("Chart color palette"));
            Ribbon.dropDownForm.AddElement(mni3);
            Ribbon.dropDownForm.AddElement(mni5);
            Ribbon.dropDownForm.AddElement(mni4);
            Ribbon.dropDownForm.AddElement(mni6);
            Ribbon.dropDownForm.AddElement(mni7);

            Ribbon.dropDownForm.AddElement(new DropDownDivider(DropDownDividerStyle.FullDivider));
            DropDownSingleLineButton mni8 = new DropDownSingleLineButton("More color options", true);
            mni8.DropDownButtonClicked += new DropDownButtonClickedHandler(moreOptions_DropDownButtonClicked);
            Ribbon.dropDownForm.AddElement(mni8);


            if (TabPanel.MainInstance.ActiveChartConfiguration.Palette.DrawText) {
                mni1.SetFocus();
            }

            if (TabPanel.MainInstance.ActiveChartConfiguration.Palette.FullSaturation) {
                mni2.SetFocus();
            }

            // Highlights the item for the current FillType.
            switch (TabPanel.MainInstance.ActiveChartConfiguration.Palette.FillType) {
                case FillType.Pattern:
                    g1.SetFocus(mni3);
                    break;
                case FillType.ColorFade:
                    g1.SetFocus(mni4);
                    break;
                case FillType.ColorSpread:
                    g1.SetFocus(mni5);
                    break;
                case FillType.CustomPalette:
                    g1.SetFocus(mni6);
                    break;
                case FillType.BlackWhitePattern:
                    g1.SetFocus(mni7);
                    break;
            }

            Ribbon.dropDownForm.Location = PointToScreen(new Point(source.Left, source.Top + source.Height - 1));
            Ribbon.dropDownForm.DropDownTheme = DropDownTheme.Contextual;
            Ribbon.dropDownForm.DropDownParent = source;

            source.DropDownOpen = true;
            Ribbon.dropDownForm.Show();
        }

        /// <summary>
        /// Sets the active tab's palette fill type to BlackWhitePattern.
        /// </summary>
        private void patternBlackWhite_DropDownButtonClicked(DropDownButton source) {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Palette.FillType = FillType.BlackWhitePattern;
        }

        /// <summary>
        /// Gridlines drop-down with two toggles. The horizontal gridlines item is tied to
        /// YAxis.DrawGridLines and the vertical one to XAxis.DrawGridLines.
        /// </summary>
        private void chartGridlines_RibbonButtonClicked(RibbonButton source) {
            if (!source.AllowDropDownOpen()) {
                return;
            }
            DropDownSingleLineButton mni1 = new DropDownSingleLineButton("Display horizontal gridlines", false);
            DropDownSingleLineButton mni2 = new DropDownSingleLineButton("Display vertical gridlines", false);
            mni1.ToggleButton = true;
            mni2.ToggleButton = true;

            mni1.DropDownButtonClicked += horizontalGridlines_DropDownButtonClicked;
            mni2.DropDownButtonClicked += verticalGridlines_DropDownButtonClicked;

            Ribbon.dropDownForm.AddElement(new DropDownHeader("Chart Gridlines"));
            Ribbon.dropDownForm.AddElement(mni1);
            Ribbon.dropDownForm.AddElement(mni2);

            Ribbon.dropDownForm.AddElement(new DropDownDivider(DropDownDividerStyle.FullDivider));

            DropDownSingleLineButton mni3 = new DropDownSingleLineButton("More gridlines options", true);
            mni3.DropDownButtonClicked += moreGridlinesOptions_DropDownButtonClicked;
            Ribbon.dropDownForm.AddElement(mni3);

            // Crossed on purpose to match the handlers: XAxis gridlines check the vertical item,
            // YAxis gridlines check the horizontal one.
            if (TabPanel.MainInstance.ActiveChartConfiguration.XAxis.DrawGridLines) {
                mni2.SetFocus();
            }
            if (TabPanel.MainInstance.ActiveChartConfiguration.YAxis.DrawGridLines) {
                mni1.SetFocus();
            }

            Ribbon.dropDownForm.Location = PointToScreen(new Point(source.Left, source.Top + source.Height - 1));
            Ribbon.dropDownForm.DropDownTheme = DropDownTheme.Contextual;
            Ribbon.dropDownForm.DropDownParent = source;
            source.DropDownOpen = true;
            Ribbon.dropDownForm.Show();
        }

        /// <summary>
        /// Opens the preferences form without naming a panel.
        /// </summary>
        private void chartPreferences_RibbonButtonClicked(RibbonButton source) {
            ChartPreferencesForm.ShowD();
        }

        /// <summary>
        /// Does nothing when no tab is active. Otherwise the tab panel's chart view exports the
        /// chart.
        /// </summary>
        private void exportToPowerpoint_RibbonButtonClicked(RibbonButton source) {
            if (TabPanel.MainInstance.ActiveTab == null) {
                return;
            }
            TabPanel.MainInstance.ChartView.ExportToPowerPoint();
        }

        /// <summary>
        /// These handlers only differ in the preferences panel they ask ShowD to open.
        /// </summary>
        private void moreChartOptions_DropDownButtonClicked(DropDownButton source) {
            ChartPreferencesForm.ShowD(PreferencesFormAvailablePanels.ChartTypeOptions);
        }

        private void moreTitleOptions_DropDownButtonClicked(DropDownButton source) {
            ChartPreferencesForm.ShowD(PreferencesFormAvailablePanels.TitleOptions);
        }

        /// <summary>
        /// The "More axes options" link opens the axis title options panel.
        /// </summary>
        private void moreAxesOptions_DropDownButtonClicked(DropDownButton source) {
            ChartPreferencesForm.ShowD(PreferencesFormAvailablePanels.AxisTitleOptions);
        }

        private void moreLegendOptions_DropDownButtonClicked(DropDownButton source) {
            ChartPreferencesForm.ShowD(PreferencesFormAvailablePanels.LegendOptions);
        }

        private void moreGridlinesOptions_DropDownButtonClicked(DropDownButton source) {
            ChartPreferencesForm.ShowD(PreferencesFormAvailablePanels.GridlinesOptions);
        }

        #region eventhendlers from dropdownbuttons

        /// <summary>
        /// Each handler below writes one value into the active tab's chart configuration. The chart
        /// type setters go through chartTypeChanged(ChartType).
        /// </summary>
        private void areaClustered_DropDownButtonClicked(DropDownButton source) {
            chartTypeChanged(ChartType.Area);
        }

        private void areaStacked_DropDownButtonClicked(DropDownButton source) {
            chartTypeChanged(ChartType.AreaStacked);
        }

        private void areaStacked100_DropDownButtonClicked(DropDownButton source) {
            chartTypeChanged(ChartType.AreaStacked100);
        }

        /// <summary>
        /// Sets BarClustred, the enum name used throughout this file.
        /// </summary>
        private void barClustered_DropDownButtonClicked(DropDownButton source) {
            chartTypeChanged(ChartType.BarClustred);
        }

        private void barStacked_DropDownButtonClicked(DropDownButton source) {
            chartTypeChanged(ChartType.BarStacked);
        }

        private void barStacked100_DropDownButtonClicked(DropDownButton source) {
            chartTypeChanged(ChartType.BarStacked100);
        }

        private void barGant_DropDownButtonClicked(DropDownButton source) {
            chartTypeChanged(ChartType.BarGant);
        }

        private void columnClustered_DropDownButtonClicked(DropDownButton source) {
            chartTypeChanged(ChartType.ColumnClustred);
        }

        private void columnStacked_DropDownButtonClicked(DropDownButton source) {
            chartTypeChanged(ChartType.ColumnStacked);
        }

        private void columnStacked100_DropDownButtonClicked(DropDownButton source) {
            chartTypeChanged(ChartType.ColumnStacked100);
        }

        private void columnGant_DropDownButtonClicked(DropDownButton source) {
            chartTypeChanged(ChartType.ColumnGant);
        }

        private void lineClustered_DropDownButtonClicked(DropDownButton source) {
            chartTypeChanged(ChartType.Line);
        }

        private void lineStacked_DropDownButtonClicked(DropDownButton source) {
            chartTypeChanged(ChartType.LineStacked);
        }

        private void lineStacked100_DropDownButtonClicked(DropDownButton source) {
            chartTypeChanged(ChartType.LineStacked100);
        }

        private void pie_DropDownButtonClicked(DropDownButton source) {
            chartTypeChanged(ChartType.Pie);
        }

        /// <summary>
        /// Sets PieSuper. setIcon and the pie drop-down treat it the same as Pie for the icon and
        /// the highlight.
        /// </summary>
        private void pieSuper_DropDownButtonClicked(DropDownButton source) {
            chartTypeChanged(ChartType.PieSuper);
        }

        /// <summary>
        /// Flips XAxis.DrawAxis. The if/else is the same as negating the current value.
        /// </summary>
        private void horizontalAxis_DropDownButtonClicked(DropDownButton source) {
            if (TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.DrawAxis) {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.DrawAxis = false;
            } else {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.DrawAxis = true;
            }
        }

        /// <summary>
        /// Flips YAxis.DrawAxis on the active tab's configuration.
        /// </summary>
        private void verticalAxis_DropDownButtonClicked(DropDownButton source) {
            if (TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.DrawAxis) {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.DrawAxis = false;
            } else {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.DrawAxis = true;
            }
        }

        /// <summary>
        /// Only clears the flag. Any FixedLabelOrientation value stays stored, and the axes menu
        /// ignores it while the flag is false.
        /// </summary>
        private void horizontalAxisOrientationAutomatic_DropDownButtonClicked(DropDownButton source) {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.UseFixedLabelOrientation = false;
        }

        /// <summary>
        /// Sets the flag and the direction together, so the axes menu will highlight Vertical the
        /// next time it opens.
        /// </summary>
        private void horizontalAxisOrientationVertical_DropDownButtonClicked(DropDownButton source) {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.UseFixedLabelOrientation = true;
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.FixedLabelOrientation = AxisLabelOrientation.Vertical;
        }

        /// <summary>
        /// Fixes the horizontal axis labels to horizontal orientation.
        /// </summary>
        private void horizontalAxisOrientationHorizontal_DropDownButtonClicked(DropDownButton source) {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.UseFixedLabelOrientation = true;
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.FixedLabelOrientation = AxisLabelOrientation.Horizontal;
        }

        /// <summary>
        /// Flips DrawTitle on the active tab's configuration.
        /// </summary>
        private void showTitle_DropDownButtonClicked(DropDownButton source) {
            if (TabPanel.MainInstance.ActiveTab.ChartConfiguration.DrawTitle) {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.DrawTitle = false;
            } else {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.DrawTitle = true;
            }
        }

        /// <summary>
        /// Near is shown as "Align left" in the title menu.
        /// </summary>
        private void titleOrientationLeft_DropDownButtonClicked(DropDownButton source) {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.TitleAlignment = StringAlignment.Near;
        }

        private void titleOrientationCenter_DropDownButtonClicked(DropDownButton source) {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.TitleAlignment = StringAlignment.Center;
        }

        /// <summary>
        /// Far is shown as "Align right" in the title menu.
        /// </summary>
        private void titleOrientationRight_DropDownButtonClicked(DropDownButton source) {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.TitleAlignment = StringAlignment.Far;
        }

        /// <summary>
        /// Flips DrawLegend on the active tab's configuration.
        /// </summary>
        private void showLegend_DropDownButtonClicked(DropDownButton source) {
            if (TabPanel.MainInstance.ActiveTab.ChartConfiguration.DrawLegend) {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.DrawLegend = false;
            } else {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.DrawLegend = true;
            }
        }

        /// <summary>
        /// Each legend handler stores one LegendAlignment value. The legend menu highlights it the
        /// next time it opens.
        /// </summary>
        private void legendAlignmentTop_DropDownButtonClicked(DropDownButton source) {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendAlignment = LegendAlignment.Top;
        }

        private void legendAlignmentRight_DropDownButtonClicked(DropDownButton source) {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendAlignment = LegendAlignment.Right;
        }

        private void legendAlignmentBottom_DropDownButtonClicked(DropDownButton source) {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendAlignment = LegendAlignment.Bottom;
        }

        private void legendAlignmentLeft_DropDownButtonClicked(DropDownButton source) {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendAlignment = LegendAlignment.Left;
        }

        /// <summary>
        /// Negates Palette.DrawText.
        /// </summary>
        private void showText_DropDownButtonClicked(DropDownButton source) {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Palette.DrawText = !TabPanel.MainInstance.ActiveTab.ChartConfiguration.Palette.DrawText;
        }

        /// <summary>
        /// Negates Palette.FullSaturation.
        /// </summary>
        private void fullSat_DropDownButtonClicked(DropDownButton source) {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Palette.FullSaturation = !TabPanel.MainInstance.ActiveTab.ChartConfiguration.Palette.FullSaturation;
        }


        /// <summary>
        /// The "Default palette" item stores FillType.Pattern.
        /// </summary>
        private void patternPattern_DropDownButtonClicked(DropDownButton source) {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Palette.FillType = FillType.Pattern;
        }

        /// <summary>
        /// The "Mono color palette" item stores FillType.ColorFade.
        /// </summary>
        private void patternColor_DropDownButtonClicked(DropDownButton source) {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Palette.FillType = FillType.ColorFade;
        }

        /// <summary>
        /// The "Full color spread" item stores FillType.ColorSpread.
        /// </summary>
        private void patternSpread_DropDownButtonClicked(DropDownButton source) {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Palette.FillType = FillType.ColorSpread;
        }

        /// <summary>
        /// The "Custom palette" item stores FillType.CustomPalette.
        /// </summary>
        private void patternCustom_DropDownButtonClicked(DropDownButton source) {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Palette.FillType = FillType.CustomPalette;
        }


        /// <summary>
        /// Opens the color palette panel of the preferences form.
        /// </summary>
        private void moreOptions_DropDownButtonClicked(DropDownButton source) {
            ChartPreferencesForm.ShowD(PreferencesFormAvailablePanels.ColorPaletteOptions);
        }

        /// <summary>
        /// The vertical gridlines item toggles XAxis.DrawGridLines.
        /// </summary>
        private void verticalGridlines_DropDownButtonClicked(DropDownButton source) {
            if (TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.DrawGridLines) {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.DrawGridLines = false;
            } else {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.DrawGridLines = true;
            }
        }

        /// <summary>
        /// The horizontal gridlines item toggles YAxis.DrawGridLines.
        /// </summary>
        private void horizontalGridlines_DropDownButtonClicked(DropDownButton source) {
            if (TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.DrawGridLines) {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.DrawGridLines = false;
            } else {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.DrawGridLines = true;
            }
        }
        #endregion eventhendlers from dropdownbuttons

        /// <summary>
        /// Only ChartType changes resync the ribbon. Title, legend, axis and palette changes need
        /// no ribbon update, since their drop-downs read the configuration each time they open.
        /// </summary>
        private void TabPanel_ActiveChartConfigurationChanged(ChartConfigurationChangedType change) {
            if (change == ChartConfigurationChangedType.ChartType) {
                chartTypeChanged();
            }
        }

        /// <summary>
        /// Called with the newly active tab. It returns at once when the tab panel has no active
        /// tab, so nothing reads a null configuration.
        /// </summary>
        internal void TabPanel_ActiveTabChanged(TabBase tab) {
            if (TabPanel.MainInstance.ActiveTab == null) {
                return;
            }
            // Resyncs the category icons and highlight to the new tab's chart type.
            chartTypeChanged();

            // Same grouping as in the compound menu: a slave tab, or a Tab with at least one
            // slave. In that case the Bar and Pie buttons are disabled, in step with the compound
            // menu disabling Add layer for those types.
            if (tab is TabSlave || tab is Tab && ((Tab)tab).SlaveTabs.Count > 0) {
                chartTypeBarCategory.Enabled = false;
                chartTypePieCategory.Enabled = false;
            } else {
                // Each button is enabled only if it is currently disabled, so buttons that are
                // already enabled are left untouched.
                if (!chartTypeBarCategory.Enabled) {
                    chartTypeBarCategory.Enabled = true;
                }

                if (!chartTypePieCategory.Enabled) {
                    chartTypePieCategory.Enabled = true;
                }

                // xyChart is also re-enabled here, although this method's disabling branch only
                // turns off Bar and Pie.
                if (!xyChart.Enabled) {
                    xyChart.Enabled = true;
                }
            }
        }
    }
}
