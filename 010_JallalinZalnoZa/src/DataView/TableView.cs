/*
 * Draws a pivot-style table from a TableContent and lets the user select, search and copy it.
 * ShowTable subscribes to the change events of the bound content and configuration, and each
 * change runs UpdateTableLayout. UpdateTableLayout measures the header sizes and the left edge of
 * every leaf column under the content's read lock, then sets the scroll bars. OnPaint and HitTest
 * turn those cached offsets and the scroll values into pixel positions, so a new table must be
 * laid out before it can be drawn or clicked. Mouse handlers write selection rectangles into the
 * content, search keeps a list of matching members that painting highlights, and copying turns the
 * selection's bounding box into an object grid for the clipboard formats.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Gui;
using Jallalin.ZalnoZa.Gui.TabElements;
using TableViewMemberType = Jallalin.ZalnoZa.DataView.TableViewMember.TableViewMemberType;

namespace Jallalin.ZalnoZa.DataView
{
    /// <summary>
    /// The table view: draws the active tab's TableContent. The column headers (one row per
    /// column level, then a row of row-field labels) stay on top; the row headers stay at the left
    /// as the tab's TableViewConfiguration.Freezed says. Cells are selected with the mouse, headers
    /// select whole columns or rows, and the corner selects everything.
    /// </summary>
    internal class TableView : DataView
    {
        /// <summary>
        /// Height of every header row and data row; it is also the scroll bars' small step, and the
        /// mouse wheel moves three of it.
        /// </summary>
        internal const int RowHeight = 20;
        private const int MinColumnWidth = 60;
        private const int CellPadding = 10;
        /// <summary>
        /// Used only by MeasureColumn to size columns; painting uses the design's fonts.
        /// </summary>
        private static readonly Font measureFont = new Font("Arial", 8f);

        /// <summary>
        /// The table and settings currently bound; ShowTable moves the event subscriptions whenever
        /// either object changes.
        /// </summary>
        private TableContent content;
        private TableViewConfiguration configuration;
        private readonly HScrollBar hScroll = new HScrollBar();
        private readonly VScrollBar vScroll = new VScrollBar();

        // Left edge of each leaf column inside the data area; one more entry than columns.
        private int[] columnLefts = new int[1];
        /// <summary>
        /// Width of the whole row header area: row levels × RowsWidth, so 2 levels at 120 give 240.
        /// </summary>
        private int rowHeaderWidth;
        /// <summary>
        /// Column levels plus one row for the row-field labels, so 2 column levels give (2 + 1) ×
        /// 20 = 60.
        /// </summary>
        private int headerHeight;

        /// <summary>
        /// The current search text; it stays set across table changes so content_Changed can search
        /// again.
        /// </summary>
        private string searchString = string.Empty;
        private readonly List<TableViewMember> matches = new List<TableViewMember>();
        /// <summary>
        /// Index into matches of the highlighted member; -1 means nothing matches or no search
        /// runs.
        /// </summary>
        private int selectedMatch = -1;

        /// <summary>
        /// The fixed corner of a cell selection; Shift+click leaves it in place, so the new
        /// rectangle runs from it to the clicked cell.
        /// </summary>
        private Coord anchor = new Coord();
        /// <summary>
        /// True from a mouse down on a cell until mouse up; only then does OnMouseMove stretch the
        /// selection.
        /// </summary>
        private bool selecting;
        // Whether the scroll bars are shown; kept here, as Visible reads false while the view is hidden.
        private bool showHScroll;
        private bool showVScroll;

        public TableView()
        {
            // OnPaint draws the whole client area, so double buffering avoids flicker, and
            // ResizeRedraw repaints after every resize.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            hScroll.Dock = DockStyle.Bottom;
            vScroll.Dock = DockStyle.Right;
            // Scrolling only repaints: painting and hit testing read the scroll values directly.
            hScroll.ValueChanged += (s, e) => Invalidate();
            vScroll.ValueChanged += (s, e) => Invalidate();
            Controls.Add(hScroll);
            Controls.Add(vScroll);
        }

        #region Binding

        /// <summary>
        /// Called by TabPanel whenever the view or the active tab changes: shows the active tab's table.
        /// </summary>
        public override void ActiveViewChanged()
        {
            // With no active tab, both arguments are null and the view is cleared.
            TabBase tab = TabPanel.MainInstance?.ActiveTab;
            ShowTable(tab?.Manager?.TableContent, tab?.TableViewConfiguration);
        }

        /// <summary>Shows this table with these settings, and follows their changes.</summary>
        internal void ShowTable(TableContent table, TableViewConfiguration config)
        {
            // Rebinding happens only for a different object, so calling again with the same table
            // just lays it out without subscribing twice.
            if (content != table)
            {
                if (content != null)
                {
                    // Detach from the old table so its changes no longer repaint this view.
                    content.Changed -= content_Changed;
                    content.SelectionChanged -= content_SelectionChanged;
                }
                content = table;
                if (content != null)
                {
                    content.Changed += content_Changed;
                    content.SelectionChanged += content_SelectionChanged;
                }
                // Matches belong to the old table's members, so they are dropped; they are rebuilt
                // only by the next content_Changed or SetSearchString.
                matches.Clear();
                selectedMatch = -1;
            }
            if (configuration != config)
            {
                if (configuration != null)
                    configuration.Changed -= configuration_Changed;
                configuration = config;
                if (configuration != null)
                    configuration.Changed += configuration_Changed;
            }
            // Runs even if nothing was rebound, so ShowTable also forces a fresh layout.
            UpdateTableLayout();
        }

        /// <summary>
        /// Can be raised off the UI thread, so the call is re-posted to the UI thread with
        /// BeginInvoke; without a window handle it cannot be posted and the change is dropped.
        /// </summary>
        private void content_Changed()
        {
            // The data manager refreshes the table on its own thread.
            if (InvokeRequired)
            {
                if (IsHandleCreated)
                    BeginInvoke(new MethodInvoker(content_Changed));
                return;
            }
            UpdateTableLayout();
            // Matches are searched again in the new table.
            if (searchString.Length > 0)
                SetSearchString(searchString);
        }

        /// <summary>
        /// Same thread handling as content_Changed, but a selection change needs only a repaint,
        /// not a new layout.
        /// </summary>
        private void content_SelectionChanged()
        {
            if (InvokeRequired)
            {
                if (IsHandleCreated)
                    BeginInvoke(new MethodInvoker(Invalidate));
                return;
            }
            Invalidate();
        }

        private void configuration_Changed(object sender, EventArgs e)
        {
            UpdateTableLayout();
        }

        #endregion

        #region Layout

        /// <summary>
        /// Width of one row-header level, 120 pixels when no configuration is bound.
        /// </summary>
        private int RowsWidth => configuration?.RowsWidth ?? 120;
        private int ColumnCount => content?.LeafColMembers.Count ?? 0;
        private int RowCount => content?.LeafRowMembers.Count ?? 0;
        /// <summary>
        /// The area left for the table after a shown scroll bar; never below zero.
        /// </summary>
        private int ViewWidth => Math.Max(0, ClientSize.Width - (showVScroll ? vScroll.Width : 0));
        private int ViewHeight => Math.Max(0, ClientSize.Height - (showHScroll ? hScroll.Height : 0));

        /// <summary>
        /// Whether the row headers stay at the left when the table scrolls sideways. Intelligent
        /// freezing keeps them only while they take at most half the view's width.
        /// </summary>
        internal bool RowHeadersFrozen
        {
            get
            {
                switch (configuration?.Freezed ?? TableViewConfiguration.FreezeType.Intelligent)
                {
                    case TableViewConfiguration.FreezeType.None:
                        return false;
                    case TableViewConfiguration.FreezeType.Full:
                        return true;
                    default:
                        // Example: headers 240 wide in a 600-wide view stay frozen (240 ≤ 300); in
                        // a 400-wide view they scroll (240 > 200).
                        return rowHeaderWidth <= ViewWidth / 2;
                }
            }
        }

        /// <summary>Width of a leaf column as laid out.</summary>
        internal int GetColumnWidth(int x)
        {
            // columnLefts holds prefix sums, so with {0, 60, 150} column 1 is 150 − 60 = 90 wide;
            // x must lie in 0..ColumnCount−1.
            return columnLefts[x + 1] - columnLefts[x];
        }

        /// <summary>The text a data cell shows: its value with the configured number of decimals.</summary>
        internal string GetCellText(int x, int y)
        {
            // y must index LeafRowMembers and x that row's Cells; no bounds are checked here.
            return FormatValue(content.LeafRowMembers[y].Cells[x].Value);
        }

        private string FormatValue(float value)
        {
            // NaN shows an empty cell, infinity "INF", and any other value is formatted with group
            // separators and the configured decimals (2 by default), e.g. 1234.5 as "1,234.50" in
            // an English culture.
            if (float.IsNaN(value))
                return string.Empty;
            if (float.IsInfinity(value))
                return "INF";
            return ((double)value).ToString("N" + (configuration?.NumberOfDecimals ?? 2));
        }

        /// <summary>
        /// Measures the header areas and every column, then sets the scroll ranges; reports the
        /// view state (Complete, or LoadedNoData for an empty table) as the chart view does.
        /// </summary>
        internal void UpdateTableLayout()
        {
            // Painting marks the view as busy until the end of this method decides its final
            // state.
            State = DataViewStates.Painting;
            // Start from an empty layout; with no table, or one being refreshed, it stays empty,
            // and OnPaint's check of columnLefts against ColumnCount catches the mismatch.
            rowHeaderWidth = 0;
            headerHeight = 0;
            columnLefts = new int[1];
            if (content != null && !content.Refreshing)
            {
                // Dimensions and cells are read under the read lock; Done in finally releases it
                // even if measuring throws.
                content.Locker.WaitToRead();
                try
                {
                    rowHeaderWidth = content.RowDimension.GetLevelCount() * RowsWidth;
                    // The extra row holds the row-field labels, drawn under the column member
                    // levels.
                    headerHeight = (content.ColDimension.GetLevelCount() + 1) * RowHeight;
                    int n = ColumnCount;
                    columnLefts = new int[n + 1];
                    // Running sum of widths: columns 60 and 90 wide give columnLefts {0, 60, 150},
                    // the last entry being the total data width.
                    for (int x = 0; x < n; x++)
                        columnLefts[x + 1] = columnLefts[x] + MeasureColumn(x);
                }
                finally
                {
                    content.Locker.Done();
                }
            }
            UpdateScrollBars();
            Invalidate();
            // A table being refreshed stays Painting until its Changed event lays it out again.
            if (content == null || !content.Refreshing)
                State = RowCount > 0 ? DataViewStates.Complete : DataViewStates.LoadedNoData;
        }

        /// <summary>
        /// A column is as wide as its longest value or its own header (headers spanning several
        /// columns don't count), unless the table uses a fixed cell width.
        /// </summary>
        private int MeasureColumn(int x)
        {
            // A fixed width is used as given, without the MinColumnWidth floor.
            if (content.UseFixedCellWidth)
                return content.FixedCellWidth;

            string longest = string.Empty;
            for (int l = 0; l < content.ColDimension.GetLevelCount(); l++)
            {
                TableViewMember m = content.ColDimension.GetMember(l, x);
                // Only members starting at this level and one column wide count; a member spanning
                // several columns adds to none of their widths.
                if (m != null && m.Level == l && m.SpanAlong == 1 && m.Text.Length > longest.Length)
                    longest = m.Text;
            }
            for (int y = 0; y < RowCount; y++)
            {
                List<TableViewDataCell> cells = content.LeafRowMembers[y].Cells;
                // Rows with fewer cells than columns are skipped for this column.
                if (x < cells.Count)
                {
                    string s = FormatValue(cells[x].Value);
                    if (s.Length > longest.Length)
                        longest = s;
                }
            }
            // Example: the longest text measures 38 pixels, plus 10 padding is 48, raised to the
            // 60 minimum.
            return Math.Max(MinColumnWidth, TextRenderer.MeasureText(longest, measureFont).Width + CellPadding);
        }

        private void UpdateScrollBars()
        {
            int dataWidth = columnLefts[columnLefts.Length - 1];
            int dataHeight = RowCount * RowHeight;
            // Each bar's need depends on the other: first decide the vertical bar on the full
            // height, then the horizontal one on the width left beside it, then decide the
            // vertical again since a horizontal bar takes height.
            showVScroll = headerHeight + dataHeight > ClientSize.Height;
            showHScroll = rowHeaderWidth + dataWidth > ClientSize.Width - (showVScroll ? vScroll.Width : 0);
            showVScroll = headerHeight + dataHeight > ViewHeight;
            hScroll.Visible = showHScroll;
            vScroll.Visible = showVScroll;

            // Frozen row headers take their width from the view; otherwise they scroll with the data.
            bool frozen = RowHeadersFrozen;
            // Frozen headers stay put, so the horizontal range covers only the data and the
            // visible part is the width beside the headers; otherwise headers and data scroll as
            // one.
            SetRange(hScroll, frozen ? dataWidth : rowHeaderWidth + dataWidth, ViewWidth - (frozen ? rowHeaderWidth : 0));
            SetRange(vScroll, dataHeight, ViewHeight - headerHeight);
        }

        private static void SetRange(ScrollBar bar, int content, int view)
        {
            // The visible size is at least 1 so LargeChange stays valid on a tiny view.
            view = Math.Max(1, view);
            bar.Minimum = 0;
            bar.Maximum = Math.Max(0, content);
            bar.LargeChange = view;
            bar.SmallChange = RowHeight;
            // A scroll bar's Value reaches at most Maximum − LargeChange + 1, so the old value is
            // clamped there: content 1000 and view 300 allow values 0 to 701.
            bar.Value = Math.Max(0, Math.Min(bar.Value, Math.Max(0, content - view + 1)));
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Resizing changes which bars are needed and, with intelligent freezing, whether
            // headers are frozen; column widths don't change, so no remeasure.
            UpdateScrollBars();
        }

        /// <summary>
        /// A hidden bar's leftover Value is ignored so a table that fits is drawn unscrolled.
        /// </summary>
        private int ScrollX => showHScroll ? hScroll.Value : 0;
        private int ScrollY => showVScroll ? vScroll.Value : 0;
        /// <summary>
        /// Frozen headers are drawn at x = 0; otherwise they move left with the horizontal scroll.
        /// </summary>
        private int RowHeaderLeft => RowHeadersFrozen ? 0 : -ScrollX;
        /// <summary>
        /// Pixel x of a column's left edge: with rowHeaderWidth 120, columnLefts[2] = 150 and
        /// ScrollX 100 it is 170; the same formula works whether the range includes the headers or
        /// not.
        /// </summary>
        private int ColumnLeft(int x) => rowHeaderWidth + columnLefts[x] - ScrollX;
        /// <summary>
        /// Pixel y of a data row's top, below the column headers and shifted by the vertical
        /// scroll.
        /// </summary>
        private int RowTop(int y) => headerHeight + y * RowHeight - ScrollY;

        /// <summary>The first and last leaf columns that show.</summary>
        private void VisibleColumns(out int first, out int last)
        {
            first = 0;
            // Skips the columns whose right edge lies at or left of the data area's left edge,
            // i.e. hidden under frozen headers or scrolled off.
            while (first < ColumnCount && ColumnLeft(first + 1) <= Math.Max(0, rowHeaderWidth + RowHeaderLeft))
                first++;
            last = first;
            // Advances past every column starting left of the view's right edge, then steps back
            // one; on a table with no columns last ends as −1 and drawing loops run zero times.
            while (last < ColumnCount && ColumnLeft(last) < ViewWidth)
                last++;
            last--;
        }

        private void VisibleRows(out int first, out int last)
        {
            // The last row counts a partly shown row; with no rows last is −1 so painting skips
            // the data.
            first = Math.Min(RowCount, ScrollY / RowHeight);
            last = Math.Min(RowCount - 1, (ScrollY + Math.Max(0, ViewHeight - headerHeight)) / RowHeight);
        }

        #endregion

        #region Painting

        protected override void OnPaint(PaintEventArgs e)
        {
            var design = DesignLibrary.TableView;
            Graphics g = e.Graphics;
            // Without a design nothing is drawn, not even the background.
            if (design == null)
                return;
            g.FillRectangle(design.BackgroundBrush, ClientRectangle);
            // A table being refreshed shows only the background until content_Changed lays it out
            // again.
            if (content == null || content.Refreshing)
                return;

            content.Locker.WaitToRead();
            try
            {
                // A table refreshed since its layout waits for content_Changed to lay it out again.
                if (columnLefts.Length != ColumnCount + 1)
                    return;
                int colLevels = content.ColDimension.GetLevelCount();
                int rowLevels = content.RowDimension.GetLevelCount();
                VisibleColumns(out int firstCol, out int lastCol);
                VisibleRows(out int firstRow, out int lastRow);
                int dataLeft = rowHeaderWidth + RowHeaderLeft;
                // The match SelectNextMatch/SelectPreviousMatch currently point at; DrawMember
                // gives it its own colour.
                TableViewMember highlighted = selectedMatch >= 0 ? matches[selectedMatch] : null;

                // Data cells
                g.SetClip(Rectangle.FromLTRB(dataLeft, headerHeight, ViewWidth, ViewHeight));
                // Each area is clipped first, so cells scrolled under frozen headers or the header
                // rows are hidden.
                for (int y = firstRow; y <= lastRow; y++)
                {
                    List<TableViewDataCell> cells = content.LeafRowMembers[y].Cells;
                    // Rows shorter than the visible column range stop at their last cell.
                    for (int x = firstCol; x <= lastCol && x < cells.Count; x++)
                    {
                        var r = new Rectangle(ColumnLeft(x), RowTop(y), GetColumnWidth(x), RowHeight);
                        bool selected = content.IsCellSelected(new Coord(x, y));
                        // Selected cells get the selection colour and white text, total cells the
                        // header colour, and all others white.
                        g.FillRectangle(selected ? design.MemberSelectedBack : cells[x].IsTotal ? design.HeaderBack : Brushes.White, r);
                        g.DrawRectangle(Pens.LightGray, r);
                        // Text gets 5 pixels of padding on each side.
                        r.Inflate(-CellPadding / 2, 0);
                        g.DrawString(FormatValue(cells[x].Value), design.CellFont, selected ? Brushes.White : design.MemberText, r, design.CellFormat);
                    }
                }

                // Column headers, each drawn once over the columns and levels it spans
                g.SetClip(Rectangle.FromLTRB(dataLeft, 0, ViewWidth, headerHeight));
                // Levels are drawn top to bottom, each member once across every column it spans.
                for (int l = 0; l < colLevels; l++)
                {
                    for (int x = firstCol; x <= lastCol; x++)
                    {
                        TableViewMember m = content.ColDimension.GetMember(l, x);
                        // A spanning member is drawn at its first column, or at the first visible
                        // column when it starts off the left edge; a member from a higher level
                        // reaching down this one is skipped, being drawn at its own level.
                        if (m == null || m.Level != l || (x != m.Index && x != firstCol))
                            continue;
                        // The right edge is the left edge of the column after its span, capped at
                        // the table end.
                        int right = ColumnLeft(Math.Min(ColumnCount, m.Index + m.SpanAlong));
                        // A member spanning levels covers their rows: at level 0 with SpanAcross 2
                        // among 3 levels it runs from y = 0 to 40.
                        var r = Rectangle.FromLTRB(ColumnLeft(m.Index), l * RowHeight, right, Math.Min(colLevels, l + Math.Max(1, m.SpanAcross)) * RowHeight);
                        DrawMember(g, design, m, r, design.HeaderFormat, highlighted);
                    }
                }

                // Field labels: column fields in the corner, row fields in the row under the column headers
                g.SetClip(Rectangle.FromLTRB(0, 0, ViewWidth, headerHeight));
                // Column field names fill the corner, one per column level; row field names sit
                // side by side in the label row under the column members.
                for (int l = 0; l < colLevels; l++)
                    DrawLabel(g, design, content.ColDimension.Labels, l, new Rectangle(RowHeaderLeft, l * RowHeight, rowHeaderWidth, RowHeight), design.CellFormat);
                for (int l = 0; l < rowLevels; l++)
                    DrawLabel(g, design, content.RowDimension.Labels, l, new Rectangle(RowHeaderLeft + l * RowsWidth, colLevels * RowHeight, RowsWidth, RowHeight), design.MemberFormat);

                // Row headers
                g.SetClip(Rectangle.FromLTRB(0, headerHeight, Math.Min(ViewWidth, rowHeaderWidth + RowHeaderLeft), ViewHeight));
                // Row members follow the same rule as column members, with rows as the spanning
                // direction.
                for (int l = 0; l < rowLevels; l++)
                {
                    for (int y = firstRow; y <= lastRow; y++)
                    {
                        TableViewMember m = content.RowDimension.GetMember(l, y);
                        if (m == null || m.Level != l || (y != m.Index && y != firstRow))
                            continue;
                        // Width is the levels the member spans (at least one, capped at the
                        // remaining levels); height is the rows it spans.
                        var r = new Rectangle(RowHeaderLeft + l * RowsWidth, RowTop(m.Index), Math.Max(1, Math.Min(m.SpanAcross, rowLevels - l)) * RowsWidth, m.SpanAlong * RowHeight);
                        DrawMember(g, design, m, r, design.MemberFormat, highlighted);
                    }
                }
                // Clear the clip so nothing drawn later by this Graphics stays limited to the row
                // header area.
                g.ResetClip();
            }
            finally
            {
                content.Locker.Done();
            }
        }

        private void DrawMember(Graphics g, Design.DesignLibraries.TableViewDesign design, TableViewMember m, Rectangle r, StringFormat format, TableViewMember highlighted)
        {
            // Colour priority: the selected match, then other matches, then totals, then normal
            // members.
            Brush back = m == highlighted ? design.SelectedMatchBrush
                : matches.Contains(m) ? design.MemberContainSelectionBack
                : m.PartOfTotal ? design.MemberTotalBack
                : design.MemberBack;
            g.FillRectangle(back, r);
            g.DrawRectangle(Pens.White, r);
            r.Inflate(-CellPadding / 2, 0);
            g.DrawString(m.Text, design.HeaderFont, design.MemberText, r, format);
        }

        private static void DrawLabel(Graphics g, Design.DesignLibraries.TableViewDesign design, List<TableViewLabel> labels, int level, Rectangle r, StringFormat format)
        {
            g.FillRectangle(design.HeaderBack, r);
            // A missing label, an empty field or a measure split field leaves just the header
            // background.
            if (level >= labels.Count || labels[level].Field.Empty || labels[level].Field is MeasureInterfaceSplitField)
                return;
            r.Inflate(-CellPadding / 2, 0);
            g.DrawString(labels[level].Field.Name, design.HeaderFont, design.HeaderText, r, format);
        }

        #endregion

        #region Selection

        private enum HitKind { None, Cell, ColumnMember, RowMember, Corner }

        /// <summary>
        /// Checks run in order: corner, column member, row member, data cell; clicks on the
        /// row-field label row beside the data match nothing.
        /// </summary>
        private HitKind HitTest(Point p, out Coord cell, out TableViewMember member)
        {
            cell = null;
            member = null;
            // Points on the scroll bars, or with no table bound, hit nothing.
            if (content == null || p.X >= ViewWidth || p.Y >= ViewHeight)
                return HitKind.None;
            int dataLeft = rowHeaderWidth + RowHeaderLeft;
            int colLevels = content.ColDimension.GetLevelCount();
            int x = -1, y = -1;
            // Linear scan for the column under the point; x stays −1 left of every column.
            for (int i = 0; i < ColumnCount; i++)
                if (p.X >= ColumnLeft(i) && p.X < ColumnLeft(i + 1))
                    x = i;
            if (p.Y >= headerHeight)
                y = (p.Y - headerHeight + ScrollY) / RowHeight;
            if (y >= RowCount)
                y = -1;

            // The corner covers the whole header height left of the data, field label row
            // included.
            if (p.X < dataLeft && p.Y < headerHeight)
                return HitKind.Corner;
            if (p.Y < colLevels * RowHeight && x >= 0)
            {
                // The level is the header row under the pointer.
                member = content.ColDimension.GetMember(p.Y / RowHeight, x);
                return member == null ? HitKind.None : HitKind.ColumnMember;
            }
            if (p.X < dataLeft && y >= 0 && p.X >= RowHeaderLeft)
            {
                // Clamped to the last level, so a point past the last level's width still hits it.
                int level = Math.Min(content.RowDimension.GetLevelCount() - 1, (p.X - RowHeaderLeft) / RowsWidth);
                member = content.RowDimension.GetMember(level, y);
                return member == null ? HitKind.None : HitKind.RowMember;
            }
            if (x >= 0 && y >= 0)
            {
                cell = new Coord(x, y);
                return HitKind.Cell;
            }
            return HitKind.None;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            // Focus lets the view receive wheel events; an empty table ignores clicks.
            if (e.Button != MouseButtons.Left || content == null || ColumnCount == 0 || RowCount == 0)
                return;

            HitKind hit = HitTest(e.Location, out Coord cell, out TableViewMember member);
            if (hit == HitKind.None)
                return;
            // Ctrl keeps the rectangles selected so far; otherwise a click starts a new selection.
            if ((ModifierKeys & Keys.Control) != 0)
                content.SaveCurrentSelectionRectangle();
            else
                content.ClearSelectionRectangles();

            // Cells start a drag; headers and the corner select whole columns, rows or the table
            // at once.
            switch (hit)
            {
                case HitKind.Cell:
                    if ((ModifierKeys & Keys.Shift) == 0)
                        anchor = cell;
                    content.CurrentSelectionRect = new Rect(content, anchor, cell);
                    selecting = true;
                    break;
                case HitKind.ColumnMember:
                    // A column member selects the columns it spans across every row: Index 3 with
                    // SpanAlong 2 selects columns 3 to 4.
                    content.CurrentSelectionRect = new Rect(content, member.Index, 0, member.Index + member.SpanAlong - 1, RowCount - 1);
                    break;
                case HitKind.RowMember:
                    content.CurrentSelectionRect = new Rect(content, 0, member.Index, ColumnCount - 1, member.Index + member.SpanAlong - 1);
                    break;
                case HitKind.Corner:
                    content.CurrentSelectionRect = new Rect(content, 0, 0, ColumnCount - 1, RowCount - 1);
                    break;
            }
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!selecting || content == null)
                return;
            // Dragging over headers or outside the table leaves the last cell rectangle unchanged.
            if (HitTest(e.Location, out Coord cell, out TableViewMember member) == HitKind.Cell)
                content.CurrentSelectionRect = new Rect(content, anchor, cell);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Ends any drag, even if it started outside a cell.
            selecting = false;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!showVScroll)
                return;
            // One wheel step moves three rows (60 pixels); a positive Delta scrolls up.
            int value = vScroll.Value - Math.Sign(e.Delta) * 3 * RowHeight;
            // Clamped to the scroll bar's reachable range, as SetRange does.
            vScroll.Value = Math.Max(0, Math.Min(value, Math.Max(0, vScroll.Maximum - vScroll.LargeChange + 1)));
        }

        #endregion

        #region Search

        /// <summary>Finds the row and column members whose names hold the text, and shows the first.</summary>
        internal void SetSearchString(string text)
        {
            // Null is treated as empty, which clears the search.
            searchString = text ?? string.Empty;
            matches.Clear();
            selectedMatch = -1;
            if (searchString.Length > 0 && content != null)
            {
                // Column members are searched first, then row members; a member returned twice is
                // listed once.
                var seen = new HashSet<TableViewMember>();
                content.Locker.WaitToRead();
                try
                {
                    foreach (TableViewMemberType type in new[] { TableViewMemberType.Column, TableViewMemberType.Row })
                    {
                        TableViewDimension dim = type == TableViewMemberType.Column ? content.ColDimension : content.RowDimension;
                        foreach (TableViewMember m in dim.GetAll())
                        {
                            // Case-insensitive match anywhere in the member's text.
                            if (seen.Add(m) && m.Text.IndexOf(searchString, StringComparison.OrdinalIgnoreCase) >= 0)
                                matches.Add(m);
                        }
                    }
                }
                finally
                {
                    content.Locker.Done();
                }
                if (matches.Count > 0)
                    selectedMatch = 0;
            }
            // Also runs when nothing matches, so the old highlight is repainted away.
            ShowSelectedMatch();
        }

        internal int GetMatchCount()
        {
            return matches.Count;
        }

        internal int GetSelectedMatch()
        {
            return selectedMatch;
        }

        /// <summary>Name of the selected match, or an empty string when nothing matches.</summary>
        internal string GetHighlightedSelected()
        {
            return selectedMatch >= 0 ? matches[selectedMatch].Text : string.Empty;
        }

        internal void SelectNextMatch()
        {
            if (matches.Count == 0)
                return;
            // Wraps around: with 3 matches, the one after index 2 is index 0.
            selectedMatch = (selectedMatch + 1) % matches.Count;
            ShowSelectedMatch();
        }

        internal void SelectPreviousMatch()
        {
            if (matches.Count == 0)
                return;
            // Adding the count keeps the result non-negative: before index 0 comes index 2 of 3.
            selectedMatch = (selectedMatch - 1 + matches.Count) % matches.Count;
            ShowSelectedMatch();
        }

        /// <summary>Scrolls the selected match into view.</summary>
        private void ShowSelectedMatch()
        {
            if (selectedMatch >= 0)
            {
                TableViewMember m = matches[selectedMatch];
                // Column matches scroll only sideways to the column's left edge, adding the header
                // width when headers scroll with the data; the value is capped at the reachable
                // maximum.
                if (m.Type == TableViewMemberType.Column && showHScroll && m.Index < ColumnCount)
                    hScroll.Value = Math.Min(Math.Max(0, hScroll.Maximum - hScroll.LargeChange + 1), columnLefts[m.Index] + (RowHeadersFrozen ? 0 : rowHeaderWidth));
                else if (m.Type == TableViewMemberType.Row && showVScroll)
                    vScroll.Value = Math.Min(Math.Max(0, vScroll.Maximum - vScroll.LargeChange + 1), m.Index * RowHeight);
            }
            Invalidate();
        }

        #endregion

        #region Copy and export

        /// <summary>
        /// Puts the selected cells on the clipboard as text, HTML and CSV; with headers, the
        /// members and field names over and beside them come along.
        /// </summary>
        internal void CopyToClipboard(bool withHeaders)
        {
            DataObject data = GetClipboardData(withHeaders);
            // true keeps the data on the clipboard after the application exits.
            if (data != null)
                Clipboard.SetDataObject(data, true);
        }

        internal DataObject GetClipboardData(bool withHeaders)
        {
            if (content == null)
                return null;
            object[,] data;
            // The grid is built under the read lock; the text, HTML and CSV strings are made from
            // it after release.
            content.Locker.WaitToRead();
            try
            {
                data = GetCopyData(content, GetSelectionBounds(), withHeaders);
            }
            finally
            {
                content.Locker.Done();
            }
            if (data == null)
                return null;

            var dataObject = new DataObject();
            // All three formats are made from the same grid, so they show the same cells and
            // headers.
            dataObject.SetData(DataFormats.UnicodeText, TableViewTextClipboardRepresentation.getClipboardRepresentation(content, data));
            dataObject.SetData(DataFormats.Html, TableViewHTMLClipboardRepresentation.getClipboardRepresentation(content, data));
            dataObject.SetData(DataFormats.CommaSeparatedValue, TableViewCSVClipboardRepresentation.getClipboardRepresentation(content, data));
            return dataObject;
        }

        /// <summary>The box around every selected rectangle, kept inside the table; null for an empty table.</summary>
        private Rect GetSelectionBounds()
        {
            if (ColumnCount == 0 || RowCount == 0)
                return null;
            // The rectangle being edited is added to the saved ones.
            var rects = new List<Rect>(content.SelectionRectangles) { content.CurrentSelectionRect };
            // Maxima start at 0 because indexes are never negative after the clamp below.
            int x1 = int.MaxValue, y1 = int.MaxValue, x2 = 0, y2 = 0;
            foreach (Rect r in rects)
            {
                x1 = Math.Min(x1, r.UL.x);
                y1 = Math.Min(y1, r.UL.y);
                x2 = Math.Max(x2, r.BR.x);
                y2 = Math.Max(y2, r.BR.y);
            }
            // Clamped into the table, so a stale rectangle from a larger table can't point past
            // its edges.
            return new Rect(content, Math.Max(0, x1), Math.Max(0, y1), Math.Min(ColumnCount - 1, x2), Math.Min(RowCount - 1, y2));
        }

        /// <summary>
        /// The cells of an area laid out for copying. With headers, the column members come first
        /// (one row a level, the column field's name at the left), then a row of row field names,
        /// then the rows, each led by its members. A member spanning several places is given at its
        /// first place (or the area's edge); the rest are CopyCellMergeLeft/Up.
        /// </summary>
        internal static object[,] GetCopyData(TableContent tc, Rect area, bool withHeaders)
        {
            // An empty table gives no bounds and so no copy data.
            if (area == null)
                return null;
            int x0 = area.UL.x, y0 = area.UL.y;
            int width = area.BR.x - x0 + 1, height = area.BR.y - y0 + 1;
            int colLevels = withHeaders ? tc.ColDimension.GetLevelCount() : 0;
            int rowLevels = withHeaders ? tc.RowDimension.GetLevelCount() : 0;
            // With headers, column member rows plus the field-name row come before the data rows.
            int top = withHeaders ? colLevels + 1 : 0;
            // Example: 2 column levels, 1 row level and a 3×4 area give 3 + 4 = 7 rows and 1 + 3 =
            // 4 columns.
            var data = new object[top + height, rowLevels + width];

            for (int y = 0; y < height; y++)
            {
                List<TableViewDataCell> cells = tc.LeafRowMembers[y0 + y].Cells;
                for (int x = 0; x < width; x++)
                    data[top + y, rowLevels + x] = x0 + x < cells.Count ? cells[x0 + x] : null;
            }
            if (!withHeaders)
                return data;

            for (int l = 0; l < colLevels; l++)
            {
                if (rowLevels > 0)
                    data[l, rowLevels - 1] = CopyLabel(tc.ColDimension.Labels, l);
                for (int x = 0; x < width; x++)
                {
                    TableViewMember m = tc.ColDimension.GetMember(l, x0 + x);
                    // A member starts at its own first column or at the area's left edge, so one
                    // cut off by the area is still named once.
                    bool start = m != null && (m.Index == x0 + x || x == 0);
                    // At its start a member of this level is given itself, one reaching down from
                    // a higher level merges up, and later columns merge left: Index 2 with
                    // SpanAlong 3 and x0 = 3 gives the member, then a merge left.
                    data[l, rowLevels + x] = m == null ? null
                        : start && m.Level == l ? m
                        : start ? (object)new CopyCellMergeUp()
                        : new CopyCellMergeLeft();
                }
            }
            for (int l = 0; l < rowLevels; l++)
            {
                // Row field names fill the row just above the data rows.
                data[colLevels, l] = CopyLabel(tc.RowDimension.Labels, l);
                for (int y = 0; y < height; y++)
                {
                    TableViewMember m = tc.RowDimension.GetMember(l, y0 + y);
                    bool start = m != null && (m.Index == y0 + y || y == 0);
                    // Like the column headers with directions swapped: continuing rows merge up
                    // and lower levels of a wider member merge left.
                    data[top + y, l] = m == null ? null
                        : start && m.Level == l ? m
                        : start ? (object)new CopyCellMergeLeft()
                        : new CopyCellMergeUp();
                }
            }
            return data;
        }

        private static TableViewLabel CopyLabel(List<TableViewLabel> labels, int level)
        {
            // Labels with no usable field copy as null, matching DrawLabel's empty header.
            if (level >= labels.Count || labels[level].Field.Empty || labels[level].Field is MeasureInterfaceSplitField)
                return null;
            return labels[level];
        }

        /// <summary>Opens the export dialog for the active tab's table.</summary>
        internal void OpenExcelExporter()
        {
            new ExcelExporter().Show(FindForm());
        }

        #endregion
    }
}
