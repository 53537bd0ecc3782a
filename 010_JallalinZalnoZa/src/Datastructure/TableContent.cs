/*
 * Holds the pivot table's view model: a column and a row TableViewDimension of header members, the
 * leaf members along each axis, and the data cells stored per leaf row.
 * RefreshTable(ResultDataTable) rebuilds all of it under the write lock through readDimension,
 * fills each leaf row's Cells so that Cells[x] belongs to leaf column x, resets the selection and
 * then raises Changed. Selection is kept as committed rectangles plus a current rectangle, beside
 * live and committed count, sum, min and max values; the selection queries map selected leaf
 * indexes back to header members. MoveCol and MoveRow reorder a member's leaf range together with
 * its cells, and GetMatrix flattens headers, labels and values into one grid.
 */
using System;
using System.Collections.Generic;
using Jallalin.ZalnoZa.DataView;
using Jallalin.ZalnoZa.Datastructure.Data;
using Jallalin.ZalnoZa.Gui;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Properties;
using Jallalin.ZalnoZa.ThreadSafety;
using WelleLia.CubeBrowser.Data;

namespace Jallalin.ZalnoZa.Datastructure
{
	internal class TableContent
	{
		/// <summary>
		/// Supplies the measure list (Datas) that picks each cell's measure, and the Cols and Rows
		/// field lists that readDimension checks against the incoming axes.
		/// </summary>
		private DataManager manager;

		#region CONSTRUCTOR

		/// <summary>
		/// ResetSelection runs here so CurrentSelectionRect starts as an empty Rect instead of
		/// null.
		/// </summary>
		public TableContent(DataManager manager)
		{
			this.manager = manager;
			ResetSelection();
		}

		private void LeafColMembers_MemberRemoved(TableViewMemberList source, TableViewMember added)
		{
		}

		private void LeafColMembers_MemberAdded(TableViewMemberList source, TableViewMember added)
		{
		}

		private void LeafRowMembers_MemberRemoved(TableViewMemberList source, TableViewMember added)
		{
		}

		private void LeafRowMembers_MemberAdded(TableViewMemberList source, TableViewMember added)
		{
		}
		#endregion

		#region Events
		/// <summary>
		/// x is the cell's index within its leaf row and y is the leaf row's index.
		/// </summary>
		public delegate void DataCellHandler(TableViewDataCell dc, Coord coord);

		public event TableContentChangedHandler Changed;
		public event TableContentSelectionChanged SelectionChanged;
		public event TableContentRequestRecalculationHandler RequestRecalculation;
		#endregion

		#region Locker management
		/// <summary>
		/// RefreshTable holds this lock for writing while it rebuilds dimensions and cells; the
		/// setter lets another object supply the lock instance.
		/// </summary>
		private ReadWriteResourceLock locker = new ReadWriteResourceLock("TableContent Locker");
		public ReadWriteResourceLock Locker { get { return locker; } set { locker = value; } }
		private ReadWriteResourceLock refreshLocker = new ReadWriteResourceLock("TableContent RefreshLocker");
		#endregion

		#region PROPERTIES
		/// <summary>
		/// Default of 100 is used only as long as nothing assigns FixedCellWidth.
		/// </summary>
		private int fixedCellWidth = 100;
		public int FixedCellWidth { get { return fixedCellWidth; } set { fixedCellWidth = value; } }

		private int cellWidth;
		private bool useFixedCellWidth = false;
		public bool UseFixedCellWidth { get { return useFixedCellWidth; } set { useFixedCellWidth = value; } }

		private Rect currentSelectionRect = null;
		public Rect CurrentSelectionRect
		{
			get { return currentSelectionRect; }
			// Raises SelectionChanged only when Equals reports a different rectangle; MoveCol,
			// MoveRow and ResetSelection assign the field directly and raise nothing.
			set
			{
				if(!value.Equals(currentSelectionRect))
				{
					currentSelectionRect = value;
					if(SelectionChanged != null)
						SelectionChanged();
				}
			}
		}

		private bool refreshing = false;
		public bool Refreshing { get { return refreshing; } }

