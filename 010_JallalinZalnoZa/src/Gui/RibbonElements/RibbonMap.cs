/*
 * Builds the map ribbon. Its buttons act on the main tab panel's map view, open drop-down menus
 * for basemaps and map tools, or open dialogs for custom layers, options and the licensed analysis
 * tools. The constructor also subscribes to messenger messages, so other parts of the map can open
 * the custom layers dialog or the options at a chosen page. Map tool choices leave the ribbon as
 * messenger messages rather than direct calls. _mapSelectionGroup ties the tool toggle entries
 * together, so clicking one clears the others.
 */
namespace Jallalin.ZalnoZa.Gui.RibbonElements
{
    using WelleLia.ArcGISMap.Messages;
    using System;
    using System.Drawing;
    using Jallalin.ZalnoZa.Design;
    using WelleLia.ArcGISMap.Models;
    using System.Linq;
    using WelleLia.ArcGISMap.Enums;
    using Jallalin.ZalnoZa.Gui.TabElements;
    using GalaSoft.MvvmLight.Messaging;
    using Jallalin.ZalnoZa.Gui.DropDownElements;
    using Jallalin.ZalnoZa.Gui.Preferences.Map;
    using Jallalin.ZalnoZa.Gui.ShaleWellModel;
    using Jallalin.ZalnoZa.Gui.ValuationTool;
    using Forms = System.Windows.Forms;

    internal class RibbonMap : Ribbon
    {
        /// <summary>
        /// Kept as a field because two methods reach it: the map tools drop-down fills it, and
        /// toolSelected_ButtonClicked walks it. The basemap drop-down builds a fresh group on each
        /// opening instead.
        /// </summary>
        private readonly DropDownGroup _mapSelectionGroup;

