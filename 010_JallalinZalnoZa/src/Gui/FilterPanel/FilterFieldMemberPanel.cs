/*
 * Lists the members of a SplitItem as rows under four command rows (select all, deselect all,
 * invert, select active). Members are included or excluded by click, drag, keyboard and, when
 * member names read as increasing numbers, a two-handle range dragger in a left gutter. Input
 * handlers only call methods on the field; selectedMembers is written only by the Field setter and
 * by the methods reached from field_SplitFieldChanged. selectedMembers and the range ends use each
 * member's original Index, while scrolling, hit testing and the keyboard cursor use positions in
 * the filtered and sorted visibleMembers. Layout measures the scroll bar, then the dragger, then
 * the rows, because the later steps read the scroll bar's Visible, Value and LargeChange.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using Jallalin.ZalnoZa.Gui.ToolPanelElements.FieldListElements;
using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Design.DesignLibraries;
using Jallalin.ZalnoZa.Gui.ScrollBar;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Feedback;
using Jallalin.ZalnoZa.Gui.TabElements;
using System.Globalization;

namespace Jallalin.ZalnoZa.Gui.FilterPanel
{
	delegate void ForceRedrawHandler();

	/// <summary>
	/// Callback shapes for passing keyboard events and focus requests from this panel to other
	/// controls; the events below are raised through them.
	/// </summary>
	delegate void KeyIsPressedHandler(KeyPressEventArgs e);
	delegate void KeyIsDownHandler(KeyEventArgs e);
	delegate void KeyIsUpHandler(KeyEventArgs e);

	delegate void FocusQuickFindHandler();

	/// <summary>
	/// Class that paints the items in the filter field panel.
	/// </summary>
	internal class FilterFieldMemberPanel : Panel
	{
		/// <summary>
		/// Raised from OnKeyDown only when the key was not suppressed here, so keys this panel
		/// consumes (arrows, paging, Tab, Space) are not passed on.
		/// </summary>
		internal event KeyIsDownHandler KeyIsDown;
		internal event KeyIsPressedHandler KeyIsPressed;

		/// <summary>
		/// Raised when keyboard focus leaves the command rows upward with Shift+Up on the first
		/// one, or when a key is released without Shift while a command row is chosen.
		/// </summary>
		internal event FocusQuickFindHandler FocusQuickFind;

		/// <summary>
		/// Raised with -1 when Tab is pressed, after ProcessCmdKey has routed Tab into OnKeyDown.
		/// </summary>
		internal event FilterSelectNextHandle FilterSelectNext;

		/// <summary>
		/// Which way the auto-scroll timer moves the scroll bar: Negative lowers Value towards the
		/// top of the list, Positive raises it.
		/// </summary>
		enum AutoScrollDirection
		{
			Negative,
			Positive
		}

		/// <summary>
		/// The selector that is currently selected using arrows.
		/// </summary>
		private FilterFieldSelector selectedSelector;

		/// <summary>
		/// The field whose members are listed; set through Field, which also subscribes to its
		/// SplitFieldChanged event.
		/// </summary>
		private SplitItem field;

		/// <summary>
		/// Keyboard order of the four command rows; Shift+Down and Shift+Up step through this list
		/// by position, so the order used in the constructor is also the on-screen order.
		/// </summary>
		List<FilterFieldSelector> selectors = new List<FilterFieldSelector>();

		FilterPanelDesign design = DesignLibrary.FilterPanelDesign;

		/// <summary>
		/// List of all the filterfieldmembers that should be shown in the field
		/// </summary>
		private List<FilterFieldMember> visibleMembers = new List<FilterFieldMember>();

		/// <summary>
		/// List of all the filterfieldmembers in the active field, whether they should be shown or not.
		/// </summary>
		private List<FilterFieldMember> allMembers = new List<FilterFieldMember>();

		/// <summary>
		/// An array of booleans that keeps track of which items has been included or not
		/// </summary>
		private bool[] selectedMembers;

		/// <summary>
		/// Count of included members, compared in measureRangeDragger with the width rangeEnd -
		/// rangeStart + 1 to tell whether the included members form one unbroken block. The Field
		/// setter counts it in full; after that it changes only while useRange is true.
		/// </summary>
		int numberOfSelectedMembers;

		/// <summary>
		/// The member that is currently selected by a left click
		/// </summary>
		private FilterFieldMember selectedMember;

		/// <summary>
		/// The member that is currently active can be disabled if it is highlighted as the mouse moves over it.
		/// </summary>
		private FilterFieldMember activeMember;

		/// <summary>
		/// Position in visibleMembers last looked up by getMember, or -1 when that lookup missed;
		/// every getMember call writes it as a side effect.
		/// </summary>
		private int activeIndex = -1;
		/// <summary>
		/// Position in visibleMembers of the keyboard cursor row, or -1 when no row is selected;
		/// selectMember and deselectCurrentMember keep it in step with selectedMember.
		/// </summary>
		private int selectedIndex = -1;

		/// <summary>
		/// True while a separate DataManager is computing the active members for selectAllActive.
		/// OnPaint then shows a text in place of the fourth command row, and
		/// testManager_StatusChanged applies the result only while this is still true.
		/// </summary>
		private bool saaCalulating = false;

		/// <summary>
		/// Boolean value that is true while the mousebutton is down during a drag action on a member
		/// </summary>
		private bool mouseDragMember = false;

		/// <summary>
		/// The value of including a member that was selected when a drag starts.
		/// </summary>
		private bool includeOnMemberDrag = true;

		/// <summary>
		/// An array of booleans that keeps track of which items has been included or not before a drag begins
		/// </summary>
		private bool[] selectedMembersBeforeDrag;

		/// <summary>Index of the field that started to be dragged</summary>
		private int dragMemberStartIndex = -1;

		/// <summary>The index where the drag-line currently is</summary>
		private int dragMemberBoundryIndex = -1;

		/// <summary>Rectangle that describes the area of the Listings</summary>
		private Rectangle listArea;

		/// <summary>Rectangle that describes the area of the range dragger</summary>
		private Rectangle rangeArea;
		/// <summary>Rectangle describing the space where the range handles can move.</summary>
		private Rectangle rangeTrack;
		/// <summary>Rectangle describing the active part of the range track between the handles</summary>
		private Rectangle rangeTrackActive;
		/// <summary>Rectangle describing the handle that is the topmost handle in a vertical range dragger</summary>
		private Rectangle rangeHandleTop;
		/// <summary>Rectangle describing the handle that is the bottommost handle in a vertical range dragger</summary>
		private Rectangle rangeHandleBottom;
		/// <summary>Boolean that is true if rangeHandleTop lies within the rangeArea and should be painted</summary>
		private bool drawRangeHandleTop;
		/// <summary>Boolean that is true if rangeHandleBottom lies within the rangeArea and should be painted</summary>
		private bool drawRangeHandleBottom;
		/// <summary>Boolean that is true if rangeTrackActive lies within the rangeArea and should be painted</summary>
		private bool drawRangeTrackActive;
		/// <summary>Boolean that is true if the top of rangeTrack differs from the top of rangeArea and should be painted</summary>
		private bool drawTrackTop;
		/// <summary>Boolean that is true if the bottom of rangeTrack differs from the bottom of rangeArea and should be painted</summary>
		private bool drawTrackBottom;
		/// <summary>Boolean that is true if the member range dragger is used. Values are numbers</summary>
		private bool useRange;
		/// <summary>Boolean that is true if a part of the range dragger is visible in the listArea</summary>
		private bool rangeVisible;
		/// <summary>Boolean that is true if all members between rangeStart and rangeEnd are selected</summary>
		private bool rangeFilled;
		/// <summary>Boolean that is true while the top handle of the range dragger is being dragged by the mouse</summary>
		private bool dragRangeHandleTop;
		/// <summary>Boolean that is true while the bottom handle of the range dragger is being dragged by the mouse</summary>
		private bool dragRangeHandleBottom;
		/// <summary>The index where the top handle of the range dragger is</summary>
		private int rangeStart = -1;
		/// <summary>The index where the bottom handle of the range dragger is</summary>
		private int rangeEnd = -1;
		// The values of Location and scroll of the verticalscrolldebugger when a range drag is started
		private int valueBeforeDrag = -1, scrollBeforeDrag = -1;
		/// <summary>The position on the mouse when a drag is started</summary>
		private Point mouseCoordBeforeDrag;
		/// <summary>A number that, on drag, that the last value the mouse was located at</summary>
		private int boundryValue = -1;
		/// <summary>Boolean that is true if the mouse is held down on the rangeDragger whilst being dragged.</summary>
		private bool rangeFilledOnDrag = false;

		/// <summary>
		/// Child scroll bar whose Value is the position in visibleMembers of the first painted row.
		/// Maximum is the number of visible rows and LargeChange the number that fit in listArea.
		/// </summary>
		private VerticalScrollBar verticalScrollBar = new VerticalScrollBar();

		/// <summary>
		/// Pixel height of one row, taken from the first visible member in UpdateListArea; all row,
		/// scroll and range arithmetic assumes every row has this height.
		/// </summary>
		int memberHeight;

		/// <summary>
		/// Copy of QuickFind.ActiveFilter from the last OnFilterChanged call; while it is true the
		/// range dragger stays hidden and Alt switches the command rows to act on visible rows
		/// only.
		/// </summary>
		bool activeFilter;

		// selectors

		FilterFieldSelector selectAll = new FilterFieldSelector("Select all");
		FilterFieldSelector clearAll = new FilterFieldSelector("Deselect all");
		FilterFieldSelector invertSelection = new FilterFieldSelector("Invert all");
		FilterFieldSelector selectActive = new FilterFieldSelector("Select all active items");

		/// <summary>
		/// Boolean value that is true while the ALT-key is down, special modes are activated this way.
		/// </summary>
		private bool altKeyDown;

		/// <summary>
		/// Stored by OnKeyDown so that the matching OnKeyPress can drop the character when the key
		/// was already consumed here.
		/// </summary>
		private bool suppressKeyPress;

		//auto scroll-up and down when the mouse is close to the bounty of the list when dragging the range dragger
		private bool autoScrollEnabled;
		private AutoScrollDirection autoScrollDirection;
		/// <summary>
		/// Fires every autoScrollInterval milliseconds while a range handle is held within two rows
		/// of the list's top or bottom edge; each tick moves the scroll bar by autoScrollChange
		/// rows.
		/// </summary>
		private Timer autoScrollTimer = new Timer();
		private int autoScrollInterval = 75;
		private int autoScrollChange;

		/// <summary>
		/// Initializes a new instance of the <see cref="FilterFieldMemberPanel"/> class.
		/// </summary>
		internal FilterFieldMemberPanel()
		{
			// Double buffering and ResizeRedraw avoid flicker and repaint the whole panel on every
			// resize, because row and range positions depend on the full size.
			BackColor = GeneralDesign.Instance.PanelBackColor;
			DoubleBuffered = true;
			ResizeRedraw = true;

			SuspendLayout();
			verticalScrollBar.Value = 0;
			verticalScrollBar.Minimum = 0;
			verticalScrollBar.SmallChange = 1;
			Controls.Add(verticalScrollBar);
			ResumeLayout();
			// Whenever the scroll bar reports a change, this handler remeasures the rows and
			// replays any drag at the new offset.
			verticalScrollBar.OnScrollBarChanged += new ScrollBarChangedHandler(verticalScrollBar_OnScrollBarChanged);

			MouseDown += new MouseEventHandler(FilterFieldMemberPanel_MouseDown);
			MouseUp += new MouseEventHandler(FilterFieldMemberPanel_MouseUp);
			MouseEnter += new EventHandler(FilterFieldMemberPanel_MouseEnter);
			MouseMove += new MouseEventHandler(FilterFieldMemberPanel_MouseMove);
			MouseLeave += new EventHandler(FilterFieldMemberPanel_MouseLeave);
			MouseWheel += new MouseEventHandler(FilterFieldMemberPanel_MouseWheel);
			MouseClick += new MouseEventHandler(FilterFieldMemberPanel_Click);

			autoScrollTimer.Interval = autoScrollInterval;
			autoScrollTimer.Tick += new EventHandler(autoScrollTimer_Tick);

			// Added in display order; see the selectors field.
			selectors.Add(selectAll);
			selectors.Add(clearAll);
			selectors.Add(invertSelection);
			selectors.Add(selectActive);

			DoubleBuffered = true;
		}

		/// <summary>
		/// The <see cref="SplitItem"/> that this controll should use as Source
		/// </summary>
		internal SplitItem Field
		{
			get { return field; }
			// Replacing the field resets all row state: the old subscription is dropped, both
			// member lists are rebuilt in index order, and the list scrolls to the first included
			// member. Setting the same instance again does nothing. A null field, or one without
			// members, leaves the lists empty and adds no new subscription.
			set
			{
				if (field == value) { return; }

				if (field != null)
				{
					// Removal works with a new delegate instance because delegates compare equal
					// when their target and method match.
					field.SplitFieldChanged -= new SplitFieldChangedHandler(field_SplitFieldChanged);
				}

				field = value;
				allMembers.Clear();
				visibleMembers.Clear();

				if (field == null || field.Members == null)
				{
					return;
				}
				
				// Discards any pending select-active result, so a calculation started for the
				// previous field is not applied to this one.
				saaCalulating = false;

				field.SplitFieldChanged += new SplitFieldChangedHandler(field_SplitFieldChanged);

				visibleMembers.Capacity = field.Members.Count;
				allMembers.Capacity = field.Members.Count;
				selectedMembers = new bool[field.Members.Count];

				numberOfSelectedMembers = 0;
				rangeStart = -1;
				rangeEnd = -1;
				// Each member gets a row object that keeps its original position i as Index;
				// rangeStart ends as the first included index and rangeEnd as the last. Example:
				// with members 0..5 and 1, 2 and 4 included, the count is 3, rangeStart 1 and
				// rangeEnd 4.
				for (int i = 0; i < field.Members.Count; i++)
				{
					FilterFieldMember ffm = new FilterFieldMember(this, field.Members[i], i);

					if (field.IsMemberIncluded(i))
					{
						selectedMembers[i] = true;
						numberOfSelectedMembers++;
						rangeEnd = i;
						if (rangeStart == -1) { rangeStart = i; }
					}
					else
					{
						selectedMembers[i] = false;
					}
					allMembers.Add(ffm);
					visibleMembers.Add(ffm);
				}

				// Decided after the loop because it reads the member names in allMembers.
				enableOrDisableRange();

				verticalScrollBar.Maximum = visibleMembers.Count;
				UpdateListArea();
				// Runs after UpdateListArea so the scroll bar already has its new Maximum and
				// LargeChange.
				findStartPoint();

			}

		}

		/// <summary>
		/// Retrieves the member in <see cref="visibleMembers"/> at specified index, returns null if index is < zero or larger than listing.
		/// </summary>
		/// <param name="index">The index of the desired member</param>
		/// <returns>The member at the desiredindex</returns>
		private FilterFieldMember getMember(int index)
		{
			// Any out-of-range index returns null and also resets activeIndex to -1.
			if (index < 0 || visibleMembers == null || index > visibleMembers.Count - 1)
			{
				activeIndex = -1;
				return null;
			}
			activeIndex = index;
			return visibleMembers[index];
		}

		/// <summary>
		/// Gets the <see cref="visibleMembers"/> at specified point, returns null if no member lies there.
		/// </summary>
		/// <param name="x">The x.</param>
		/// <param name="y">The y.</param>
		/// <returns></returns>
		private FilterFieldMember getMemberAt(int x, int y)
		{
			// Points above or below listArea hold no row; otherwise getIndexAt finds the position
			// and getMember returns null for positions past the last row.
			if (y < listArea.Y || y > listArea.Y + listArea.Height)
			{
				return null;
			}
			return getMember(getIndexAt(x, y));
		}

		/// <summary>
		/// Gets the index in <see cref="visibleMembers"/> at a certain point
		/// </summary>
		/// <param name="x">The x.</param>
		/// <param name="y">The y.</param>
		/// <returns></returns>
		private int getIndexAt(int x, int y)
		{
			// Hit testing leaves out the range gutter on the left when the dragger is shown and
			// the scroll bar on the right when it is visible, so clicks there return -1 instead of
			// a row.
			if (y < listArea.Y || y > listArea.Y + listArea.Height)
			{
				return -1;
			}
			if (useRange && rangeVisible)
			{
				if (verticalScrollBar.Visible)
				{
					if (x < rangeArea.Right || x > verticalScrollBar.Left) { return -1; }
				}
				else
				{
					if (x < rangeArea.Right || x > listArea.Right) { return -1; }
				}
			}
			else
			{
				if (verticalScrollBar.Visible)
				{
					if (x < listArea.Left || x > verticalScrollBar.Left) { return -1; }
				}
				else
				{
					if (x < listArea.Left || x > listArea.Right) { return -1; }
				}
			};

			int index;
			if (verticalScrollBar != null)
			{
				// Rows are counted from listArea.Y plus 2 pixels and offset by the scroll Value.
				// Example: listArea.Y 73, memberHeight 16, y 100 and Value 5 give floor((100 - 73
				// - 2) / 16) = 1, so index 6. The result can lie past the last row; callers check
				// it against visibleMembers.Count.
				index = verticalScrollBar.Value + (int)Math.Floor((y - listArea.Y - 2.0) / memberHeight);
			}
			else
			{
				index = (int)Math.Floor((y - listArea.Y - 2.0) / memberHeight);
			}
			return index;
				
		}

		/// <summary>
		/// Update the active member.
		/// </summary>
		/// <param name="x">Position of the mouse x.</param>
		/// <param name="y">Position of the mouse y.</param>
		private void updateActiveMember(int x, int y)
		{
			// Only rows whose hover state changes are invalidated, so moving within one row causes
			// no repaint.
			FilterFieldMember member = getMemberAt(x, y);
			if (member != activeMember)
			{
				if (activeMember != null)
				{
					activeMember.Active = false;
					Invalidate(activeMember.Rectangle);
				}
				if (member != null)
				{
					member.Active = true;
					Invalidate(member.Rectangle);
				}
				activeMember = member;
			}
		}

		/// <summary>
		/// Switches all four command rows between acting on every member (All) and on visible rows
		/// only (Visible). Checking selectAll alone is enough because this method is the only place
		/// that sets the four modes, and it sets them together.
		/// </summary>
		private void setSelectionButtonMode(SelectionMode mode)
		{
			if (selectAll.SelectionMode == mode) { return; }
			selectAll.SelectionMode = mode;
			clearAll.SelectionMode = mode;
			invertSelection.SelectionMode = mode;
			selectActive.SelectionMode = mode;

			Invalidate(selectAll.Rectangle);
			Invalidate(clearAll.Rectangle);
			Invalidate(invertSelection.Rectangle);
			Invalidate(selectActive.Rectangle);
		}

		/// <summary>
		/// In All mode the whole field is included in one call; otherwise each visible row is
		/// included by its original Index, and rows hidden by the quick-find filter are left as
		/// they are.
		/// </summary>
		private void includeAllMembers()
		{
			if (selectAll.SelectionMode == SelectionMode.All)
			{
				field.IncludeAll();
				return;
			}

			for (int index = 0; index < visibleMembers.Count; index++)
			{
				field.IncludeMember(visibleMembers[index].Index);
			}
		}

		private void excludeAllMembers()
		{
			if (clearAll.SelectionMode == SelectionMode.All)
			{
				field.ExcludeAll();
				return;
			}

			for (int index = 0; index < visibleMembers.Count; index++)
			{
				field.ExcludeMember(visibleMembers[index].Index);
			}
		}

		/// <summary>
		/// Visible-only inversion checks each visible row in the field and flips it, so hidden rows
		/// keep their state.
		/// </summary>
		private void invertMemberSelection()
		{
			if (invertSelection.SelectionMode == SelectionMode.All)
			{
				field.InvertIncluded();
				return;
			}

			for (int index = 0; index < visibleMembers.Count; index++)
			{
				if (field.IsMemberIncluded(visibleMembers[index].Index))
				{
					field.ExcludeMember(visibleMembers[index].Index);
				}
				else
				{
					field.IncludeMember(visibleMembers[index].Index);
				}
			}
		}

		/// <summary>
		/// Selects exactly the members that still have data given the other fields. If the current
		/// DataManager is not valid, or this field is one of its filters, its results cannot answer
		/// that, so a separate DataManager is built and refreshed. Otherwise the current one is
		/// queried at once.
		/// </summary>
		private void selectAllActive()
		{
			var dataManager = TabPanel.MainInstance.ActiveTab.Session.DataManager;

			DataManager testManager = dataManager;

			bool testManagerIsApplyManager = false;

			if (dataManager.ValidationState != ValidationState.Valid)
			{
				testManagerIsApplyManager = true;
			}
			else
			{
				foreach (var cubefieldFilter in dataManager.Filters)
				{
					if (cubefieldFilter == this.field)
					{
						testManagerIsApplyManager = true;
						break;
					}
				}
			}

			if (testManagerIsApplyManager)
			{
				// The trial manager is suspended while fields are added. Other non-empty filters,
				// rows and columns all go in as filters, and a clone of this field with every
				// member included goes on rows, so the result lists which members still occur.
				testManager = new DataManager(false);
				testManager.Suspended = true;
				foreach (var cubefieldData in dataManager.Datas)
				{
					testManager.AddField(FieldPosition.Datas, cubefieldData);
				}
				foreach (var cubefieldFilter in dataManager.Filters)
				{
					if (cubefieldFilter != this.field && !cubefieldFilter.Empty)
					{
						testManager.AddField(FieldPosition.Filters, cubefieldFilter);
					}
				}
				foreach (var cubefieldRow in dataManager.Rows)
				{
					if (cubefieldRow != this.field && !cubefieldRow.Empty)
					{
						testManager.AddField(FieldPosition.Filters, cubefieldRow);
					}
				}
				foreach (var cubefieldCol in dataManager.Cols)
				{
					if (cubefieldCol != this.field && !cubefieldCol.Empty)
					{
						testManager.AddField(FieldPosition.Filters, cubefieldCol);
					}
				}
				var testField = (SplitItem)field.Clone();
				testField.IncludeAll();
				testManager.AddField(FieldPosition.Rows, testField);

				testManager.Suspended = false;
				// The result arrives through testManager_StatusChanged; the flag and the repaint
				// show the waiting text until then.
				testManager.StatusChanged += testManager_StatusChanged;
				testManager.RefreshData();
				saaCalulating = true;
				Invalidate();
			}
			else
			{
				selectAllActiveNow(testManager);
			}
		}

		/// <summary>
		/// Ignores Loading notifications and marshals all others onto the UI thread with
		/// BeginInvoke before it touches the field or the panel. The result is applied once,
		/// because the flag is cleared after use. A repaint follows in every case so the waiting
		/// text goes away.
		/// </summary>
		private void testManager_StatusChanged(object source, DataManagerStatus status)
		{
			if (status == DataManagerStatus.Loading)
			{
				return;
			}
			if (InvokeRequired)
			{
				BeginInvoke(new Datastructure.StatusChangedHandler(testManager_StatusChanged), source, status);
				return;
			}
			if (saaCalulating)
			{
				var testManager = (DataManager)source;
				selectAllActiveNow(testManager);
				saaCalulating = false;
			}
			Invalidate();
		}

		/// <summary>
		/// Rebuilds inclusion for the chosen rows: every row is excluded, then those whose member
		/// Id appears in testManager's active members are included again, and CheckFilterStatus is
		/// called once at the end. Validation on the apply manager is suspended for the whole step
		/// and then restored to its earlier setting.
		/// </summary>
		private void selectAllActiveNow(DataManager testManager)
		{
			DataManager applyManager = TabPanel.MainInstance.ActiveTab.Session.DataManager;

			var tempList = (from x in allMembers select new { x.Index, x.Member.Id }).ToList();
			// When the command rows are in Visible mode only the visible rows are changed;
			// invertSelection is read here because all four rows share one mode.
			if (invertSelection.SelectionMode != SelectionMode.All)
			{
				tempList = (from x in visibleMembers select new { x.Index, x.Member.Id }).ToList();
			}

			// If the apply manager was valid before, its results are marked valid again
			// afterwards. The exception is when any filter, row or column field has a value
			// filter, because that result depends on the members and cannot be kept.
			bool hasResult = applyManager.ValidationState == ValidationState.Valid;

			bool validatedFilter = false;

			bool suspendValidation = applyManager.SuspendValidation;
			applyManager.SuspendValidation = true;

			var items = testManager.GetActiveMembers(field);

			// Excluding first and then including the active members makes the outcome independent
			// of the previous selection. Example: rows A, B and C, with A and B included and only
			// B and C active, end with B and C included.
			foreach (var item in tempList)
			{
				field.ExcludeMember(item.Index, false);
			}

			var includeItems = from xx in tempList 
							   where items.Contains(xx.Id)
							   select xx;

			foreach (var item in includeItems)
			{
				field.IncludeMember(item.Index, false);
			}

			field.CheckFilterStatus();

			if (hasResult)
			{
				// Each loop stops at its first value-filtered field, but all three lists are
				// checked.
				foreach (var dataField in applyManager.Filters)
				{
					if (((SplitItem)dataField).Sorting.ValueFilterType != ValueFilterType.None)
					{
						hasResult = false;
						validatedFilter = true;
						break;
					}
				}
				foreach (var dataField in applyManager.Rows)
				{
					if (((SplitItem)dataField).Sorting.ValueFilterType != ValueFilterType.None)
					{
						hasResult = false;
						validatedFilter = true;
						break;
					}
				}
				foreach (var dataField in applyManager.Cols)
				{
					if (((SplitItem)dataField).Sorting.ValueFilterType != ValueFilterType.None)
					{
						hasResult = false;
						validatedFilter = true;
						break;
					}
				}
			}

			if (hasResult)
			{
				applyManager.Filters.Validation = FieldListDataValidation.Valid;
				applyManager.Rows.Validation = FieldListDataValidation.Valid;
				applyManager.Cols.Validation = FieldListDataValidation.Valid;
				applyManager.ValidationState = ValidationState.Valid;
			}

			applyManager.SuspendValidation = suspendValidation;

			// Set after SuspendValidation has been restored.
			if (validatedFilter)
			{
				applyManager.Filters.Validation = FieldListDataValidation.MembersIncluded;
			}
		}

		/// <summary>
		/// Members whose LicenseValid is false are left unchanged; includeMemberInField and
		/// excludeMemberInField below make no such check.
		/// </summary>
		private void toggleMemberInField(FilterFieldMember ffm)
		{
			if (ffm.LicenseValid)
			{
				if (field.IsMemberIncluded(ffm.Index))
				{
					field.ExcludeMember(ffm.Index);
				}
				else
				{
					field.IncludeMember(ffm.Index);
				}
			}
		}

		private void includeMemberInField(FilterFieldMember ffm)
		{
			field.IncludeMember(ffm.Index);
		}

		private void excludeMemberInField(FilterFieldMember ffm)
		{
			field.ExcludeMember(ffm.Index);
		}

		/// <summary>
		/// Copies one inclusion from the field into selectedMembers, indexed by original member
		/// index. With the range dragger in use it also widens rangeStart or rangeEnd to cover the
		/// new index. When nothing was included both ends are -1, so the index becomes both ends.
		/// Example: with range 3..7, including 9 sets rangeEnd to 9.
		/// </summary>
		private void includeMemberInGui(int index)
		{
			if (!selectedMembers[index])
			{
				selectedMembers[index] = true;
				Invalidate(allMembers[index].Rectangle);
				if (useRange)
				{
					numberOfSelectedMembers++;
					if (index < rangeStart)
					{
						rangeStart = index;
					}
					else if (index > rangeEnd)
					{
						rangeEnd = index;
						if (rangeStart == -1) { rangeStart = index; }
					}
					measureRangeDragger();
					Invalidate(rangeArea);
				}
			}
		}

		/// <summary>
		/// Copies one exclusion. If the removed index was an end of the range, that end moves
		/// inward to the nearest index that is still included, found by a linear scan. When no
		/// member remains, both ends become -1, which hides the handles.
		/// </summary>
		private void excludeMemberInGui(int index)
		{
			if (selectedMembers[index])
			{
				selectedMembers[index] = false;
				Invalidate(allMembers[index].Rectangle);
				if (useRange)
				{
					numberOfSelectedMembers--;
					// Example: with 2, 5 and 8 included and range 2..8, excluding 2 scans upward
					// from 3 and sets rangeStart to 5.
					if (index == rangeStart)
					{
						rangeStart = -1;
						if (numberOfSelectedMembers > 0)
						{
							for (int i = index + 1; i < selectedMembers.Length; i++)
							{
								if (selectedMembers[i])
								{
									rangeStart = i;
									break;
								}
							}
						}
					}
					if (index == rangeEnd)
					{
						rangeEnd = -1;
						if (numberOfSelectedMembers > 0)
						{
							for (int i = index - 1; i >= 0; i--)
							{
								if (selectedMembers[i])
								{
									rangeEnd = i;
									break;
								}
							}
						}
					}
					measureRangeDragger();
					Invalidate(rangeArea);
				}

			}
		}

		/// <summary>
		/// Excludes all members in field.
		/// </summary>
		private void excludeAllMembersInGui()
		{
			// Whole-field exclusion reported by the field: every flag is cleared and the whole
			// panel is repainted.
			for (int i = 0; i < allMembers.Count; i++)
			{
				selectedMembers[i] = false;
			}
			if (useRange)
			{
				numberOfSelectedMembers = 0;
				rangeStart = -1;
				rangeEnd = -1;
				measureRangeDragger();
			}
			Invalidate();
		}

		/// <summary>
		/// Includes all members in field.
		/// </summary>
		private void includeAllMembersInGui()
		{
			// Whole-field inclusion: with the range dragger, the range becomes 0..Count-1 and the
			// count becomes the array length, so the track shows as filled.
			for (int i = 0; i < allMembers.Count; i++)
			{
				selectedMembers[i] = true;
			}
			if (useRange)
			{
				numberOfSelectedMembers = selectedMembers.Length;
				rangeStart = 0;
				rangeEnd = selectedMembers.Length - 1;
				measureRangeDragger();
			}
			Invalidate();
		}

		/// <summary>
		/// Moves the keyboard cursor to a position in visibleMembers. The previous row is cleared
		/// first, and an out-of-range index leaves no row selected.
		/// </summary>
		private void selectMember(int index)
		{
			deselectCurrentMember();
			if (index < 0 || index >= visibleMembers.Count)
			{
				selectedIndex = -1;
				return;
			}
			selectedIndex = index;
			selectedMember = visibleMembers[index];
			selectedMember.Selected = true;
			Invalidate(selectedMember.Rectangle);
		}

		private void deselectCurrentMember()
		{
			if (selectedMember != null)
			{
				selectedMember.Selected = false;
				Invalidate(selectedMember.Rectangle);
			}
			selectedIndex = -1;
			selectedMember = null;
		}

		/// <summary>
		/// Updates the list of members to be shown in standard mode using <see cref="Jallalin.ZalnoZa.Datastructure.Sorting"/>.
		/// </summary>
		private void updateStandardList()
		{
			// Restores every member, then applies the field's sorting.
			visibleMembers.Clear();

			visibleMembers.Capacity = allMembers.Count;
			foreach (FilterFieldMember ffm in allMembers)
			{
				visibleMembers.Add(ffm);
			}

			sortMembers(visibleMembers, field.Sorting);
		}

		/// <summary>
		/// Updates the list of members to be shown using a filter, using <see cref="Jallalin.ZalnoZa.Datastructure.Sorting"/>.
		/// </summary>
		/// <param name="quickFind">The quick find filter.</param>
		private void updateFilteredList(QuickFind quickFind)
		{
			// Any member drag in progress is cancelled because its indices refer to positions in
			// the old list.
			dragMemberStartIndex = -1;
			dragMemberBoundryIndex = -1;
			mouseDragMember = false;

			visibleMembers.Clear();

			visibleMembers.Capacity = allMembers.Count;
			foreach (FilterFieldMember ffm in allMembers)
			{
				// Filtering matches member names through QuickFind.Match; the filtered list is
				// then sorted the same way as the standard one.
				if (quickFind.Match(ffm.Member.Name)) { visibleMembers.Add(ffm); }
			}

			sortMembers(visibleMembers, field.Sorting);
		}

		/// <summary>
		/// The two index comparers order rows by original position, ascending or descending; the
		/// name comparers use string.CompareTo, which is culture-sensitive.
		/// </summary>
		private int compareMemberDefault(FilterFieldMember x, FilterFieldMember y)
		{
			return x.Index - y.Index;

		}

		private int compareMemberDefaultDesc(FilterFieldMember x, FilterFieldMember y)
		{
			return y.Index - x.Index;
		}

		private int compareMemberNameAsc(FilterFieldMember x, FilterFieldMember y)
		{
			return x.Member.Name.CompareTo(y.Member.Name);
		}

		private int compareMemberNameDesc(FilterFieldMember x, FilterFieldMember y)
		{
			return -x.Member.Name.CompareTo(y.Member.Name);
		}

		/// <summary>
		/// Rows without a member sort after all others; the rest are ordered by ManualSort.Value.
		/// </summary>
		private int compareMemberManualSort(FilterFieldMember x, FilterFieldMember y)
		{
			if (x.Member == y.Member)
			{
				return 0;
			}
			if (x.Member == null)
			{
				return 1;
			}
			if (y.Member == null)
			{
				return -1;
			}
			if (x.Member.ManualSort.Value == y.Member.ManualSort.Value)
			{
				return 0;
			}
			if (x.Member.ManualSort.Value < y.Member.ManualSort.Value)
			{
				return -1;
			}
			return 1;
		}

		/// <summary>
		/// Sortings the members by the settings of sorting, uses sorting.Type to find out which sorting method to use, if none match, the members are left unsorted.
		/// </summary>
		/// <param name="members">The members.</param>
		/// <param name="sorting">The sorting.</param>
		public void sortMembers(List<FilterFieldMember> members, Sorting sorting)
		{
			// Value-based sort types, and any type not listed, leave the list in its current
			// order.
			switch (sorting.Type)
			{
				case SortingType.Default:
					members.Sort(new Comparison<FilterFieldMember>(compareMemberDefault));
					break;
				case SortingType.DefaultDescending:
					members.Sort(new Comparison<FilterFieldMember>(compareMemberDefaultDesc));
					break;
				case SortingType.Ascending:
					members.Sort(new Comparison<FilterFieldMember>(compareMemberNameAsc));
					break;
				case SortingType.Descending:
					members.Sort(new Comparison<FilterFieldMember>(compareMemberNameDesc));
					break;
				case SortingType.Manual:
					members.Sort(new Comparison<FilterFieldMember>(compareMemberManualSort));
					break;
				case SortingType.AscendingValue:
				case SortingType.DescendingValue:
					break;
			}

		}

		/// <summary>
		/// Turns a vertical mouse move into a row position: the start value, plus the moved pixels
		/// divided by memberHeight, plus how far the list has scrolled since the drag began,
		/// rounded. Moving more than 125 pixels sideways returns the start value. Example: start
		/// 10, memberHeight 16, 50 pixels down and no scroll give 10 + 3.125, which rounds to 13.
		/// </summary>
		private int valueFromDrag(int valueBeforeDrag, int scrollBeforeDrag, Point MouseStart, Point MouseEnd)
		{
			if (Math.Abs(MouseEnd.X - MouseStart.X) > 125) { return valueBeforeDrag; }

			double result = MouseEnd.Y - MouseStart.Y;
			result = result / memberHeight;
			result += verticalScrollBar.Value - scrollBeforeDrag;
			return (int)Math.Round(valueBeforeDrag + result);
		}

		/// <summary>
		/// Turns the range dragger on when member names read as increasing numbers in en-US format.
		/// It parses names from index 1 on, checks at most 250 more and stops before the last
		/// member. Each name that fails to parse, or is not above the largest value so far, counts
		/// once, and a third such name turns the dragger off. Fewer than five members, or any
		/// exception, also turn it off.
		/// </summary>
		private void enableOrDisableRange()
		{
			double valueAtMaxIndex, diff;
			bool tryDouble = true;
			int notDoubles = 0;
			int maxNotDoubles = 2;
			int checkLimit = 0;
			int checkMax = 250;

			try
			{
				if (allMembers.Count < 5) { tryDouble = false; }
				// Example: names 1, 2, 3, x, 5 read 2 at index 1, accept 3, count x once and stop
				// before 5, so the dragger is used.
				if (!double.TryParse(allMembers[1].Member.Name, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite |
							NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent,
							CultureInfo.CreateSpecificCulture("en-US"), out valueAtMaxIndex)) { tryDouble = false; }
				for (
					int i = 2;
					tryDouble
					&& (checkLimit < checkMax)
					&& (i < (allMembers.Count - 1));
					i++)
				{
					checkLimit++;
					if (double.TryParse(allMembers[i].Member.Name, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite |
							NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent,
							CultureInfo.CreateSpecificCulture("en-US"), out diff))
					{
						if (diff <= valueAtMaxIndex)
						{
							notDoubles++;
							if (notDoubles > maxNotDoubles) { tryDouble = false; }
						}
						else
						{
							valueAtMaxIndex = diff;
						}
					}
					else
					{
						notDoubles++;
						if (notDoubles > maxNotDoubles) { tryDouble = false; }
					}
				}
			}
			catch
			{
				tryDouble = false;
			}

			if (!tryDouble)
			{
				useRange = false;
				rangeVisible = false;
				return;
			}
			useRange = true;
			// With an active quick-find filter the dragger is used but not shown.
			if (activeFilter)
			{
				rangeVisible = false;
				return;
			}
			rangeVisible = true;
		}

		private void startAutoScroll(AutoScrollDirection direction)
		{
			autoScrollEnabled = true;
			autoScrollDirection = direction;
			autoScrollTimer.Start();
		}

		private void stopAutoScroll()
		{
			autoScrollEnabled = false;
			autoScrollTimer.Stop();
		}

		/// <summary>
		/// Moves Value by autoScrollChange rows and stops the timer once Minimum or Maximum is
		/// reached.
		/// </summary>
		private void scroll(AutoScrollDirection direction, int change)
		{
			if (direction == AutoScrollDirection.Negative)
			{
				verticalScrollBar.Value -= autoScrollChange;
				if (verticalScrollBar.Value <= verticalScrollBar.Minimum)
				{
					stopAutoScroll();
				}
			}
			else
			{
				verticalScrollBar.Value += autoScrollChange;
				if (verticalScrollBar.Value >= verticalScrollBar.Maximum)
				{
					stopAutoScroll();
				}
			}
		}

		/// <summary>
		/// Exceptions from a tick are reported through ErrorCatcher instead of escaping the timer
		/// callback.
		/// </summary>
		private void autoScrollTimer_Tick(object sender, EventArgs e)
		{
			try
			{
				scroll(autoScrollDirection, autoScrollChange);
			}
			catch (Exception ex)
			{
				ErrorCatcher.FeedBackException(ex);
			}
		}

		private void FilterFieldMemberPanel_MouseWheel(object sender, MouseEventArgs e)
		{
			if (verticalScrollBar != null)
			{
				verticalScrollBar.OnMouseWheel(this, e);
			}
		}

		/// <summary>
		/// Clears the hover highlight on all command rows and on the hovered member, repainting
		/// only those that were highlighted.
		/// </summary>
		private void FilterFieldMemberPanel_MouseLeave(object sender, EventArgs e)
		{
			if (selectAll.Active)
			{
				selectAll.Active = false;
				Invalidate(selectAll.Rectangle);
			}
			if (clearAll.Active)
			{
				clearAll.Active = false;
				Invalidate(clearAll.Rectangle);
			}
			if (invertSelection.Active)
			{
				invertSelection.Active = false;
				Invalidate(invertSelection.Rectangle);
			}
			if (selectActive.Active)
			{
				selectActive.Active = false;
				Invalidate(selectActive.Rectangle);
			}
			if (activeMember != null)
			{
				activeMember.Active = false;
				Invalidate(activeMember.Rectangle);
				activeMember = null;
			}
		}

		/// <summary>
		/// Mouse moves are handled in this order: a held range handle, else hover highlights, else
		/// a member drag in progress, else a press that may turn into a member drag. Each drag
		/// branch returns early, so hover is not updated during a range drag.
		/// </summary>
		private void FilterFieldMemberPanel_MouseMove(object sender, MouseEventArgs e)
		{
			if (dragRangeHandleTop) //being dragged
			{
				// Top handle: the new position is clamped to 0 and, when moving down, to rangeEnd.
				// Moving up includes every member from the last position to the new one; moving
				// down excludes the members passed. Positions index allMembers directly, which
				// matches the rows because the dragger is shown only in index order.
				int index = valueFromDrag(valueBeforeDrag, scrollBeforeDrag, mouseCoordBeforeDrag, e.Location);
				if (index < 0) { index = 0; }
				if (index == rangeStart) { return; }

				if (index < boundryValue)
				{
					for (int i = boundryValue; i >= index; i--)
					{
						includeMemberInField(allMembers[i]);
					}
				}
				else if (index > boundryValue)
				{
					if (index > rangeEnd) { index = rangeEnd; }
					for (int i = boundryValue; i < index; i++)
					{
						excludeMemberInField(allMembers[i]);
					}
				}
				// On the first move of a drag, every excluded member between the handle and
				// rangeEnd is included, so the range becomes unbroken. Example: with range 4..9
				// and 6 excluded, dragging the top handle to 3 includes 4 and 3, then 6.
				if (!rangeFilledOnDrag)
				{
					for (int i = rangeEnd - 1; i > index; i--)
					{
						if (!field.IsMemberIncluded(i))
						{
							includeMemberInField(allMembers[i]);
						}
					}
					rangeFilledOnDrag = true;
				}

				boundryValue = index;
				rangeStart = index;

				// Within two rows of the list's top, the timer scrolls up by enough rows to bring
				// the handle back into view. Example: Value 10 and rangeStart 8 give
				// autoScrollChange 3. Near the bottom the amount is rangeStart - (Value +
				// LargeChange) + 2, at least 0; anywhere else auto-scroll stops.
				if (e.Y < rangeArea.Y + (memberHeight * 2))
				{
					autoScrollChange = Math.Max(0, verticalScrollBar.Value - rangeStart + 1);
					if (!autoScrollEnabled)
					{
						startAutoScroll(AutoScrollDirection.Negative);
					}
				}
				else if (e.Y > rangeArea.Bottom - (memberHeight * 2))
				{
					autoScrollChange = Math.Max(0, rangeStart - (verticalScrollBar.Value + verticalScrollBar.LargeChange) + 2);
					if (!autoScrollEnabled)
					{
						startAutoScroll(AutoScrollDirection.Positive);
					}
				}
				else
				{
					if (autoScrollEnabled)
					{
						stopAutoScroll();
					}
				}

				return;
			}
			else if (dragRangeHandleBottom)
			{
				// Bottom handle: the mirror of the top one, clamped to the last member and to
				// rangeStart, including downward and excluding upward.
				int index = valueFromDrag(valueBeforeDrag, scrollBeforeDrag, mouseCoordBeforeDrag, e.Location);
				if (index > selectedMembers.Length - 1) { index = selectedMembers.Length - 1; }
				if (index == rangeEnd) { return; }

				if (index > boundryValue)
				{
					for (int i = boundryValue; i <= index; i++)
					{
						includeMemberInField(allMembers[i]);
					}
				}
				else if (index < boundryValue)
				{
					if (index < rangeStart) { index = rangeStart; }
					for (int i = boundryValue; i > index; i--)
					{
						excludeMemberInField(allMembers[i]);
					}
				}
				// The first move fills any gaps between rangeStart and the handle.
				if (!rangeFilledOnDrag)
				{
					for (int i = rangeStart + 1; i < index; i++)
					{
						if (!field.IsMemberIncluded(i))
						{
							includeMemberInField(allMembers[i]);
						}
					}
					rangeFilledOnDrag = true;
				}

				boundryValue = index;
				rangeEnd = index;

				if (e.Y < rangeArea.Y + (memberHeight * 2))
				{
					autoScrollChange = Math.Max(0, verticalScrollBar.Value - rangeEnd + 1);
					if (!autoScrollEnabled)
					{
						startAutoScroll(AutoScrollDirection.Negative);
					}
				}
				else if (e.Y > rangeArea.Bottom - (memberHeight * 2))
				{
					autoScrollChange = Math.Max(0, rangeEnd - (verticalScrollBar.Value + verticalScrollBar.LargeChange) + 2);
					if (!autoScrollEnabled)
					{
						startAutoScroll(AutoScrollDirection.Positive);
					}
				}
				else
				{
					if (autoScrollEnabled)
					{
						stopAutoScroll();
					}
				}

				return;
			}

			// Each command row's hover flag changes only when the pointer enters or leaves its
			// rectangle, and only then is the row repainted.
			if (selectAll.Rectangle.Contains(e.Location))
			{
				if (!selectAll.Active)
				{
					selectAll.Active = true;
					Invalidate(selectAll.Rectangle);
				}
			}
			else if (selectAll.Active)
			{
				selectAll.Active = false;
				Invalidate(selectAll.Rectangle);
			}
			if (clearAll.Rectangle.Contains(e.Location))
			{
				if (!clearAll.Active)
				{
					clearAll.Active = true;
					Invalidate(clearAll.Rectangle);
				}
			}
			else if (clearAll.Active)
			{
				clearAll.Active = false;
				Invalidate(clearAll.Rectangle);
			}
			if (invertSelection.Rectangle.Contains(e.Location))
			{
				if (!invertSelection.Active)
				{
					invertSelection.Active = true;
					Invalidate(invertSelection.Rectangle);
				}
			}
			else if (invertSelection.Active)
			{
				invertSelection.Active = false;
				Invalidate(invertSelection.Rectangle);
			}
			if (selectActive.Rectangle.Contains(e.Location))
			{
				if (!selectActive.Active)
				{
					selectActive.Active = true;
					Invalidate(selectActive.Rectangle);
				}
			}
			else if (selectActive.Active)
			{
				selectActive.Active = false;
				Invalidate(selectActive.Rectangle);
			}

			updateActiveMember(e.X, e.Y);

			if (mouseDragMember)
			{
				// Member drag: the new row is clamped into visibleMembers. Rows between the start
				// row and the pointer get the drag's action, and rows the drag leaves get their
				// pre-drag state back from selectedMembersBeforeDrag. The four cases cover growing
				// away from the start on either side and shrinking back toward it.
				int index = valueFromDrag(dragMemberStartIndex, scrollBeforeDrag, mouseCoordBeforeDrag, e.Location);
				if (index < 0)
				{
					index = 0;
				}
				else if (index >= visibleMembers.Count)
				{
					index = visibleMembers.Count - 1;
				}

				if (index == dragMemberBoundryIndex) { return; }

				// Example: with start 5 and boundary 5, moving the pointer to row 8 applies the
				// action to rows 6, 7 and 8. Moving back to row 6 then takes the shrinking branch
				// and restores rows 7 and 8.
				if (dragMemberBoundryIndex >= dragMemberStartIndex && index >= dragMemberBoundryIndex)
				{
					for (int i = dragMemberBoundryIndex + 1; i <= index; i++)
					{
						if (includeOnMemberDrag) { includeMemberInField(visibleMembers[i]); }
						else { excludeMemberInField(visibleMembers[i]); }
					}
				}
				else if (dragMemberBoundryIndex <= dragMemberStartIndex && index <= dragMemberBoundryIndex)
				{
					for (int i = index; i <= dragMemberBoundryIndex - 1; i++)
					{
						if (includeOnMemberDrag) { includeMemberInField(visibleMembers[i]); }
						else { excludeMemberInField(visibleMembers[i]); }
					}
				}
				else if (dragMemberBoundryIndex > dragMemberStartIndex && index < dragMemberBoundryIndex)
				{
					for (int i = index + 1; i <= dragMemberBoundryIndex; i++)
					{
						if (i != dragMemberStartIndex)
						{
							if (selectedMembersBeforeDrag[visibleMembers[i].Index])
							{
								field.IncludeMember(visibleMembers[i].Index);
							}
							else
							{
								field.ExcludeMember(visibleMembers[i].Index);
							}
						}
					}
				}
				else if (dragMemberBoundryIndex < dragMemberStartIndex && index > dragMemberBoundryIndex)
				{
					for (int i = dragMemberBoundryIndex; i <= index - 1; i++)
					{
						if (i != dragMemberStartIndex)
						{
							if (selectedMembersBeforeDrag[visibleMembers[i].Index])
							{
								field.IncludeMember(visibleMembers[i].Index);
							}
							else
							{
								field.ExcludeMember(visibleMembers[i].Index);
							}
						}
					}
				}

				// When the pointer crosses over the start row, the side that was covered is
				// restored in full, and the new side, from the pointer up to the start, gets the
				// action.
				if (dragMemberBoundryIndex > dragMemberStartIndex && index < dragMemberStartIndex)
				{
					for (int i = dragMemberStartIndex + 1; i <= dragMemberBoundryIndex; i++)
					{
						if (selectedMembersBeforeDrag[visibleMembers[i].Index])
						{
							field.IncludeMember(visibleMembers[i].Index);
						}
						else
						{
							field.ExcludeMember(visibleMembers[i].Index);
						}
					}
					for (int i = index; i < dragMemberStartIndex; i++)
					{
						if (includeOnMemberDrag) { includeMemberInField(visibleMembers[i]); }
						else { excludeMemberInField(visibleMembers[i]); }
					}
				}
				else if (dragMemberBoundryIndex < dragMemberStartIndex && index > dragMemberStartIndex)
				{
					for (int i = dragMemberBoundryIndex; i < dragMemberStartIndex; i++)
					{
						if (selectedMembersBeforeDrag[visibleMembers[i].Index])
						{
							field.IncludeMember(visibleMembers[i].Index);
						}
						else
						{
							field.ExcludeMember(visibleMembers[i].Index);
						}
					}
					for (int i = dragMemberStartIndex + 1; i <= index; i++)
					{
						if (includeOnMemberDrag) { includeMemberInField(visibleMembers[i]); }
						else { excludeMemberInField(visibleMembers[i]); }
					}
				}

				dragMemberBoundryIndex = index;

				return;
			}

			// No press on a row is pending, so there is no drag to start.
			if (dragMemberStartIndex == -1) return;

			int moveCoord = valueFromDrag(dragMemberStartIndex, scrollBeforeDrag, mouseCoordBeforeDrag, e.Location);

			// A press becomes a drag only once the pointer has moved at least one row; until then,
			// releasing the button is a plain click. The start row gets the action at once and the
			// keyboard cursor is cleared.
			if (dragMemberStartIndex != moveCoord)
			{
				mouseDragMember = true;
				// A snapshot of the inclusion flags is taken before anything changes, so rows can
				// be restored when the drag shrinks back. selectedMembers is indexed by member
				// Index, and the snapshot is read the same way.
				selectedMembersBeforeDrag = (bool[])selectedMembers.Clone();

				if (includeOnMemberDrag)
				{
					includeMemberInField(visibleMembers[dragMemberStartIndex]);
				}
				else
				{
					excludeMemberInField(visibleMembers[dragMemberStartIndex]);
				}

				deselectCurrentMember();
			}
		}

		private void FilterFieldMemberPanel_MouseEnter(object sender, EventArgs e)
		{

		}

		private void FilterFieldMemberPanel_Click(object sender, MouseEventArgs e)
		{
		}

		/// <summary>
		/// The order of a release matters: drag state is cleared first, a member drag or range drag
		/// ends without being treated as a click, and only a plain left click reaches the command
		/// rows and the list rows. Errors are reported through ErrorCatcher.
		/// </summary>
		private void FilterFieldMemberPanel_MouseUp(object sender, MouseEventArgs e)
		{
			try
			{
				if (autoScrollEnabled)
				{
					stopAutoScroll();
				}
				dragMemberStartIndex = -1;
				dragMemberBoundryIndex = -1;
				selectedMembersBeforeDrag = null;

				if (mouseDragMember)
				{
					mouseDragMember = false;
					return;
				}
				else if (dragRangeHandleBottom || dragRangeHandleTop)
				{
					if (dragRangeHandleBottom)
					{
						dragRangeHandleBottom = false;
						// After a handle drag the list scrolls so that the moved handle's row is
						// on screen. Example: Value 0, LargeChange 10 and rangeEnd 15 set Value to
						// 6, showing rows 6 to 15.
						if (rangeEnd < verticalScrollBar.Value)
						{
							verticalScrollBar.Value = rangeEnd;
						}
						else if (rangeEnd > verticalScrollBar.Value + verticalScrollBar.LargeChange)
						{
							verticalScrollBar.Value = rangeEnd - verticalScrollBar.LargeChange + 1;
						}
					}
					if (dragRangeHandleTop)
					{
						dragRangeHandleTop = false;
						if (rangeStart < verticalScrollBar.Value)
						{
							verticalScrollBar.Value = rangeStart;
						}
						else if (rangeStart > verticalScrollBar.Value + verticalScrollBar.LargeChange)
						{
							verticalScrollBar.Value = rangeStart - verticalScrollBar.LargeChange + 1;
						}
					}
					if (autoScrollEnabled)
					{
						stopAutoScroll();
					}
					// Reset so that the next handle drag fills its range again on its first move.
					rangeFilledOnDrag = false;
					valueBeforeDrag = -1;
					scrollBeforeDrag = -1;
					return;
				}

				if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
				{
					if (selectAll.Rectangle.Contains(e.Location))
					{
						includeAllMembers();
						return;
					}
					else if (clearAll.Rectangle.Contains(e.Location))
					{
						excludeAllMembers();
						return;
					}
					else if (invertSelection.Rectangle.Contains(e.Location))
					{
						invertMemberSelection();
						return;
					}
					else if (selectActive.Rectangle.Contains(e.Location))
					{
						selectAllActive();
						return;
					}

                    // A click below the last row gives an index past the end and is ignored.
                    int index = getIndexAt(e.X, e.Y);

					if (index == -1 || index >= visibleMembers.Count)
					{
						return;
					}

					FilterFieldMember hit = visibleMembers[index];

					// Alt-click makes the clicked member the only included one, and a plain click
					// toggles it. Alt-click includes the member without the license check that
					// toggling applies.
					if ((ModifierKeys & Keys.Alt) == (Keys.Alt))
					{
						field.ExcludeAll();
						includeMemberInField(hit);
					}
					else
					{
						toggleMemberInField(hit);
					}

					// The clicked row also becomes the keyboard cursor.
					selectMember(index);
				}
			}
			catch (Exception ex)
			{
				ErrorCatcher.FeedBackException(ex);
			}

		}

		private void FilterFieldMemberPanel_MouseDown(object sender, MouseEventArgs e)
		{
			this.Focus();// Guard against that the focus has been lost outside the parent control
			if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
			{
				// Handles are tested before rows, so a press on a handle starts a range drag. Both
				// handle cases store the start position, scroll offset and pointer for
				// valueFromDrag.
				if (useRange && rangeVisible)
				{
					if (drawRangeHandleTop && rangeHandleTop.Contains(e.Location))
					{
						dragRangeHandleTop = true;
						rangeFilledOnDrag = false;
						valueBeforeDrag = rangeStart;
						boundryValue = rangeStart;
						scrollBeforeDrag = verticalScrollBar.Value;
						mouseCoordBeforeDrag = e.Location;
						return;
					}
					if (drawRangeHandleBottom && rangeHandleBottom.Contains(e.Location))
					{
						dragRangeHandleBottom = true;
						rangeFilledOnDrag = false;
						valueBeforeDrag = rangeEnd;
						boundryValue = rangeEnd;
						scrollBeforeDrag = verticalScrollBar.Value;
						mouseCoordBeforeDrag = e.Location;
						return;
					}
				}

				// A press on a row only records a possible drag. The drag's action is the opposite
				// of the row's current state, so dragging from an excluded row includes and
				// dragging from an included row excludes. A press outside the rows sets the start
				// to -1.
				int index = getIndexAt(e.X, e.Y);
				dragMemberStartIndex = index;

				if (dragMemberStartIndex >= 0 && dragMemberStartIndex < visibleMembers.Count)
				{
					FilterFieldMember hit = visibleMembers[dragMemberStartIndex];

					dragMemberBoundryIndex = dragMemberStartIndex;
					scrollBeforeDrag = verticalScrollBar.Value;
					mouseCoordBeforeDrag = e.Location;
					includeOnMemberDrag = !field.IsMemberIncluded(hit.Index);
				}
				else
					dragMemberStartIndex = -1;
			}
		}

		/// <summary>
		/// Handles navigation keys and marks each consumed key Handled and SuppressKeyPress. Plain
		/// arrows and paging keys move the cursor in visibleMembers, and Shift with an arrow moves
		/// among the command rows. Space, Tab and Escape are claimed here, and their actions happen
		/// in OnKeyUp or through events. Only keys left unsuppressed are passed to KeyIsDown.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			suppressKeyPress = e.SuppressKeyPress;

			bool movedMemberSelected = false;

			// The first Alt press switches the command rows to Visible mode when a quick-find
			// filter is active; OnKeyUp or OnLostFocus switches them back.
			if (e.Alt && !altKeyDown)
			{
				if (activeFilter)
				{
					setSelectionButtonMode(SelectionMode.Visible);
				}
				e.Handled = true;
				e.SuppressKeyPress = true;
				suppressKeyPress = true;
				altKeyDown = true;
			}

			if (e.KeyCode == Keys.Down)
			{
				if (e.Modifiers == 0)
				{
					if (selectedIndex + 1 < visibleMembers.Count)
					{
						selectMember(selectedIndex + 1);
						e.Handled = true;
						e.SuppressKeyPress = true;
						suppressKeyPress = true;
						movedMemberSelected = true;
					}
				}
				else if (e.Shift)
				{
					// Shift+Down picks the first command row when none is chosen, then each next
					// one, and stays on the last. The repaint area runs from the old row's top
					// with a height equal to the new row's Bottom, which covers both rows.
					e.SuppressKeyPress = true;
					if (selectedSelector == null)
					{
						selectedSelector = selectors[0];
						selectedSelector.Selected = true;
						Invalidate(selectedSelector.Rectangle);
					}
					else
					{
						for (int i = 0; i < selectors.Count - 1; i++)
						{
							if (selectors[i] == selectedSelector)
							{
								selectedSelector.Selected = false;
								selectedSelector = selectors[i + 1];
								selectedSelector.Selected = true;
								Invalidate(new Rectangle(selectors[i].Rectangle.Left, selectors[i].Rectangle.Top, selectors[i].Rectangle.Width, selectedSelector.Rectangle.Bottom));
								break;
							}
						}
					}
				}
			}
			if (e.KeyCode == Keys.Up)
			{
				if (e.Modifiers == 0)
				{
					if (selectedIndex - 1 >= 0)
					{
						selectMember(selectedIndex - 1);
						e.Handled = true;
						e.SuppressKeyPress = true;
						suppressKeyPress = true;
						movedMemberSelected = true;
					}
					else if (selectedIndex == 0)
					{
						// Up on the first row removes the cursor; the key is not suppressed here,
						// so it is also passed to KeyIsDown.
						deselectCurrentMember();
					}
				}
				else if (e.Shift)
				{
					e.SuppressKeyPress = true;
					// Shift+Up moves to the previous command row; from the first one it leaves the
					// command rows and raises FocusQuickFind.
					for (int i = 0; i < selectors.Count; i++)
					{
						if (selectors[i] == selectedSelector)
						{
							// get next up
							if (i > 0)
							{
								selectedSelector.Selected = false;
								selectedSelector = selectors[i - 1];
								selectedSelector.Selected = true;
								Invalidate(new Rectangle(selectedSelector.Rectangle.Left, selectedSelector.Rectangle.Top, selectedSelector.Rectangle.Width, selectors[i].Rectangle.Bottom));
								break;
							}
							else
							{
								selectedSelector.Selected = false;
								Invalidate(selectedSelector.Rectangle);

								selectedSelector = null;

								if (FocusQuickFind != null)
								{
									FocusQuickFind();
								}

								break;
							}
						}
					}
				}
			}

			if (e.KeyCode == Keys.Next)
			{

				// Page Down jumps one page, clamped to the last row. With no cursor (index -1) and
				// LargeChange 10 it selects row 9.
				if (selectedIndex + verticalScrollBar.LargeChange < visibleMembers.Count)
				{
					selectMember(selectedIndex + verticalScrollBar.LargeChange);
				}
				else
				{
					selectMember(visibleMembers.Count - 1);
				}
				e.Handled = true;
				e.SuppressKeyPress = true;
				suppressKeyPress = true;
				movedMemberSelected = true;
			}
			if (e.KeyCode == Keys.Prior)
			{
				if (selectedIndex - verticalScrollBar.LargeChange >= 0)
				{
					selectMember(selectedIndex - verticalScrollBar.LargeChange);
				}
				else
				{
					selectMember(0);
				}
				e.Handled = true;
				e.SuppressKeyPress = true;
				suppressKeyPress = true;
				movedMemberSelected = true;
			}
			if (e.KeyCode == Keys.Home)
			{
				selectMember(0);
				e.Handled = true;
				e.SuppressKeyPress = true;
				suppressKeyPress = true;
				movedMemberSelected = true;
			}
			if (e.KeyCode == Keys.End)
			{
				selectMember(visibleMembers.Count - 1);
				e.Handled = true;
				e.SuppressKeyPress = true;
				suppressKeyPress = true;
				movedMemberSelected = true;
			}
			// Space is consumed here and acts on key up, so the character does not reach
			// OnKeyPress.
			if (e.KeyCode == Keys.Space)
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
				suppressKeyPress = true;
			}
			if (e.KeyCode == Keys.Tab)
			{
				if (FilterSelectNext != null)
				{
					FilterSelectNext(-1);
				}
				e.Handled = true;
				e.SuppressKeyPress = true;
				suppressKeyPress = true;
			}

			// Escape blocks OnKeyPress but leaves e.SuppressKeyPress false, so it is still passed
			// to KeyIsDown.
			if (e.KeyCode == Keys.Escape)
			{
				e.Handled = true;
				suppressKeyPress = true;
			}

			// Keeps the cursor on screen after a move. Example: with Value 0 and LargeChange 10,
			// moving the cursor to row 10 sets Value to 1; moving the cursor above Value scrolls
			// up to it.
			if ((selectedIndex != -1) && movedMemberSelected)
			{
				if (verticalScrollBar.Value + verticalScrollBar.LargeChange <= selectedIndex)
				{
					verticalScrollBar.Value = selectedIndex - verticalScrollBar.LargeChange + 1;
				}
				if (verticalScrollBar.Value > selectedIndex)
				{
					verticalScrollBar.Value = selectedIndex;
				}
			}

			if ((!e.SuppressKeyPress) && (KeyIsDown != null))
			{
				KeyIsDown(e);
			}

		}

		/// <summary>
		/// Drops the character when OnKeyDown consumed its key; otherwise passes it to
		/// KeyIsPressed.
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (suppressKeyPress) { return; }
			if (KeyIsPressed != null)
			{
				KeyIsPressed(e);
			}
		}

		protected override bool IsInputChar(char charCode)
		{
			return base.IsInputChar(charCode);
		}

		/// <summary>
		/// Releasing Alt restores All mode and ends the handling of that key up. Space toggles the
		/// cursor row. Return acts on the cursor row according to the modifiers held at that
		/// moment, or runs the chosen command row.
		/// </summary>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			if ((!e.Alt) && altKeyDown)
			{
				setSelectionButtonMode(SelectionMode.All);
				e.Handled = true;
				e.SuppressKeyPress = true;
				altKeyDown = false;
				return;
			}
			if (e.KeyCode == Keys.Space)
			{
				if (selectedMember != null) { toggleMemberInField(selectedMember); }
			}
			if (e.KeyCode == Keys.Return)
			{
				if (selectedMember != null)
				{
					if (ModifierKeys == Keys.None)
					{
						toggleMemberInField(selectedMember);
					}
					else if (ModifierKeys == Keys.Control)
					{
						// Ctrl+Return excludes all members and then toggles the cursor row, if its
						// license allows. Shift+Return toggles every visible row, and
						// Ctrl+Shift+Return first calls ExcludeAll and then toggles every visible
						// row.
						field.ExcludeAll();
						toggleMemberInField(selectedMember);
					}
					else if (ModifierKeys == Keys.Shift)
					{
						for (int i = 0; i < visibleMembers.Count; i++)
						{
							toggleMemberInField(visibleMembers[i]);
						}
					}
					else if (ModifierKeys == (Keys.Control | Keys.Shift))
					{
						field.ExcludeAll();
						for (int i = 0; i < visibleMembers.Count; i++)
						{
							toggleMemberInField(visibleMembers[i]);
						}
					}
				}
				else if (selectedSelector != null)
				{
					if (selectedSelector == selectAll)
					{
						includeAllMembers();
						return;
					}
					else if (selectedSelector == clearAll)
					{
						excludeAllMembers();
						return;
					}
					else if (selectedSelector == invertSelection)
					{
						invertMemberSelection();
						return;
					}
					else if (selectedSelector == selectActive)
					{
						selectAllActive();
						return;
					}
				}
			}

			// Any key released without Shift ends command-row selection and hands focus back
			// through FocusQuickFind; Return on a command row returns earlier and keeps that row
			// chosen.
			if (!e.Shift)
			{
				if (selectedSelector != null)
				{
					selectedSelector.Selected = false;
					Invalidate(selectedSelector.Rectangle);
					selectedSelector = null;

					if (FocusQuickFind != null)
					{
						FocusQuickFind();
					}
				}
			}
		}

		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
		}

		/// <summary>
		/// Tab, Up and Down, with or without Shift, and Shift+Alt+Return are taken here before
		/// dialog navigation can use them. They are passed to OnKeyDown with keyData, so the
		/// modifiers are kept, and reported as handled.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			switch (keyData)
			{
				case Keys.Tab:
					OnKeyDown(new KeyEventArgs(keyData));
					return true;
				case Keys.Return | Keys.Shift | Keys.Alt:
					OnKeyDown(new KeyEventArgs(keyData));
					return true;
				case Keys.Down | Keys.Shift:
					OnKeyDown(new KeyEventArgs(keyData));
					return true;
				case Keys.Up | Keys.Shift:
					OnKeyDown(new KeyEventArgs(keyData));
					return true;
				case Keys.Down:
					OnKeyDown(new KeyEventArgs(keyData));
					return true;
				case Keys.Up:
					OnKeyDown(new KeyEventArgs(keyData));
					return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Losing focus clears the Alt mode and the keyboard cursor, so the state from an Alt press
		/// does not stay behind when its release goes to another control.
		/// </summary>
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			altKeyDown = false;
			if (activeFilter)
			{
				setSelectionButtonMode(SelectionMode.All);
			}
			deselectCurrentMember();
		}

		/// <summary>
		/// Acts on the first visible row with the same modifier rules as Return in OnKeyUp; does
		/// nothing when no row is visible.
		/// </summary>
		internal void OnFilterSelection()
		{
			if (visibleMembers.Count > 0)
			{
				if (ModifierKeys == Keys.None)
				{
					toggleMemberInField(visibleMembers[0]);
				}
				else if (ModifierKeys == Keys.Control)
				{
					field.ExcludeAll();
					toggleMemberInField(visibleMembers[0]);
				}
				else if (ModifierKeys == Keys.Shift)
				{
					for (int i = 0; i < visibleMembers.Count; i++)
					{
						toggleMemberInField(visibleMembers[i]);
					}
				}
				else if (ModifierKeys == (Keys.Control | Keys.Shift))
				{
					field.ExcludeAll();
					for (int i = 0; i < visibleMembers.Count; i++)
					{
						toggleMemberInField(visibleMembers[i]);
					}
				}
			}

		}

		/// <summary>
		/// Applies a new quick-find state: the cursor is cleared, the list scrolls to the top and
		/// visibleMembers is rebuilt. With a filter, the dragger is hidden and the match count is
		/// written back to quickFind. Without one, the dragger shows again only under default
		/// sorting. In both cases the command rows return to All mode.
		/// </summary>
		internal void OnFilterChanged(QuickFind quickFind, bool filterActive)
		{
			activeFilter = quickFind.ActiveFilter;
			deselectCurrentMember();
			verticalScrollBar.Value = verticalScrollBar.Minimum;
			if (quickFind.ActiveFilter)
			{
				rangeVisible = false;
				setSelectionButtonMode(SelectionMode.All);
				updateFilteredList(quickFind);
				quickFind.FilterMatch = visibleMembers.Count;
			}
			else
			{
				if (field.Sorting.Type == SortingType.Default)
				{
					rangeVisible = true;
				}
				setSelectionButtonMode(SelectionMode.All);
				updateStandardList();
			}
			// Maximum is set to the new row count before OnSizeChanged and Update run.
			verticalScrollBar.Maximum = visibleMembers.Count;
			OnSizeChanged(null);
			Update();
		}

		private void horizontalScrollBar_OnScrollBarChanged(ScrollBar.ScrollBar scrollBar)
		{
		}

		/// <summary>
		/// During any drag, the last mouse move is replayed at the current pointer position, so the
		/// drag follows the rows that scrolled under it.
		/// </summary>
		private void verticalScrollBar_OnScrollBarChanged(ScrollBar.ScrollBar scrollBar)
		{
			Point mouse = this.PointToClient(System.Windows.Forms.Control.MousePosition);

			if (dragRangeHandleTop || dragRangeHandleBottom || mouseDragMember)
			{
				FilterFieldMemberPanel_MouseMove(this, new MouseEventArgs(MouseButtons.None, 0, mouse.X, mouse.Y, 0));
			}

			updateActiveMember(mouse.X, mouse.Y);

			UpdateListArea();

		}

		private void field_SplitFieldChanged(SplitItem source, SplitFieldChangedArgs args)
		{
			// Only events from the current field are used, and the index must be below the member
			// count.
			if (source == null || source != field || allMembers == null || allMembers.Count <= args.MemberAffectedIndex) { return; }
			// Index -1 signals a change to the whole field: a new sorting, or all members included
			// or excluded. Other negative values are ignored.
			if (args.MemberAffectedIndex < 0)
			{
				if (args.MemberAffectedIndex == -1)
				{

					switch (args.Type)
					{
						// Visible rows are re-sorted in place. The dragger is shown only under
						// default sorting and without a filter, because it places its handles by
						// original index.
						case SplitFieldChangedType.SortingChanged:
							sortMembers(visibleMembers, field.Sorting);
							switch (field.Sorting.Type)
							{
								case SortingType.Default:
									if (!activeFilter)
									{
										rangeVisible = true;
									}
									break;
								case SortingType.DefaultDescending:
									rangeVisible = false;
									break;
								default:
									rangeVisible = false;
									break;
							}

							measureMembers();
							break;
						case SplitFieldChangedType.MemberIncluded:
							includeAllMembersInGui();
							break;
						case SplitFieldChangedType.MemberExcluded:
							excludeAllMembersInGui();
							break;
					}
					Invalidate();
				}
				return;
			}
			// A non-negative index updates that single member's flag and the range.
			switch (args.Type)
			{
				case SplitFieldChangedType.MemberIncluded:
					includeMemberInGui(args.MemberAffectedIndex);
					break;
				case SplitFieldChangedType.MemberExcluded:
					excludeMemberInGui(args.MemberAffectedIndex);
					break;
			}
		}

		/// <summary>
		/// Lets another control forward keys to this panel; Down also moves focus here.
		/// </summary>
		internal void OnKeyIsDown(KeyEventArgs args)
		{
			if (args.KeyCode == Keys.Down)
			{
				this.Focus();
			}

			OnKeyDown(args);
		}

		internal void OnKeyIsUp(KeyEventArgs args)
		{
			OnKeyUp(args);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			e.Graphics.Clear(Color.Red);
		}

		/// <summary>
		/// Paints the command rows, then the Calculating text in place of the fourth row while a
		/// result is pending, then the range dragger when shown, and finally the rows. The range
		/// track is tiled. The part between the handles uses the active image when the included
		/// members are unbroken and the inactive image otherwise.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics gfx = e.Graphics;
			gfx.Clear(BackColor);
			selectAll.Paint(gfx);
			clearAll.Paint(gfx);
			invertSelection.Paint(gfx);
			if (saaCalulating)
			{
				gfx.DrawString(
					"Calculating...", 
					GeneralDesign.Instance.DefaultText.Font, 
					GeneralDesign.Instance.DefaultText.Brush, 
					3.0f, 55);
			}
			else
			{
				selectActive.Paint(gfx);
			}
			if (useRange && rangeVisible)
			{
				gfx.DrawImage(design.Images.RangeTrackMiddle, rangeTrack, 0, 0
					, design.Images.RangeTrackMiddle.Width, design.Images.RangeTrackMiddle.Height
					, GraphicsUnit.Pixel, GeneralDesign.Instance.ImageAttributesTile);
				if (drawTrackTop)
				{
					gfx.DrawImage(design.Images.RangeTrackTop, rangeTrack.X, rangeTrack.Y - 3, design.Images.RangeTrackTop.Width, design.Images.RangeTrackTop.Height);
				}
				if (drawTrackBottom)
				{
					gfx.DrawImage(design.Images.RangeTrackBottom, rangeTrack.X, rangeTrack.Bottom, design.Images.RangeTrackBottom.Width, design.Images.RangeTrackBottom.Height);
				}
				if (drawRangeTrackActive)
				{
					if (rangeFilled)
					{
						gfx.DrawImage(design.Images.RangeTrackActive, rangeTrackActive, 0, 0
							, design.Images.RangeTrackActive.Width, design.Images.RangeTrackActive.Height
							, GraphicsUnit.Pixel, GeneralDesign.Instance.ImageAttributesTile);
					}
					else
					{
						gfx.DrawImage(design.Images.RangeTrackInactive, rangeTrackActive, 0, 0
							, design.Images.RangeTrackActive.Width, design.Images.RangeTrackActive.Height
							, GraphicsUnit.Pixel, GeneralDesign.Instance.ImageAttributesTile);
					}
				}
				if (drawRangeHandleTop)
				{
					if (rangeFilled)
					{
						gfx.DrawImage(design.Images.RangeHandleTop.Image, rangeHandleTop);
					}
					else
					{
						gfx.DrawImage(design.Images.RangeHandleTop.Image, rangeHandleTop);
					}
				}
				if (drawRangeHandleBottom)
				{
					if (rangeFilled)
					{
						gfx.DrawImage(design.Images.RangeHandleBottom.Image, rangeHandleBottom);
					}
					else
					{
						gfx.DrawImage(design.Images.RangeHandleBottom.Image, rangeHandleBottom);
					}
				}
			}
			paintMembers(gfx);
		}

		/// <summary>
		/// Starts at the first scrolled row and stops after the first row that reaches past
		/// listArea's bottom; that partly hidden row is still painted. Each row's check state is
		/// read from selectedMembers by its original Index.
		/// </summary>
		private void paintMembers(Graphics g)
		{
			if (visibleMembers == null || visibleMembers.Count == 0)
			{
				return;
			}

			for (int i = verticalScrollBar.Value; i < visibleMembers.Count; i++)
			{
				visibleMembers[i].Paint(g, selectedMembers[visibleMembers[i].Index]);
				if (listArea.Y + listArea.Height < visibleMembers[i].Y + visibleMembers[i].Height)
				{
					break;
				}
			}
		}

		/// <summary>
		/// Four command rows of 18 pixels fill the top 72 pixels, and the list starts one pixel
		/// below them. The scroll bar is measured before the dragger and the rows, which read its
		/// Visible, Value and LargeChange.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs levent)
		{
			selectAll.Rectangle = new Rectangle(0, 0, Width, 18);
			clearAll.Rectangle = new Rectangle(0, 18, Width, 18);
			invertSelection.Rectangle = new Rectangle(0, 36, Width, 18);
			selectActive.Rectangle = new Rectangle(0, 54, Width, 18);
			listArea = new Rectangle(0, 72 + 1, Width, Height - 72);
			measureVerticalScrollBar();
			measureRangeDragger();
			measureMembers();
			base.OnLayout(levent);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
		}

		/// <summary>
		/// Places rows from the scroll Value down until listArea is filled; rows above keep their
		/// earlier coordinates. The left edge moves 21 pixels for the dragger gutter, and the width
		/// leaves room for the scroll bar. Example: a list width of 200 with the dragger shown
		/// gives X 23 and width 176 before the scroll bar is subtracted.
		/// </summary>
		private void measureMembers()
		{
			if (visibleMembers == null || visibleMembers.Count == 0)
			{
				return;
			}
			Point position;

			position = new Point();
			position.Y = listArea.Y;
			position.X = listArea.X + 2;
			if (useRange && rangeVisible)
			{
				position.X += 21;
			};

			int width;
			width = listArea.Width - 1 - position.X;

			if (verticalScrollBar.Visible)
			{
				width -= verticalScrollBar.Width;
			}

			int height = 0;

			for (int i = verticalScrollBar.Value; i < visibleMembers.Count; i++)
			{
				visibleMembers[i].X = position.X;
				visibleMembers[i].Y = position.Y + height;
				visibleMembers[i].Width = width;
				visibleMembers[i].MeasureText();
				height += visibleMembers[i].Height;
				
				if (listArea.Y + listArea.Height < position.Y + height)
				{
					break;
				}
			}
		}

		private void measureVerticalScrollBar()
		{
			verticalScrollBar.Location = new Point(listArea.X + listArea.Width - verticalScrollBar.Width, listArea.Y);
			// LargeChange is the number of whole rows that fit, and at least SmallChange. Example:
			// a list height of 160 with rows of 16 gives 10. When one page holds every row, the
			// bar is hidden and scrolled to the top.
			int lrgChange = (int)Math.Floor(listArea.Height / (double)memberHeight);
			verticalScrollBar.LargeChange = lrgChange > verticalScrollBar.SmallChange ? lrgChange : verticalScrollBar.SmallChange;
			if (verticalScrollBar.LargeChange >= verticalScrollBar.Maximum) // No need for scrollbars
			{
				verticalScrollBar.Visible = false;
				verticalScrollBar.Value = verticalScrollBar.Minimum;
			}
			else verticalScrollBar.Visible = true;
			verticalScrollBar.Height = listArea.Height;
		}

		/// <summary>
		/// Find the start point used by, for example, the Dimension-Panel
		/// </summary>
		private void findStartPoint()
		{
			// Scrolls to the first included member by index; when no member is included, the loop
			// ends at the member count.
			int i;
			for (i = 0; i < allMembers.Count; i++)
			{
				if (field.IsMemberIncluded(i)) { break; }
			}
			verticalScrollBar.Value = i;
		}

		/// <summary>
		/// measures the area used to select range
		/// </summary>
		private void measureRangeDragger()
		{
			// Lays out the dragger for the current scroll position: a 17-pixel gutter with a
			// 7-pixel track, end caps when the list's first or last row is on screen, two handles
			// placed by rangeStart and rangeEnd relative to Value, and the segment between them
			// clipped to the gutter.
			if (!useRange || !rangeVisible) { return; }
			rangeArea = new Rectangle(0 + 6, listArea.Y, 17, listArea.Height); 
			rangeTrack = new Rectangle(rangeArea.X + 4, rangeArea.Y, 7, rangeArea.Height);
			if (verticalScrollBar.Value + verticalScrollBar.LargeChange >= visibleMembers.Count)
			{
				// When the last row is on screen, the track ends at it. Example: 12 rows, Value 5
				// and memberHeight 16 give (12 - 5) * 16 - 5 = 107 pixels.
				rangeTrack.Height = (visibleMembers.Count - verticalScrollBar.Value) * memberHeight - 3 - 2;
				drawTrackBottom = true;
			}
			else
			{
				drawTrackBottom = false;
			}

			if (verticalScrollBar.Value == 0)
			{
				rangeTrack.Height -= 4;
				rangeTrack.Y += 4;
				drawTrackTop = true;
			}
			else
			{
				drawTrackTop = false;
			}

			// With nothing included, neither the handles nor the segment are drawn.
			if (rangeStart == -1 || rangeEnd == -1)
			{
				drawRangeHandleBottom = false;
				drawRangeHandleTop = false;
				drawRangeTrackActive = false;
				return;
			}
			rangeHandleTop = new Rectangle(rangeArea.X,
						Convert.ToInt32(rangeArea.Y +
						(rangeStart - verticalScrollBar.Value) * memberHeight),
						design.Images.RangeHandleTop.Width, design.Images.RangeHandleTop.Height);
			// A handle is drawn when any part of it overlaps the gutter.
			if (rangeHandleTop.Bottom >= rangeArea.Top && rangeHandleTop.Top <= rangeArea.Bottom)
			{
				drawRangeHandleTop = true;
			}
			else
			{
				drawRangeHandleTop = false;
			}
			rangeHandleBottom = new Rectangle(rangeArea.X,
					Convert.ToInt32(
					rangeArea.Y
					+ 10
					+ (rangeEnd - verticalScrollBar.Value) * memberHeight),
					design.Images.RangeHandleBottom.Width, design.Images.RangeHandleBottom.Height);
			if (rangeHandleBottom.Bottom >= rangeArea.Top && rangeHandleBottom.Top <= rangeArea.Bottom)
			{
				drawRangeHandleBottom = true;
			}
			else
			{
				drawRangeHandleBottom = false;
			}
			if (rangeEnd < verticalScrollBar.Value)
			{
				drawRangeTrackActive = false;
			}
			else if (rangeStart > verticalScrollBar.Value + verticalScrollBar.LargeChange)
			{
				drawRangeTrackActive = false;
			}
			else
			{
				drawRangeTrackActive = true;

				// The segment starts below the top handle and runs to the bottom handle, which
				// sits 10 pixels below its row's top. It is cut at the gutter edge when one end is
				// scrolled out of view.
				rangeTrackActive = new Rectangle(
						rangeTrack.X,
						rangeArea.Y
						+ Convert.ToInt32(
						(rangeStart - verticalScrollBar.Value) * memberHeight
						+ design.Images.RangeHandleTop.Height
						),
						design.Images.RangeTrackActive.Width,
						Convert.ToInt32((rangeEnd - rangeStart) * memberHeight
						+ 10 - design.Images.RangeHandleTop.Height
						));
				if (rangeStart < verticalScrollBar.Value)
				{
					rangeTrackActive.Height -= rangeArea.Y - rangeTrackActive.Y;
					rangeTrackActive.Y = rangeArea.Y;
				}
				else if (rangeEnd >= verticalScrollBar.Value + verticalScrollBar.LargeChange)
				{
					rangeTrackActive.Height -= rangeTrackActive.Bottom - rangeArea.Bottom;
				}
			}

			// The range is filled when the included count equals its width. Example: range 2..5
			// with 4 members included is filled; with 3 included there is a gap.
			if (rangeEnd - rangeStart + 1 == numberOfSelectedMembers)
			{
				rangeFilled = true;
			}
			else
			{
				rangeFilled = false;
			}
		}

		/// <summary>
		/// Called after the member list or the scroll position changes. It takes the row height
		/// from the first visible row, or 0 when the list is empty, then remeasures the scroll bar,
		/// the dragger and the rows in that order, and repaints the list at once with Update.
		/// </summary>
		internal void UpdateListArea()
		{
			if (visibleMembers == null || visibleMembers.Count == 0)
			{
				memberHeight = 0;
			}
			else
			{
				visibleMembers[0].MeasureText();
				memberHeight = visibleMembers[0].Height;
			}
			measureVerticalScrollBar();
			measureRangeDragger();
			measureMembers();
			Invalidate(listArea);
			Update();
		}
	}
}