		private bool drawingToEmbeddedChartExport = false;
		public bool DrawingToEmbeddedChartExport { get { return drawingToEmbeddedChartExport; } set { drawingToEmbeddedChartExport = value; } }

		/// <summary>
		/// Committed rectangles only; the current one stays in currentSelectionRect until
		/// SaveCurrentSelectionRectangle appends it.
		/// </summary>
		private List<Rect> selectionRectangles = new List<Rect>();
		public List<Rect> SelectionRectangles { get { return selectionRectangles; } }

		// a list containing the members that are active per row
		// the list will contain a List<MemberField> per index of the column dimension
		private List<List<MemberField>> rowActiveMembers = new List<List<MemberField>>();
		// a list containing the members that are active per column
		// the list will contain a List<MemberField> per index of the row dimension
		private List<List<MemberField>> colActiveMembers = new List<List<MemberField>>();

		/// <summary>
		/// Totals flags start from the Table.Default settings and can then be changed per table.
		/// </summary>
		private bool showTotalsRows = Table.Default.ShowTotalsRows;
		public bool ShowTotalsRows { get { return showTotalsRows; } set { showTotalsRows = value; } }
		private bool showTotalsCols = Table.Default.ShowTotalsCols;
		public bool ShowTotalsCols { get { return showTotalsCols; } set { showTotalsCols = value; } }
		private bool showSubTotalsRows = Table.Default.ShowSubTotalsRows;
		public bool ShowSubTotalsRows { get { return showSubTotalsRows; } set { showSubTotalsRows = value; } }
		private bool showSubTotalsCols = Table.Default.ShowSubTotalsCols;
		public bool ShowSubTotalsCols { get { return showSubTotalsCols; } set { showSubTotalsCols = value; } }

		public Coord Pivot { get { return pivot; } set { pivot = value; } }

		private Coord pivot = new Coord();

		/// <summary>
		/// The Committed values are the copies SaveCurrentSelectionRectangle takes of the live
		/// values below and ClearSelectionRectangles resets.
		/// </summary>
		private int committedNumericCount = 0;
		public int CommittedNumericCount { get { return committedNumericCount; } set { committedNumericCount = value; } }

		private decimal committedSelectedSum = 0m;
		public decimal CommittedSelectedSum { get { return committedSelectedSum; } set { committedSelectedSum = value; } }

		/// <summary>
		/// Min starts at decimal.MaxValue and max at decimal.MinValue, so any real value is at most
		/// the former and at least the latter; ClearSelectionRectangles restores the same pair.
		/// </summary>
		private decimal committedMinValue = decimal.MaxValue;
		public decimal CommittedMinValue { get { return committedMinValue; } set { committedMinValue = value; } }

		private decimal committedMaxValue = decimal.MinValue;
		public decimal CommittedMaxValue { get { return committedMaxValue; } set { committedMaxValue = value; } }

		private int numericCount = 0;
		public int NumericCount { get { return numericCount; } set { numericCount = value; } }

		private decimal selectedSum = 0;
		public decimal SelectedSum { get { return selectedSum; } set { selectedSum = value; } }

		private decimal minValue = decimal.MaxValue;
		public decimal MinValue { get { return minValue; } set { minValue = value; } }

		private decimal maxValue = decimal.MinValue;
		public decimal MaxValue { get { return maxValue; } set { maxValue = value; } }

		private int selectedRows = 0;
		public int SelectedRows { get { return selectedRows; } set { selectedRows = value; } }

		private int selectedColumns = 0;
		public int SelectedColumns { get { return selectedColumns; } set { selectedColumns = value; } }
		#endregion

		#region DIMENSIONS

		/// <summary>
		/// Each dimension holds header members per level and leaf index; the leaf lists hold the
		/// bottom-level member at each index.
		/// </summary>
		public TableViewDimension ColDimension = new TableViewDimension();
		public TableViewDimension RowDimension = new TableViewDimension();
		private List<int> leafMembersWidth = new List<int>();

		public TableViewMemberList LeafRowMembers = new TableViewMemberList();
		public TableViewMemberList LeafColMembers = new TableViewMemberList();