        internal RibbonMap()
        {
            // Both registrations are keyed on this instance. This one routes the command's layer
            // id to OpenCustomLayersForm.
            Messenger.Default.Register<CustomLayerDialogOpenCommand>(this, OpenCustomLayersDialogWithPreselectedLayer);
            // The map's legend buttons ask for the map options at a given page.
            Messenger.Default.Register<SelectionMapOptionMessage>(this, message => ShowMapPreferences(message.MapOption));

            // The contextual design supplies every icon and the ribbon height used below, so it
            // has to be assigned before the first button is created.
            design = DesignLibrary.RibbonContextualDesign;

            // Every button below goes into one of these three groups and is then passed separately
            // to Add. toolsGroup only receives buttons when a tool dialog reports IsValid.
            var viewOptionsGroup = new RibbonGroup(false);
            var mapSettingsGroup = new RibbonGroup(false);
            var toolsGroup = new RibbonGroup(false);

            _mapSelectionGroup = new DropDownGroup(false);

            #region Add world view button

            var fullViewButton = new RibbonButtonSimple("World view", design.Icons.Map);
            viewOptionsGroup.Add(fullViewButton);
            fullViewButton.RibbonElementInvalidate +=
                RibbonElementInvalidate;
            fullViewButton.RibbonButtonClicked += fullView_RibbonButtonClicked;
            Add(fullViewButton);

            #endregion

            #region Add auto zoom button

            var autoZoomButton = new RibbonButtonSimple("Autozoom", design.Icons.AutoZoom);
            viewOptionsGroup.Add(autoZoomButton);
            autoZoomButton.RibbonElementInvalidate += RibbonElementInvalidate;
            autoZoomButton.RibbonButtonClicked += autoZoomButton_RibbonButtonClicked;
            Add(autoZoomButton);

            #endregion

            #region Add base map button

            var basemapSelectionButton = new RibbonButtonSimple("Basemap", design.Icons.Basemap);
            mapSettingsGroup.Add(basemapSelectionButton);
            basemapSelectionButton.HasDropDown = true;
            basemapSelectionButton.RibbonElementInvalidate +=
                RibbonElementInvalidate;
            basemapSelectionButton.RibbonButtonClicked += basemapSelection_RibbonButtonClicked;
            Add(basemapSelectionButton);

            Add(new RibbonDivider());

            #endregion

            #region Add map tools button

            var mapToolsButton = new RibbonButtonSimple("Map tools", design.Icons.MapTools);
            mapSettingsGroup.Add(mapToolsButton);
            mapToolsButton.HasDropDown = true;
            mapToolsButton.RibbonElementInvalidate += RibbonElementInvalidate;
            mapToolsButton.RibbonButtonClicked += mapToolsSelection_RibbonButtonClicked;
            Add(mapToolsButton);

            #endregion

            // True when the user's license lists either module name. It decides both the custom
            // layers icon and whether that button is enabled; the button is added either way.
            var isCustomLayersFeatureEnabled =
                Datastructure.License.UserLicense.Instance.ModuleNames.ContainsValue("ShapeFileImport") ||
                Datastructure.License.UserLicense.Instance.ModuleNames.ContainsValue("REInternal");

            #region Custom layers button

            var customLayersButton = new RibbonButtonSimple("Custom layers",
                isCustomLayersFeatureEnabled
                    ? design.Icons.CustomLayersEnabled
                    : design.Icons.CustomLayersDisabled);
            mapSettingsGroup.Add(customLayersButton);
            customLayersButton.RibbonElementInvalidate += RibbonElementInvalidate;
            customLayersButton.RibbonButtonClicked += CustomLayers_RibbonButtonClicked;
            customLayersButton.Enabled = isCustomLayersFeatureEnabled;
            Add(customLayersButton);

            Add(new RibbonDivider());

            #endregion

            #region Options button

            var preferencesButton = new RibbonButtonSimple("Options", design.Icons.Preferences);
            viewOptionsGroup.Add(preferencesButton);
            preferencesButton.RibbonElementInvalidate += RibbonElementInvalidate;
            preferencesButton.RibbonButtonClicked += mapPreferences_RibbonButtonClicked;
            Add(preferencesButton);

            #endregion

            #region Export to PPT button

            var exportToPowerpointButton =
                new RibbonButtonSimple("Export", design.Icons.ExportToPowerPoint) { Priority = 9 };
            viewOptionsGroup.Add(exportToPowerpointButton);
            exportToPowerpointButton.RibbonElementInvalidate +=
                RibbonElementInvalidate;
            exportToPowerpointButton.RibbonButtonClicked += exportToPowerpoint_RibbonButtonClicked;
            Add(exportToPowerpointButton);

            #endregion

            // The UCube EM and AOI Model buttons, each preceded by its own divider, appear only
            // when their dialog class reports IsValid.
            if (ValuationToolDialog.IsValid)
            {
                Add(new RibbonDivider());

                var valuationToolButton = new RibbonButtonSimple("UCube EM", design.Icons.UCubeEM) { Priority = 90 };
                toolsGroup.Add(valuationToolButton);
                valuationToolButton.RibbonElementInvalidate += RibbonElementInvalidate;
                valuationToolButton.RibbonButtonClicked += uCubeEM_RibbonButtonClicked;
                Add(valuationToolButton);
            }

            if (ShaleWellModelDialog.IsValid)
            {
                Add(new RibbonDivider());

                // Without forecast access the AOI Model button is still shown and clickable, only
                // with the disabled icon. Its click then opens the readme instead of the dialog.
                var shaleWellModel = ShaleWellModelDialog.HasForecastAccess
                    ? new RibbonButtonSimple("AOI Model", design.Icons.ShaleWellModelEnabled) { Priority = 90 }
                    : new RibbonButtonSimple("AOI Model", design.Icons.ShaleWellModelDisabled) { Priority = 90 };

                toolsGroup.Add(shaleWellModel);
                shaleWellModel.RibbonElementInvalidate += RibbonElementInvalidate;
                shaleWellModel.RibbonButtonClicked += shaleWellModel_RibbonButtonClicked;
                Add(shaleWellModel);
            }

            // The width is a fixed 196 here, whereas RibbonViewSelect sums its width from its
            // buttons.
            Height = design.RibbonHeight;
            Width = 196;
        }

        /// <summary>
        /// Opens the custom layers dialog with no preselected layer.
        /// </summary>
        private static void CustomLayers_RibbonButtonClicked(RibbonButton source)
        {
            OpenCustomLayersForm();
        }

        private static void autoZoomButton_RibbonButtonClicked(RibbonButton source)
        {
            TabPanel.MainInstance.MapView.AutoZoom();
        }

