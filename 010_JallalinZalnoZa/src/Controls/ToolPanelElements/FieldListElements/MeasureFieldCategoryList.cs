/*
 * A tool-panel list control shows the session's active measure fields, grouped into one box per
 * selected measure-field category. From the list the user can open units and calculation menus,
 * open interpolation or EPV dialogs, remove a field by double-clicking its name, and drag fields
 * in from the tool panel, between categories, or out of the control to remove them. Every session
 * or data-manager change rebuilds the whole list through updateCategoryList. The measureField
 * field caches the active item's field, and the menu builders and click handlers all act on it.
 * Dragging works through the shared Library.DragAndDrop.DraggedObject and the base class's
 * dragAndDrop, draggedOut, dragAndDropCategory and dragAndDropIndex state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Controls.TabElements;
using Jallalin.ZalnoZa.Datastructure.UnitsSystem;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Datastructure.QueryResult;
using System.Windows.Forms.VisualStyles;
using Jallalin.ZalnoZa.Properties;
using Jallalin.ZalnoZa.Controls.Preferences;
using Jallalin.ZalnoZa.Gui;

namespace Jallalin.ZalnoZa.Controls.ToolPanelElements.FieldListElements
{
    /// <summary>
    /// A CategoryList specialised for measure fields; the base class supplies activeItem,
    /// categories, currentSession, the drag state fields and the mouse and drag hooks overridden
    /// here.
    /// </summary>
    class MeasureFieldCategoryList : CategoryList
    {
        /// <summary>
        /// Field of the active item, refreshed in activeItemUpdated; null when nothing is active,
        /// and the menu and click handlers check for null before they use it.
        /// </summary>
        private MeasureField measureField;
        /// <summary>
        /// Client position of the last left-button press, compared against the pointer in
        /// onMouseMove to decide when a drag begins.
        /// </summary>
        private Point dragStart = new Point(0, 0);

        public MeasureFieldCategoryList()
            : base()
        {
            // The menu starts empty; its items are rebuilt from the active field each time before
            // it is shown, so no item outlives one opening.
            ContextMenu = new ContextMenu();
        }

        protected override void activeItemUpdated()
        {
            // The cast assumes the active item's Field is a MeasureField; any other field type
            // would throw InvalidCastException here.
            measureField = (activeItem == null)
                ? null : (MeasureField)activeItem.Field;
        }

        /// <summary>
        /// Rebuilds the list from scratch: old categories are cleared, one category is created per
        /// selected enum value, and then the categories are positioned and repainted.
        /// </summary>
        protected override void updateCategoryList(Session session)
        {
            clearCategories();



            // Categories appear in the order GetSelectedEnumValues returns them for the session's
            // ActiveMeasureFieldCategories; unselected categories get no box at all.
            foreach (MeasureFieldCategories category in Session.GetSelectedEnumValues<MeasureFieldCategories>(session.ActiveMeasureFieldCategories))
            {
                addCategory(session, category);
            }
            // Locations are set only after every category has been filled, because each category's
            // size depends on how many buttons it holds.
            setCategoryLocations();
            Invalidate();
        }

        /// <summary>
        /// Creates one category box, subscribes the list to its resize and redraw events, and fills
        /// it with a button for each session field in that category.
        /// </summary>
        private void addCategory(Session session, MeasureFieldCategories fieldCategory)
        {
            MeasureFieldCategory category = new MeasureFieldCategory(fieldCategory);
            category.SizeChanged += category_SizeChanged;
            category.Redraw += category_Redraw;
            categories.Add(category);
            // Fields come back in session order, so each button's position in its category matches
            // the field's index, which the drag code later uses as an insert or move index.
            MeasureField[] fields = session.GetMeasureFieldsByCategory(fieldCategory);

            for (int i = 0; i < fields.Length; i++)
            {
                // Each button keeps a reference to its category; removal and moves later read
                // Category.Type from it to tell the session where the field was.
                category.Add(new ActiveMeasureFieldButton(fields[i], category));
            }
        }

        /// <summary>
        /// All five subscriptions lead to a full rebuild; removeSessionListeners must detach
        /// exactly the same handlers, or an old session would keep redrawing this control.
        /// </summary>
        protected override void addSessionListeners(Session session)
        {
            session.MeasureFieldRemoved += session_MeasureFieldRemoved;
            session.MeasureFieldInserted += session_MeasureFieldInserted;
            session.MeasureFieldMoved += session_MeasureFieldMoved;
            session.SessionCategories += session_SessionCategories;
            session.DataManager.FieldInserted += DataManager_FieldInserted;
        }

        /// <summary>
        /// The event arguments are ignored and the list is rebuilt from currentSession, not from
        /// the data manager that raised the event.
        /// </summary>
        private void DataManager_FieldInserted(DataManager source, FieldPosition fieldPosition, int index, CubeField field)
        {
            updateCategoryList(currentSession);
        }

        protected override void removeSessionListeners(Session session)
        {
            session.MeasureFieldRemoved -= session_MeasureFieldRemoved;
            session.MeasureFieldInserted -= session_MeasureFieldInserted;
            session.MeasureFieldMoved -= session_MeasureFieldMoved;
            session.SessionCategories -= session_SessionCategories;
            session.DataManager.FieldInserted -= DataManager_FieldInserted;
        }
        #region Context Menu
        /// <summary>
        /// The clicked item's Tag holds the calculation type set in createCalculationContext; it is
        /// written straight into the active field's Calculations and the list repainted to show it.
        /// </summary>
        private void calculationItem_Click(object sender, EventArgs e)
        {
            if (sender is MenuItem && ((MenuItem)sender).Tag is MeasureFieldCalculationType && measureField != null)
            {
                measureField.Calculations.CalculationType = (MeasureFieldCalculationType)((MenuItem)sender).Tag;
                Invalidate();
            }
        }

        private void calculationBlankAsZero_Click(object sender, EventArgs e)
        {
            if (sender is MenuItem && measureField != null)
            {
                MeasureField temp = measureField;
            }
        }

        /// <summary>
        /// In chart view this opens the chart preferences on the general-calculation panel for this
        /// field; in any other view it opens the general options dialog, which is not given the
        /// field.
        /// </summary>
        private void calculationOptions_Click(object sender, EventArgs e)
        {
            if (sender is MenuItem && measureField != null)
            {
                if (TabPanel.MainInstance.View == ViewType.Chart)
                {
                    ChartPreferencesForm.ShowD(PreferencesFormAvailablePanels.GeneralCalculation, measureField);
                }
                else
                {
                    Gui.Options.GeneralOptionsForm.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Builds four calculation choices, checking the one equal to the field's current type,
        /// followed by a separator and a More Options item. It dereferences measureField, so
        /// callers must only use it with an active measure field.
        /// </summary>
        private void createCalculationContext(Menu.MenuItemCollection collection)
        {
            MenuItem menuItem = new MenuItem("Default");
            menuItem.Tag = MeasureFieldCalculationType.Default;
            menuItem.Click += calculationItem_Click;

            if (measureField.Calculations.CalculationType == MeasureFieldCalculationType.Default)
            {
                menuItem.Checked = true;
            }
            collection.Add(menuItem);

            menuItem = new MenuItem("Cumulative");
            menuItem.Tag = MeasureFieldCalculationType.Cumulative;
            menuItem.Click += calculationItem_Click;
            if (measureField.Calculations.CalculationType == MeasureFieldCalculationType.Cumulative)
            {
                menuItem.Checked = true;
            }
            collection.Add(menuItem);

            menuItem = new MenuItem("Difference");
            menuItem.Tag = MeasureFieldCalculationType.Difference;
            menuItem.Click += calculationItem_Click;
            if (measureField.Calculations.CalculationType == MeasureFieldCalculationType.Difference)
            {
                menuItem.Checked = true;
            }
            collection.Add(menuItem);


            menuItem = new MenuItem("Difference Percent");
            menuItem.Tag = MeasureFieldCalculationType.DifferencePercent;
            menuItem.Click += calculationItem_Click;
            if (measureField.Calculations.CalculationType == MeasureFieldCalculationType.DifferencePercent)
            {
                menuItem.Checked = true;
            }
            collection.Add(menuItem);

            collection.Add(new MenuItem("-"));

            menuItem = new MenuItem("More Options");
            menuItem.Click += calculationOptions_Click;
            collection.Add(menuItem);
        }

        /// <summary>
        /// Walks the child groups of parent depth-first and adds units and conversion items either
        /// to a new submenu per group or, when flattening applies, to the parent's menu or the root
        /// collection. A group is skipped along with all its descendants when it is advanced-only
        /// and advanced units are off, or when none of its units is licensed to show.
        /// </summary>
        private void createUnitsContextRecursive(UnitsGroup parent, MenuItem menuItemParent, ref Menu.MenuItemCollection unitsMenuItemCollection)
        {
            foreach (var unitsGroup in parent.Children)
            {
                if (unitsGroup.ShowOnlyInAdvanced != null)
                {
                    if (unitsGroup.ShowOnlyInAdvanced.Value && !Properties.General.Default.UseAdvancedUnits)
                    {
                        continue;
                    }
                }

                // om det ska visas något av enheterna i denna grupp
                if (unitsGroup.HasUnitsWithLicenseState(FieldLicenseState.Show))
                {
                    MenuItem itemGroupToUse;
                    // Counts the sibling groups whose ShowOnlyInAdvanced is false, or equal to the
                    // UseAdvancedUnits setting. With the setting on this means every sibling with
                    // a non-null flag; with it off, only siblings flagged false. If one such
                    // sibling exists, or only one of them has showable units, no extra submenu
                    // level is created.
                    if (parent.Children.FindAll(ug => ug.ShowOnlyInAdvanced == false || ug.ShowOnlyInAdvanced == Properties.General.Default.UseAdvancedUnits).Count == 1  // Om det finns bara 1 grenmeny i den nuvarande menyn
                        || (parent.Children.FindAll(ug => ug.ShowOnlyInAdvanced == false || ug.ShowOnlyInAdvanced == Properties.General.Default.UseAdvancedUnits).FindAll(ugi => ugi.HasUnitsWithLicenseState(FieldLicenseState.Show))).Count == 1) // Eller, om det som ska visas finns bara ett grenmeny
                    {
                        // When menuItemParent is null this leaves itemGroupToUse null, and the
                        // items below then fall through to the root collection.
                        itemGroupToUse = menuItemParent; // Använd förälderns meny
                    }
                    else  // Annars gör en ny undermeny
                    {
                        // Tag and text come from the group; the new submenu hangs off the parent
                        // menu, or off the root collection at the top level.
                        itemGroupToUse = new MenuItem();
                        itemGroupToUse.Tag = unitsGroup;
                        itemGroupToUse.Text = unitsGroup.ToString();
                        if (menuItemParent == null)
                        {
                            unitsMenuItemCollection.Add(itemGroupToUse);
                        }
                        else
                        {
                            menuItemParent.MenuItems.Add(itemGroupToUse);
                        }
                    }

                    // Visa de units som ska vara synliga på nuvarande grenmeny
                    for (int i = 0; i < unitsGroup.Units.Count; i++)
                    {
                        var units = unitsGroup.Units[i];
                        if (units.MeasureField.LicenseState == FieldLicenseState.Show)
                        {
                            if (units.ConversionGroups.Count > 0)
                            {
                                for (int j = 0; j < units.ConversionGroups.Count; j++)
                                {
                                    var name = units.ConversionGroups[j].ToString();
                                    if (!String.IsNullOrEmpty(name))
                                    {
                                        MenuItem groupMenu = new MenuItem();
                                        groupMenu.Text = name;
                                        // Headers are disabled so they act as labels that cannot
                                        // be clicked.
                                        groupMenu.Enabled = false;

                                        // A separator goes before every header except the first
                                        // one of the first units. For example, units 1 with a
                                        // named group at j = 0 gets a separator, while units 0 at
                                        // j = 0 does not.
                                        if (j != 0 || i != 0)
                                        {
                                            if (itemGroupToUse != null)
                                            {
                                                itemGroupToUse.MenuItems.Add("-");
                                            }
                                            else
                                            {
                                                unitsMenuItemCollection.Add("-");
                                            }
                                        }

                                        if (itemGroupToUse != null)
                                        {
                                            itemGroupToUse.MenuItems.Add(groupMenu);
                                        }
                                        else
                                        {
                                            unitsMenuItemCollection.Add(groupMenu);
                                        }
                                    }

                                    // Conversions are listed even when their group has an empty
                                    // name, just without a header or separator before them.
                                    foreach (Conversion conversion in units.ConversionGroups[j].Conversions)
                                    {
                                        MenuItem menuItem = new MenuItem();
                                        menuItem.Tag = conversion;
                                        menuItem.Text = conversion.ToString();
                                        // Checked by reference equality with the field's
                                        // ActiveConversion.
                                        menuItem.Checked = (measureField.ActiveConversion == conversion);
                                        menuItem.Click += toolItem_Click;

                                        if (itemGroupToUse != null)
                                        {
                                            itemGroupToUse.MenuItems.Add(menuItem);
                                        }
                                        else
                                        {
                                            unitsMenuItemCollection.Add(menuItem);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A units without conversion groups that follows one with groups
                                // is set off by a separator; two plain units in a row have none
                                // between them.
                                if (i > 0 && unitsGroup.Units[i - 1].ConversionGroups.Count > 0)
                                {
                                    if (itemGroupToUse != null)
                                    {
                                        itemGroupToUse.MenuItems.Add("-");
                                    }
                                    else
                                    {
                                        unitsMenuItemCollection.Add("-");
                                    }
                                }

                                MenuItem menuItem = new MenuItem();
                                menuItem.Tag = units;
                                menuItem.Text = units.ToString();
                                // For plain units the check mark compares measure-field Ids, not
                                // conversions.
                                menuItem.Checked = (measureField.Id == units.MeasureField.Id);
                                menuItem.Click += toolItem_Click;

                                if (itemGroupToUse != null)
                                {
                                    itemGroupToUse.MenuItems.Add(menuItem);
                                }
                                else
                                {
                                    unitsMenuItemCollection.Add(menuItem);
                                }
                            }
                        }
                    }
                    // Recursion passes itemGroupToUse on, so child groups nest under this group's
                    // submenu, or flatten into the same menu when no submenu was created.
                    createUnitsContextRecursive(unitsGroup, itemGroupToUse, ref unitsMenuItemCollection);

                }
            }
        }

        /// <summary>
        /// Fills a menu with unit choices for the active field: first the nested child groups
        /// through the recursive builder, then the root group's own units appended directly, so
        /// child-group entries come before them. Nothing is added when the field has no units.
        /// </summary>
        private void createUnitsContext(Menu.MenuItemCollection unitsMenuItemCollection)
        {
            if (measureField.HasUnits)
            {
                createUnitsContextRecursive(measureField.UnitsGroup_BigParent, null, ref unitsMenuItemCollection);


                for (int i = 0; i < measureField.UnitsGroup_BigParent.Units.Count; i++)
                {
                    var units = measureField.UnitsGroup_BigParent.Units[i];
                    if (units.MeasureField.LicenseState == FieldLicenseState.Show)
                    {
                        if (units.ConversionGroups.Count > 0)
                        {
                            for (int j = 0; j < units.ConversionGroups.Count; j++)
                            {
                                var name = units.ConversionGroups[j].ToString();
                                if (!String.IsNullOrEmpty(name))
                                {
                                    MenuItem groupMenu = new MenuItem();
                                    groupMenu.Text = name;
                                    groupMenu.Enabled = false;

                                    // The same separator rules as in the recursive builder, with i
                                    // and j counted over the root group's units only.
                                    if (j != 0 || i != 0)
                                    {
                                        unitsMenuItemCollection.Add("-");
                                    }

                                    unitsMenuItemCollection.Add(groupMenu);
                                }

                                foreach (Conversion conversion in units.ConversionGroups[j].Conversions)
                                {
                                    MenuItem menuItem = new MenuItem();
                                    menuItem.Tag = conversion;
                                    menuItem.Text = conversion.ToString();
                                    menuItem.Checked = (measureField.ActiveConversion == conversion);
                                    menuItem.Click += toolItem_Click;
                                    unitsMenuItemCollection.Add(menuItem);
                                }
                            }
                        }

                        else
                        {
                            if (i > 0 && measureField.UnitsGroup_BigParent.Units[i - 1].ConversionGroups.Count > 0)
                            {
                                unitsMenuItemCollection.Add("-");
                            }
                            MenuItem menuItem = new MenuItem();
                            menuItem.Tag = units;
                            menuItem.Text = units.ToString();
                            menuItem.Checked = (measureField.Id == units.MeasureField.Id);
                            menuItem.Click += toolItem_Click;
                            unitsMenuItemCollection.Add(menuItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the whole context menu with Units and Calculations submenus for the active
        /// measure field; it leaves the menu empty when no measure field is active.
        /// </summary>
        private void createContextMenu()
        {
            ContextMenu.MenuItems.Clear();

            if (activeItem != null && activeItem.Field is MeasureField)
            {
                MenuItem itemUnits = new MenuItem("Units");
                createUnitsContext(itemUnits.MenuItems);
                ContextMenu.MenuItems.Add(itemUnits);

                MenuItem itemCalculation = new MenuItem("Calculations");
                createCalculationContext(itemCalculation.MenuItems);
                ContextMenu.MenuItems.Add(itemCalculation);
            }
        }


        #endregion

        /// <summary>
        /// A left-button release on a button's name area opens the full units-and-calculations menu
        /// beside the item.
        /// </summary>
        protected override void onMouseUp(object sender, MouseEventArgs e)
        {
            base.onMouseUp(sender, e);

            // Left button
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left &&
                activeItem != null && activeItem.Field != null && activeItem is ActiveMeasureFieldButton)
            {
                if (((ActiveMeasureFieldButton)activeItem).CheckLocation(e.Location) == ActiveMeasureFieldButtonsType.Name)
                {
                    ContextMenu.MenuItems.Clear();
                    createContextMenu();

                    // The menu is anchored at the control's right edge, level with the bottom of
                    // the active item, and opens to the right.
                    ContextMenu.Show(this, new Point(Width, activeItem.Y + activeItem.Height), LeftRightAlignment.Right);
                }
            }
        }

        /// <summary>
        /// Starts a drag once the pointer has moved more than 5 pixels in Manhattan distance from
        /// dragStart; for example a press at (10,10) and a move to (13,13) gives 3 + 3 = 6 and
        /// starts it.
        /// </summary>
        protected override void onMouseMove(object sender, MouseEventArgs e)
        {
            base.onMouseMove(sender, e);

            // Left button pressed and moved somewhat from start and not on slider
            if (e.Button == MouseButtons.Left &&
                (Math.Abs(dragStart.X - e.X) + Math.Abs(dragStart.Y - e.Y)) > 5 && activeItem != null)
            {
                // DoDragDrop blocks until the drop or cancel finishes, so DraggedObject and
                // dragAndDrop are set only while it runs. The drop handlers read the dragged item
                // from DraggedObject and only check that a string is present in the data.
                dragAndDrop = true;
                Library.DragAndDrop.DraggedObject = activeItem;
                DoDragDrop(activeItem.Field.Name, DragDropEffects.Move);
                Library.DragAndDrop.DraggedObject = null;
                dragAndDrop = false;
            }
        }

        /// <summary>
        /// Right press rebuilds the context menu for the item under the cursor. Left press records
        /// the drag origin and dispatches on the button area hit: units menu, dialog, calculation
        /// menu, or removal on a double click.
        /// </summary>
        protected override void onMouseDown(object sender, MouseEventArgs e)
        {
            base.onMouseDown(sender, e);

            // Right button
            if (e.Button == MouseButtons.Right && activeItem != null)
            {
                createContextMenu();
            }

            // Left button
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                dragStart = e.Location;

                if (activeItem != null && activeItem.Field != null && activeItem is ActiveMeasureFieldButton)
                {
                    // Check which button on the item that are pressed
                    ActiveMeasureFieldButtonsType clicked = ((ActiveMeasureFieldButton)activeItem).CheckLocation(e.Location);

                    // Units
                    if (clicked == ActiveMeasureFieldButtonsType.Units)
                    {
                        ContextMenu.MenuItems.Clear();
                        // Only the units choices are shown here, with no Calculations entry.
                        createUnitsContext(ContextMenu.MenuItems);

                        ContextMenu.Show(this, new Point(Width, activeItem.Y + activeItem.Height), LeftRightAlignment.Right);
                    }
                    // Other
                    else if (clicked == ActiveMeasureFieldButtonsType.Other)
                    {
                        // Is interpolated field -> show dialog
                        if (activeItem.Field is InterpolatedMeasureField)
                        {
                            // The dialog is modal and edits the field directly; the list repaints
                            // only when it closes with OK.
                            InterpolationDialog dialog = new InterpolationDialog((InterpolatedMeasureField)activeItem.Field);
                            dialog.ShowDialog(this);
                            if (dialog.DialogResult == DialogResult.OK)
                            {
                                Invalidate();
                            }
                        }
                        // Is Epv field -> show EPV recovery type dialog
                        else if (activeItem.Field is EpvMeasureField)
                        {
                            EpvDialog dialog = new EpvDialog((EpvMeasureField)activeItem.Field);
                            dialog.ShowDialog(this);
                            if (dialog.DialogResult == DialogResult.OK)
                            {
                                Invalidate();
                            }
                        }
                        else if (activeItem.Field is PrBblMeasureField && ((PrBblMeasureField)activeItem.Field).Measures[0] is EpvMeasureField)
                        {
                            EpvDialog dialog = new EpvDialog((EpvMeasureField)((PrBblMeasureField)activeItem.Field).Measures[0]);
                            dialog.ShowDialog(this);
                            if (dialog.DialogResult == DialogResult.OK)
                            {
                                Invalidate();
                            }
                        }
                    }
                    // Is calculationtype -> show context menu with options
                    else if (clicked == ActiveMeasureFieldButtonsType.Calculation)
                    {
                        ContextMenu.MenuItems.Clear();
                        createCalculationContext(ContextMenu.MenuItems);

                        ContextMenu.Show(this, new Point(Width, activeItem.Y + activeItem.Height), LeftRightAlignment.Right);
                    }
                    // Otherwise, remove if double clicked
                    else if (clicked == ActiveMeasureFieldButtonsType.Name && e.Clicks == 2)
                    {
                        // Removal goes through the active tab's session rather than
                        // currentSession, passing the button's category so the session knows which
                        // slot to clear.
                        TabPanel.MainInstance.ActiveTab.Session.RemoveField((MeasureField)activeItem.Field, ((ActiveMeasureFieldButton)activeItem).Category.Type);
                    }
                }
            }
        }

        /// <summary>
        /// Applies a units menu choice. A conversion of the current field only switches
        /// ActiveConversion. A conversion belonging to another field makes that units active in its
        /// root group, replaces the current field with a clone of that field, and then sets the
        /// conversion on the clone. A plain units item does the same replacement without picking a
        /// conversion.
        /// </summary>
        private void toolItem_Click(object sender, EventArgs e)
        {
            if (sender is MenuItem && measureField != null)
            {
                MenuItem menuChild = (MenuItem)sender;

                // Ids are compared after casting measureField.Id to long, matching the type of
                // MeasureFieldId.
                if (menuChild.Tag is Conversion && ((Conversion)menuChild.Tag).Units.MeasureFieldId == (long)measureField.Id)
                {
                    measureField.ActiveConversion = menuChild.Tag as Conversion;
                }
                // If the menuChild is a conversion but the conversions MeasureField is not the same as current MeasureFields Id
                else if (menuChild.Tag is Conversion && ((Conversion)menuChild.Tag).Units.MeasureFieldId != (long)measureField.Id)
                {
                    Units menuChildUnits = ((Conversion)menuChild.Tag).Units;
                    menuChildUnits.MeasureField.UnitsGroup_BigParent.ActiveUnits = menuChildUnits;
                    MeasureField newField = (MeasureField)menuChildUnits.MeasureField.Clone();
                    TabPanel.MainInstance.ActiveTab.Session.ReplaceField(measureField, newField);
                    newField.ActiveConversion = menuChild.Tag as Conversion;
                }
                else if (menuChild.Tag is Units)
                {
                    Units menuChildUnits = menuChild.Tag as Units;
                    menuChildUnits.MeasureField.UnitsGroup_BigParent.ActiveUnits = menuChildUnits;

                    TabPanel.MainInstance.ActiveTab.Session.ReplaceField(measureField, (MeasureField)menuChildUnits.MeasureField.Clone());
                }
            }
        }


        /// <summary>
        /// Each session handler ignores its details and rebuilds the list from the session that
        /// raised the event.
        /// </summary>
        private void session_SessionCategories(Session source)
        {
            updateCategoryList(source);
        }

        private void session_MeasureFieldRemoved(Session source, MeasureField field, MeasureFieldCategories category)
        {
            updateCategoryList(source);
        }

        private void session_MeasureFieldMoved(Session source, MeasureField field, MeasureFieldCategories from, MeasureFieldCategories to, int index)
        {
            updateCategoryList(source);
        }

        private void session_MeasureFieldInserted(Session source, MeasureField field, MeasureFieldCategories category, int index)
        {
            updateCategoryList(source);
        }

        /// <summary>
        /// Completes a drop on the target that DragOver chose; a null category or an index of -1
        /// means no valid target. Items from the tool panel are inserted, and buttons already in
        /// the list are moved. Any exception is passed to ErrorCatcher rather than propagating into
        /// the drag loop.
        /// </summary>
        protected override void CategoryList_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                if (dragAndDropCategory == null || dragAndDropIndex == -1)
                {
                    return;
                }

                object temp = Library.DragAndDrop.DraggedObject;
                if (temp != null && e.Data.GetDataPresent(DataFormats.StringFormat))
                {
                    MeasureField dropField;

                    #region Drop measures

                    if (temp is ToolPanelItem)
                    {
                        ToolPanelItem tempTpi = ((ToolPanelItem)temp);
                        if (!(tempTpi.Field is MeasureField))
                        {
                            return;
                        }

                        dropField = (MeasureField)tempTpi.Field;

                        // A dummy units field is not inserted itself; a clone of its root group's
                        // currently active units field is inserted instead.
                        if (dropField is DummyUnitsMeasureField)
                        {
                            dropField = (MeasureField)dropField.UnitsGroup_BigParent.ActiveUnits.MeasureField.Clone();
                        }
                        currentSession.InsertField(dropField, ((MeasureFieldCategory)dragAndDropCategory).Type, dragAndDropIndex);
                    }

                    else if (temp is ActiveMeasureFieldButton)
                    {
                        ActiveMeasureFieldButton tempTpi = ((ActiveMeasureFieldButton)temp);
                        if (!(tempTpi.Field is MeasureField))
                        {
                            return;
                        }

                        dropField = (MeasureField)tempTpi.Field;

                        // If the same category
                        bool refCase = false;
                        // Within the same category, a field at index i dropped at index i or i + 1
                        // would stay where it is, so MoveField is skipped. For example, a field at
                        // 2 dropped at 2 or 3 causes no move, while a drop at 0 does.
                        if (tempTpi.Category.Type == ((MeasureFieldCategory)dragAndDropCategory).Type)
                        {
                            for (int i = 0; i < dragAndDropCategory.Count; i++)
                            {
                                if (tempTpi.Field == dragAndDropCategory[i].Field)
                                {
                                    if (i == dragAndDropIndex || i + 1 == dragAndDropIndex)
                                    {
                                        refCase = true;
                                        break;
                                    }
                                    else if (i < dragAndDropIndex)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        if (!refCase)
                        {
                            currentSession.MoveField(dropField, tempTpi.Category.Type, ((MeasureFieldCategory)dragAndDropCategory).Type, dragAndDropIndex);
                        }
                    }
                    else
                    {
                        return;
                    }

                    #endregion
                    // After an insert or move the target is cleared and the list repainted, so the
                    // drop indicator disappears.
                    dragAndDropIndex = -1;
                    dragAndDropCategory = null;
                    Invalidate();
                }
            }
            catch (Exception ex)
            {
                Feedback.ErrorCatcher.FeedBackException(ex);
            }
        }

        /// <summary>
        /// Recomputes the target on every drag-over event: effect and target are reset first, and
        /// then set only when getDragAndDropLocation succeeds for the pointer in client coordinates
        /// and the drop would change something.
        /// </summary>
        protected override void CategoryList_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                e.Effect = DragDropEffects.None;
                dragAndDropIndex = -1;
                dragAndDropCategory = null;

                object temp = Library.DragAndDrop.DraggedObject;
                if (temp != null && e.Data.GetDataPresent(DataFormats.StringFormat))
                {

                    if (temp is ToolPanelItem)
                    {
                        if (!(((ToolPanelItem)temp).Field is MeasureField))
                        {
                            return;
                        }

                        Point p = PointToClient(new Point(e.X, e.Y));
                        if (getDragAndDropLocation(p))
                        {
                            // Copy for fields coming from the tool panel, as they are added rather
                            // than moved out of their source.
                            e.Effect = DragDropEffects.Copy;
                        }
                        Invalidate();
                    }
                    else if (temp is ActiveMeasureFieldButton)
                    {
                        ActiveMeasureFieldButton tempTpi = (ActiveMeasureFieldButton)temp;

                        if (!(tempTpi.Field is MeasureField))
                        {
                            return;
                        }

                        Point p = PointToClient(new Point(e.X, e.Y));
                        if (getDragAndDropLocation(p))
                        {
                            bool refCase = false;

                            // If the same category
                            if (tempTpi.Category.Type == ((MeasureFieldCategory)dragAndDropCategory).Type)
                            {
                                for (int i = 0; i < dragAndDropCategory.Count; i++)
                                {
                                    if (tempTpi.Field == dragAndDropCategory[i].Field)
                                    {
                                        if (i == dragAndDropIndex || i + 1 == dragAndDropIndex)
                                        {
                                            refCase = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            if (refCase)
                            {
                                dragAndDropIndex = -1;
                                dragAndDropCategory = null;
                            }
                            else
                            {
                                e.Effect = DragDropEffects.Move;
                            }
                        }
                        Invalidate();
                    }
                }
            }
            catch (Exception ex)
            {
                Feedback.ErrorCatcher.FeedBackException(ex);
            }
        }

        /// <summary>
        /// Clears the target, and if this control started the drag of one of its own measure
        /// buttons, marks the drag as having left the control so that a drop elsewhere removes the
        /// field.
        /// </summary>
        protected override void CategoryList_DragLeave(object sender, EventArgs e)
        {
            dragAndDropIndex = -1;
            dragAndDropCategory = null;
            Invalidate();

            // Check if being dragged
            if (dragAndDrop)
            {
                object temp = Library.DragAndDrop.DraggedObject;
                if (temp == null || !(temp is ActiveMeasureFieldButton))
                {
                    return;
                }

                if (!(((ActiveMeasureFieldButton)temp).Field is MeasureField))
                {
                    return;
                }

                draggedOut = true;
            }
        }

        /// <summary>
        /// Re-entering the control cancels the pending removal set by DragLeave.
        /// </summary>
        protected override void CategoryList_DragEnter(object sender, DragEventArgs e)
        {
            draggedOut = false;
        }

        /// <summary>
        /// Runs on the drag source. A drop after the dragged button left this control removes its
        /// field from currentSession. Every drop or cancel path resets both drag flags, including
        /// the early returns.
        /// </summary>
        protected override void CategoryList_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // If dropped
            if (e.Action == DragAction.Drop)
            {
                // If activeitem being dragged and dragged to tools, remove from session
                if (draggedOut && dragAndDrop)
                {
                    object temp = Library.DragAndDrop.DraggedObject;
                    if (temp == null || !(temp is ActiveMeasureFieldButton))
                    {
                        dragAndDrop = false;
                        draggedOut = false;
                        return;
                    }

                    ActiveMeasureFieldButton tempAF = (ActiveMeasureFieldButton)temp;
                    if (!(tempAF.Field is MeasureField))
                    {
                        dragAndDrop = false;
                        draggedOut = false;
                        return;
                    }

                    currentSession.RemoveField((MeasureField)tempAF.Field, tempAF.Category.Type);
                }
                dragAndDrop = false;
                draggedOut = false;
            }

            // Cancel drag and drop
            else if (e.Action == DragAction.Cancel)
            {
                dragAndDrop = false;
                draggedOut = false;
            }
        }
    }
}