		#endregion

		#region LIST MANIPULATION

		/// <summary>
		/// Removes the covered leaf rows from the highest index down, e.g. Index 3, SpanAlong 2
		/// removes 4 then 3, so each RemoveAt leaves the still-pending indexes in place; then the
		/// member leaves the dimension.
		/// </summary>
		private void clearRowMember(TableViewMember tvm)
		{
			for(int i = tvm.Index + tvm.SpanAlong - 1; i >= tvm.Index; i--)
				LeafRowMembers.RemoveAt(i);
			RowDimension.RemoveMember(tvm);
		}

		private void clearColMember(TableViewMember tvm)
		{
			for(int i = tvm.Index + tvm.SpanAlong - 1; i >= tvm.Index; i--)
				LeafColMembers.RemoveAt(i);
			ColDimension.RemoveMember(tvm);
		}

		/// <summary>
		/// Moves tvmMove's leaf range to toIndex in the column dimension, in LeafColMembers and in
		/// every leaf row's Cells together, so each cell stays under its column. toIndex is a
		/// position before removal; when it lies right of the range, offset subtracts span, e.g.
		/// from 2, span 2, toIndex 6 reinserts at 4.
		/// </summary>
		public void MoveCol(TableViewMember tvmMove, int toIndex)
		{
			int from = tvmMove.Index;
			int to = toIndex;
			int span = tvmMove.SpanAlong;

			// Leaf columns cycle through the measures and each holds one cell per row, so cell
			// positions equal leaf column indexes.
			int numMeasures = manager.Datas.Count;

			// The dimension reorders its own members first; the leaf lists and cells below are
			// then brought into the same order.
			ColDimension.MoveRange(tvmMove.Level, from, to, span);
			
			List<TableViewMember> leafColMembersToMove = new List<TableViewMember>();
			// One empty member per leaf row only collects that row's removed cells, in the same
			// reversed order as leafColMembersToMove.
			List<TableViewMember> leafRowMembersMemberCells = new List<TableViewMember>();
			for(int n = 0; n < LeafRowMembers.Count; n++)
				leafRowMembersMemberCells.Add(new TableViewMember(0, 0, 00, 0, (MemberItem)null));

			// Walks the range backwards, e.g. from 4, span 4 gives i = 7 down to 4, so
			// RemoveAt does not shift items still to be read.
			for(int i = from + span - 1; i >= from; i--)
			{
				// Backup & REMOVE leafMembers From Selected Column Range
				leafColMembersToMove.Add(LeafColMembers[i]);
				LeafColMembers.RemoveAt(i);
				
				// Backup & REMOVE leafMemberCells From Selected Column Range
				for(int r = 0; r < LeafRowMembers.Count; r++)
				{
					leafRowMembersMemberCells[r].Cells.Add(LeafRowMembers[r].Cells[i]);
					LeafRowMembers[r].Cells.RemoveAt(i);
				}
			}
			// RESTORE Removed leafMembers
			int offset = 0;
			if(to > from)
				offset = -span;
			// The saved items are in reverse order and each goes in at the same position, pushing
			// the previous ones right, which restores their order: saved [5, 4] inserted at 2
			// yields 4 at 2 and 5 at 3.
			for(int i = 0; i < leafColMembersToMove.Count; i++)
			{
				LeafColMembers.Insert(to + offset, leafColMembersToMove[i]);
				// RESTORE RemovedMemberCells From Selected Column Range on respective leaf rowmembers
				for(int r = 0; r < LeafRowMembers.Count; r++)
					LeafRowMembers[r].Cells.Insert(to + offset, leafRowMembersMemberCells[r].Cells[i]);
			}

			selectionRectangles.Clear();
			// Selects the moved columns at their new place across all leaf rows.
			currentSelectionRect = new Rect(this, to + offset, 0, to + offset + tvmMove.SpanAlong - 1, LeafRowMembers.Count);
		}