        /// <summary>
        /// Fills the inherited dropDownForm with a header, one thumbnail entry per basemap the map
        /// view offers, and a closing divider, then shows it under the button.
        /// </summary>
        private void basemapSelection_RibbonButtonClicked(RibbonButton source)
        {
            // Nothing opens when the ribbon refuses a drop-down for this button, or when the map
            // view has no basemap list.
            if (!source.AllowDropDownOpen())
            {
                return;
            }
            if (TabPanel.MainInstance.MapView.Basemaps == null)
            {
                return;
            }

            // The button stays disabled while the menu is built and is re-enabled only after Show
            // returns.
            source.Enabled = false;
            var basemapSelectionGroup = new DropDownGroup(true);
            dropDownForm.AddElement(new DropDownHeader(source.Text));

            foreach (var basemap in TabPanel.MainInstance.MapView.Basemaps)
            {
                // Each entry carries its BasemapLayer in Tag, which basemap_DropDownButtonClicked
                // reads back.
                var basemapSelectionItem = new DropDownMultiLineButton(basemap.Name, true, basemap.ThumbnailImg)
                {
                    Tag = basemap
                };
                basemapSelectionItem.DropDownButtonClicked += basemap_DropDownButtonClicked;
                basemapSelectionGroup.Add(basemapSelectionItem);
                dropDownForm.AddElement(basemapSelectionItem);

                // Tag is typed object, so this is a reference comparison. The entry gets focus
                // only if it holds the very object the map view reports as selected.
                if (TabPanel.MainInstance.MapView.SelectedBasemap == basemapSelectionItem.Tag)
                {
                    basemapSelectionGroup.SetFocus(basemapSelectionItem);
                }
            }

            dropDownForm.AddElement(new DropDownDivider(DropDownDividerStyle.FullDivider));
            // The menu's top sits one pixel above the button's lower edge. For a button at Top 10
            // with Height 60 that is y 69 in ribbon coordinates, converted to screen coordinates.
            dropDownForm.Location = PointToScreen(new Point(source.Left, source.Top + source.Height - 1));

            dropDownForm.DropDownTheme = DropDownTheme.Contextual;
            dropDownForm.DropDownParent = source;
            source.DropDownOpen = true;
            dropDownForm.Show();
            source.Enabled = true;
        }

