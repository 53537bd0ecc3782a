/*
 * Lists the measure fields of the current session, grouped into categories, and lets the user
 * change them. Context menus pick units, conversions and calculation types, per-field dialogs edit
 * settings, and drag and drop inserts, reorders or removes fields. Every session change funnels
 * into updateCategoryList, which rebuilds all categories from scratch. activeItemUpdated caches
 * the active item's field in _measureField, and every menu handler acts on that cached field. A
 * drag shares state across handlers: dragAndDrop, draggedOut, dragAndDropCategory,
 * dragAndDropIndex and Library.DragAndDrop.DraggedObject carry it from onMouseMove through
 * DragOver, DragDrop and DragLeave to QueryContinueDrag.
 */
using System;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.ToolPanelElements.FieldListElements
{
	internal class MeasureFieldCategoryList : CategoryList
	{
		/// <summary>
		/// Field behind the active item, set by activeItemUpdated; null when no item is active, and
		/// the menu click handlers return early in that case.
		/// </summary>
		private Datastructure.MeasureField _measureField;
		/// <summary>
		/// Position of the last left-button press; onMouseMove measures the pointer's distance from
		/// here to decide when a drag begins.
		/// </summary>
		private System.Drawing.Point _dragStart = new System.Drawing.Point(0, 0);

		private delegate void AddCategoryDelegate(ZalnoZa.Controls.TabElements.Session session, ZalnoZa.Controls.TabElements.MeasureFieldCategories fieldCategories);

		/// <summary>
		/// Starts with an empty context menu that is cleared and refilled each time before it is
		/// shown; the optional height limit is passed straight through, with -1 as the default.
		/// </summary>
		public MeasureFieldCategoryList(int maxHeight = -1)
		{
			ContextMenu = new System.Windows.Forms.ContextMenu();

			MaxHeigth = maxHeight;
		}

		/// <summary>
		/// The clicked item's Tag carries the chosen calculation type. After storing it on the
		/// field, the active tab's chart settings are synced: IsLogarithmic is true only for the
		/// Logarithmic type, and the axis and base settings are copied from the field's
		/// calculations.
		/// </summary>
		private void CalculationItem_Click(object sender, EventArgs e)
		{
			if (!((sender as MenuItem)?.Tag is Datastructure.MeasureFieldCalculationType) || _measureField == null)
				return;

			Datastructure.MeasureField activeMeasureField = _measureField;
			activeMeasureField.Calculations.CalculationType = (Datastructure.MeasureFieldCalculationType)((MenuItem)sender).Tag;
			TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.IsLogarithmic = activeMeasureField.Calculations.CalculationType == Datastructure.MeasureFieldCalculationType.Logarithmic;
			TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.LogarithmicAxises = activeMeasureField.Calculations.DisplayAsLogarithms;
			TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.LogBase = activeMeasureField.Calculations.LogBase;

			Invalidate();
		}

		/// <summary>
		/// Opens the general calculation panel of the chart preferences in chart view, and the
		/// table options dialog otherwise, both for the active field.
		/// </summary>
		private void CalculationOptions_Click(object sender, EventArgs e)
		{
			if (!(sender is MenuItem) || _measureField == null)
				return;

			if (TabElements.TabPanel.MainInstance.View == TabElements.ViewType.Chart)
				Preferences.ChartPreferencesForm.ShowD(Preferences.PreferencesFormAvailablePanels.GeneralCalculation, _measureField);
			else
				Preferences.Table.GeneralOptionsForm.ShowDialog(_measureField);
		}

		/// <summary>
		/// Adds one entry per calculation type, each tagged with its type and checked when it
		/// matches the field's current type, then a separator and "More Options". Reads
		/// _measureField without a null check, so callers first make sure the active item carries a
		/// field.
		/// </summary>
		private void CreateCalculationContext(Menu.MenuItemCollection collection)
		{
			System.Windows.Forms.MenuItem item;

			// Default
			item = new MenuItem("Default") { Tag = Datastructure.MeasureFieldCalculationType.Default };
			item.Click += CalculationItem_Click;
			if (_measureField.Calculations.CalculationType == Datastructure.MeasureFieldCalculationType.Default)
				item.Checked = true;
			collection.Add(item);

			// Cumulative
			item = new MenuItem("Cumulative") { Tag = Datastructure.MeasureFieldCalculationType.Cumulative };
			item.Click += CalculationItem_Click;
			if (_measureField.Calculations.CalculationType == Datastructure.MeasureFieldCalculationType.Cumulative)
				item.Checked = true;
			collection.Add(item);

			// Difference
			item = new MenuItem("Difference") { Tag = Datastructure.MeasureFieldCalculationType.Difference };
			item.Click += CalculationItem_Click;
			if (_measureField.Calculations.CalculationType == Datastructure.MeasureFieldCalculationType.Difference)
				item.Checked = true;
			collection.Add(item);

			// Difference Percent
			item = new MenuItem("Difference Percent") { Tag = Datastructure.MeasureFieldCalculationType.DifferencePercent };
			item.Click += CalculationItem_Click;
			if (_measureField.Calculations.CalculationType == Datastructure.MeasureFieldCalculationType.DifferencePercent)
				item.Checked = true;
			collection.Add(item);

            // Logarithmic
            item = new MenuItem("Logarithmic") { Tag = Datastructure.MeasureFieldCalculationType.Logarithmic };
            item.Click += CalculationItem_Click;
            if (_measureField.Calculations.CalculationType == Datastructure.MeasureFieldCalculationType.Logarithmic)
                item.Checked = true;
            collection.Add(item);

            // A "-" caption makes a WinForms menu separator.
            collection.Add(new MenuItem("-"));

			// More options
			item = new MenuItem("More Options");
			item.Click += CalculationOptions_Click;
			collection.Add(item);
		}

		/// <summary>
		/// Walks the child unit groups depth-first. Advanced-only groups are skipped unless
		/// advanced units are enabled, as are groups with no unit licensed to show. A group gets
		/// its own submenu unless it is its parent's only visible child; then its items go into the
		/// parent's menu, or into the top collection when the parent is null. Each unit adds either
		/// its conversion groups or itself as an item.
		/// </summary>
		private void CreateUnitsContextRecursive(Datastructure.UnitsSystem.UnitsGroup parent, MenuItem menuItemParent, ref Menu.MenuItemCollection unitsMenuItemCollection)
		{
			foreach (Datastructure.UnitsSystem.UnitsGroup ug in parent.Children)
			{
				if (ug.ShowOnlyInAdvanced != null && ug.ShowOnlyInAdvanced.Value && !Properties.General.Default.UseAdvancedUnits)
					continue;

				if (ug.HasUnitsWithLicenseState(Datastructure.License.FieldLicenseState.Show))
				{
					MenuItem groupMenuParent = null;

					//if its the only group of its parent - merge the parent and the group to one item
					if (parent.Children.FindAll(ugi => ugi.ShowOnlyInAdvanced == false || ugi.ShowOnlyInAdvanced == Properties.General.Default.UseAdvancedUnits).Count == 1 ||
						parent.Children.FindAll(ugi => ugi.ShowOnlyInAdvanced == false || ugi.ShowOnlyInAdvanced == Properties.General.Default.UseAdvancedUnits).
						FindAll(ugi => ugi.HasUnitsWithLicenseState(Datastructure.License.FieldLicenseState.Show)).Count == 1)
						groupMenuParent = menuItemParent;
					else
					{
						groupMenuParent = new MenuItem();
						groupMenuParent.Tag = ug;
						groupMenuParent.Text = ug.ToString();

						if (menuItemParent == null)
							unitsMenuItemCollection.Add(groupMenuParent);
						else
							menuItemParent.MenuItems.Add(groupMenuParent);
					}

					for (int n = 0; n < ug.Units.Count; n++)
					{
						Datastructure.UnitsSystem.Units u = ug.Units[n];
						// Skips null units and units whose field is missing or not licensed to
						// show.
						if (u == null || u.MeasureField?.LicenseState != Datastructure.License.FieldLicenseState.Show)
							continue;

						if (u.ConversionGroups.Count > 0)
						{
							for (int i = 0; i < u.ConversionGroups.Count; i++)
							{
								// A conversion group with an empty name gets no header; its
								// conversions follow the previous items directly.
								string s = u.ConversionGroups[i].ToString();
								if (!String.IsNullOrEmpty(s))
								{
									MenuItem itemCategory = new MenuItem();
									itemCategory.Text = s;
									itemCategory.Enabled = false;

									// Every header except the first header of the first unit gets
									// a separator before it. Unit 0, group 0 gets none; unit 0,
									// group 1 and unit 1, group 0 each get one.
									if (i != 0 || n != 0)
									{
										if (groupMenuParent != null)
											groupMenuParent.MenuItems.Add("-");
										else
											unitsMenuItemCollection.Add("-");
									}

									if (groupMenuParent != null)
										groupMenuParent.MenuItems.Add(itemCategory);
									else
										unitsMenuItemCollection.Add(itemCategory);
								}

								foreach (Datastructure.UnitsSystem.Conversion c in u.ConversionGroups[i].Conversions)
								{
									MenuItem item = new MenuItem();
									item.Tag = c;
									item.Text = c.ToString();
									// Only the conversion equal to the field's active conversion
									// is checked.
									item.Checked = _measureField.ActiveConversion == c;
									item.Click += toolItem_Click;
									if (groupMenuParent != null)
										groupMenuParent.MenuItems.Add(item);
									else
										unitsMenuItemCollection.Add(item);
								}
							}
						}
						else
						{
							// A plain unit that follows a unit with conversion groups gets a
							// separator, so it is not read as part of the last group.
							if (n > 0 && ug.Units[n - 1].ConversionGroups.Count > 0)
							{
								if (groupMenuParent != null)
									groupMenuParent.MenuItems.Add("-");
								else
									unitsMenuItemCollection.Add("-");
							}

							MenuItem item = new MenuItem();
							item.Tag = u;
							item.Text = u.ToString();
							// Checked when the unit belongs to the active field, compared by Id.
							item.Checked = _measureField.Id == u.MeasureField.Id;
							item.Click += toolItem_Click;
							if (groupMenuParent != null)
								groupMenuParent.MenuItems.Add(item);
							else
								unitsMenuItemCollection.Add(item);
						}
					}

					// Recurses into this group's children, so they land under its submenu, or
					// under the merged target when it had none.
					CreateUnitsContextRecursive(ug, groupMenuParent, ref unitsMenuItemCollection);
				}
			}
		}

		/// <summary>
		/// Does nothing for fields without units. Otherwise builds the nested groups first, then
		/// appends the top group's own units at top level, with the same header and separator rules
		/// as the recursive walk.
		/// </summary>
		private void createUnitsContext(Menu.MenuItemCollection unitsMenuItemCollection)
		{
			if (_measureField.HasUnits)
			{
				CreateUnitsContextRecursive(_measureField.UnitsGroup_BigParent, null, ref unitsMenuItemCollection);

				for (int n = 0; n < _measureField.UnitsGroup_BigParent.Units.Count; n++)
				{
					Datastructure.UnitsSystem.Units u = _measureField.UnitsGroup_BigParent.Units[n];
					if (u.MeasureField.LicenseState != Datastructure.License.FieldLicenseState.Show)
						continue;

					if (u.ConversionGroups.Count > 0)
					{
						for (int i = 0; i < u.ConversionGroups.Count; i++)
						{
							string s = u.ConversionGroups[i].ToString();
							if (!String.IsNullOrEmpty(s))
							{
								MenuItem itemCategory = new MenuItem();
								itemCategory.Text = s;
								itemCategory.Enabled = false;

								if (i != 0 || n != 0)
									unitsMenuItemCollection.Add("-");

								unitsMenuItemCollection.Add(itemCategory);
							}

							foreach (Datastructure.UnitsSystem.Conversion c in u.ConversionGroups[i].Conversions)
							{
								MenuItem item = new MenuItem();
								item.Tag = c;
								item.Text = c.ToString();
								item.Checked = _measureField.ActiveConversion == c;
								item.Click += toolItem_Click;
								unitsMenuItemCollection.Add(item);
							}
						}
					}
					else
					{
						if (n > 0 && _measureField.UnitsGroup_BigParent.Units[n - 1].ConversionGroups.Count > 0)
							unitsMenuItemCollection.Add("-");

						MenuItem item = new MenuItem();
						item.Tag = u;
						item.Text = u.ToString();
						item.Checked = _measureField.Id == u.MeasureField.Id;
						item.Click += toolItem_Click;
						unitsMenuItemCollection.Add(item);
					}
				}
			}
		}

		/// <summary>
		/// Builds the full menu, with Units and Calculations submenus, only when the active item
		/// holds a measure field; otherwise the menu stays empty.
		/// </summary>
		private void createContextMenu()
		{
			ContextMenu.MenuItems.Clear();

			if (activeItem != null && activeItem.Field is Datastructure.MeasureField)
			{
				// Units
				MenuItem unitsContextMenu = new System.Windows.Forms.MenuItem("Units");
				createUnitsContext(unitsContextMenu.MenuItems);
				ContextMenu.MenuItems.Add(unitsContextMenu);

				// Calculations
				MenuItem calculationsContextMenu = new System.Windows.Forms.MenuItem("Calculations");
				CreateCalculationContext(calculationsContextMenu.MenuItems);
				ContextMenu.MenuItems.Add(calculationsContextMenu);
			}
		}

		#region Categories
		/// <summary>
		/// Caches the active item's field so the menu handlers can still reach it after the menu
		/// closes.
		/// </summary>
		protected override void activeItemUpdated()
		{
			_measureField = (activeItem == null ? null : (Datastructure.MeasureField)activeItem.Field);
		}

		/// <summary>
		/// Rebuilds every category from the flags selected in the session's
		/// ActiveMeasureFieldCategories, then lays them out and repaints. Each session event calls
		/// this, so the list is always rebuilt rather than patched.
		/// </summary>
		protected override void updateCategoryList(ZalnoZa.Controls.TabElements.Session session)
		{
			clearCategories();

			foreach (ZalnoZa.Controls.TabElements.MeasureFieldCategories category in ZalnoZa.Controls.TabElements.Session.GetSelectedEnumValues<ZalnoZa.Controls.TabElements.MeasureFieldCategories>(session.ActiveMeasureFieldCategories))
				addCategory(session, category);

			setCategoryLocations();
			Invalidate();
		}

		/// <summary>
		/// The category subscribes to size and redraw events so the list can react to them. It is
		/// filled with one button per field the session returns for that category, in the returned
		/// order.
		/// </summary>
		private void addCategory(ZalnoZa.Controls.TabElements.Session session, ZalnoZa.Controls.TabElements.MeasureFieldCategories fieldCategory)
		{
			MeasureFieldCategory category = new MeasureFieldCategory(fieldCategory);
			category.SizeChanged += category_SizeChanged;
			category.Redraw += category_Redraw;
			categories.Add(category);

			Datastructure.MeasureField[] fields = session.GetMeasureFieldsByCategory(fieldCategory);
			for (int n = 0; n < fields.Length; n++)
				category.Add(new ActiveMeasureFieldButton(fields[n], category));
		}
		#endregion

		/// <summary>
		/// removeSessionListeners must detach this same set of handlers, so that a replaced session
		/// stops driving this list.
		/// </summary>
		protected override void addSessionListeners(ZalnoZa.Controls.TabElements.Session session)
		{
			session.MeasureFieldRemoved += session_MeasureFieldRemoved;
			session.MeasureFieldInserted += session_MeasureFieldInserted;
			session.MeasureFieldMoved += session_MeasureFieldMoved;
			session.SessionCategories += session_SessionCategories;
			session.DataManager.FieldInserted += new Datastructure.FieldInsertedHandler(DataManager_FieldInserted);
		}

		/// <summary>
		/// Rebuilds from currentSession, since this event supplies a DataManager rather than a
		/// session.
		/// </summary>
		private void DataManager_FieldInserted(Datastructure.DataManager source, Datastructure.FieldPosition fieldPosition, int index, Datastructure.CubeField field)
		{
			updateCategoryList(currentSession);
		}

		protected override void removeSessionListeners(ZalnoZa.Controls.TabElements.Session session)
		{
			session.MeasureFieldRemoved -= session_MeasureFieldRemoved;
			session.MeasureFieldInserted -= session_MeasureFieldInserted;
			session.MeasureFieldMoved -= session_MeasureFieldMoved;
			session.SessionCategories -= session_SessionCategories;
			// Removing through a new delegate instance works because delegates compare equal when
			// their target and method match.
			session.DataManager.FieldInserted -= new Datastructure.FieldInsertedHandler(DataManager_FieldInserted);
		}

		/// <summary>
		/// Releasing the left button over the Main area of a field button opens the full context
		/// menu.
		/// </summary>
		protected override void onMouseUp(object sender, MouseEventArgs e)
		{
			base.onMouseUp(sender, e);

			if ((e.Button & System.Windows.Forms.MouseButtons.Left) == System.Windows.Forms.MouseButtons.Left)
			{
				if (activeItem != null && activeItem.Field != null && activeItem is ActiveMeasureFieldButton)
				{
					var buttonType = ((ActiveMeasureFieldButton)activeItem).CheckLocation(e.Location);
					if (buttonType == ActiveMeasureFieldButtonsType.Main)
					{
						ContextMenu.MenuItems.Clear();
						createContextMenu();
						// Anchored at the control's right edge, just below the active item, and
						// aligned to the right.
						ContextMenu.Show(this, new System.Drawing.Point(Width, activeItem.Y + activeItem.Height), System.Windows.Forms.LeftRightAlignment.Right);
					}
				}
			}
		}

		/// <summary>
		/// A drag begins once the left-button pointer has moved more than 5 pixels in combined X
		/// and Y distance from the press. For example, a press at (10,10) and a move to (13,13)
		/// give 3+3=6, which starts a drag.
		/// </summary>
		protected override void onMouseMove(object sender, MouseEventArgs e)
		{
			base.onMouseMove(sender, e);

			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				int offset = Math.Abs(_dragStart.X - e.X) + Math.Abs(_dragStart.Y - e.Y);
				if (offset > 5)
				{
					if (activeItem != null)
					{
						// DoDragDrop blocks until the drag ends. While it runs, DraggedObject
						// publishes the item to the drop handlers and dragAndDrop marks the drag
						// as started here; both are cleared afterwards.
						dragAndDrop = true;
						Library.DragAndDrop.DraggedObject = activeItem;
						// Only the field name travels as data; the drop handlers check that string
						// data is present but take the actual item from DraggedObject.
						DoDragDrop(activeItem.Field.Name, System.Windows.Forms.DragDropEffects.Move);
						Library.DragAndDrop.DraggedObject = null;
						dragAndDrop = false;
					}
				}
			}
		}

		protected override void onMouseDown(object sender, MouseEventArgs e)
		{
			base.onMouseDown(sender, e);

			// Right-click builds the full menu, so the control's ContextMenu, which WinForms shows
			// on right-click, holds current items.
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				if (activeItem != null)
					createContextMenu();
			}

			if ((e.Button & System.Windows.Forms.MouseButtons.Left) == System.Windows.Forms.MouseButtons.Left)
			{
				// Records the press position for the drag threshold in onMouseMove.
				_dragStart = e.Location;
							
				if (activeItem != null && activeItem.Field != null && activeItem is ActiveMeasureFieldButton)
				{
					// The area hit decides the action. Units opens the units menu only, Other
					// opens an editor dialog chosen by field type, and Calculation opens the
					// calculation menu. A double click on Main removes the field from its
					// category.
					var buttonType = ((ActiveMeasureFieldButton)activeItem).CheckLocation(e.Location);
					if (buttonType == ActiveMeasureFieldButtonsType.Units)
					{
						ContextMenu.MenuItems.Clear();
						createUnitsContext(ContextMenu.MenuItems);
						ContextMenu.Show(this, new System.Drawing.Point(Width, activeItem.Y + activeItem.Height), System.Windows.Forms.LeftRightAlignment.Right);
					}
					else if (buttonType == ActiveMeasureFieldButtonsType.Other)
					{
						// Each dialog repaints the list only when it is closed with OK.
						if (activeItem.Field is Datastructure.InterpolatedMeasureField)
						{
							var dlg = new InterpolationDialog((Datastructure.InterpolatedMeasureField)activeItem.Field);
							dlg.ShowDialog(this);
							if (dlg.DialogResult == System.Windows.Forms.DialogResult.OK)
								Invalidate();
						}
						else if (activeItem.Field is Datastructure.EpvMeasureField)
						{
							var dlg = new EpvDialog((Datastructure.EpvMeasureField)activeItem.Field);
							dlg.ShowDialog(this);
							if (dlg.DialogResult == System.Windows.Forms.DialogResult.OK)
								Invalidate();
						}
						else if (activeItem.Field is Datastructure.PrBblMeasureField && ((Datastructure.PrBblMeasureField)activeItem.Field).Measures[0] is Datastructure.EpvMeasureField)
						{
							var dlg = new EpvDialog((Datastructure.EpvMeasureField)((Datastructure.PrBblMeasureField)activeItem.Field).Measures[0]);
							dlg.ShowDialog(this);
							if (dlg.DialogResult == System.Windows.Forms.DialogResult.OK)
								Invalidate();
						}
					}
					else if (buttonType == ActiveMeasureFieldButtonsType.Calculation)
					{
						ContextMenu.MenuItems.Clear();
						CreateCalculationContext(ContextMenu.MenuItems);
						ContextMenu.Show(this, new System.Drawing.Point(Width, activeItem.Y + activeItem.Height), System.Windows.Forms.LeftRightAlignment.Right);
					}
					else if (buttonType == ActiveMeasureFieldButtonsType.Main && e.Clicks == 2)
						TabElements.TabPanel.MainInstance.ActiveTab.Session.RemoveField((Datastructure.MeasureField)activeItem.Field, ((ActiveMeasureFieldButton)activeItem).Category.Type);
				}
			}
		}

		/// <summary>
		/// Acts on three kinds of Tag. A conversion of the same field just switches the active
		/// conversion. A conversion of another field's units makes those units active, swaps a
		/// clone of that field into the session in place of the current one, then sets the
		/// conversion on the clone. Plain units are made active and their field's clone is swapped
		/// in.
		/// </summary>
		private void toolItem_Click(object sender, EventArgs e)
		{
			if (sender is MenuItem && _measureField != null)
			{
				MenuItem item = (MenuItem)sender;

				if (item.Tag is Datastructure.UnitsSystem.Conversion && ((Datastructure.UnitsSystem.Conversion)item.Tag).Units.MeasureFieldId == _measureField.Id)
				{
					_measureField.ActiveConversion = item.Tag as Datastructure.UnitsSystem.Conversion;
				}
				else if (item.Tag is Datastructure.UnitsSystem.Conversion && ((Datastructure.UnitsSystem.Conversion)item.Tag).Units.MeasureFieldId != _measureField.Id)
				{
					Datastructure.UnitsSystem.Units units = ((Datastructure.UnitsSystem.Conversion)item.Tag).Units;
					units.MeasureField.UnitsGroup_BigParent.ActiveUnits = units;
					Datastructure.MeasureField newMF = (Datastructure.MeasureField)units.MeasureField.Clone();
					TabElements.TabPanel.MainInstance.ActiveTab.Session.ReplaceField(_measureField, newMF);
					newMF.ActiveConversion = item.Tag as Datastructure.UnitsSystem.Conversion;
				}
				else if (item.Tag is Datastructure.UnitsSystem.Units)
				{
					Datastructure.UnitsSystem.Units units = item.Tag as Datastructure.UnitsSystem.Units;
					units.MeasureField.UnitsGroup_BigParent.ActiveUnits = units;
					TabElements.TabPanel.MainInstance.ActiveTab.Session.ReplaceField(_measureField, (Datastructure.MeasureField)(units.MeasureField.Clone()));
				}
			}
		}

		/// <summary>
		/// Every session event handler here just rebuilds the whole list.
		/// </summary>
		private void session_SessionCategories(ZalnoZa.Controls.TabElements.Session source)
		{
			updateCategoryList(source);
		}

		private void session_MeasureFieldRemoved(ZalnoZa.Controls.TabElements.Session source, Datastructure.MeasureField field, ZalnoZa.Controls.TabElements.MeasureFieldCategories category)
		{
			updateCategoryList(source);
		}

		private void session_MeasureFieldMoved(ZalnoZa.Controls.TabElements.Session source, Datastructure.MeasureField field, ZalnoZa.Controls.TabElements.MeasureFieldCategories from, ZalnoZa.Controls.TabElements.MeasureFieldCategories to, int index)
		{
			updateCategoryList(source);
		}

		private void session_MeasureFieldInserted(ZalnoZa.Controls.TabElements.Session source, Datastructure.MeasureField field, ZalnoZa.Controls.TabElements.MeasureFieldCategories category, int index)
		{
			updateCategoryList(source);
		}

		/// <summary>
		/// Uses the target category and index left by DragOver; null or -1 means there is no valid
		/// target. A drop from the tool panel inserts the field, and a drop from this list moves it
		/// unless nothing would change.
		/// </summary>
		protected override void CategoryList_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				if (dragAndDropCategory == null || dragAndDropIndex == -1) return;
				object draggedObject = Library.DragAndDrop.DraggedObject;
				if (draggedObject != null && e.Data.GetDataPresent(DataFormats.StringFormat))
				{
					Datastructure.MeasureField measureField;
					if (draggedObject is ToolPanelItem) // Drop coming from the toolpanel
					{
						ToolPanelItem button = (ToolPanelItem)draggedObject;
						if (!(button.Field is Datastructure.MeasureField)) return;
						measureField = (Datastructure.MeasureField)button.Field;

						//Thanks to the Jallalin-Hack for displaying dummy units, we will now have to replace all the "dummyUnit"-fields we are dragging in with a normal unit
						if (measureField is Datastructure.DummyUnitsMeasureField)
							measureField = (Datastructure.MeasureField)measureField.UnitsGroup_BigParent.ActiveUnits.MeasureField.Clone();

						currentSession.InsertField(measureField, ((MeasureFieldCategory)dragAndDropCategory).Type, dragAndDropIndex);
					}
					else if (draggedObject is ActiveMeasureFieldButton) // Drop coming from the activeMeasureFields
					{
						ActiveMeasureFieldButton button = (ActiveMeasureFieldButton)draggedObject;
						if (!(button.Field is Datastructure.MeasureField)) return;
						measureField = ((Datastructure.MeasureField)button.Field);

						bool noMove = false;

						// Dropping a field just before or just after itself leaves the order
						// unchanged. Example: a field at position 2 dropped at index 2 or 3 is not
						// moved. Once the field is found before the target index, scanning stops.
						if (button.Category.Type == ((MeasureFieldCategory)dragAndDropCategory).Type) // Drop within the same category
						{
							for (int n = 0; n < dragAndDropCategory.Count; n++)
							{
								if (button.Field == dragAndDropCategory[n].Field)
								{
									if (n == dragAndDropIndex || n + 1 == dragAndDropIndex)
									{
										noMove = true;
										break;
									}
									else if (n < dragAndDropIndex) break;
								}
							}
						}

						if (!noMove)
							currentSession.MoveField(measureField, button.Category.Type, ((MeasureFieldCategory)dragAndDropCategory).Type, dragAndDropIndex);
					}
					else
						return;

					// Clears the target so it is not reused by a later event.
					dragAndDropIndex = -1;
					dragAndDropCategory = null;
					Invalidate();
				}
			}
			catch (Exception ex)
			{
				// Exceptions are reported through ErrorCatcher instead of escaping the drag event.
				Feedback.ErrorCatcher.FeedBackException(ex);
			}
		}

		/// <summary>
		/// Every event resets the effect and target, then recomputes them from the pointer
		/// position. The effect becomes Copy for fields from the tool panel and Move for fields
		/// from this list, and stays None when the drop would not change the order.
		/// </summary>
		protected override void CategoryList_DragOver(object sender, DragEventArgs e)
		{
			try
			{
				e.Effect = System.Windows.Forms.DragDropEffects.None;
				dragAndDropIndex = -1;
				dragAndDropCategory = null;

				object draggedObject = Library.DragAndDrop.DraggedObject;
				if (draggedObject != null && e.Data.GetDataPresent(DataFormats.StringFormat))
				{
					if (draggedObject is ToolPanelItem) // Drop coming from the toolpanel
					{
						if (!(((ToolPanelItem)draggedObject).Field is Datastructure.MeasureField)) return;

						// The event gives screen coordinates; the target lookup needs client
						// coordinates.
						System.Drawing.Point p = this.PointToClient(new System.Drawing.Point(e.X, e.Y));
						if (getDragAndDropLocation(p))
							e.Effect = System.Windows.Forms.DragDropEffects.Copy;

						Invalidate();
					}
					else if (draggedObject is ActiveMeasureFieldButton) // Drop coming from the activeMeasureFields
					{
						ActiveMeasureFieldButton button = (ActiveMeasureFieldButton)draggedObject;
						if (!(button.Field is Datastructure.MeasureField)) return;

						System.Drawing.Point p = this.PointToClient(new System.Drawing.Point(e.X, e.Y));
						if (getDragAndDropLocation(p))
						{
							bool noMove = false;

							if (button.Category.Type == ((MeasureFieldCategory)dragAndDropCategory).Type) // Drop within the same category
							{
								for (int n = 0; n < dragAndDropCategory.Count; n++)
								{
									if (button.Field == dragAndDropCategory[n].Field)
									{
										if (n == dragAndDropIndex || n + 1 == dragAndDropIndex)
										{
											noMove = true;
											break;
										}
									}
								}
							}

							// Clearing the target makes a drop at this spot return early in
							// DragDrop.
							if (noMove)
							{
								dragAndDropIndex = -1;
								dragAndDropCategory = null;
							}
							else
								e.Effect = DragDropEffects.Move;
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
		/// Leaving clears the target. If a measure field drag began in this list, draggedOut is set
		/// so that releasing outside removes the field.
		/// </summary>
		protected override void CategoryList_DragLeave(object sender, EventArgs e)
		{
			dragAndDropIndex = -1;
			dragAndDropCategory = null;
			Invalidate();

			if (dragAndDrop)
			{
				object draggedObject = Library.DragAndDrop.DraggedObject;
				if (draggedObject != null && draggedObject is ActiveMeasureFieldButton && ((ActiveMeasureFieldButton)draggedObject).Field is Datastructure.MeasureField)
					draggedOut = true;
			}
		}

		/// <summary>
		/// Re-entering the list cancels the pending removal.
		/// </summary>
		protected override void CategoryList_DragEnter(object sender, DragEventArgs e)
		{
			draggedOut = false;
		}

		/// <summary>
		/// On Drop after the pointer has left the list, the dragged field is removed from its
		/// category. On Drop or Cancel both flags are reset on every path, so the next drag starts
		/// clean.
		/// </summary>
		protected override void CategoryList_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
		{
			if (e.Action == DragAction.Drop)
			{
				if (draggedOut && dragAndDrop)
				{
					object draggedObject = Library.DragAndDrop.DraggedObject;
					if (draggedObject == null || !(draggedObject is ActiveMeasureFieldButton))
					{
						dragAndDrop = false;
						draggedOut = false;
						return;
					}

					ActiveMeasureFieldButton button = (ActiveMeasureFieldButton)draggedObject;
					if (!(button.Field is Datastructure.MeasureField))
					{
						dragAndDrop = false;
						draggedOut = false;
						return;
					}

					currentSession.RemoveField((Datastructure.MeasureField)button.Field, button.Category.Type);
				}

				dragAndDrop = false;
				draggedOut = false;
			}
			else if (e.Action == DragAction.Cancel)
			{
				dragAndDrop = false;
				draggedOut = false;
			}
		}
	}
}