		/// <summary>
		/// Same reordering as MoveCol along the rows, but a leaf row member carries its own Cells,
		/// so moving the member moves its cells with no per-cell shuffle.
		/// </summary>
		public void MoveRow(TableViewMember tvmMove, int toIndex)
		{
			int from = tvmMove.Index;
			int to = toIndex;
			int span = tvmMove.SpanAlong;

			int numMeasures = manager.Datas.Count;

			RowDimension.MoveRange(tvmMove.Level, from, to, span);

			List<TableViewMember> leafRowMemberList = new List<TableViewMember>();
			for(int i = from + span - 1; i >= from; i--)
			{
				leafRowMemberList.Add(LeafRowMembers[i]);
				LeafRowMembers.RemoveAt(i);
			}
			int offset = 0;
			if(to > from)
				offset = -span;
			for(int i = 0; i < leafRowMemberList.Count; i++)
				LeafRowMembers.Insert(to + offset, leafRowMemberList[i]);
			RowDimension.Dump();
			selectionRectangles.Clear();
			// Selects the moved rows at their new place across all leaf columns.
			currentSelectionRect = new Rect(this, 0, to + offset, LeafColMembers.Count, to + offset + tvmMove.SpanAlong - 1);
		}

		#endregion

		#region Data Value Operations (number of cells & sum)

		/// <summary>
		/// Appends the current rectangle and snapshots the live statistics; the current rectangle
		/// is left as it is, so it is both committed and current until replaced.
		/// </summary>
		public void SaveCurrentSelectionRectangle()
		{
			selectionRectangles.Add(currentSelectionRect);
			committedNumericCount = numericCount;
			committedSelectedSum = selectedSum;
			committedMinValue = minValue;
			committedMaxValue = maxValue;
		}

		public void ClearSelectionRectangles()
		{
			selectionRectangles.Clear();
			committedNumericCount = 0;
			committedSelectedSum = 0;
			committedMinValue = decimal.MaxValue;
			committedMaxValue = decimal.MinValue;
		}

		/// <summary>
		/// Called by the constructor and after each refresh; the Rect from two default Coords
		/// replaces any current selection.
		/// </summary>
		public void ResetSelection()
		{
			ClearSelectionRectangles();
			currentSelectionRect = new Rect(this, new Coord(), new Coord());
		}

		/// <summary>
		/// Collects column members at every level above each selected leaf column within
		/// fromIndex..toIndex. Each committed rectangle, then the current one, is clipped to that
		/// range, e.g. x 3..8 with range 5..10 yields columns 5..8; a parent spanning several
		/// columns is added once thanks to the Contains check. An exception ends the scan and
		/// returns what was gathered.
		/// </summary>
		public TableViewMemberList GetListOfColumnsContainingSelectedCells(int fromIndex, int toIndex)
		{
			TableViewMemberList list = new TableViewMemberList();
			try
			{
				for(int i = 0; i < selectionRectangles.Count; i++)
				{
					Rect r = selectionRectangles[i];
					int fromX = r.UL.x;
					int toX = r.BR.x;
					int from = Math.Max(fromIndex, fromX);
					int to = Math.Min(toIndex, toX);

					if(from <= to)
					{
						for(int x = from; x <= to; x++)
						{
							for(int l = 0; l < ColDimension.GetLevelCount(); l++)
							{
							    TableViewMember tvm = ColDimension.GetMember(l, x);
							    if(!list.Contains(tvm))
							        list.Add(tvm);
							}
						}
					}
				}
				{
					Rect r = CurrentSelectionRect;
					int fromX = r.UL.x;
					int toX = r.BR.x;
					int from = Math.Max(fromIndex, fromX);
					int to = Math.Min(toIndex, toX);

					if(from <= to)
					{
						for(int x = from; x <= to; x++)
						{
							for(int l = 0; l < ColDimension.GetLevelCount(); l++)
							{
							    TableViewMember tvm = ColDimension.GetMember(l, x);
							    if(!list.Contains(tvm))
							        list.Add(tvm);
							}
						}
					}
				}

			}
			catch(Exception)
			{
			    // Ignore errors
			}

			return list;
		}


