/*
 * Shows a vertical strip of tabs, one for each field in the active tab's filter, column and row
 * areas, and lets the user pick one to edit its member filter in an inner panel held by a group
 * container. A single lazily created instance follows the main tab panel. When the active tab
 * changes, it moves its event subscriptions from the old session's data manager to the new one and
 * rebuilds the three tab lists from that manager's fields. Field insert and remove events,
 * reposted onto the UI thread, then keep the lists in step. Selection, expansion and collapse
 * share the selected tab, the last selected tab and the expanded flag, while layout passes set the
 * panel's visibility and stack the tabs. A context menu and static helpers copy the selected
 * field's included members to other tabs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Design.DesignLibraries;
using Jallalin.ZalnoZa.Gui.Controls;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Gui.ToolPanelElements;
using Jallalin.ZalnoZa.Gui.ToolPanelElements.FieldListElements;
using Jallalin.ZalnoZa.Gui.VisualDataManager;
using Jallalin.ZalnoZa.Properties;

namespace Jallalin.ZalnoZa.Gui.FilterPanel
{
	/// <summary>
	/// Singleton panel: the constructor is private, and the only instance comes from Instance.
	/// </summary>
	internal class FilterPanel : Panel
	{
		private FilterPanelDesign design = DesignLibrary.FilterPanelDesign;

		/// <summary>
		/// The three lists hold tabs in area order. LocateTabs and the Up/Down shortcuts always
		/// walk filters first, then columns, then rows.
		/// </summary>
		private List<FilterFieldTab> filterTabs = new List<FilterFieldTab>();
		private List<FilterFieldTab> columnTabs = new List<FilterFieldTab>();
		private List<FilterFieldTab> rowTabs = new List<FilterFieldTab>();

		private FilterClear filterClear = new FilterClear();

		private FilterSettings filterSettings = new FilterSettings();

		/// <summary>
		/// Backing field for Instance, created on first read.
		/// </summary>
		private static FilterPanel instance;

		/// <summary>
		/// Data manager of the active tab's session. mainWindowTabPanel_ActiveTabChanged swaps it
		/// together with its four event subscriptions.
		/// </summary>
		private DataManager dataManager;

		private TabPanel mainWindowTabPanel;

		private GroupContainer groupContainer;

		private FilterInnerPanel innerPanel;

		/// <summary>
		/// Tab whose field the inner panel currently edits. It is null when nothing is selected,
		/// which is always the case after collapsePanel.
		/// </summary>
		private FilterFieldTab selectedTab;

		/// <summary>
		/// Set while the tab lists are rebuilt, so AddTab, InsertTab and RemoveTab skip their own
		/// resize and relayout. resumeLayout clears it and lays out once.
		/// </summary>
		private bool layoutSuspended;

		public bool Expanded
		{
			get
			{
				return expanded;
			}
		}

		public FilterFieldTab SelectedTab
		{
			get
			{
				return selectedTab;
			}
		}

		/// <summary>
		/// True while the group container is shown at the expanded width.
		/// </summary>
		private bool expanded;

		/// <summary>
		/// Set by a left press within 5 pixels of the left edge of an expanded panel. While it is
		/// set, mouse moves resize the panel.
		/// </summary>
		private bool resizingFilter;

		/// <summary>
		/// Set by a left press within 5 pixels of the right edge. While it is set, OnMouseMove
		/// leaves the cursor unchanged.
		/// </summary>
		private bool resizingTool;

		/// <summary>
		/// Kept across collapse so ShortcutLeft can reopen the same tab. It is cleared when that
		/// tab is removed or the active tab changes.
		/// </summary>
		private FilterFieldTab lastSelectedTab;

		private MenuItem applyFilterToCompound;

		private MenuItem applyFilterToAll;

		private MenuItem applyFilterToAllAndRefresh;

		internal event FilterSelectNextHandle FilterSelectNext;

		/// <summary>
		/// Subscribes to the current session's data manager first, so that the ActiveTabChanged
		/// call at the end has subscriptions to drop; that call then builds the tabs. Any exception
		/// from this first build is swallowed.
		/// </summary>
		private FilterPanel()
		{
			BackColor = GeneralDesign.Instance.GlobalBackColor;
			DoubleBuffered = true;
			ResizeRedraw = true;
			mainWindowTabPanel = TabPanel.MainInstance;
			mainWindowTabPanel.ActiveTabChanged += mainWindowTabPanel_ActiveTabChanged;
			dataManager = mainWindowTabPanel.ActiveTab.Session.DataManager;
			dataManager.FieldInserted += dataManager_FieldInserted;
			dataManager.FieldMoved += dataManager_FieldMoved;
			dataManager.FieldRemoved += dataManager_FieldRemoved;
			dataManager.TableContent.Changed += TableContent_Changed;
			innerPanel = new FilterInnerPanel();
			groupContainer = new GroupContainer(innerPanel);
			groupContainer.Name = "Filter";
			groupContainer.Minimizable = false;
			groupContainer.Visible = false;
			SuspendLayout();
			groupContainer.Location = new Point(26, 0);
			// Width runs from the container's left edge to the right padding. OnLayout recomputes
			// this, and moves the container, on every layout pass.
			groupContainer.Size = new Size(Right - Left - groupContainer.Left - design.PanelPadding.Right, Height);
			Controls.Add(groupContainer);
			filterClear.Location = new Point(design.PanelPadding.Left, 0);
			filterClear.Click += filterClear_Click;
			Controls.Add(filterClear);
			// Sits one 21-pixel button plus padding below the clear button. LocateTabs starts the
			// tabs below both buttons.
			filterSettings.Location = new Point(design.PanelPadding.Left, 21 + design.ButtonPadding.Bottom);
			filterSettings.Click += filterSettings_Click;
			Controls.Add(filterSettings);
			innerPanel.FilterSelectNext += innerPanel_FilterSelectNext;
			// ContextMenu_Popup sets which items are visible each time the menu opens.
			ContextMenu = new ContextMenu();
			ContextMenu.Popup += ContextMenu_Popup;
			applyFilterToAll = new MenuItem("Copy filter selection to all tabs");
			applyFilterToAll.Click += applyFilterToAll_Click;
			ContextMenu.MenuItems.Add(applyFilterToAll);
			applyFilterToAllAndRefresh = new MenuItem("Copy filter selection to all tabs and refresh all");
			applyFilterToAllAndRefresh.Click += applyFilterToAllAndRefresh_Click;
			ContextMenu.MenuItems.Add(applyFilterToAllAndRefresh);
			applyFilterToCompound = new MenuItem("Copy filter to compound tab only");
			applyFilterToCompound.Click += applyFilterToCompound_Click;
			ContextMenu.MenuItems.Add(applyFilterToCompound);
			ResumeLayout();
			try
			{
				mainWindowTabPanel_ActiveTabChanged(mainWindowTabPanel.ActiveTab);
			}
			catch
			{
			}
		}

		/// <summary>
		/// All copy items show only when a tab is selected and the panel is expanded. The compound
		/// item also needs the active tab to be a slave tab, or a tab with at least one slave.
		/// </summary>
		private void ContextMenu_Popup(object sender, EventArgs e)
		{
			if (selectedTab != null && expanded)
			{
				applyFilterToAll.Visible = true;
				applyFilterToAllAndRefresh.Visible = true;
				if (TabPanel.MainInstance.ActiveTab is TabSlave || TabPanel.MainInstance.ActiveTab is Tab && ((Tab)TabPanel.MainInstance.ActiveTab).SlaveTabs.Count > 0)
				{
					applyFilterToCompound.Visible = true;
				}
				else
				{
					applyFilterToCompound.Visible = false;
				}
			}
			else
			{
				applyFilterToCompound.Visible = false;
				applyFilterToAll.Visible = false;
				applyFilterToAllAndRefresh.Visible = false;
			}
		}

		/// <summary>
		/// Copies the included members from field onto each entry of fieldList with a matching Id,
		/// so every list of another tab that holds the same field is updated.
		/// </summary>
		private static void applyFilterToFieldList(SplitItem field, FieldList fieldList)
		{
			foreach (CubeField item in fieldList)
			{
				if (item.Id == field.Id)
				{
					((SplitItem)item).CopyIncludedMembers(field);
				}
			}
		}

		/// <summary>
		/// Updates the filter, column and row lists of every main tab, and the filter and column
		/// lists of each of its slave tabs. Only the active tab and the active master tab are
		/// refreshed, unless refreshAll is true, in which case every main tab is refreshed.
		/// </summary>
		public static void ApplyFilterToTabs(SplitItem splitField, bool refreshAll)
		{
			foreach (Tab tab in TabPanel.MainInstance.Tabs)
			{
				applyFilterToFieldList(splitField, tab.Manager.Filters);
				applyFilterToFieldList(splitField, tab.Manager.Cols);
				applyFilterToFieldList(splitField, tab.Manager.Rows);
				foreach (TabSlave slaveTab in tab.SlaveTabs)
				{
					applyFilterToFieldList(splitField, slaveTab.Manager.Filters);
					applyFilterToFieldList(splitField, slaveTab.Manager.Cols);
				}
				if (tab == TabPanel.MainInstance.ActiveTab || refreshAll || tab == TabPanel.MainInstance.ActiveMasterTab)
				{
					tab.RefreshData();
				}
			}
		}

		/// <summary>
		/// Same copy, limited to one compound: the active tab if it is a Tab, otherwise the active
		/// master tab. Returns without change when neither exists.
		/// </summary>
		public static void ApplyFilterToCompoundTab(SplitItem splitField)
		{
			Tab tab;
			if (TabPanel.MainInstance.ActiveTab is Tab)
			{
				tab = (Tab)TabPanel.MainInstance.ActiveTab;
			}
			else
			{
				if (TabPanel.MainInstance.ActiveMasterTab == null)
				{
					return;
				}
				tab = TabPanel.MainInstance.ActiveMasterTab;
			}
			applyFilterToFieldList(splitField, tab.Manager.Filters);
			applyFilterToFieldList(splitField, tab.Manager.Cols);
			applyFilterToFieldList(splitField, tab.Manager.Rows);
			foreach (TabSlave slaveTab in tab.SlaveTabs)
			{
				applyFilterToFieldList(splitField, slaveTab.Manager.Filters);
				applyFilterToFieldList(splitField, slaveTab.Manager.Cols);
			}
			// tab is always the active tab or the active master tab here, so the refresh runs
			// whenever the method gets this far.
			if (tab == TabPanel.MainInstance.ActiveTab || tab == TabPanel.MainInstance.ActiveMasterTab)
			{
				tab.RefreshData();
			}
		}

		private void applyFilterToCompound_Click(object sender, EventArgs e)
		{
			if (SelectedTab != null)
			{
				ApplyFilterToCompoundTab(SelectedTab.Field);
			}
		}

		private void applyFilterToAll_Click(object sender, EventArgs e)
		{
			if (SelectedTab != null)
			{
				ApplyFilterToTabs(SelectedTab.Field, refreshAll: false);
			}
		}

		public void applyFilterToAllAndRefresh_Click(object sender, EventArgs e)
		{
			if (SelectedTab != null)
			{
				ApplyFilterToTabs(SelectedTab.Field, refreshAll: true);
			}
		}

		/// <summary>
		/// May be raised off the UI thread. BeginInvoke reposts the call to the UI thread, where
		/// Invalidate(true) repaints the panel and all its child controls.
		/// </summary>
		public void TableContent_Changed()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker(TableContent_Changed));
			}
			else
			{
				Invalidate(true);
			}
		}

		private void filterSettings_Click(object sender, EventArgs e)
		{
			VisualDataManagerForm.ShowVisualData();
		}

		/// <summary>
		/// When the warning setting is on, asks for confirmation in a message that matches the
		/// clear type. The dialog is placed 20 pixels in from the top right of the main tab panel,
		/// and No or Cancel aborts. Ticking "don't show again" turns the setting off even when the
		/// answer is No.
		/// </summary>
		private void filterClear_Click(ClearFilterType clearFilterType)
		{
			if (General.Default.ShowFilterClearWarning)
			{
				MessageForm messageForm = null;
				switch (clearFilterType)
				{
				case ClearFilterType.ClearAll:
					messageForm = new MessageForm("Warning", "Do you really want to reset all filter settings and remove items from query fields?", notShowAgain: true, MessageFormButtons.YesNo);
					break;
				case ClearFilterType.Filters:
					messageForm = new MessageForm("Warning", "Do you really want to reset filter settings?", notShowAgain: true, MessageFormButtons.YesNo);
					break;
				case ClearFilterType.Items:
					messageForm = new MessageForm("Warning", "Do you really want to remove all items from query fields?", notShowAgain: true, MessageFormButtons.YesNo);
					break;
				}
				messageForm.StartPosition = FormStartPosition.Manual;
				messageForm.Location = TabPanel.MainInstance.PointToScreen(new Point(TabPanel.MainInstance.Right - messageForm.Width - 20, 20));
				messageForm.ShowDialog();
				if (messageForm.ResultDontShowNextTime)
				{
					General.Default.ShowFilterClearWarning = false;
				}
				if (messageForm.Result == MessageFormResult.No || messageForm.Result == MessageFormResult.Cancel)
				{
					return;
				}
			}
			dataManager.ClearAllFilters(clearFilterType);
		}

		/// <summary>
		/// Builds the panel on first read. The constructor needs TabPanel.MainInstance and its
		/// active tab to exist by then.
		/// </summary>
		internal static FilterPanel Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new FilterPanel();
				}
				return instance;
			}
		}

		/// <summary>
		/// A field with MeasureInterface set gets no tab. Each new tab goes both into the list and
		/// into Controls, and its click is routed to TabClicked.
		/// </summary>
		private void AddTab(SplitItem field, List<FilterFieldTab> list)
		{
			if (!field.MeasureInterface)
			{
				FilterFieldTab filterFieldTab = new FilterFieldTab(field);
				list.Add(filterFieldTab);
				Controls.Add(filterFieldTab);
				filterFieldTab.TabClicked += TabClicked;
				if (!layoutSuspended)
				{
					setPanelSize();
					LocateTabs();
				}
			}
		}

		private void InsertTab(int index, SplitItem field, List<FilterFieldTab> list)
		{
			if (!field.MeasureInterface)
			{
				FilterFieldTab filterFieldTab = new FilterFieldTab(field);
				// An out-of-range index, such as -1, appends the tab at the end.
				if (index < 0 || index > list.Count)
				{
					index = list.Count;
				}
				list.Insert(index, filterFieldTab);
				Controls.Add(filterFieldTab);
				filterFieldTab.TabClicked += TabClicked;
				if (!layoutSuspended)
				{
					setPanelSize();
					LocateTabs();
				}
			}
		}

		/// <summary>
		/// Removes the first tab whose field is this same instance, compared by reference. If that
		/// tab is selected, selection moves first: to the next tab in the same list, else to the
		/// previous one. If it was the only tab in its list, selection goes to the first tab of the
		/// filter, column or row list, in that order, skipping the list being emptied. Layout is
		/// refreshed even when no tab matched.
		/// </summary>
		private void RemoveTab(SplitItem field, List<FilterFieldTab> list)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (field != list[i].Field)
				{
					continue;
				}
				if (list[i].Selected)
				{
					if (list.Count == 1)
					{
						DeselectCurrentTab();
						bool otherTabSelected = false;
						if (filterTabs != list && !otherTabSelected && filterTabs.Count > 0)
						{
							otherTabSelected = true;
							SelectTab(filterTabs[0]);
						}
						if (columnTabs != list && !otherTabSelected && columnTabs.Count > 0)
						{
							otherTabSelected = true;
							SelectTab(columnTabs[0]);
						}
						if (rowTabs != list && !otherTabSelected && rowTabs.Count > 0)
						{
							otherTabSelected = true;
							SelectTab(rowTabs[0]);
						}
					}
					else if (i + 1 < list.Count)
					{
						SelectTab(list[i + 1]);
					}
					else
					{
						SelectTab(list[i - 1]);
					}
				}
				FilterFieldTab filterFieldTab = list[i];
				// Dropping this reference keeps ShortcutLeft from reselecting a closed tab.
				if (lastSelectedTab == filterFieldTab)
				{
					lastSelectedTab = null;
				}
				filterFieldTab.Close();
				list.RemoveAt(i);
				Controls.Remove(filterFieldTab);
				filterFieldTab.TabClicked -= TabClicked;
				break;
			}
			if (!layoutSuspended)
			{
				setPanelSize();
				LocateTabs();
			}
		}

		/// <summary>
		/// Moves the tab for field into the target list at index, creating a new tab if the source
		/// list holds none. Within one list, index counts positions before removal. A drop at i or
		/// i+1 leaves the order unchanged and is skipped, and a target after the current position
		/// is lowered by one. For example, moving the tab at 1 to index 4 in a 5-tab list places it
		/// at 3, just before the last tab.
		/// </summary>
		private void MoveTab(SplitItem field, List<FilterFieldTab> from, List<FilterFieldTab> to, int index)
		{
			bool skipMove = false;
			if (from == to)
			{
				for (int i = 0; i < from.Count; i++)
				{
					if (from[i].Field.Equals((CubeField)field))
					{
						if (i == index || i + 1 == index)
						{
							skipMove = true;
							break;
						}
						if (i < index)
						{
							index--;
							break;
						}
					}
				}
			}
			if (skipMove)
			{
				return;
			}
			FilterFieldTab filterFieldTab = null;
			bool tabRemoved = false;
			for (int j = 0; j < from.Count; j++)
			{
				if (field.Equals((CubeField)from[j].Field))
				{
					filterFieldTab = from[j];
					from.RemoveAt(j);
					Controls.Remove(filterFieldTab);
					tabRemoved = true;
					break;
				}
			}
			if (!tabRemoved)
			{
				filterFieldTab = new FilterFieldTab(field);
			}
			if (index < 0 || index > to.Count)
			{
				index = to.Count;
			}
			to.Insert(index, filterFieldTab);
			Controls.Add(filterFieldTab);
			filterFieldTab.BringToFront();
			setPanelSize();
			LocateTabs();
		}

		/// <summary>
		/// Deselects the current tab and points the container title and the inner panel at the new
		/// field. It then widens the tab by ButtonPadding.Right + 1 and brings it to the front, and
		/// focuses the filter. Passing null only deselects and forgets the last selected tab.
		/// </summary>
		private void SelectTab(FilterFieldTab tab)
		{
			if (selectedTab != null)
			{
				DeselectCurrentTab();
			}
			lastSelectedTab = tab;
			if (tab != null)
			{
				groupContainer.Name = "Filter on " + tab.Field.Name;
				innerPanel.Field = tab.Field;
				tab.Selected = true;
				selectedTab = tab;
				selectedTab.BringToFront();
				selectedTab.Width = selectedTab.Width + (design.ButtonPadding.Right + 1);
				innerPanel.FilterFocus();
			}
		}

		/// <summary>
		/// Subtracts exactly the width SelectTab added, so a select/deselect pair leaves the tab's
		/// width unchanged. Also clears the inner panel's filter.
		/// </summary>
		private void DeselectCurrentTab()
		{
			if (selectedTab != null)
			{
				selectedTab.Selected = false;
				selectedTab.Width = selectedTab.Width - (design.ButtonPadding.Right + 1);
				innerPanel.ClearFilter();
				selectedTab = null;
			}
		}

		/// <summary>
		/// Only sets the flag; unlike Control.SuspendLayout, it does not hold back WinForms layout
		/// events.
		/// </summary>
		private void suspendLayout()
		{
			layoutSuspended = true;
		}

		private void resumeLayout()
		{
			layoutSuspended = false;
			setPanelSize();
			LocateTabs();
		}

		/// <summary>
		/// Also deselects the current tab, so a collapsed panel has no selected tab.
		/// lastSelectedTab is kept.
		/// </summary>
		private void collapsePanel()
		{
			if (expanded)
			{
				expanded = false;
				Width = DesignLibrary.MainContainer.FilterPanelCollapsedWidth;
				groupContainer.Visible = false;
				DeselectCurrentTab();
			}
		}

		private void expandPanel()
		{
			if (!expanded)
			{
				expanded = true;
				Width = DesignLibrary.MainContainer.FilterPanelExpandedDefaultWidth;
				groupContainer.Visible = true;
			}
		}

		/// <summary>
		/// Shows the panel, collapsed, once a first tab exists, and hides it at the left-padding
		/// width when the last tab goes. While tabs exist and the panel is already visible it
		/// changes nothing, so adding tabs does not collapse an open panel.
		/// </summary>
		private void setPanelSize()
		{
			int numberOfTabs = filterTabs.Count + columnTabs.Count + rowTabs.Count;
			if (numberOfTabs >= 1)
			{
				if (Visible)
				{
					return;
				}
				if (expanded)
				{
					collapsePanel();
				}
				Width = DesignLibrary.MainContainer.FilterPanelCollapsedWidth;
				Visible = true;
			}
			else if (numberOfTabs == 0 && Visible)
			{
				Width = design.PanelPadding.Left;
				Visible = false;
			}
		}

		/// <summary>
		/// With a selection, steps to the previous tab across the filter, column and row lists
		/// joined in order, wrapping from first to last. For example, with 2 filter tabs and 1 row
		/// tab, Up from the first filter tab selects the row tab. Without a selection, expands and
		/// selects the last tab of the last non-empty list.
		/// </summary>
		public void ShortcutUp()
		{
			if (selectedTab != null)
			{
				List<FilterFieldTab> list = new List<FilterFieldTab>();
				list.AddRange(filterTabs.ToArray());
				list.AddRange(columnTabs.ToArray());
				list.AddRange(rowTabs.ToArray());
				int index = list.IndexOf(selectedTab);
				index = ((index > 0) ? (index - 1) : (list.Count - 1));
				SelectTab(list[index]);
			}
			else if (rowTabs.Count > 0)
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

		/// <summary>
		/// Mirror of ShortcutUp: steps forward, wrapping from last to first. Without a selection,
		/// expands and selects the first tab of the first non-empty list.
		/// </summary>
		public void ShortcutDown()
		{
			if (selectedTab != null)
			{
				List<FilterFieldTab> list = new List<FilterFieldTab>();
				list.AddRange(filterTabs.ToArray());
				list.AddRange(columnTabs.ToArray());
				list.AddRange(rowTabs.ToArray());
				int index = list.IndexOf(selectedTab);
				index = ((index < list.Count - 1) ? (index + 1) : 0);
				SelectTab(list[index]);
			}
			else if (filterTabs.Count > 0)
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

		/// <summary>
		/// Reopens the last selected tab after a collapse, and falls back to ShortcutDown when none
		/// is remembered.
		/// </summary>
		public void ShortcutLeft()
		{
			if (lastSelectedTab != null)
			{
				expandPanel();
				SelectTab(lastSelectedTab);
			}
			else
			{
				ShortcutDown();
			}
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
			innerPanel.FilterFocus();
		}

		/// <summary>
		/// Treats each line and each tab-separated cell of the clipboard text as a member caption.
		/// For example, "a\tb\r\nc" becomes the three entries a, b and c.
		/// </summary>
		public void FilterFromClipboard()
		{
			int clipLines = 0;
			int foundItems = 0;
			if (innerPanel.Field != null)
			{
				string[] clipboardList = Clipboard.GetText().Replace("\r", "")
					.Replace("\t", "\n")
					.Split(new char[1] { '\n' });
				SplitItem field = innerPanel.Field;
				// Raises every member's sort value by the entry count, so matched members, which
				// get their entry position, sort ahead of all others in clipboard order.
				for (int i = 0; i < field.Members.Count; i++)
				{
					field.Members[i].ManualSort.Value += clipboardList.Length;
				}
				for (int j = 0; j < clipboardList.Length; j++)
				{
					// Matching is exact on the trimmed caption, and each entry includes at most
					// the first matching member. Blank entries are skipped and not counted.
					string text = clipboardList[j].Trim();
					if (text == "")
					{
						continue;
					}
					clipLines++;
					for (int k = 0; k < field.Members.Count; k++)
					{
						MemberField member = field.Members[k];
						if (!(text == member.Caption) || !(clipboardList[j] != ""))
						{
							continue;
						}
						member.ManualSort.Value = j;
						field.IncludeMember(k);
						foundItems++;
						break;
					}
				}
				if (field.Sorting.Type == SortingType.Manual)
				{
					field.Sorting.Type = SortingType.Manual;
				}
			}
			// When enabled, the summary shows even with no field selected; both counts are then
			// zero.
			if (!General.Default.ShowFilterPasteSumary)
			{
				return;
			}
			FilterPasteForm filterPasteForm = new FilterPasteForm(clipLines, foundItems);
			filterPasteForm.ShowDialog(this);
		}

		/// <summary>
		/// Gives each member the position of the first clipboard entry whose trimmed text equals
		/// its caption, or the entry count plus its own index when none matches. Unmatched members
		/// thus follow matched ones in member order; with 3 entries, an unmatched member 2 gets 5.
		/// Sorting is then switched to manual.
		/// </summary>
		public void SortFromClipboard()
		{
			if (innerPanel.Field != null)
			{
				string[] clipboardList = Clipboard.GetText().Replace("\r", "")
					.Replace("\t", "\n")
					.Split(new char[1] { '\n' });
				SplitItem field = innerPanel.Field;
				for (int i = 0; i < field.Members.Count; i++)
				{
					MemberField member = field.Members[i];
					member.ManualSort.Value = clipboardList.Length + i;
					for (int j = 0; j < clipboardList.Length; j++)
					{
						if (!(clipboardList[j].Trim() == member.Caption) || !(clipboardList[j] != ""))
						{
							continue;
						}
						member.ManualSort.Value = j;
						break;
					}
				}
				field.Sorting.Type = SortingType.Manual;
			}
		}

		/// <summary>
		/// Passes the inner panel's request on to subscribers of FilterSelectNext.
		/// </summary>
		private void innerPanel_FilterSelectNext(int index)
		{
			if (this.FilterSelectNext != null)
			{
				this.FilterSelectNext(index);
			}
		}

		/// <summary>
		/// Collapses first, which deselects and clears the inner filter, before the tabs are taken
		/// out of Controls. The rebuild skips null and empty fields, as well as column and row
		/// fields with MeasureInterface set.
		/// </summary>
		private void mainWindowTabPanel_ActiveTabChanged(TabBase tab)
		{
			collapsePanel();
			lastSelectedTab = null;
			dataManager.FieldInserted -= dataManager_FieldInserted;
			dataManager.FieldMoved -= dataManager_FieldMoved;
			dataManager.FieldRemoved -= dataManager_FieldRemoved;
			dataManager.TableContent.Changed -= TableContent_Changed;
			dataManager = tab.Session.DataManager;
			dataManager.FieldInserted += dataManager_FieldInserted;
			dataManager.FieldMoved += dataManager_FieldMoved;
			dataManager.FieldRemoved += dataManager_FieldRemoved;
			dataManager.TableContent.Changed += TableContent_Changed;
			// Holds back per-tab layout, so the rebuild lays out once in resumeLayout instead of
			// after every AddTab.
			suspendLayout();
			for (int i = filterTabs.Count - 1; i >= 0; i--)
			{
				FilterFieldTab filterTab = filterTabs[i];
				filterTabs.RemoveAt(i);
				Controls.Remove(filterTab);
			}
			for (int i = columnTabs.Count - 1; i >= 0; i--)
			{
				FilterFieldTab columnTab = columnTabs[i];
				columnTabs.RemoveAt(i);
				Controls.Remove(columnTab);
			}
			for (int i = rowTabs.Count - 1; i >= 0; i--)
			{
				FilterFieldTab rowTab = rowTabs[i];
				rowTabs.RemoveAt(i);
				Controls.Remove(rowTab);
			}
			for (int i = 0; i < dataManager.Filters.Count; i++)
			{
				SplitItem splitItem = (SplitItem)dataManager.Filters[i];
				if (splitItem != null && !splitItem.Empty)
				{
					AddTab(splitItem, filterTabs);
				}
			}
			for (int j = 0; j < dataManager.Cols.Count; j++)
			{
				SplitItem splitItem2 = (SplitItem)dataManager.Cols[j];
				if (splitItem2 != null && !splitItem2.Empty && !splitItem2.MeasureInterface)
				{
					AddTab(splitItem2, columnTabs);
				}
			}
			for (int k = 0; k < dataManager.Rows.Count; k++)
			{
				SplitItem splitItem3 = (SplitItem)dataManager.Rows[k];
				if (splitItem3 != null && !splitItem3.Empty && !splitItem3.MeasureInterface)
				{
					AddTab(splitItem3, rowTabs);
				}
			}
			resumeLayout();
		}

		/// <summary>
		/// Clicking the selected tab of an expanded panel collapses it. Any other tab is selected,
		/// expanding the panel first if it is collapsed.
		/// </summary>
		private void TabClicked(FilterFieldTab source)
		{
			if (source != null)
			{
				if (expanded)
				{
					if (selectedTab == source)
					{
						collapsePanel();
					}
					else
					{
						SelectTab(source);
					}
				}
				else
				{
					expandPanel();
					SelectTab(source);
				}
			}
		}

		/// <summary>
		/// May be raised off the UI thread; the handler reposts itself through BeginInvoke with the
		/// same arguments. Only non-empty SplitItem fields in the filter, column or row areas map
		/// to a tab list; other positions are ignored.
		/// </summary>
		private void dataManager_FieldRemoved(DataManager source, FieldPosition fieldPosition, CubeField field)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new FieldRemovedHandler(dataManager_FieldRemoved), new object[3] { source, fieldPosition, field });
				return;
			}
			if (field == null || !(field is SplitItem) || ((SplitItem)field).Empty)
			{
				return;
			}
			List<FilterFieldTab> list;
			switch (fieldPosition)
			{
			default:
				return;
			case FieldPosition.Filters:
				list = filterTabs;
				break;
			case FieldPosition.Columns:
				list = columnTabs;
				break;
			case FieldPosition.Rows:
				list = rowTabs;
				break;
			}
			RemoveTab((SplitItem)field, list);
		}

		/// <summary>
		/// Ignores null, non-SplitItem and empty fields, and moves whose source or target is not
		/// the filter, column or row area, then maps both positions to tab lists.
		/// </summary>
		private void dataManager_FieldMoved(DataManager source, CubeField field, FieldPosition from, FieldPosition to, int index)
		{
			if (field == null || !(field is SplitItem) || ((SplitItem)field).Empty)
			{
				return;
			}
			List<FilterFieldTab> list = null;
			switch (from)
			{
			default:
				return;
			case FieldPosition.Filters:
				list = filterTabs;
				break;
			case FieldPosition.Columns:
				list = columnTabs;
				break;
			case FieldPosition.Rows:
				list = rowTabs;
				break;
			}
			List<FilterFieldTab> toList = null;
			switch (to)
			{
			default:
				return;
			case FieldPosition.Filters:
				toList = filterTabs;
				break;
			case FieldPosition.Columns:
				toList = columnTabs;
				break;
			case FieldPosition.Rows:
				toList = rowTabs;
				break;
			}
		}

		/// <summary>
		/// Reposted to the UI thread like the remove handler. The data manager's index is passed
		/// straight to InsertTab, which appends when the index is out of range.
		/// </summary>
		private void dataManager_FieldInserted(DataManager source, FieldPosition fieldPosition, int index, CubeField field)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new FieldInsertedHandler(dataManager_FieldInserted), new object[4] { source, fieldPosition, index, field });
				return;
			}
			if (field == null || !(field is SplitItem) || ((SplitItem)field).Empty)
			{
				return;
			}
			List<FilterFieldTab> list;
			switch (fieldPosition)
			{
			default:
				return;
			case FieldPosition.Filters:
				list = filterTabs;
				break;
			case FieldPosition.Columns:
				list = columnTabs;
				break;
			case FieldPosition.Rows:
				list = rowTabs;
				break;
			}
			InsertTab(index, (SplitItem)field, list);
		}

		/// <summary>
		/// While resizing, the left edge follows the mouse, offset by 2 pixels, and width is
		/// clamped to 40..500. For example, at Width 300 and e.X 12, the panel becomes 290 wide and
		/// shifts 10 right, keeping its right edge; at the 40 minimum the left edge stays instead.
		/// Otherwise the cursor shows VSplit over the left 5-pixel grip of an expanded panel.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (resizingFilter)
			{
				if (Width - (e.X - 2) > 500)
				{
					SetBounds(Right - 500, Top, 500, Height);
				}
				else if (Width - (e.X - 2) > 40)
				{
					SetBounds(Left + (e.X - 2), Top, Width - (e.X - 2), Height);
				}
				else
				{
					SetBounds(Left, Top, 40, Height);
				}
			}
			else if (!resizingTool)
			{
				if (e.X < 5 && expanded)
				{
					Cursor = Cursors.VSplit;
				}
				else if (e.X <= Width - 5)
				{
					Cursor = Cursors.Default;
				}
			}
		}

		/// <summary>
		/// A left press on the left grip of an expanded panel starts a resize and suspends layout
		/// until release or leave. A press on the rightmost 5 pixels only sets resizingTool.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left)
			{
				if (e.X < 5 && expanded)
				{
					resizingFilter = true;
					SuspendLayout();
				}
				else if (e.X > Width - 5)
				{
					resizingTool = true;
				}
			}
		}

		/// <summary>
		/// Ends both resize modes and resumes layout with an immediate layout pass.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			resizingFilter = false;
			resizingTool = false;
			ResumeLayout(true);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			Cursor = Cursors.Default;
			resizingFilter = false;
			resizingTool = false;
			ResumeLayout(true);
		}

		/// <summary>
		/// Both paint methods fill with BackColor, so no system background is drawn beneath the
		/// tabs.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			e.Graphics.Clear(BackColor);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(BackColor);
			base.OnPaint(e);
		}

		/// <summary>
		/// Stacks the tabs below the two 21-pixel buttons, in filter, column, row order. When their
		/// summed maximum heights exceed the room below the buttons less 3, a factor shrinks them.
		/// With ButtonPadding.Bottom 2, start is 46; Height 400 and 10 tabs of 60 give 600 &gt;
		/// 351, so factor = (400-46-20)/600 ≈ 0.56. Each TabLocation call returns where the next
		/// tab starts, and padding is added to it.
		/// </summary>
		private void LocateTabs()
		{
			int start = 21 + design.ButtonPadding.Bottom + 21 + design.ButtonPadding.Bottom;
			int tabsHeight = 0;
			int padding = 0;
			float factor = 1f;
			for (int i = 0; i < filterTabs.Count; i++)
			{
				tabsHeight += filterTabs[i].MaximumSize.Height;
				padding += design.ButtonPadding.Bottom;
			}
			for (int j = 0; j < columnTabs.Count; j++)
			{
				tabsHeight += columnTabs[j].MaximumSize.Height;
				padding += design.ButtonPadding.Bottom;
			}
			for (int k = 0; k < rowTabs.Count; k++)
			{
				tabsHeight += rowTabs[k].MaximumSize.Height;
				padding += design.ButtonPadding.Bottom;
			}
			if (tabsHeight > Height - start - 3)
			{
				factor = (float)(Height - start - padding) / (float)tabsHeight;
			}
			for (int l = 0; l < filterTabs.Count; l++)
			{
				start = filterTabs[l].TabLocation(start, factor) + design.ButtonPadding.Bottom;
			}
			for (int m = 0; m < columnTabs.Count; m++)
			{
				start = columnTabs[m].TabLocation(start, factor) + design.ButtonPadding.Bottom;
			}
			for (int n = 0; n < rowTabs.Count; n++)
			{
				start = rowTabs[n].TabLocation(start, factor) + design.ButtonPadding.Bottom;
			}
			Invalidate();
		}

		/// <summary>
		/// Recomputes tab positions, then pins the group container to the right of the tab strip
		/// and stretches it to the right padding, so resizing the panel resizes the inner filter
		/// view.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs levent)
		{
			LocateTabs();
			groupContainer.Location = new Point(21 + design.PanelPadding.Left + 3, 0);
			groupContainer.Size = new Size(Right - Left - groupContainer.Left - design.PanelPadding.Right, Height);
			base.OnLayout(levent);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
		}
	}
}