        /// <summary>
        /// Builds the map tools drop-down from nine toggle entries, each carrying in Tag the
        /// EGeometryType it selects.
        /// </summary>
        private void mapToolsSelection_RibbonButtonClicked(RibbonButton source)
        {
            if (!source.AllowDropDownOpen())
            {
                return;
            }
            source.Enabled = false;
            dropDownForm.AddElement(new DropDownHeader(source.Text));

            var measureLine = new DropDownSingleLineButton("Line measurement", false)
            { Tag = EGeometryType.Line };
            var addTriangleFeature = new DropDownSingleLineButton("Triangle selection", false)
            { Tag = EGeometryType.Triangle };
            var addRectangleFeature = new DropDownSingleLineButton("Rectangle selection", false)
            { Tag = EGeometryType.Rectangle };
            var addCircleFeature = new DropDownSingleLineButton("Circle selection", false)
            { Tag = EGeometryType.Circle };
            var addEllipseFeature = new DropDownSingleLineButton("Ellipse selection", false)
            { Tag = EGeometryType.Ellipse };
            var addPolygonFeature = new DropDownSingleLineButton("Polygon selection", false)
            { Tag = EGeometryType.Polygon };
            var addFreehand = new DropDownSingleLineButton("Freehand measurement", false)
            { Tag = EGeometryType.FreehandLine };
            var addLassoFeature = new DropDownSingleLineButton("Lasso selection", false)
            { Tag = EGeometryType.FreehandPolygon };
            var bufferInput = new DropDownSingleLineButton("Buffer selection", false)
            { Tag = EGeometryType.Buffer };

            // Each opening adds its nine new entries to _mapSelectionGroup.
            // toolSelected_ButtonClicked walks that group to clear other selections.
            _mapSelectionGroup.Add(measureLine);
            _mapSelectionGroup.Add(addTriangleFeature);
            _mapSelectionGroup.Add(addRectangleFeature);
            _mapSelectionGroup.Add(addCircleFeature);
            _mapSelectionGroup.Add(addEllipseFeature);
            _mapSelectionGroup.Add(addPolygonFeature);
            _mapSelectionGroup.Add(addFreehand);
            _mapSelectionGroup.Add(addLassoFeature);
            _mapSelectionGroup.Add(bufferInput);

            measureLine.ToggleButton = true;
            addTriangleFeature.ToggleButton = true;
            addRectangleFeature.ToggleButton = true;
            addCircleFeature.ToggleButton = true;
            addEllipseFeature.ToggleButton = true;
            addPolygonFeature.ToggleButton = true;
            addFreehand.ToggleButton = true;
            addLassoFeature.ToggleButton = true;
            bufferInput.ToggleButton = true;

            measureLine.DropDownButtonClicked += toolSelected_ButtonClicked;
            addTriangleFeature.DropDownButtonClicked += toolSelected_ButtonClicked;
            addRectangleFeature.DropDownButtonClicked += toolSelected_ButtonClicked;
            addCircleFeature.DropDownButtonClicked += toolSelected_ButtonClicked;
            addEllipseFeature.DropDownButtonClicked += toolSelected_ButtonClicked;
            addPolygonFeature.DropDownButtonClicked += toolSelected_ButtonClicked;
            addFreehand.DropDownButtonClicked += toolSelected_ButtonClicked;
            addLassoFeature.DropDownButtonClicked += toolSelected_ButtonClicked;
            bufferInput.DropDownButtonClicked += toolSelected_ButtonClicked;

            // Marks the entry for the map view's current tool. Buffer has no case, so it is never
            // preselected; with no current tool, every entry starts unselected.
            if (TabPanel.MainInstance.MapView.SelectedMapTool.HasValue)
            {
                switch (TabPanel.MainInstance.MapView.SelectedMapTool.Value)
                {
                    case EGeometryType.Line:
                        measureLine.Selected = true;
                        break;
                    case EGeometryType.Triangle:
                        addTriangleFeature.Selected = true;
                        break;
                    case EGeometryType.Rectangle:
                        addRectangleFeature.Selected = true;
                        break;
                    case EGeometryType.Circle:
                        addCircleFeature.Selected = true;
                        break;
                    case EGeometryType.Ellipse:
                        addEllipseFeature.Selected = true;
                        break;
                    case EGeometryType.Polygon:
                        addPolygonFeature.Selected = true;
                        break;
                    case EGeometryType.FreehandLine:
                        addFreehand.Selected = true;
                        break;
                    case EGeometryType.FreehandPolygon:
                        addLassoFeature.Selected = true;
                        break;
                }
            }

            // The display order differs from the order of creation. The two measurement tools come
            // first, then a partial divider, then the selection shapes, with Buffer last.
            dropDownForm.AddElement(measureLine);
            dropDownForm.AddElement(addFreehand);
            dropDownForm.AddElement(new DropDownDivider(DropDownDividerStyle.PartialDivider));
            dropDownForm.AddElement(addPolygonFeature);
            dropDownForm.AddElement(addLassoFeature);
            dropDownForm.AddElement(addRectangleFeature);
            dropDownForm.AddElement(addTriangleFeature);
            dropDownForm.AddElement(addCircleFeature);
            dropDownForm.AddElement(addEllipseFeature);
            dropDownForm.AddElement(bufferInput);
            dropDownForm.AddElement(new DropDownDivider(DropDownDividerStyle.FullDivider));
            dropDownForm.Location = PointToScreen(new Point(source.Left, source.Top + source.Height - 1));

            dropDownForm.DropDownTheme = DropDownTheme.Contextual;
            dropDownForm.DropDownParent = source;
            source.DropDownOpen = true;
            dropDownForm.Show();
            source.Enabled = true;
        }