		/// <summary>
		/// Row counterpart of GetListOfColumnsContainingSelectedCells, clipping the y range and
		/// walking RowDimension levels.
		/// </summary>
		public TableViewMemberList GetListOfRowsContainingSelectedCells(int fromIndex, int toIndex)
		{
			TableViewMemberList list = new TableViewMemberList();
			try
			{
				for(int i = 0; i < selectionRectangles.Count; i++)
				{
					Rect r = selectionRectangles[i];
					int fromY = r.UL.y;
					int toY = r.BR.y;
					int from = Math.Max(fromIndex, fromY);
					int to = Math.Min(toIndex, toY);

					if(from <= to)
					{
						for(int y = from; y <= to; y++)
						{
							for(int l = 0; l < RowDimension.GetLevelCount(); l++)
							{
							    TableViewMember tvm = RowDimension.GetMember(l, y);
							    if(!list.Contains(tvm))
							        list.Add(tvm);
							}
						}
					}
				}
				{
					Rect r = CurrentSelectionRect;
					int fromY = r.UL.y;
					int toY = r.BR.y;
					int from = Math.Max(fromIndex, fromY);
					int to = Math.Min(toIndex, toY);

					if(from <= to)
					{
						for(int y = from; y <= to; y++)
						{
							for(int l = 0; l < RowDimension.GetLevelCount(); l++)
							{
							    TableViewMember tvm = RowDimension.GetMember(l, y);
							    if(!list.Contains(tvm))
							        list.Add(tvm);
							}
						}
					}
				}

			}
			catch(Exception)
			{
			    // Ignore errors
			}

			return list;
		}

		/// <summary>
		/// Builds the same list as GetListOfColumnsContainingSelectedCells, by the same clipping
		/// and level walk.
		/// </summary>
		public TableViewMemberList GetListOfColumnsEntirelySelected(int fromIndex, int toIndex)
		{
			TableViewMemberList list = new TableViewMemberList();
			try
			{
				for(int i = 0; i < selectionRectangles.Count; i++)
				{
					Rect r = selectionRectangles[i];
					int fromX = r.UL.x;
					int toX = r.BR.x;
					int from = Math.Max(fromIndex, fromX);
					int to = Math.Min(toIndex, toX);

					if(from <= to)
					{
						for(int x = from; x <= to; x++)
						{
							for(int l = 0; l < ColDimension.GetLevelCount(); l++)
							{
							    TableViewMember tvm = ColDimension.GetMember(l, x);
							    if(!list.Contains(tvm))
							        list.Add(tvm);
							}
						}
					}
				}
				{
					Rect r = CurrentSelectionRect;
					int fromX = r.UL.x;
					int toX = r.BR.x;
					int from = Math.Max(fromIndex, fromX);
					int to = Math.Min(toIndex, toX);

					if(from <= to)
					{
						for(int x = from; x <= to; x++)
						{
							for(int l = 0; l < ColDimension.GetLevelCount(); l++)
							{
							    TableViewMember tvm = ColDimension.GetMember(l, x);
							    if(!list.Contains(tvm))
							        list.Add(tvm);
							}
						}
					}
				}

			}
			catch(Exception)
			{
			    // Ignore errors
			}

			return list;
		}

		#endregion

        #region SELECTION

        /// <summary>
        /// The current rectangle is checked first, then the committed ones; a null current
        /// rectangle just falls through to them.
        /// </summary>
        public bool IsCellSelected(Coord c)
        {
            if(currentSelectionRect != null && currentSelectionRect.Contains(c))
                return true;
            return IsCellInCommitedSelection(c);
        }
        public bool IsCellInCommitedSelection(Coord c)
        {
            for(int i = 0; i < selectionRectangles.Count; i++)
            {
                Rect r = selectionRectangles[i];
                if(r.Contains(c))
                    return true;
            }
            return false;
        }
		#endregion

		#region ALGORITHM METHODS

