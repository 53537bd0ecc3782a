/*
 * Shows the active session's split fields as buttons grouped by category and lets the user
 * rearrange them with the mouse. Each session event triggers a full rebuild: updateCategoryList
 * makes one SplitFieldCategory per selected category, and addCategory fills it with
 * ActiveSplitFieldButton items. A right-click stores the clicked button in contextItem, and the
 * menu handlers later act on it across the active tab, all tabs, or a master tab and its slave
 * tabs. During a drag, DragAndDrop.DraggedObject holds the dragged item. DragOver sets
 * dragAndDropCategory and dragAndDropIndex, DragDrop reads them, and the dragAndDrop and
 * draggedOut flags let QueryContinueDrag remove a button dropped outside the list.
 */
using Jallalin.ZalnoZa.Controls.TabElements;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Feedback;
using Jallalin.ZalnoZa.Gui.FilterPanel;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Library;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.ToolPanelElements.FieldListElements
{
	internal class SplitFieldCategoryList : CategoryList
	{
		/// <summary>
		/// Button that was under the pointer when the context menu was opened. The menu handlers
		/// read this field and not activeItem, so they act on the button the menu was built for.
		/// </summary>
		private ActiveFieldButton contextItem;

		/// <summary>
		/// Stores the height limit in the inherited MaxHeigth property; the default of -1 is stored
		/// unchanged.
		/// </summary>
		public SplitFieldCategoryList(int maxHeigth = -1)
		{
			MaxHeigth = maxHeigth;
		}

		/// <summary>
		/// Rebuilds everything from scratch. Each category that is flagged in
		/// ActiveSplitFieldCategories gets added, then the categories are laid out and the list is
		/// repainted. Every session handler below calls this, so any insert or remove rebuilds all
		/// buttons.
		/// </summary>
		protected override void updateCategoryList(Session session)
		{
			clearCategories();
			var selectedEnumValues = Session.GetSelectedEnumValues<SplitFieldCategories>(session.ActiveSplitFieldCategories);
			foreach (SplitFieldCategories fieldCategory in selectedEnumValues)
			{
				addCategory(session, fieldCategory);
			}
			setCategoryLocations();
			Invalidate();
		}

		/// <summary>
		/// Creates one category and a button for each of its split fields. The category's size and
		/// redraw events go to the list so layout and painting stay in step.
		/// </summary>
		private void addCategory(Session session, SplitFieldCategories fieldCategory)
		{
			SplitFieldCategory splitFieldCategory = new SplitFieldCategory(fieldCategory);
			splitFieldCategory.SizeChanged += new SizeChangedHandler(category_SizeChanged);
			splitFieldCategory.Redraw += new EventHandler(category_Redraw);
			categories.Add(splitFieldCategory);
			SplitItem[] splitFieldsByCategory = session.GetSplitFieldsByCategory(fieldCategory);
			foreach (SplitItem item in splitFieldsByCategory)
			{
				// When the AutoHideDataValues setting is on, a MeasureInterfaceSplitField with
				// exactly one member gets no button.
				if (Properties.General.Default.AutoHideDataValues && item is MeasureInterfaceSplitField && item.Members.Count == 1)
				{
					continue;
				}
				ActiveSplitFieldButton activeSplitFieldButton = new ActiveSplitFieldButton(item, splitFieldCategory);
				// Classifies the field against every measure in DataManager.Datas. It is All if
				// each measure relates to it, None if no measure does, and Partial otherwise.
				// Example: two of three measures relate, so the result is Partial. With no
				// measures, Enumerable.All returns true for an empty sequence, so the first branch
				// picks All.
				if (session.DataManager.Datas.All((CubeField x) => ((MeasureField)x).IsFieldRelated(activeSplitFieldButton.Field)))
				{
					activeSplitFieldButton.Related = RelatedField.All;
				}
				else if (session.DataManager.Datas.All((CubeField x) => !((MeasureField)x).IsFieldRelated(activeSplitFieldButton.Field)))
				{
					activeSplitFieldButton.Related = RelatedField.None;
				}
				else
				{
					activeSplitFieldButton.Related = RelatedField.Partial;
				}
				splitFieldCategory.Add(activeSplitFieldButton);
			}
		}

		/// <summary>
		/// Subscribes to field and measure changes, since measures affect each button's Related
		/// state as well.
		/// </summary>
		protected override void addSessionListeners(Session session)
		{
			session.SplitFieldRemoved += new SplitFieldRemovedHandler(session_SplitFieldRemoved);
			session.SplitFieldInserted += new SplitFieldInsertedHandler(session_SplitFieldInserted);
			session.SessionCategories += new SessionCategoriesHandler(session_SessionCategories);
			session.MeasureFieldInserted += new MeasureFieldInsertedHandler(session_MeasureFieldInserted);
			session.MeasureFieldRemoved += new MeasureFieldRemovedHandler(session_MeasureFieldRemoved);
		}

		/// <summary>
		/// Unsubscribing with new delegate instances works because delegates compare equal by
		/// target and method.
		/// </summary>
		protected override void removeSessionListeners(Session session)
		{
			session.SplitFieldRemoved -= new SplitFieldRemovedHandler(session_SplitFieldRemoved);
			session.SplitFieldInserted -= new SplitFieldInsertedHandler(session_SplitFieldInserted);
			session.SessionCategories -= new SessionCategoriesHandler(session_SessionCategories);
			session.MeasureFieldInserted -= new MeasureFieldInsertedHandler(session_MeasureFieldInserted);
			session.MeasureFieldRemoved -= new MeasureFieldRemovedHandler(session_MeasureFieldRemoved);
		}

		protected override void onMouseDown(object sender, MouseEventArgs e)
		{
			base.onMouseDown(sender, e);
			if (e.Button == MouseButtons.Right)
			{
				// Clears any earlier menu first, so a right-click that hits no button does not
				// reuse stale entries.
				if (base.ContextMenu != null)
				{
					base.ContextMenu.MenuItems.Clear();
				}
				// MeasureInterfaceSplitField buttons get no context menu.
				if (activeItem != null && !(activeItem.Field is MeasureInterfaceSplitField))
				{
					if (base.ContextMenu == null)
					{
						base.ContextMenu = new ContextMenu();
					}
					contextItem = activeItem;
					base.ContextMenu.MenuItems.Clear();
					// The all-tabs entries appear only when more than one tab exists. The compound
					// entries appear only when the active tab is a slave, or is a master with at
					// least one slave.
					if (TabPanel.MainInstance.Tabs.Count > 1)
					{
						base.ContextMenu.MenuItems.Add(new MenuItem("Copy split item to all tabs", miCopyToTabs_Click));
					}
					if (TabPanel.MainInstance.ActiveTab is TabSlave || (TabPanel.MainInstance.ActiveTab is Tab && ((Tab)TabPanel.MainInstance.ActiveTab).SlaveTabs.Count > 0))
					{
						base.ContextMenu.MenuItems.Add(new MenuItem("Copy split item to compound tabs", miCopyToCompound_Click));
					}
					base.ContextMenu.MenuItems.Add(new MenuItem("Remove", mi_Click));
					if (TabPanel.MainInstance.Tabs.Count > 1)
					{
						base.ContextMenu.MenuItems.Add(new MenuItem("Remove from all tabs", miRemoveFromTabs_Click));
					}
					if (TabPanel.MainInstance.ActiveTab is TabSlave || (TabPanel.MainInstance.ActiveTab is Tab && ((Tab)TabPanel.MainInstance.ActiveTab).SlaveTabs.Count > 0))
					{
						base.ContextMenu.MenuItems.Add(new MenuItem("Remove from all compound tabs", miRemoveFromCompound_Click));
					}
					base.ContextMenu.Show(this, new Point(e.X, e.Y), LeftRightAlignment.Right);
				}
			}
			if ((e.Button & MouseButtons.Left) == MouseButtons.Left && activeItem != null && activeItem.Field != null)
			{
				// Double-click on a button. Fields in Series, Columns, GeographicLocation,
				// ValueAxis, Rows or Size move to the end of Filters, because the index passed is
				// Filters' current length. Fields in any other category, including Filters, are
				// removed from the active tab's session.
				if (e.Clicks == 2)
				{
					SplitFieldCategories type = ((ActiveSplitFieldButton)activeItem).Category.Type;
					if (type == SplitFieldCategories.Series || type == SplitFieldCategories.Columns || type == SplitFieldCategories.GeographicLocation)
					{
						SplitItem[] splitFieldsByCategory = currentSession.GetSplitFieldsByCategory(SplitFieldCategories.Filters);
						currentSession.MoveField((SplitItem)activeItem.Field, ((ActiveSplitFieldButton)activeItem).Category.Type, SplitFieldCategories.Filters, splitFieldsByCategory.Length);
					}
					else if (type == SplitFieldCategories.ValueAxis || type == SplitFieldCategories.Rows || type == SplitFieldCategories.Size)
					{
						SplitItem[] splitFieldsByCategory = currentSession.GetSplitFieldsByCategory(SplitFieldCategories.Filters);
						currentSession.MoveField((SplitItem)activeItem.Field, ((ActiveSplitFieldButton)activeItem).Category.Type, SplitFieldCategories.Filters, splitFieldsByCategory.Length);
					}
					else
					{
						TabPanel.MainInstance.ActiveTab.Session.RemoveField((SplitItem)activeItem.Field, ((ActiveSplitFieldButton)activeItem).Category.Type);
					}
				}
				else
				{
					// A single press starts a drag. DoDragDrop blocks until the drag ends, so the
					// shared flags are reset only afterwards. During the drag, QueryContinueDrag
					// reads dragAndDrop. The field name is sent as string data because DragOver
					// and DragDrop require StringFormat to be present.
					dragAndDrop = true;
					DragAndDrop.DraggedObject = activeItem;
					DoDragDrop(activeItem.Field.Name, DragDropEffects.Move);
					DragAndDrop.DraggedObject = null;
					dragAndDrop = false;
				}
			}
		}

		/// <summary>
		/// Reads the SplitItem from the menu item's Tag and applies it to the compound tab through
		/// the filter panel.
		/// </summary>
		private void miCopyCompound_Click(object sender, EventArgs e)
		{
			FilterPanel.FilterPanel.ApplyFilterToCompoundTab((SplitItem)((MenuItem)sender).Tag);
		}

		/// <summary>
		/// Same as the next handler, but passes true to ApplyFilterToTabs.
		/// </summary>
		private void miCopyAllTabsRefresh_Click(object sender, EventArgs e)
		{
			FilterPanel.FilterPanel.ApplyFilterToTabs((SplitItem)((MenuItem)sender).Tag, true);
		}

		private void miCopyAllTabs_Click(object sender, EventArgs e)
		{
			FilterPanel.FilterPanel.ApplyFilterToTabs((SplitItem)((MenuItem)sender).Tag, false);
		}

		/// <summary>
		/// Copies the clicked field into every tab and each tab's slave tabs. The position comes
		/// from the button's category in the active session. The field is fetched fresh from
		/// CubeStructure by Id, and the clicked field's included members are copied onto each added
		/// SplitItem.
		/// </summary>
		private void miCopyToTabs_Click(object sender, EventArgs e)
		{
			FieldPosition fieldPosition = TabPanel.MainInstance.ActiveTab.Session.PositionFromCategory(((ActiveSplitFieldButton)contextItem).Category.Type);
			CubeField field = CubeStructure.Structure.GetField(contextItem.Field.Id);
			foreach (Tab tab in TabPanel.MainInstance.Tabs)
			{
				CubeField cubeField = tab.Manager.AddField(fieldPosition, field);
				if (cubeField is SplitItem)
				{
					((SplitItem)cubeField).CopyIncludedMembers((SplitItem)contextItem.Field);
				}
				foreach (TabSlave slaveTab in tab.SlaveTabs)
				{
					CubeField slaveCubeField = slaveTab.Manager.AddField(fieldPosition, field);
					if (slaveCubeField is SplitItem)
					{
						((SplitItem)slaveCubeField).CopyIncludedMembers((SplitItem)contextItem.Field);
					}
				}
			}
		}

		private void miCopyToCompound_Click(object sender, EventArgs e)
		{
			FieldPosition fieldPosition = TabPanel.MainInstance.ActiveTab.Session.PositionFromCategory(((ActiveSplitFieldButton)contextItem).Category.Type);
			// Fields in the Rows position are not copied to compound tabs; the handler returns
			// without doing anything.
			if (fieldPosition == FieldPosition.Rows)
			{
				return;
			}
			// Uses ActiveMasterTab when one is set; otherwise the active tab itself is taken as
			// the master.
			Tab tab;
			if (TabPanel.MainInstance.ActiveMasterTab != null)
			{
				tab = TabPanel.MainInstance.ActiveMasterTab;
			}
			else
			{
				tab = (Tab)TabPanel.MainInstance.ActiveTab;
			}
			CubeField field = CubeStructure.Structure.GetField(contextItem.Field.Id);
			CubeField cubeField = tab.Manager.AddField(fieldPosition, (CubeField)(SplitItem)field);
			if (cubeField is SplitItem)
			{
				((SplitItem)cubeField).CopyIncludedMembers((SplitItem)contextItem.Field);
			}
			foreach (TabSlave slaveTab in tab.SlaveTabs)
			{
				CubeField slaveCubeField = slaveTab.Manager.AddField(fieldPosition, (CubeField)(SplitItem)field);
				if (slaveCubeField is SplitItem)
				{
					((SplitItem)slaveCubeField).CopyIncludedMembers((SplitItem)contextItem.Field);
				}
			}
		}

		/// <summary>
		/// Removes the clicked field from the active tab only.
		/// </summary>
		private void mi_Click(object sender, EventArgs e)
		{
			TabPanel.MainInstance.ActiveTab.Session.RemoveField((SplitItem)contextItem.Field, ((ActiveSplitFieldButton)contextItem).Category.Type);
		}

		/// <summary>
		/// Each tab holds its own field instances, so for every tab and slave tab the code searches
		/// the selected categories for a field with the same Id. It then removes that instance from
		/// the category where it was found. splitItem and type start as the clicked item and
		/// Columns, and each match replaces them.
		/// </summary>
		private void miRemoveFromTabs_Click(object sender, EventArgs e)
		{
			SplitItem splitItem = (SplitItem)contextItem.Field;
			SplitFieldCategories type = SplitFieldCategories.Columns;
			foreach (Tab tab in TabPanel.MainInstance.Tabs)
			{
				var selectedEnumValues = Session.GetSelectedEnumValues<SplitFieldCategories>(tab.Session.ActiveSplitFieldCategories);
				foreach (SplitFieldCategories splitFieldCategories in selectedEnumValues)
				{
					bool found = false;
					SplitItem[] splitFieldsByCategory = tab.Session.GetSplitFieldsByCategory(splitFieldCategories);
					foreach (SplitItem candidate in splitFieldsByCategory)
					{
						if (candidate.Id == splitItem.Id)
						{
							splitItem = candidate;
							type = splitFieldCategories;
							found = true;
							break;
						}
					}
					if (found)
					{
						break;
					}
				}
				tab.Session.RemoveField(splitItem, type);
				foreach (TabSlave slaveTab in tab.SlaveTabs)
				{
					var slaveSelectedEnumValues = Session.GetSelectedEnumValues<SplitFieldCategories>(slaveTab.Session.ActiveSplitFieldCategories);
					foreach (SplitFieldCategories splitFieldCategories in slaveSelectedEnumValues)
					{
						bool found = false;
						SplitItem[] splitFieldsByCategory = slaveTab.Session.GetSplitFieldsByCategory(splitFieldCategories);
						foreach (SplitItem candidate in splitFieldsByCategory)
						{
							if (candidate.Id == splitItem.Id)
							{
								splitItem = candidate;
								type = splitFieldCategories;
								found = true;
								break;
							}
						}
						if (found)
						{
							break;
						}
					}
					slaveTab.Session.RemoveField(splitItem, type);
				}
			}
		}

		/// <summary>
		/// Removes the clicked field's instance, under its category, from the master tab and from
		/// each of its slave tabs.
		/// </summary>
		private void miRemoveFromCompound_Click(object sender, EventArgs e)
		{
			Tab tab;
			if (TabPanel.MainInstance.ActiveMasterTab != null)
			{
				tab = TabPanel.MainInstance.ActiveMasterTab;
			}
			else
			{
				tab = (Tab)TabPanel.MainInstance.ActiveTab;
			}
			tab.Session.RemoveField((SplitItem)contextItem.Field, ((ActiveSplitFieldButton)contextItem).Category.Type);
			foreach (TabSlave slaveTab in tab.SlaveTabs)
			{
				slaveTab.Session.RemoveField((SplitItem)contextItem.Field, ((ActiveSplitFieldButton)contextItem).Category.Type);
			}
		}

		/// <summary>
		/// Each session handler ignores the event details and rebuilds the whole list.
		/// </summary>
		private void session_SessionCategories(Session source)
		{
			updateCategoryList(source);
		}

		private void session_SplitFieldRemoved(Session source, SplitItem field, SplitFieldCategories category)
		{
			updateCategoryList(source);
		}

		private void session_SplitFieldMoved(Session source, SplitItem field, SplitFieldCategories from, SplitFieldCategories to, int index)
		{
			updateCategoryList(source);
		}

		private void session_SplitFieldInserted(Session source, SplitItem field, SplitFieldCategories category, int index)
		{
			updateCategoryList(source);
		}

		private void session_MeasureFieldInserted(Session source, MeasureField field, MeasureFieldCategories category, int index)
		{
			updateCategoryList(source);
		}

		private void session_MeasureFieldRemoved(Session source, MeasureField field, MeasureFieldCategories category)
		{
			updateCategoryList(source);
		}

		/// <summary>
		/// Drop handler. It uses the slot chosen by the last DragOver; a null category or index -1
		/// means no valid slot.
		/// </summary>
		protected override void CategoryList_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				if (dragAndDropCategory == null || dragAndDropIndex == -1)
				{
					return;
				}
				object draggedObject = DragAndDrop.DraggedObject;
				if (draggedObject == null || !e.Data.GetDataPresent(DataFormats.StringFormat))
				{
					return;
				}
				// A field dragged in from the tool panel is inserted at the slot. If the item was
				// filtered on members, the new field first excludes all members and then includes
				// only the matching ones, and the active tab refreshes its data.
				if (draggedObject is ToolPanelItem)
				{
					ToolPanelItem toolPanelItem = (ToolPanelItem)draggedObject;
					if (!(toolPanelItem.Field is SplitItem))
					{
						return;
					}
					SplitItem field = (SplitItem)toolPanelItem.Field;
					CubeField cubeField = currentSession.InsertField(field, ((SplitFieldCategory)dragAndDropCategory).Type, dragAndDropIndex);
					if (toolPanelItem.FilteredOnMembers)
					{
						SplitItem splitItem = (SplitItem)cubeField;
						splitItem.ExcludeAll();
						foreach (MemberField matchingMember in toolPanelItem.MatchingMembers)
						{
							splitItem.IncludeMember(matchingMember);
						}
						TabPanel.MainInstance.ActiveTab.RefreshData();
					}
				}
				else
				{
					if (!(draggedObject is ActiveSplitFieldButton))
					{
						return;
					}
					ActiveSplitFieldButton activeSplitFieldButton = (ActiveSplitFieldButton)draggedObject;
					if (!(activeSplitFieldButton.Field is SplitItem))
					{
						return;
					}
					SplitItem movedField = (SplitItem)activeSplitFieldButton.Field;
					bool noMove = false;
					// Within the same category, dropping at the dragged button's own index i or at
					// i+1 leaves the order unchanged. Example: a button at index 2 dropped at 2 or
					// 3 is not moved, while a drop at 0 moves it.
					if (activeSplitFieldButton.Category.Type == ((SplitFieldCategory)dragAndDropCategory).Type)
					{
						for (int i = 0; i < ((SplitFieldCategory)dragAndDropCategory).Count; i++)
						{
							if (activeSplitFieldButton.Field != ((SplitFieldCategory)dragAndDropCategory)[i].Field)
							{
								continue;
							}
							if (i == dragAndDropIndex || i + 1 == dragAndDropIndex)
							{
								noMove = true;
								break;
							}
							if (i < dragAndDropIndex)
							{
								break;
							}
						}
					}
					if (!noMove)
					{
						currentSession.MoveField(movedField, activeSplitFieldButton.Category.Type, ((SplitFieldCategory)dragAndDropCategory).Type, dragAndDropIndex);
					}
				}
				// Clears the slot so the insertion marker is no longer painted.
				dragAndDropIndex = -1;
				dragAndDropCategory = null;
				Invalidate();
			}
			catch (Exception ex)
			{
				ErrorCatcher.FeedBackException(ex, null, false);
			}
		}

		/// <summary>
		/// Runs for each drag movement. It starts from no effect and no slot, and
		/// getDragAndDropLocation sets the slot for the current pointer position. Tool panel items
		/// get the Copy effect and split buttons get Move.
		/// </summary>
		protected override void CategoryList_DragOver(object sender, DragEventArgs e)
		{
			try
			{
				e.Effect = DragDropEffects.None;
				dragAndDropIndex = -1;
				dragAndDropCategory = null;
				object draggedObject = DragAndDrop.DraggedObject;
				if (draggedObject == null || !e.Data.GetDataPresent(DataFormats.StringFormat))
				{
					return;
				}
				if (draggedObject is ToolPanelItem)
				{
					if (!(((ToolPanelItem)draggedObject).Field is SplitItem))
					{
						return;
					}
					Point point = PointToClient(new Point(e.X, e.Y));
					if (getDragAndDropLocation(point))
					{
						e.Effect = DragDropEffects.Copy;
					}
					Invalidate();
					return;
				}
				if (!(draggedObject is ActiveSplitFieldButton))
				{
					return;
				}
				ActiveSplitFieldButton activeSplitFieldButton = (ActiveSplitFieldButton)draggedObject;
				if (activeSplitFieldButton.Field is SplitItem)
				{
					Point point = PointToClient(new Point(e.X, e.Y));
					if (getDragAndDropLocation(point))
					{
						bool noMove = false;
						if (activeSplitFieldButton.Category.Type == ((SplitFieldCategory)dragAndDropCategory).Type)
						{
							for (int i = 0; i < ((SplitFieldCategory)dragAndDropCategory).Count; i++)
							{
								if (activeSplitFieldButton.Field == ((SplitFieldCategory)dragAndDropCategory)[i].Field && (i == dragAndDropIndex || i + 1 == dragAndDropIndex))
								{
									noMove = true;
									break;
								}
							}
						}
						// A drop that would not change the order clears the slot, so no marker is
						// drawn and the effect stays None.
						if (noMove)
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
			catch (Exception ex)
			{
				ErrorCatcher.FeedBackException(ex, null, false);
			}
		}

		/// <summary>
		/// Leaving the list clears the slot. If this list started the drag with a split button,
		/// draggedOut marks it for removal should the drop happen elsewhere.
		/// </summary>
		protected override void CategoryList_DragLeave(object sender, EventArgs e)
		{
			dragAndDropIndex = -1;
			dragAndDropCategory = null;
			Invalidate();
			if (dragAndDrop)
			{
				object draggedObject = DragAndDrop.DraggedObject;
				if (draggedObject != null && draggedObject is ActiveSplitFieldButton && ((ActiveSplitFieldButton)draggedObject).Field is SplitItem)
				{
					draggedOut = true;
				}
			}
		}

		/// <summary>
		/// Coming back over the list cancels the pending removal.
		/// </summary>
		protected override void CategoryList_DragEnter(object sender, DragEventArgs e)
		{
			draggedOut = false;
		}

		/// <summary>
		/// When the drop happens after the button was dragged out of the list, the field is removed
		/// from the current session, so dragging a button off the list deletes it. A drop or a
		/// cancel resets both flags.
		/// </summary>
		protected override void CategoryList_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
		{
			if (e.Action == DragAction.Drop)
			{
				if (draggedOut && dragAndDrop)
				{
					object draggedObject = DragAndDrop.DraggedObject;
					if (draggedObject == null || !(draggedObject is ActiveSplitFieldButton))
					{
						dragAndDrop = false;
						draggedOut = false;
						return;
					}
					ActiveSplitFieldButton activeSplitFieldButton = (ActiveSplitFieldButton)draggedObject;
					if (!(activeSplitFieldButton.Field is SplitItem))
					{
						dragAndDrop = false;
						draggedOut = false;
						return;
					}
					currentSession.RemoveField((SplitItem)activeSplitFieldButton.Field, activeSplitFieldButton.Category.Type);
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
