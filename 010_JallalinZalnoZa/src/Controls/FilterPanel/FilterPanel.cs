/*
 * Shows a vertical strip of clickable tabs, one per non-empty, non-measure field of the active
 * session's DataManager, grouped in order as filters, columns and rows, plus an expandable editor
 * for the selected field's filter. The single panel follows the main TabPanel: when the active tab
 * changes it moves its handlers to that session's DataManager and rebuilds all three tab lists.
 * Field insert and remove events then add or drop single tabs. Clicks and keyboard shortcuts
 * expand the panel and select a tab, which hands its field to the inner panel. A context menu
 * copies the selected field's member inclusion to other tabs.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using Jallalin.ZalnoZa.Common;
using Jallalin.ZalnoZa.Gui;
using Jallalin.ZalnoZa.Gui.FilterPanel;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Controls.ToolPanelElements.FieldListElements;

namespace Jallalin.ZalnoZa.Controls.FilterPanel
{
	/// <summary>
	/// Raised by a FilterFieldTab with itself as source; this panel subscribes TabClicked to each
	/// tab it creates or inserts.
	/// </summary>
	internal delegate void TabClickedHandler(FilterFieldTab source);

	#region FilterPanel

	internal class FilterPanel : Panel
	{
		#region Privates
		/// <summary>
		/// Lazily created by Instance; every caller shares this one panel.
		/// </summary>
		private static FilterPanel instance;
		/// <summary>
		/// DataManager whose field events are currently subscribed; replaced together with its
		/// handlers on every active tab change.
		/// </summary>
		private DataManager dataManager;
		private Jallalin.ZalnoZa.Controls.TabElements.TabPanel mainWindowTabPanel;
		private Design.DesignLibraries.FilterPanelDesign design = Design.DesignLibrary.FilterPanelDesign;
		/// <summary>
		/// Tab lists in display order; filters are stacked above columns, which are above rows, and
		/// the shortcut keys walk them in that same order.
		/// </summary>
		private List<FilterFieldTab> filterTabs = new List<FilterFieldTab>();
		private List<FilterFieldTab> columnTabs = new List<FilterFieldTab>();
		private List<FilterFieldTab> rowTabs = new List<FilterFieldTab>();	
		private GroupContainer groupContainer;

		private FilterInnerPanel innerPanel;
		private FilterClear filterClear = new FilterClear();
		private FilterSettings filterSettings = new FilterSettings();

		internal event Jallalin.ZalnoZa.Controls.ToolPanelElements.FieldListElements.FilterSelectNextHandle FilterSelectNext;
		internal event EventHandler Resizing;

		/// <summary>
		/// Tab whose field is shown in the inner panel; null while collapsed or when nothing is
		/// chosen.
		/// </summary>
		private FilterFieldTab selectedTab;

		private bool layoutSuspended;
		private bool expanded;
		private bool resizingFilter;
		private bool resizingTool;
		/// <summary>
		/// Survives collapsing so ShortcutLeft can reopen the same tab; cleared on an active tab
		/// change and when that tab is removed.
		/// </summary>
		private FilterFieldTab lastSelectedTab;

		public bool Expanded { get { return this.expanded; } }
		public FilterFieldTab SelectedTab { get { return this.selectedTab; } }
		#endregion

		private FilterPanel()
		{
			this.BackColor = Design.DesignLibraries.GeneralDesign.Instance.GlobalBackColor;
			this.DoubleBuffered = true;
			this.ResizeRedraw = true;
			this.mainWindowTabPanel = Jallalin.ZalnoZa.Controls.TabElements.TabPanel.MainInstance;
			mainWindowTabPanel.ActiveTabChanged += new Jallalin.ZalnoZa.Controls.TabElements.ActiveTabChangedHandler(mainWindowTabPanel_ActiveTabChanged);
			// Reads ActiveTab.Session, so the main TabPanel must already have an active tab when
			// Instance is first read.
			this.dataManager = mainWindowTabPanel.ActiveTab.Session.DataManager;
			this.dataManager.FieldInserted += new FieldInsertedHandler(dataManager_FieldInserted);
			this.dataManager.FieldMoved += new FieldMovedHandler(dataManager_FieldMoved);
			this.dataManager.FieldRemoved += new FieldRemovedHandler(dataManager_FieldRemoved);
			this.dataManager.TableContent.Changed += new TableContentChangedHandler(TableContent_Changed);

			this.innerPanel = new FilterInnerPanel();			
			this.groupContainer = new GroupContainer(this.innerPanel);
			this.groupContainer.Name = "Filter";
			this.groupContainer.Minimizable = false;
			this.groupContainer.Visible = false;

			this.SuspendLayout();
			
			this.groupContainer.Location = new Point(26, 0);
			// Provisional size only; OnLayout places and sizes the group container again on every
			// layout pass.
			this.groupContainer.Size = new Size(this.Right - this.Left - this.groupContainer.Left - this.design.PanelPadding.Right, this.Height);
			this.Controls.Add(this.groupContainer);

			//clear filter link
			this.filterClear.Location = new Point(design.PanelPadding.Left, 0);
			this.filterClear.Click += new Jallalin.ZalnoZa.Gui.FilterPanel.FilterClearClickHandler(filterClear_Click);
			this.Controls.Add(this.filterClear);

			//filter settings link
			this.filterSettings.Location = new Point(design.PanelPadding.Left, 21 + this.design.ButtonPadding.Bottom);
			this.filterSettings.Click += new EventHandler(filterSettings_Click);
			this.Controls.Add(this.filterSettings);

			this.innerPanel.FilterSelectNext += new Jallalin.ZalnoZa.Controls.ToolPanelElements.FieldListElements.FilterSelectNextHandle(innerPanel_FilterSelectNext);

			// create context menu with copy commands
			this.ContextMenu = new ContextMenu();
			this.ContextMenu.Popup += new EventHandler(ContextMenu_Popup);

			applyFilterToAll = new MenuItem("Copy filter selection to all tabs");
			applyFilterToAll.Click += new EventHandler(applyFilterToAll_Click);
			this.ContextMenu.MenuItems.Add(applyFilterToAll);

			applyFilterToAllAndRefresh = new MenuItem("Copy filter selection to all tabs and refresh all");
			applyFilterToAllAndRefresh.Click += new EventHandler(applyFilterToAllAndRefresh_Click);
			this.ContextMenu.MenuItems.Add(applyFilterToAllAndRefresh);

			applyFilterToCompound = new MenuItem("Copy filter to compound tab only");
			applyFilterToCompound.Click += new EventHandler(applyFilterToCompound_Click);
			this.ContextMenu.MenuItems.Add(applyFilterToCompound);

			this.ResumeLayout();

			// Runs the tab-change handler once so the tabs for the current session are built
			// straight away; that handler first unsubscribes the handlers added above and then
			// adds them again.
			try
			{ mainWindowTabPanel_ActiveTabChanged(this.mainWindowTabPanel.ActiveTab); }
			catch { }
		}

		/// <summary>
		/// Contect menu item for making filter changes visible
		/// </summary>
		private MenuItem applyFilterToCompound;
		private MenuItem applyFilterToAll;
		private MenuItem applyFilterToAllAndRefresh;

        private void ContextMenu_Popup(object sender, EventArgs e)
		{
			// With no selected tab or a collapsed panel there is no field to copy, so every item
			// is hidden.
			if (selectedTab == null || !this.expanded)
			{
				this.applyFilterToCompound.Visible = false;
				this.applyFilterToAll.Visible = false;
				this.applyFilterToAllAndRefresh.Visible = false;
                return;
			}

			this.applyFilterToAll.Visible = true;
			this.applyFilterToAllAndRefresh.Visible = true;

			// The compound item is shown only when the active tab is a TabSlave or a Tab with at
			// least one slave tab; otherwise it is hidden.
			if (!(Jallalin.ZalnoZa.Controls.TabElements.TabPanel.MainInstance.ActiveTab is Jallalin.ZalnoZa.Controls.TabElements.TabSlave) &&
				!(Jallalin.ZalnoZa.Controls.TabElements.TabPanel.MainInstance.ActiveTab is Jallalin.ZalnoZa.Controls.TabElements.Tab && ((Jallalin.ZalnoZa.Controls.TabElements.Tab)Jallalin.ZalnoZa.Controls.TabElements.TabPanel.MainInstance.ActiveTab).SlaveTabs.Count > 0))
			{
				this.applyFilterToCompound.Visible = false;
				return;
			}

			this.applyFilterToCompound.Visible = true;
		}

		/// <summary>
		/// Finds fields in the target list with the same Id and copies include or exclude state
		/// member by member. Members are matched by position i, not by caption, so both fields are
		/// read in the same member order. The loop runs over the target field's member count.
		/// </summary>
		private static void applyFilterToFieldList(SplitItem field, FieldList fieldList)
		{
			foreach (CubeField fieldInList in fieldList)
			{
				if (fieldInList.Id == field.Id)
				{
					SplitItem fieldListField = (SplitItem)fieldInList;
					for (int i = 0; i < fieldListField.Members.Count; i++)
					{
						if (field.IsMemberIncluded(i))
							fieldListField.IncludeMember(i);
						else
							fieldListField.ExcludeMember(i);
					}
				}
			}
		}
		/// <summary>
		/// Copies the field's member selection into every main tab, covering its Filters, Cols and
		/// Rows, and into the Filters and Cols of each slave tab. Only the active tab and the
		/// active master tab are refreshed unless refreshAll is true.
		/// </summary>
		public static void ApplyFilterToTabs(SplitItem splitField, bool refreshAll)
		{
			foreach (Jallalin.ZalnoZa.Controls.TabElements.Tab tab in Jallalin.ZalnoZa.Controls.TabElements.TabPanel.MainInstance.Tabs)
			{
				applyFilterToFieldList(splitField, tab.Manager.Filters);
				applyFilterToFieldList(splitField, tab.Manager.Cols);
				applyFilterToFieldList(splitField, tab.Manager.Rows);

				foreach (Jallalin.ZalnoZa.Controls.TabElements.TabSlave slave in tab.SlaveTabs)
				{
					applyFilterToFieldList(splitField, slave.Manager.Filters);
					applyFilterToFieldList(splitField, slave.Manager.Cols);
				}
				if (tab == Jallalin.ZalnoZa.Controls.TabElements.TabPanel.MainInstance.ActiveTab ||
					tab == Jallalin.ZalnoZa.Controls.TabElements.TabPanel.MainInstance.ActiveMasterTab ||
					refreshAll)
				{
					tab.RefreshData();
				}
			}
		}

		public static void ApplyFilterToCompoundTab(SplitItem splitField)
		{
			Jallalin.ZalnoZa.Controls.TabElements.Tab compoundTab;
			// A Tab that is active is used directly; otherwise, for example while a slave is
			// active, the active master tab is the compound tab. With neither, nothing is done.
			if (Jallalin.ZalnoZa.Controls.TabElements.TabPanel.MainInstance.ActiveTab is Jallalin.ZalnoZa.Controls.TabElements.Tab)
				compoundTab = (Jallalin.ZalnoZa.Controls.TabElements.Tab)Jallalin.ZalnoZa.Controls.TabElements.TabPanel.MainInstance.ActiveTab;
			else if (Jallalin.ZalnoZa.Controls.TabElements.TabPanel.MainInstance.ActiveMasterTab != null)
				compoundTab = (Jallalin.ZalnoZa.Controls.TabElements.Tab)Jallalin.ZalnoZa.Controls.TabElements.TabPanel.MainInstance.ActiveMasterTab;
			else
				return;

			applyFilterToFieldList(splitField, compoundTab.Manager.Filters);
			applyFilterToFieldList(splitField, compoundTab.Manager.Cols);
			applyFilterToFieldList(splitField, compoundTab.Manager.Rows);

			foreach (Jallalin.ZalnoZa.Controls.TabElements.TabSlave slave in compoundTab.SlaveTabs)
			{
				applyFilterToFieldList(splitField, slave.Manager.Filters);
				applyFilterToFieldList(splitField, slave.Manager.Cols);
			}

			// Refreshes the compound tab only if it is the active tab or the active master tab.
			if (compoundTab == Jallalin.ZalnoZa.Controls.TabElements.TabPanel.MainInstance.ActiveTab ||
				compoundTab == Jallalin.ZalnoZa.Controls.TabElements.TabPanel.MainInstance.ActiveMasterTab)
			{
				compoundTab.RefreshData();
			}
		}

		private void applyFilterToCompound_Click(object sender, EventArgs e)
		{
			if (SelectedTab == null)
				return;

			ApplyFilterToCompoundTab(SelectedTab.Field);
		}

		private void applyFilterToAll_Click(object sender, EventArgs e)
		{
			if (SelectedTab == null)
				return;

			ApplyFilterToTabs(SelectedTab.Field, false);
		}

		public void applyFilterToAllAndRefresh_Click(object sender, EventArgs e)
		{
			if (SelectedTab == null)
				return;

			ApplyFilterToTabs(SelectedTab.Field, true);
		}
        
        /// <summary>
        /// Data events may arrive off the UI thread, so the call is re-posted through BeginInvoke;
        /// Invalidate(true) repaints child tabs as well.
        /// </summary>
        public void TableContent_Changed()
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new MethodInvoker(TableContent_Changed));
				return;
			}
			this.Invalidate(true);
		}

		#region ClearFilter
		private void filterSettings_Click(object sender, EventArgs e)
		{
			Gui.VisualDataManager.VisualDataManagerForm.ShowVisualData();
		}

		/// <summary>
		/// Asks for confirmation only while the ShowFilterClearWarning setting is on; the wording
		/// follows the clear type.
		/// </summary>
		private void filterClear_Click(ClearFilterType clearFilterType)
		{
			if (Jallalin.ZalnoZa.Properties.General.Default.ShowFilterClearWarning)
			{
				MessageForm mf = null;
				switch (clearFilterType)
				{
					case ClearFilterType.ClearAll:
						mf = new MessageForm("Warning", "Do you really want to reset all filter settings and remove items from query fields?", true, MessageFormButtons.YesNo);
						break;
					case ClearFilterType.Filters:
						mf = new MessageForm("Warning", "Do you really want to reset filter settings?", true, MessageFormButtons.YesNo);
						break;
					case ClearFilterType.Items:
						mf = new MessageForm("Warning", "Do you really want to remove all items from query fields?", true, MessageFormButtons.YesNo);
						break;
				}
				mf.StartPosition = FormStartPosition.Manual;
				// Places the dialog 20 pixels in from the right edge and 20 down from the top of
				// the main tab panel, in screen coordinates.
				mf.Location = Jallalin.ZalnoZa.Controls.TabElements.TabPanel.MainInstance.PointToScreen(new Point(Jallalin.ZalnoZa.Controls.TabElements.TabPanel.MainInstance.Right - mf.Width - 20, 20));
				mf.ShowDialog();

				// Ticking "don't show again" turns the setting off for later clears, even if this
				// clear is then declined.
				if (mf.ResultDontShowNextTime)
					Jallalin.ZalnoZa.Properties.General.Default.ShowFilterClearWarning = false;

				// No or Cancel stops here and leaves the filters as they are.
				if (mf.Result == MessageFormResult.No || mf.Result == MessageFormResult.Cancel)
					return;
			}

			this.dataManager.ClearAllFilters(clearFilterType);
		}
		#endregion

		#region Create Tabs

		/// <summary>
		/// Appends a tab for the field to the given list. While layout is suspended by
		/// suspendLayout, sizing and placing wait for resumeLayout, so batch rebuilds lay out only
		/// once.
		/// </summary>
		private void AddTab(SplitItem field, List<FilterFieldTab> list)
		{
			if (field.MeasureInterface)	//no tabs for MeasureUnits and MeasureValues
				return;
			FilterFieldTab newTab = new FilterFieldTab(field);
			list.Add(newTab);
			this.Controls.Add(newTab);

			newTab.TabClicked += new TabClickedHandler(TabClicked);

			if (!this.layoutSuspended)
			{
				setPanelSize();
				LocateTabs();
			}
		}

		/// <summary>
		/// Like AddTab, but inserts at the index from a DataManager event; an index below 0 or past
		/// the end appends, e.g. index 7 with 3 tabs inserts at 3.
		/// </summary>
		private void InsertTab(int index, SplitItem field, List<FilterFieldTab> list)
		{
			if (field.MeasureInterface)	//no tabs for MeasureUnits and MeasureValues
				return;
			FilterFieldTab newTab = new FilterFieldTab(field);
			if (index < 0 || index > list.Count)
				index = list.Count;
			list.Insert(index, newTab);
			this.Controls.Add(newTab);

			newTab.TabClicked += new TabClickedHandler(TabClicked);

			if (!this.layoutSuspended)
			{
				setPanelSize();
				LocateTabs();
			}
		}

		/// <summary>
		/// Removes the tab showing this field. If it was selected, selection moves to the next tab
		/// in the same list, or the previous one when it was last. When it was the only tab in its
		/// list, the first tab of another list is chosen, checking filters, columns, then rows.
		/// </summary>
		private void RemoveTab(SplitItem field, List<FilterFieldTab> list)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (field == list[i].Field)
				{
					if (list[i].Selected)
					{
						if (list.Count == 1)
						{
							DeselectCurrentTab();
							bool filterTabSelected = false;
							if (this.filterTabs != list && !filterTabSelected)
								if (filterTabs.Count > 0)
								{
									filterTabSelected = true;
									SelectTab(filterTabs[0]);
								}
							if (this.columnTabs != list && !filterTabSelected)
								if (columnTabs.Count > 0)
								{
									filterTabSelected = true;
									SelectTab(columnTabs[0]);
								}
							if (this.rowTabs != list && !filterTabSelected)
								if (rowTabs.Count > 0)
								{
									filterTabSelected = true;
									SelectTab(rowTabs[0]);
								}
						}
						else
							if (i + 1 < list.Count)
								SelectTab(list[i + 1]);
							else
								SelectTab(list[i - 1]);
					}

					FilterFieldTab tab = list[i];

					// Clearing this keeps ShortcutLeft from reopening a tab that is no longer on
					// the panel.
					if (this.lastSelectedTab == tab)
						this.lastSelectedTab = null;

					tab.Close();

					list.RemoveAt(i);
					this.Controls.Remove(tab);

					tab.TabClicked -= new TabClickedHandler(TabClicked);

					break;
				}
			}

			if (!this.layoutSuspended)
			{
				setPanelSize();
				LocateTabs();
			}
		}

		/// <summary>
		/// Moves a field's tab between lists, or within one list, to the given index. The index
		/// refers to the list before the tab is taken out of it.
		/// </summary>
		private void MoveTab(SplitItem field, List<FilterFieldTab> from, List<FilterFieldTab> to, int index)
		{
			bool skipMove = false;

			if (from == to)
			{
				for (int i = 0; i < from.Count; i++)
				{
					if (from[i].Field.Equals(field))
					{
						// Inserting just before or just after its own place leaves the order
						// unchanged, so the move is skipped.
						if (i == index || i + 1 == index)
						{
							skipMove = true;
							break;
						}
						// Taking the tab out first shifts later positions down by one: tab at 1
						// moving to index 3 becomes insert at 2, which lands it after the item
						// that was at 2.
						if (i < index)
						{
							index--;
							break;
						}
					}
				}
			}

			if (!skipMove)
			{
				FilterFieldTab movedTab = null;
				bool removeTab = false;
				for (int i = 0; i < from.Count; i++)
				{
					if (field.Equals(from[i].Field))
					{
						movedTab = from[i];
						from.RemoveAt(i);
						this.Controls.Remove(movedTab);
						removeTab = true;
						break;
					}
				}
				// A field without a tab in the source list gets a new tab.
				if (!removeTab)
				{
					movedTab = new FilterFieldTab(field);
				}

				if (index < 0 || index > to.Count)
					index = to.Count;
				to.Insert(index, movedTab);
				this.Controls.Add(movedTab);
				// Keeps the moved tab above its neighbours in z-order, as SelectTab does for the
				// selected tab.
				movedTab.BringToFront();

				setPanelSize();
				LocateTabs();
			}
		}

		/// <summary>
		/// Makes tab the selected one and shows its field in the inner panel. lastSelectedTab is
		/// set even when tab is null, which clears it.
		/// </summary>
		private void SelectTab(FilterFieldTab tab)
		{
			if (selectedTab != null)
				DeselectCurrentTab();

			lastSelectedTab = tab;

			if (tab == null)
				return;

			this.groupContainer.Name = "Filter on " + tab.Field.Name;
			this.innerPanel.Field = tab.Field;
			tab.Selected = true;
			selectedTab = tab;
			selectedTab.BringToFront();
			// The selected tab is widened by ButtonPadding.Right + 1; DeselectCurrentTab narrows
			// it by the same amount, so every select must be paired with a deselect or tab widths
			// drift.
			selectedTab.Width = selectedTab.Width + (design.ButtonPadding.Right + 1);
			this.innerPanel.FilterFocus();
		}

		private void DeselectCurrentTab()
		{
			if (selectedTab == null)
				return;

			selectedTab.Selected = false;
			selectedTab.Width = selectedTab.Width - (design.ButtonPadding.Right + 1);
			innerPanel.ClearFilter();

			selectedTab = null;
		}


		#endregion

		/*Show/Hide - the list is always available*/

		private void suspendLayout()
		{
			// Only this panel's own flag; it does not suspend WinForms layout, it just stops
			// AddTab, InsertTab and RemoveTab from relaying out.
			this.layoutSuspended = true;
		}

		private void resumeLayout()
		{
			this.layoutSuspended = false;
			setPanelSize();
			LocateTabs();
		}

		/// <summary>
		/// Shrinks to the collapsed width, hides the editor and drops the selection; does nothing
		/// if already collapsed.
		/// </summary>
		private void collapsePanel()
		{
			if (!expanded)
				return;

			expanded = false;
			
			this.Width = Jallalin.ZalnoZa.Design.DesignLibrary.MainContainer.FilterPanelCollapsedWidth;
			this.groupContainer.Visible = false;

			DeselectCurrentTab();
		}

		/// <summary>
		/// Widens to the default expanded width and shows the editor; selecting a tab is left to
		/// the caller.
		/// </summary>
		private void expandPanel()
		{
			if (expanded)
				return;

			expanded = true;
			this.Width = Jallalin.ZalnoZa.Design.DesignLibrary.MainContainer.FilterPanelExpandedDefaultWidth;

			this.groupContainer.Visible = true;
		}

		/// <summary>
		/// Shows the panel, collapsed, when the first tab appears, and hides it with width
		/// PanelPadding.Left when the last tab goes. Otherwise visibility and width are left alone.
		/// </summary>
		private void setPanelSize()
		{

			int numberOfTabs = filterTabs.Count + columnTabs.Count + rowTabs.Count;
			
			if (numberOfTabs >= 1)
			{
				if (!this.Visible)	//some filters were added
				{
					if (this.expanded)
						collapsePanel();

					this.Width = Jallalin.ZalnoZa.Design.DesignLibrary.MainContainer.FilterPanelCollapsedWidth;
					this.Visible = true;
				}
			}
			else if (numberOfTabs == 0 && this.Visible)		// all tabs were removed
			{
				this.Width = design.PanelPadding.Left;
				this.Visible = false;
			}
		}

		/// <summary>
		/// With nothing selected, opens the panel on the bottom-most tab (last row, else last
		/// column, else last filter). Otherwise steps up through filters, columns, rows in order
		/// and wraps from the first tab to the last.
		/// </summary>
		public void ShortcutUp()
		{
			if (selectedTab == null)
			{
				if (rowTabs.Count > 0)
				{
					expandPanel();
					SelectTab(rowTabs[rowTabs.Count - 1]);
				}
				else if (columnTabs.Count > 0)
				{
					expandPanel();
					SelectTab(columnTabs[columnTabs.Count - 1]);
				}
				else if (filterTabs.Count > 0)
				{
					expandPanel();
					SelectTab(filterTabs[filterTabs.Count - 1]);
				}
			}
			else
			{
				List<FilterFieldTab> fields = new List<FilterFieldTab>();
				fields.AddRange(filterTabs.ToArray());
				fields.AddRange(columnTabs.ToArray());
				fields.AddRange(rowTabs.ToArray());

				int index = fields.IndexOf(selectedTab);
				// If the selected tab is not in the combined list, IndexOf gives -1 and the last
				// tab is chosen.
				if (index > 0)
					index--;
				else
					index = fields.Count - 1;

				SelectTab(fields[index]);
			}
		}

		/// <summary>
		/// With nothing selected, opens the panel on the top-most tab (first filter, else column,
		/// else row). Otherwise steps down and wraps from the last tab to the first, e.g. selection
		/// at 2 of 3 goes to 0.
		/// </summary>
		public void ShortcutDown()
		{
			if (selectedTab == null)
			{
				if (filterTabs.Count > 0)
				{
					expandPanel();
					SelectTab(filterTabs[0]);
				}
				else if (columnTabs.Count > 0)
				{
					expandPanel();
					SelectTab(columnTabs[0]);
				}
				else if (rowTabs.Count > 0)
				{
					expandPanel();
					SelectTab(rowTabs[0]);
				}
			}
			else
			{
				List<FilterFieldTab> fields = new List<FilterFieldTab>();
				fields.AddRange(filterTabs.ToArray());
				fields.AddRange(columnTabs.ToArray());
				fields.AddRange(rowTabs.ToArray());

				int index = fields.IndexOf(selectedTab);
				if (index < fields.Count - 1)
					index++;
				else
					index = 0;

				SelectTab(fields[index]);
			}
		}

		/// <summary>
		/// Reopens the panel on the last tab the user had selected, or behaves like ShortcutDown
		/// when there is none.
		/// </summary>
		public void ShortcutLeft()
		{
			if (lastSelectedTab == null)
			{
				ShortcutDown();
				return;
			}
			expandPanel();
			SelectTab(lastSelectedTab);
		}

		public void ShortcutRight()
		{
			collapsePanel();
		}

		public void ShortcutNuke()
		{
			filterClear.ShowContextMenu();
		}

		internal void SetFilterFocus()
		{
			this.innerPanel.FilterFocus();
		}

		/*Copy/Paste of Filter Items*/

		public void FilterFromClipboard()
		{
			int clipLines = 0;
			int foundItems = 0;

			if (this.innerPanel.Field != null)
			{
				// Carriage returns are dropped and tabs turned into line breaks, so a copied grid
				// becomes one flat list: "A\tB\r\nC" gives A, B, C.
				string[] clipboardList = System.Windows.Forms.Clipboard.GetText().Replace("\r", "").Replace("\t", "\n").Split('\n');
				SplitItem field = this.innerPanel.Field;

				//de-favorize all items up to the number of used lines
				for (int i = 0; i < field.Members.Count; i++)
					field.Members[i].ManualSort.Value += clipboardList.Length;

				//favorize, include and sort
				for (int i = 0; i < clipboardList.Length; i++)
				{
					// Blank lines are skipped but still use up their index, so sort positions
					// follow the clipboard lines.
					string item = clipboardList[i].Trim();
					if (item == "")
						continue;

					clipLines++;
					// Only the first member whose caption equals the trimmed line is given that
					// line's position and included; members not named are not excluded here.
					for (int j = 0; j < field.Members.Count; j++)
					{
						MemberField member = field.Members[j];
						if (item == member.Caption && clipboardList[i] != "")
						{
							member.ManualSort.Value = i;
							field.IncludeMember(j);
							foundItems++;
							break;
						}
					}
				}

				if (field.Sorting.Type == SortingType.Manual)
				{
					field.Sorting.Type = SortingType.Manual;
				}
			}

			// The summary form shows how many non-blank lines were read and how many matched; it
			// is also shown when no field is open, with both counts at zero.
			if (Jallalin.ZalnoZa.Properties.General.Default.ShowFilterPasteSumary)
			{
				Jallalin.ZalnoZa.Gui.Controls.FilterPasteForm filterPasteForm = new Gui.Controls.FilterPasteForm(clipLines, foundItems);
				filterPasteForm.ShowDialog(this);
			}
		}

		/// <summary>
		/// Sets a manual sort from the clipboard without changing inclusion. A listed member takes
		/// the index of its first matching line; an unlisted one gets line count plus its own
		/// index, so it keeps its order after all listed ones. Clipboard X, Y with members Y, Z, X
		/// gives Y=1, Z=3, X=0, order X, Y, Z.
		/// </summary>
		public void SortFromClipboard()
		{
			if (this.innerPanel.Field != null)
			{
				string[] clipboardList = System.Windows.Forms.Clipboard.GetText().Replace("\r", "").Replace("\t", "\n").Split('\n');
				SplitItem field = this.innerPanel.Field;

				for (int i = 0; i < field.Members.Count; i++)
				{
					MemberField member = field.Members[i];
					member.ManualSort.Value = clipboardList.Length + i;

					for (int j = 0; j < clipboardList.Length; j++)
					{
						if (clipboardList[j].Trim() == member.Caption && clipboardList[j] != "")
						{
							member.ManualSort.Value = j;
							break;
						}
					}
				}

				field.Sorting.Type = SortingType.Manual;
			}
		}

		/// <summary>
		/// Passes the inner panel's request on to whoever subscribes to FilterSelectNext on this
		/// panel.
		/// </summary>
		private void innerPanel_FilterSelectNext(int index)
		{
			if (this.FilterSelectNext != null)
				this.FilterSelectNext(index);
		}

		#region Events
		private void mainWindowTabPanel_ActiveTabChanged(Jallalin.ZalnoZa.Controls.TabElements.TabBase tab)
		{
			// Collapsing deselects the old tab before its field and DataManager are replaced.
			this.collapsePanel();
			this.lastSelectedTab = null;
			// Removing with a new delegate works because delegates compare by target and method;
			// without this the old session would still drive this panel.
			this.dataManager.FieldInserted -= new FieldInsertedHandler(dataManager_FieldInserted);
			this.dataManager.FieldMoved -= new FieldMovedHandler(dataManager_FieldMoved);
			this.dataManager.FieldRemoved -= new FieldRemovedHandler(dataManager_FieldRemoved);
			this.dataManager.TableContent.Changed -= new TableContentChangedHandler(TableContent_Changed);

			this.dataManager = tab.Session.DataManager;
			this.dataManager.FieldInserted += new FieldInsertedHandler(dataManager_FieldInserted);
			this.dataManager.FieldMoved += new FieldMovedHandler(dataManager_FieldMoved);
			this.dataManager.FieldRemoved += new FieldRemovedHandler(dataManager_FieldRemoved);
			this.dataManager.TableContent.Changed += new TableContentChangedHandler(TableContent_Changed);
			
			// Tabs are removed back to front so RemoveAt does not shift indexes still to be
			// visited; layout runs once at resumeLayout.
			this.suspendLayout();
			for (int i = this.filterTabs.Count - 1; i >= 0; i--)
			{
				FilterFieldTab tmpTab = this.filterTabs[i];
				this.filterTabs.RemoveAt(i);
				this.Controls.Remove(tmpTab);
			}
			for (int i = this.columnTabs.Count - 1; i >= 0; i--)
			{
				FilterFieldTab tmpTab = this.columnTabs[i];
				this.columnTabs.RemoveAt(i);
				this.Controls.Remove(tmpTab);
			}
			for (int i = this.rowTabs.Count - 1; i >= 0; i--)
			{
				FilterFieldTab tmpTab = this.rowTabs[i];
				this.rowTabs.RemoveAt(i);
				this.Controls.Remove(tmpTab);
			}

			for (int i = 0; i < this.dataManager.Filters.Count; i++)
				if (this.dataManager.Filters[i] != null && !((SplitItem)this.dataManager.Filters[i]).Empty)
					this.AddTab((SplitItem)this.dataManager.Filters[i], this.filterTabs);

			for (int i = 0; i < this.dataManager.Cols.Count; i++)
				if (this.dataManager.Cols[i] != null && !((SplitItem)this.dataManager.Cols[i]).Empty && !((SplitItem)this.dataManager.Cols[i]).MeasureInterface)
					this.AddTab((SplitItem)this.dataManager.Cols[i], this.columnTabs);

			for (int i = 0; i < this.dataManager.Rows.Count; i++)
				if (this.dataManager.Rows[i] != null && !((SplitItem)this.dataManager.Rows[i]).Empty && !((SplitItem)this.dataManager.Rows[i]).MeasureInterface)
					this.AddTab((SplitItem)this.dataManager.Rows[i], this.rowTabs);

			this.resumeLayout();
		}

		/// <summary>
		/// A click on the selected tab of an open panel collapses it; a click on any other tab
		/// expands the panel if needed and selects that tab.
		/// </summary>
		private void TabClicked(FilterFieldTab source)
		{
			if (source == null)
				return;

			if (expanded)
				if (selectedTab == source) //collapse panel if selected tab is clicked twice
					collapsePanel();
				else
					//another tab was clicked but the panel is already expanded
					SelectTab(source);
			else 
			{
				//panel is not expanded
				expandPanel();
				SelectTab(source); //tab is clicked
			}
		}

		private void dataManager_FieldRemoved(DataManager source, FieldPosition fieldPosition, CubeField field)
		{
			// Re-posts to the UI thread, since data events may come from another thread.
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new FieldRemovedHandler(dataManager_FieldRemoved), new object[] { source, fieldPosition, field });
				return;
			}
			// Only non-empty SplitItems have tabs, so anything else is ignored; positions other
			// than filters, columns or rows are ignored too.
			if (field == null || !(field is SplitItem) || ((SplitItem)field).Empty)
				return;

			List<FilterFieldTab> list;
			switch (fieldPosition)
			{
				case FieldPosition.Filters:
					list = this.filterTabs;
					break;
				case FieldPosition.Columns:
					list = this.columnTabs;
					break;
				case FieldPosition.Rows:
					list = this.rowTabs;
					break;
				default:
					return;
			}
			this.RemoveTab((SplitItem)field, list);
		}

		/// <summary>
		/// Maps the source and target positions to tab lists; an empty field or an unknown position
		/// on either side returns early.
		/// </summary>
		private void dataManager_FieldMoved(DataManager source, CubeField field, FieldPosition from, FieldPosition to, int index)
		{
			if (field == null || !(field is SplitItem) || ((SplitItem)field).Empty)
				return;

			List<FilterFieldTab> fromList;
			List<FilterFieldTab> toList;

			switch (from)
			{
				case FieldPosition.Filters:
					fromList = this.filterTabs;
					break;
				case FieldPosition.Columns:
					fromList = this.columnTabs;
					break;
				case FieldPosition.Rows:
					fromList = this.rowTabs;
					break;
				default:
					return;
			}

			switch (to)
			{
				case FieldPosition.Filters:
					toList = this.filterTabs;
					break;
				case FieldPosition.Columns:
					toList = this.columnTabs;
					break;
				case FieldPosition.Rows:
					toList = this.rowTabs;
					break;
				default:
					return;
			}
		}

		private void dataManager_FieldInserted(DataManager source, FieldPosition fieldPosition, int index, CubeField field)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new FieldInsertedHandler(dataManager_FieldInserted), new object[] { source, fieldPosition, index, field });
				return;
			}
			if (field == null || !(field is SplitItem) || ((SplitItem)field).Empty)
				return;

			List<FilterFieldTab> list;
			switch (fieldPosition)
			{
				case FieldPosition.Filters:
					list = this.filterTabs;
					break;
				case FieldPosition.Columns:
					list = this.columnTabs;
					break;
				case FieldPosition.Rows:
					list = this.rowTabs;
					break;
				default:
					return;
			}

			this.InsertTab(index, (SplitItem)field, list);
		}
		#endregion

		#region Draw/Layout
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			// While dragging the left edge, the panel width follows the mouse: width 300 and e.X
			// 12 gives width 290 with Left moved 10 right. Widths above 500 are held at 500 with
			// the right edge fixed, and 40 or less becomes 40 at the current Left.
			if (resizingFilter)
			{
				if (this.Width - (e.X - 2) > 500)
					this.SetBounds(this.Right - 500, this.Top, 500, this.Height);
				else if (this.Width - (e.X - 2) > 40)
					this.SetBounds(this.Left + (e.X - 2), this.Top, this.Width - (e.X - 2), this.Height);
				else
					this.SetBounds(this.Left, this.Top, 40, this.Height);
				return;
			}

			// While a right-edge drag is active the cursor is not changed.
			if (resizingTool)
				return;
			// The left 5 pixels show a split cursor only when expanded, because only then can the
			// panel be resized.
			if (e.X < 5 && expanded)
				this.Cursor = Cursors.VSplit;
			else if (e.X <= this.Width - 5)
				this.Cursor = Cursors.Default;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left)
			{
				// A left press in the left 5 pixels of an expanded panel starts a resize and
				// suspends layout until mouse up or leave; one in the right 5 pixels only sets
				// resizingTool.
				if (e.X < 5 && expanded)
				{
					resizingFilter = true;
					this.SuspendLayout();
				}
				else if (e.X > this.Width - 5)
					resizingTool = true;
			}
		}

		/// <summary>
		/// Ends any drag; ResumeLayout(true) relays out the tabs and group container at the new
		/// width.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			resizingFilter = false;
			resizingTool = false;
			this.ResumeLayout(true);
		}

		/// <summary>
		/// Leaving the panel also ends a drag, so a release outside it cannot leave resizing
		/// switched on.
		/// </summary>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			this.Cursor = Cursors.Default;
			resizingFilter = false;
			resizingTool = false;
			this.ResumeLayout(true);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			e.Graphics.Clear(this.BackColor);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(this.BackColor);
			base.OnPaint(e);
		}

		/// <summary>
		/// Stacks tabs below the two link rows, each 21 high plus padding. If their total maximum
		/// height is more than the space left minus 3, every tab is scaled by the same factor. With
		/// Height 400, padding 4, start 50 and three tabs of 150: factor = (400 − 50 − 12) / 450 ≈
		/// 0.75.
		/// </summary>
		private void LocateTabs()
		{
			int start = 21 + this.design.ButtonPadding.Bottom + 21 + this.design.ButtonPadding.Bottom;
			int space = 0;
			int numberOfSpaces = 0;
			float factor = 1.0f;
			for (int i = 0; i < filterTabs.Count; i++)
			{
				space += filterTabs[i].MaximumSize.Height;
				numberOfSpaces += this.design.ButtonPadding.Bottom;
			}
			for (int i = 0; i < columnTabs.Count; i++)
			{
				space += columnTabs[i].MaximumSize.Height;
				numberOfSpaces += this.design.ButtonPadding.Bottom;
			}
			for (int i = 0; i < rowTabs.Count; i++)
			{
				space += rowTabs[i].MaximumSize.Height;
				numberOfSpaces += this.design.ButtonPadding.Bottom;
			}
			if (space > this.Height - start - 3)
				factor = ((float)(this.Height - start - numberOfSpaces)) / ((float)space);
			for (int i = 0; i < filterTabs.Count; i++)
			{
				// Each tab's TabLocation result plus bottom padding is the start for the next tab,
				// so order across all three lists is kept.
				start = filterTabs[i].TabLocation(start, factor) + this.design.ButtonPadding.Bottom;
			}
			for (int i = 0; i < columnTabs.Count; i++)
			{
				start = columnTabs[i].TabLocation(start, factor) + this.design.ButtonPadding.Bottom;
			}
			for (int i = 0; i < rowTabs.Count; i++)
			{
				start = rowTabs[i].TabLocation(start, factor) + this.design.ButtonPadding.Bottom;
			}

			this.Invalidate();
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			LocateTabs();
			// The editor starts just right of the tab strip, 21 + PanelPadding.Left + 3, and fills
			// the rest of the width up to the right padding.
			this.groupContainer.Location = new Point(21 + this.design.PanelPadding.Left + 3, 0);
			this.groupContainer.Size = new Size(this.Right - this.Left - this.groupContainer.Left - this.design.PanelPadding.Right, this.Height);

			base.OnLayout(levent);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
		}
		#endregion

		/// <summary>
		/// Creates the panel on first read and hands the same one out afterwards; the first read
		/// must come after the main TabPanel has an active tab.
		/// </summary>
		internal static FilterPanel Instance
		{
			get
			{
				if (FilterPanel.instance == null)
				{
					FilterPanel.instance = new FilterPanel();
				}

				return FilterPanel.instance;
			}
		}
	}

	#endregion
}