		/// <summary>
		/// Visits rows in leaf order and, within a row, its own Cells.Count cells, so a shorter row
		/// simply yields fewer calls.
		/// </summary>
		public void ForEachDataCell(DataCellHandler dataCellFoo)
		{
			for(int y = 0; y < LeafRowMembers.Count; y++)
			{
				TableViewMember tvm = LeafRowMembers[y];
				for(int x = 0; x < tvm.Cells.Count; x++)
				{
					dataCellFoo(tvm.Cells[x], new Coord(x, y));
				}
			}
		}

		/// <summary>
		/// Rebuilds one axis from the package: clears dim and leafList, sizes dim to the package's
		/// levels and leaf indexes, adds one label per field, creates members level by level, then
		/// fills leafList with dim's leaf member at each index in order.
		/// </summary>
		private void readDimension(TableViewMember.TableViewMemberType type, TableViewDimension dim, TableViewMemberList leafList, FieldList fieldList, DataDimension<SplitItem, MemberItem> inputDim)
		{
			dim.Clear();
			leafList.Clear();

			dim.SetDimension(inputDim.LevelCount, inputDim.IndexCount);

			// Initiate Dimension Labels
			foreach(CubeField c in fieldList)
			{
				// Label width is the active tab's RowsWidth; height is fixed at 20.
				dim.Labels.Add(
				  new TableViewLabel((SplitItem)(object)c, TabPanel.MainInstance.ActiveTab.TableViewConfiguration.RowsWidth, 20)
				);
			}

			for(int l = 0; l < inputDim.LevelCount; l++)
			{
				SplitItem fieldItem = (object)fieldList[l] as SplitItem;
				DataAxis<SplitItem, MemberItem> axis = inputDim.AxisList[l];
				// If either the field or the axis item is non-empty, both must be the same object;
				// otherwise the package does not match the manager's fields and the rebuild aborts
				// with an exception.
				if(!fieldItem.Empty || !axis.Item.Empty)
				{
					if((object)fieldItem != (object)axis.Item)
						throw new Exception("Corrupt TableDataPackage");
				}

				int iLeaf = inputDim.IndexCount;
				int i = 0;
				// i is a leaf index: a null slot advances it by one, a member by its SpanAlong, so
				// spans 2 then 1 place members at 0 and 2.
				while(i < axis.Length)
				{
					DataAxisItem<MemberItem> item = axis.GetByIndex(i);
					if(item == null)
					{
						i++;
						continue;
					}

					TableViewMember tvm =
					  new TableViewMember(i, l,
					                      item.SpanAlong, item.SpanAcross,
					                      item.Item);
					tvm.Type = type;
					tvm.PartOfTotal = item.Item.Total;

					// The parent is the member one level up at the same leaf index; a total parent
					// marks the child as total, while a non-total parent keeps the child's own
					// flag.
					if(l > 0)
					{
						TableViewMember p = dim.GetMember(l - 1, i);
						tvm.Member.Parent = p.Member;
						if(p.PartOfTotal)
							tvm.PartOfTotal = p.PartOfTotal;
					}

					dim.AddMember(tvm);

					i += item.SpanAlong;
				}
			}
			for(int i = 0; i < inputDim.IndexCount; i++)
			{
				DataAxisItem<MemberItem> l = inputDim.GetLeaf(i);

				TableViewMember leafFmember = dim.GetLeafMember(i);

				leafList.Add(leafFmember);
			}
		}