        /// <summary>
        /// Handles a click on any map tool entry and turns it into a messenger message for the map.
        /// </summary>
        private void toolSelected_ButtonClicked(DropDownButton source)
        {
            // The cast unboxes Tag, which every entry built in
            // mapToolsSelection_RibbonButtonClicked sets to an EGeometryType. Buffer opens its own
            // dialog instead of setting a tool.
            if ((EGeometryType)source.Tag == EGeometryType.Buffer)
            {
                Messenger.Default.Send(new BufferSelectionDialogOpenMessage(false, null));
            }
            else
            {
                // Sends the entry's geometry type while the entry is selected, and null once it is
                // toggled off, so clicking the active tool clears the map's tool.
                Messenger.Default.Send(new SelectionToolMessage
                {
                    SelectedTool = source.Selected
                        ? (EGeometryType?)source.Tag
                        : null
                });
            }

            // Clears Selected on every other button in the group, so at most one tool entry
            // remains selected. Buffer is cleared here too, even though it sets no tool.
            _mapSelectionGroup.Buttons.Where(button => button != source).ToList()
                .ForEach(button =>
                {
                    button.Selected = false;
                });
        }

        /// <summary>
        /// Each click creates a new modeless ValuationToolDialog with this ribbon as its owner.
        /// </summary>
        private void uCubeEM_RibbonButtonClicked(RibbonButton source)
        {
            var valuationToolDialog = new ValuationToolDialog();
            valuationToolDialog.Show(this);
        }

        /// <summary>
        /// Each click with forecast access creates a new modeless AOI model dialog owned by this
        /// ribbon.
        /// </summary>
        private void shaleWellModel_RibbonButtonClicked(RibbonButton source)
        {
            if (!ShaleWellModelDialog.HasForecastAccess)
            {
                ShaleWellModelDialog.OpenReadme();
                return;
            }

            var shaleWellModelDialog = new ShaleWellModelDialog();
            shaleWellModelDialog.Show(this);
        }

        /// <summary>
        /// Stores the chosen basemap's Id in the map configuration's state, then applies the layer
        /// to the map view. Entries whose Tag is not a BasemapLayer are ignored.
        /// </summary>
        private void basemap_DropDownButtonClicked(DropDownButton source)
        {
            if (source.Tag is BasemapLayer basemapLayer)
            {
                TabPanel.MainInstance.MapView.MapConfiguration.MapState.BasemapId = basemapLayer.Id;
                TabPanel.MainInstance.MapView.SetBasemap(basemapLayer, new MapCommandState(true));
            }
        }

        private void fullView_RibbonButtonClicked(RibbonButton source)
        {
            TabPanel.MainInstance.MapView.ResetZoom();
        }

        private void mapPreferences_RibbonButtonClicked(RibbonButton source)
        {
            ShowMapPreferences(EMapOption.General);
        }

        /// <summary>
        /// Static, so it serves both the messenger lambda registered in the constructor and the
        /// Options button. Activate picks the page before ShowDialog, which blocks until the form
        /// closes.
        /// </summary>
        private static void ShowMapPreferences(EMapOption mapOption)
        {
            var mapPreferences = new MapPreferencesForm();
            mapPreferences.Activate(mapOption);
            mapPreferences.ShowDialog(TabPanel.MainInstance);
        }

        /// <summary>
        /// Export does nothing while the tab panel has no active tab.
        /// </summary>
        private void exportToPowerpoint_RibbonButtonClicked(RibbonButton source)
        {
            if (TabPanel.MainInstance.ActiveTab != null)
            {
                TabPanel.MainInstance.MapView.ExportToPowerPoint();
            }
        }

        /// <summary>
        /// Messenger handler: opens the custom layers dialog, preselecting the layer id carried by
        /// the command.
        /// </summary>
        private static void OpenCustomLayersDialogWithPreselectedLayer(CustomLayerDialogOpenCommand args)
        {
            OpenCustomLayersForm(args.SelectedLayerId);
        }

        /// <summary>
        /// Only one custom layers form may be open. If the application already has one, the call
        /// returns without raising it or applying layerId.
        /// </summary>
        private static void OpenCustomLayersForm(int? layerId = null)
        {
            if (Forms.Application.OpenForms.OfType<CustomLayersForm>().Any())
            {
                return;
            }

            var customLayerDialog = layerId.HasValue ?
                new CustomLayersForm(layerId.Value) :
                new CustomLayersForm();

            // The main client form owns the dialog, which is shown modeless, so it stays above
            // that form while the user keeps working there.
            customLayerDialog.Owner = ClientForm.MainInstance;
            customLayerDialog.BringToFront();
            customLayerDialog.Show();
        }
    }
}