		/// <summary>
		/// Returns a grid indexed [column, row]: the first RowLevels columns hold row headers, the
		/// first ColLevels rows hold column headers and values fill the rest. E.g. 2 row levels, 3
		/// column levels, 4 leaf columns and 5 leaf rows give a [6, 8] array, and cell 1 of leaf
		/// row 0 lands at [3, 3]. Unwritten corner cells stay null.
		/// </summary>
		public TableContentMatrixCell[,] GetMatrix()
		{
			// row dimension is defining kind of the columns
			int x = ColDimension.GetLevelCount() + RowDimension.GetIndexCount();
			// column dimension is defining kind of the rows
			TableContentMatrixCell[,] values = new TableContentMatrixCell[RowDimension.GetLevelCount() + ColDimension.GetIndexCount(), x];
			int yOffset = 0;
			int colOffset = RowDimension.GetLevelCount();
			int rowOffset = ColDimension.GetLevelCount();
			for (int i = 0; i < ColDimension.GetLevelCount(); i++)
			{
				// Column level captions go into the last row-header column at their level's row;
				// MeasureInterfaceSplitField labels are left out.
				if (!(ColDimension.Labels[i].ActionField is MeasureInterfaceSplitField))
					values[colOffset - 1, i + yOffset] = new TableContentMatrixCell(ColDimension.Labels[i].ActionField.Caption, false);

				for (int j = 0; j < ColDimension.GetIndexCount(); j++)
				{
					Jallalin.ZalnoZa.DataView.TableViewMember temp = ColDimension.GetMember(i, j);
					values[j + colOffset, i] = new TableContentMatrixCell(temp.Member.Caption, temp.PartOfTotal);
				}
			}
			yOffset += ColDimension.GetLevelCount();

			for (int i = 0; i < RowDimension.GetLevelCount(); i++)
			{
				// Row level captions go into the last column-header row; at the corner
				// [RowLevels-1, ColLevels-1] both loops may write, and this later row caption then
				// remains.
				if (!(RowDimension.Labels[i].ActionField is MeasureInterfaceSplitField))
					values[i, rowOffset - 1] = new TableContentMatrixCell(RowDimension.Labels[i].ActionField.Caption, false);

				for (int j = 0; j < RowDimension.GetIndexCount(); j++)
				{
					Jallalin.ZalnoZa.DataView.TableViewMember temp = RowDimension.GetMember(i, j);
					values[i, j + yOffset] = new TableContentMatrixCell(temp.Member.Caption, temp.PartOfTotal);

					for (int k = 0; k < temp.Cells.Count; k++)
					{
						values[k + colOffset, j + yOffset] = new TableContentMatrixCell((object)temp.Cells[k].Value, temp.Cells[k].IsTotal);
					}
				}
			}
			return values;
		}

	/// <summary>
	/// Empties both dimensions and both leaf lists; the selection rectangles are left as they were.
	/// </summary>
	public void ClearTable()
	{
	  ColDimension.Clear();
	  RowDimension.Clear();
	  LeafColMembers.Clear();
	  LeafRowMembers.Clear();
	}

	/// <summary>
	/// Only raises RequestRecalculation; with no handler attached nothing happens.
	/// </summary>
	public void RefreshTable()
		{
	  if(RequestRecalculation != null)
	    RequestRecalculation();
	}

	public void RefreshTable(ResultDataTable dataTable)
		{
			// The view reads the rows under this lock while it paints.
			locker.WaitToWrite();
			try
			{
				// Refreshing reads true while the rebuild below runs.
				refreshing = true;
			
				readDimension(TableViewMember.TableViewMemberType.Column, ColDimension, LeafColMembers, manager.Cols, dataTable.ColDim);
				readDimension(TableViewMember.TableViewMemberType.Row, RowDimension, LeafRowMembers, manager.Rows, dataTable.RowDim);

				int width = dataTable.Width;
				int height = dataTable.Height;

				// Column-major fill: for each column x every row y gets one cell, so each row's
				// Cells ends up in x order with Cells[x] under leaf column x.
				for(int x = 0; x < width; x++)
				{
					bool colTotal = LeafColMembers[x].PartOfTotal;
					for(int y = 0; y < height; y++)
					{
						float value = dataTable[x, y];
						// A cell counts as a total when either its leaf row or its leaf column is
						// part of a total.
						bool total = LeafRowMembers[y].PartOfTotal || colTotal;
						// The measure cycles with the column, x modulo the measure count, e.g. 3
						// measures put column 4 on measure 1.
						LeafRowMembers[y].Cells.Add(new TableViewDataCell(x, y, cellWidth, 20, value, total, (object)manager.Datas[x % manager.Datas.Count] as MeasureField));
					}
				}

				// clear selection
				ResetSelection();

				refreshing = false;
			}
			finally
			{
				locker.Done();
			}

			// Raised after the lock is released, so handlers can take the lock to read the new
			// rows.
			if(Changed != null)
				Changed();
		}

	#endregion
	}
}
