/*
 * Draws a summary of the active tab's data layout: measure values, inactive filters, and the row,
 * column and filter fields with their selected and deselected members. It also copies the same
 * summary to the clipboard as HTML. The control follows the active tab through
 * TabPanel.MainInstance and listens to that tab's DataManager. When the status becomes Done,
 * makeDataMap reads the manager under its read lock into the list fields, and OnPaint draws from
 * those lists. Until then painting shows a loading message. The clipboard path turns the same
 * lists into a string grid wrapped with byte-offset headers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Design;
using System.Drawing.Text;
using System.Text;

namespace Jallalin.ZalnoZa.Gui.VisualDataManager
{
	public class Visualizer : Control
	{
		private DataManager dataManager;
		private bool loading;

		/// <summary>
		/// Cell geometry shared by painting and by ColumnGenerator: rows are 20 px high and cells
		/// 150 px wide.
		/// </summary>
		public const int ROW_HEIGHT = 20;
		public const int CELL_WIDTH = 150;
	    public const int MAX_ROWS_COUNT = 20;
		/// <summary>
		/// Captions of the measure fields, shown in the first column.
		/// </summary>
		private List<string> values = new List<string>();
		/// <summary>
		/// One DataColumn per non-empty row split, carrying its included and excluded member
		/// captions and, for Top filters, a FilterText prefix.
		/// </summary>
		private List<DataColumn> rows = new List<DataColumn>();
		private List<DataColumn> columns = new List<DataColumn>();
		/// <summary>
		/// Filter splits that leave some members out; filters with every member included are kept
		/// in inactiveFilters by name only.
		/// </summary>
		private List<DataColumn> filters = new List<DataColumn>();
		private List<string> inactiveFilters = new List<string>();

		/// <summary>
		/// TabPanel.MainInstance and its ActiveTab must exist when this runs, because the control
		/// subscribes to tab changes and binds to the active tab's manager at once.
		/// </summary>
		public Visualizer()
		{
			TabPanel.MainInstance.ActiveTabChanged+=new ActiveTabChangedHandler(MainInstance_ActiveTabChanged);
			
			// The field is still null at this point, so this always binds the current tab's
			// manager.
			if (dataManager == null)
			{
				changeDataManager(TabPanel.MainInstance.ActiveTab.Manager);
			}
			// Right-click menu whose single Copy item puts the HTML summary on the clipboard.
			ContextMenu = new ContextMenu();
			MenuItem mi = new MenuItem("Copy");
			mi.Click += new EventHandler(mi_Click);
			ContextMenu.MenuItems.Add(mi);

			makeDataMap();
		}

		/// <summary>
		/// Skips the tab subscription, manager binding, context menu and data map that the
		/// parameterless constructor sets up.
		/// </summary>
		public Visualizer(bool isTest)
		{
		}

		/// <summary>
		/// Detaches both handlers from the previous manager before attaching them to dm, so events
		/// from a tab that is no longer active stop reaching this control. Removing with a newly
		/// built delegate works because delegates with the same target and method compare equal.
		/// </summary>
		private void changeDataManager(DataManager dm)
		{
			if (dataManager != null)
			{
				dataManager.TableContent.Changed -= new TableContentChangedHandler(TableContent_Changed);
				dataManager.StatusChanged -= new Datastructure.StatusChangedHandler(dataManager_StatusChanged);
			}
			dataManager = dm;

			dataManager.TableContent.Changed += new TableContentChangedHandler(TableContent_Changed);
			dataManager.StatusChanged += new Datastructure.StatusChangedHandler(dataManager_StatusChanged);
		}

		/// <summary>
		/// Rebinding alone changes nothing on screen, so the lists are rebuilt and the control
		/// repainted from the new tab's layout.
		/// </summary>
		void MainInstance_ActiveTabChanged(TabBase tab)
		{
			changeDataManager(tab.Manager);
			makeDataMap();
			Invalidate();
		}

		/// <summary>
		/// Any status other than Done counts as loading: OnPaint shows the loading text and the
		/// lists stay as they are until Done triggers a rebuild.
		/// </summary>
		void dataManager_StatusChanged(object source, DataManagerStatus status)
		{
			if (status == DataManagerStatus.Done)
			{
				loading = false;
				makeDataMap();
				Invalidate();
			}
			else
			{
				loading = true;
				Invalidate();
			}
		}

		void TableContent_Changed()
		{
		}

		private void mi_Click(object sender, EventArgs e)
		{
			CopyToClipboard();
		}

		/// <summary>
		/// Rebuilds all five lists from scratch, then resizes the control to fit the number of
		/// fields.
		/// </summary>
		private void makeDataMap()
		{
			// When called from another thread, the rebuild is queued to the control's thread with
			// BeginInvoke and this call returns without waiting, so the lists and Size only change
			// on the thread that paints them.
			if (this.InvokeRequired)
			{
				BeginInvoke(new ParameterlessHandler(this.makeDataMap));
				return;
			}
			
			values.Clear();
			rows.Clear();
			columns.Clear();
			filters.Clear();
			inactiveFilters.Clear();

			int height = 520;
			int width = 0;

			// The read lock is held while walking the manager's collections; the finally block
			// releases it even when building throws.
			dataManager.Locker.WaitToRead();
			try
			{
				// values is empty at this point, so the height comes out as 520.
				height = Math.Max(height, values.Count);

				//values
				foreach (CubeField cubeField in dataManager.Datas)
				{
					if (cubeField is MeasureField)
						values.Add(cubeField.ToString());
				}

				//rows
				foreach (CubeField cubeField in dataManager.Rows)
				{
					// Only SplitItem fields are summarised; other row fields are ignored, and
					// empty splits get no column.
					if (cubeField is SplitItem)
					{
						SplitItem row = cubeField as SplitItem;

						if (row.Empty)
                        {
                            continue;
                        }

						DataColumn dRow = new DataColumn(cubeField.Name);
						rows.Add(dRow);
						// Only row fields get this prefix, e.g. "Top 10 filter on. ", which
						// drawDataColumnList puts before the first summary line.
						if (cubeField.Sorting.ValueFilterType == ValueFilterType.Top)
						{
                            dRow.FilterText = "Top " + cubeField.Sorting.Count + " filter on. ";
                        }

                        foreach (MemberField memb in row.IncludedMembers)
                        {
                            dRow.Included.Add(memb.Caption);
                        }

                        foreach (MemberField memb in row.ExcludedMembers)
                        {
                            dRow.Excluded.Add(memb.Caption);
                        }
                    }
				}

				//columns
				foreach (CubeField cubeField in dataManager.Cols)
				{
					if (cubeField is SplitItem)
					{
						SplitItem col = cubeField as SplitItem;

						if (col.Empty)
                        {
                            continue;
                        }

						DataColumn dCol = new DataColumn(cubeField.Name);
						columns.Add(dCol);
						
						foreach (MemberField memb in col.IncludedMembers)
						{
							dCol.Included.Add(memb.Caption);
						}
						
						foreach (MemberField memb in col.ExcludedMembers)
						{
							dCol.Excluded.Add(memb.Caption);
						}
					}
				}

				//filters
				foreach (CubeField cubeField in dataManager.Filters)
				{
					if (cubeField is SplitItem)
					{
						SplitItem filter = cubeField as SplitItem;
						// A filter with all of its members included restricts nothing, so it is
						// listed by name under inactive filters and gets no column.
						if (filter.IncludedMembersCount == filter.Members.Count)
						{
							inactiveFilters.Add(filter.Name);
							continue;
						}

						DataColumn dCol = new DataColumn(cubeField.Name);
						filters.Add(dCol);
						
						foreach (MemberField memb in filter.IncludedMembers)
						{
							dCol.Included.Add(memb.Caption);
						}

						foreach (MemberField memb in filter.ExcludedMembers)
						{
							dCol.Excluded.Add(memb.Caption);
						}
					}
				}
				
				//fix width and size
				width = (1 + dataManager.Rows.Count + dataManager.Cols.Count + dataManager.Filters.Count) * (CELL_WIDTH + 10) + 10;

				// The width uses every field in the manager's collections, including empty or
				// inactive ones that have no column: with 2 rows, 1 column and 1 filter,
				// (1+2+1+1)*(150+10)+10 = 810.
				this.Size = new Size(width, height);
			}
			catch (Exception)
			{
				// Any error while reading the layout shows a message box; the lists keep whatever
				// was added before the error.
				MessageBox.Show("Failed to visualize data set!");
			}
			finally
			{
				dataManager.Locker.Done();
			}
		}

		/// <summary>
		/// Fills and outlines the cell, then draws the text inset 4 px on each side. The cell
		/// format is cloned before its alignment is set to Near, so the shared format in
		/// DesignLibrary is not changed; the header branch swaps in HeaderFormat itself, so header
		/// text keeps that format's alignment.
		/// </summary>
		private void drawCell(Graphics g, Rectangle rect, string text, Brush brush, bool header)
		{
			Font font = DesignLibrary.TableView.CellFont;
			StringFormat format = (StringFormat)DesignLibrary.TableView.CellFormat.Clone();
			Brush back = DesignLibrary.TableView.CellBack;
			Pen pen = System.Drawing.Pens.LightGray;
			
			format.Alignment = StringAlignment.Near;

			if (header)
			{
				font = DesignLibrary.TableView.HeaderFont;
				format = DesignLibrary.TableView.HeaderFormat;
				back = DesignLibrary.TableView.MemberBack;
				pen = System.Drawing.Pens.Gray;
			}

			g.FillRectangle(back, rect);
			g.DrawRectangle(pen, rect);

			RectangleF textRect = new RectangleF((float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height);
			textRect.Inflate(new SizeF(-4, -4));

			g.DrawString(text, font, brush, textRect, format);

		}
		
		/// <summary>
		/// Same drawing as the overload above, but the rectangle, text, brush and header flag come
		/// from a Cell produced by ColumnGenerator.
		/// </summary>
		public void drawCell(Graphics g, Cell cellObject)
		{
			//Var init
			Font fontCell = DesignLibrary.TableView.CellFont;
			StringFormat format = (StringFormat)DesignLibrary.TableView.CellFormat.Clone();
			Brush back = DesignLibrary.TableView.CellBack;
			Pen pen = System.Drawing.Pens.LightGray;

			format.Alignment = StringAlignment.Near;

			// Set Style
			if (cellObject.IsHeader)
			{
				fontCell = DesignLibrary.TableView.HeaderFont;
				format = DesignLibrary.TableView.HeaderFormat;
				back = DesignLibrary.TableView.MemberBack;
				pen = System.Drawing.Pens.Gray;
			}

			//Draw cell
			g.FillRectangle(back, cellObject.CellShape);
			g.DrawRectangle(pen, cellObject.CellShape);

			RectangleF textRect = new RectangleF(cellObject.CellShape.X, cellObject.CellShape.Y, cellObject.CellShape.Width, cellObject.CellShape.Height);
			textRect.Inflate(new SizeF(-4, -4));

			g.DrawString(cellObject.Text, fontCell, cellObject.CellBrush, textRect, format);
		}

        /// <summary>
        /// Replaces the whole clipboard contents with just the HTML form of the summary.
        /// </summary>
        public void CopyToClipboard()
        {
            Clipboard.Clear();
            DataObject dataObject = new DataObject();

            MemoryStream htmlStream = this.getHtmlRepresentation();
            dataObject.SetData(DataFormats.Html, htmlStream);

            Clipboard.SetDataObject(dataObject);
        }

        /// <summary>
        /// Fills one block of the clipboard grid: row 0 holds the group name at startX with a
        /// colspan over all its fields, row 1 each field's name, and rows from 2 the member
        /// summary. Returns the number of columns used, or 0 for an empty list, in which case no
        /// group header is written and the caller's x does not move.
        /// </summary>
        private int writeDataColumnList(string[,] cells, int[,] colspan, string name, List<DataColumn> dataColumnList, int startX)
        {
            if (dataColumnList.Count == 0)
            {
                return 0;
            }

            for (int i = 0; i < dataColumnList.Count; i++)
            {
                DataColumn dCol = dataColumnList[i];
                int y = 2;
                // The shorter of the two member lists is written out: with 3 included and 10
                // excluded, rows 2 to 6 get "Selected (3)", the three captions and "Deselected
                // (10)". With no exclusions only the count is written.
                if (dCol.Excluded.Count == 0)
                {
                    cells[startX + i, y] = "All selected (" + dCol.Included.Count + ")"; y++;
                }
                else if (dCol.Included.Count < dCol.Excluded.Count)
                {
                    cells[startX + i, y] = "Selected (" + dCol.Included.Count + ")"; y++;
                    // At most 20 members are listed; with 25, the 20 names are followed by "   ...
                    // and 5 more.".
                    for (int j = 0; j < dCol.Included.Count && j < 20; j++)
                    {
                        cells[startX + i, y] = "   " + dCol.Included[j]; y++;
                    }
                    if (dCol.Included.Count > 20)
                    {
                        cells[startX + i, y] = "   ... and " + (dCol.Included.Count - 20) + " more."; y++;
                    }
                    cells[startX + i, y] = "Deselected (" + dCol.Excluded.Count + ")";
                    y++;
                }
                else
                {
                    cells[startX + i, y] = "Deselected (" + dCol.Excluded.Count + ")"; y++;
                    for (int j = 0; j < dCol.Excluded.Count && j < 20; j++)
                    {
                        cells[startX + i, y] = "   " + dCol.Excluded[j]; y++;
                    }
                    if (dCol.Excluded.Count > 20)
                    {
                        cells[startX + i, y] = "   ... and " + (dCol.Excluded.Count - 20) + " more."; y++;
                    }
                    cells[startX + i, y] = "Selected (" + dCol.Included.Count + ")"; y++;
                }
                    
                cells[startX + i, 1] = dCol.Name;
            }
            
            cells[startX, 0] = name;
            colspan[startX, 0] = dataColumnList.Count;
            return dataColumnList.Count;

		}

        private MemoryStream getHtmlRepresentation()
        {
            // Column 0 holds values and inactive filters, followed by one column per row, column
            // and filter field.
            int COLUMN_COUNT = 2 + rows.Count + columns.Count + filters.Count;


            // One field needs at most 2 header rows + 1 count + 20 members + 1 "more" line + 1
            // trailing count = 25 rows. This is why member lists are capped at 20. Column 0 takes
            // more rows when it lists more values and inactive filters, with their 3 header and
            // blank rows.
            int ROWS_COUNT = Math.Max(25, values.Count + inactiveFilters.Count + 3);
            string[,] cells = new string[COLUMN_COUNT, ROWS_COUNT];
            int[,] colspan = new int[COLUMN_COUNT, ROWS_COUNT];

            cells[0, 0] = "Values";
            int y = 1;

            // Values start at row 1 under the "Values" header; one blank row separates them from
            // the inactive filters block.
            foreach (string str in this.values)
            {
                cells[0, y] = str;
                y++;
            }
            y++;

            if (this.inactiveFilters.Count > 0)
            {
                cells[0, y] = "Inactive filters";
                y++;
                foreach (string str in this.inactiveFilters)
                {
                    cells[0, y] = str;
                    y++;
                }
            }
            
            // Each block starts where the previous one ended, so rows, columns and filters sit
            // side by side from column 1.
            int x = 1;
            x += writeDataColumnList(cells, colspan, "Rows", rows, x);
            x += writeDataColumnList(cells, colspan, "Columns", columns, x);
            x += writeDataColumnList(cells, colspan, "Filters", filters, x);

            StringBuilder sbHeader = new StringBuilder();
            // Excel-style HTML head and the opening table tag; the table width allows 60 pt per
            // grid column.
            sbHeader.Append(@"<html xmlns:o='urn:schemas-microsoft-com:office:office'
xmlns:x='urn:schemas-microsoft-com:office:excel'
xmlns='http://www.w3.org/TR/REC-html40'>

<head>
<meta http-equiv=Content-Type content='text/html; charset=utf-8'>
<meta name=ProgId content=Excel.Sheet>
<meta name=Generator content='Microsoft Excel 12'>
<style>
<!--table
	{mso-displayed-decimal-separator:'\.';
	mso-displayed-thousand-separator:'\,';}
@page
	{margin:.75in .7in .75in .7in;
	mso-header-margin:.3in;
	mso-footer-margin:.3in;}
tr
	{mso-height-source:auto;}
col
	{mso-width-source:auto;}
br
	{mso-data-placement:same-cell;}
td
	{padding-top:1px;
	padding-right:1px;
	padding-left:1px;
	mso-ignore:padding;
	color:black;
	font-size:11.0pt;
	font-weight:400;
	font-style:normal;
	text-decoration:none;
	font-family:Calibri, sans-serif;
	mso-font-charset:0;
	mso-number-format:General;
	text-align:general;
	vertical-align:bottom;
	border:none;
	mso-background-source:auto;
	mso-pattern:auto;
	mso-protection:locked visible;
	white-space:nowrap;
	mso-rotate:0;}
.xl68
	{color:black;}
.xl69
	{color:black;
	mso-protection:unlocked visible;}
-->
</style>
</head>

<body link=blue vlink=purple>

<table border=1 cellpadding=0 cellspacing=0 style='border-collapse:
 collapse;width:" + (COLUMN_COUNT * 60) + @"pt'>");

            // Every grid cell becomes a td, empty ones included, so each row has COLUMN_COUNT
            // cells; only a cell whose colspan is above 1 gets a colspan attribute. The
            // StartFragment and EndFragment markers bracket the rows as the HTML clipboard format
            // expects.
            StringBuilder sb = new StringBuilder();
            sb.Append("<!--StartFragment-->");
            for (int r = 0; r < ROWS_COUNT; r++)
            {
                sb.Append("<tr height=20 style='height:15.0pt'>");
                for (int c = 0; c < COLUMN_COUNT; c++)
                {
                    string contents = cells[c, r];
                    int cellSpan = colspan[c, r];
                    string colSpanStr = "";
                    if (cellSpan > 1)
                    {
                        colSpanStr = "colspan=" + cellSpan + "";
                    }
                    sb.Append("<td width=248 class=xl69 style='height:15.0pt' " + colSpanStr + ">" + contents + "</td>" + Environment.NewLine);
                }
                sb.Append("</tr>");
            }
            sb.Append("<!--EndFragment-->\r\n</table>\r\n\r\n</body>\r\n\r\n</html>");


            // Used only for its byte length: each offset field here is ten digits, the same width
            // the real header below writes, so this length equals the final header's length.
            string headerInfo = @"Version:1.0" + Environment.NewLine +
                    @"StartHTML:0000000182" + Environment.NewLine +
                    @"EndHTML:0000003076" + Environment.NewLine +
                    @"StartFragment:0000001739" + Environment.NewLine +
                    @"EndFragment:0000003024" + Environment.NewLine;
            int countStartBytes = (System.Text.Encoding.UTF8.GetBytes(headerInfo)).Length;
            int countEndBytes = (System.Text.Encoding.UTF8.GetBytes(sb.ToString())).Length;
            int countHtmlContentBytes = (System.Text.Encoding.UTF8.GetBytes(sbHeader.ToString())).Length;

            // Offsets count UTF-8 bytes from the start of the payload: the HTML begins right after
            // this header, and the fragment begins after the header plus the head markup.
            string endHeader = @"Version:1.0" + Environment.NewLine +
                @"StartHTML:" + countStartBytes.ToString("0000000000") + Environment.NewLine +
                @"EndHTML:" + (countStartBytes + countEndBytes + countHtmlContentBytes - 1).ToString("0000000000") + Environment.NewLine +
                @"StartFragment:" + (countStartBytes + countHtmlContentBytes).ToString("0000000000") + Environment.NewLine +
                @"EndFragment:" + (countStartBytes + countEndBytes + countHtmlContentBytes - 28).ToString("0000000000") + Environment.NewLine;

            string endHTML = sbHeader.ToString() + sb.ToString();
            string fullHTML = endHeader + endHTML;

            // The whole payload, header included, is encoded as UTF-8, matching the byte counts
            // used for the offsets.
            return new MemoryStream(System.Text.Encoding.UTF8.GetBytes(fullHTML));
        }

        /// <summary>
        /// Draws one group of fields directly: the group name at y 10 across all its cells, each
        /// field name at y 30, and summary lines from y 50 down in 20 px steps. Included members
        /// are listed in dark green, excluded ones in dark red, and FilterText prefixes the first
        /// line. Returns the width drawn, 150 px per field.
        /// </summary>
        private int drawDataColumnList(Graphics g, string name, List<DataColumn> dataColumnList, int startX)
        {
            for (int i = 0; i < dataColumnList.Count; i++)
            {
                DataColumn dCol = dataColumnList[i];
                int y = 0;
                if (dCol.Excluded.Count == 0)
                {
                    drawCell(g, new Rectangle(startX + CELL_WIDTH * i, 50 + y * 20, CELL_WIDTH, 20), dCol.FilterText + "All selected (" + dCol.Included.Count + ")", System.Drawing.Brushes.Gray, false);
                    y++;
                }
                else if (dCol.Included.Count < dCol.Excluded.Count)
                {
                    drawCell(g, new Rectangle(startX + CELL_WIDTH * i, 50 + y * 20, CELL_WIDTH, 20), dCol.FilterText + "Selected (" + dCol.Included.Count + ")", System.Drawing.Brushes.Gray, false);
                    y++;
                    for (int j = 0; j < dCol.Included.Count && j < 20; j++)
                    {
                        drawCell(g, new Rectangle(startX + CELL_WIDTH * i, 50 + y * 20, CELL_WIDTH, 20), "   " + dCol.Included[j], System.Drawing.Brushes.DarkGreen, false);
                        y++;
                    }
                    if (dCol.Included.Count > 20)
                    {
                        drawCell(g, new Rectangle(startX + CELL_WIDTH * i, 50 + y * 20, CELL_WIDTH, 20), "   ... and " + (dCol.Included.Count - 20) + " more.", System.Drawing.Brushes.DarkGreen, false); y++;
                    }
                    drawCell(g, new Rectangle(startX + CELL_WIDTH * i, 50 + y * 20, CELL_WIDTH, 20), "Deselected (" + dCol.Excluded.Count + ")", System.Drawing.Brushes.Gray, false);
                    y++;
                }
                else
                {
                    drawCell(g, new Rectangle(startX + CELL_WIDTH * i, 50 + y * 20, CELL_WIDTH, 20), dCol.FilterText + "Deselected (" + dCol.Excluded.Count + ")", System.Drawing.Brushes.Gray, false); y++;

                    for (int j = 0; j < dCol.Excluded.Count && j < 20; j++)
                    {
                        drawCell(g, new Rectangle(startX + CELL_WIDTH * i, 50 + y * 20, CELL_WIDTH, 20), "   " + dCol.Excluded[j], System.Drawing.Brushes.DarkRed, false); y++;
                    }
                    if (dCol.Excluded.Count > 20)
                    {
                        drawCell(g, new Rectangle(startX + CELL_WIDTH * i, 50 + y * 20, CELL_WIDTH, 20), "   ... and " + (dCol.Excluded.Count - 20) + " more.", System.Drawing.Brushes.DarkRed, false); y++;
                    }
                    drawCell(g, new Rectangle(startX + CELL_WIDTH * i, 50 + y * 20, CELL_WIDTH, 20), "Selected (" + dCol.Included.Count + ")", System.Drawing.Brushes.Gray, false);
                    y++;
                }

                drawCell(g, new Rectangle(startX + CELL_WIDTH * i, 30, CELL_WIDTH, 20), dCol.Name, System.Drawing.Brushes.Black, true);
            }
            drawCell(g, new Rectangle(startX, 10, CELL_WIDTH * dataColumnList.Count, 20), name, System.Drawing.Brushes.Black, true);

            return CELL_WIDTH * dataColumnList.Count;
        }

		/// <summary>
		/// Lays out the group through ColumnGenerator, then draws the cell whose text equals the
		/// group name as the header and, for each field in order, the cells tagged with that
		/// field's name. Returns 150 px per field, the same width as drawDataColumnList.
		/// </summary>
		private int DrawDataColumns(Graphics g, string name, IList<DataColumn> dataColumnList, int startX)
        {
			//Variables
            var aColumnList = new ColumnGenerator(CELL_WIDTH, ROW_HEIGHT, MAX_ROWS_COUNT);

            IList<Cell> ListCells = aColumnList.GenerateColumn(name, dataColumnList, startX);
            var CellHeader = ListCells.FirstOrDefault(c => c.Text == name);

			//Draw name header
            drawCell(g, CellHeader);

            foreach (var oneColumn in dataColumnList)
            {
                foreach (var oneCell in ListCells.Where(c => c.DataColumnName == oneColumn.Name).ToList())
                {
					//Draw cell
                    drawCell(g, oneCell);
                }
            }

			// return width size
            return CELL_WIDTH*dataColumnList.Count;
        }

        /// <summary>
        /// Draws the values column at x 10, then the Rows, Columns and Filters groups left to right
        /// with 10 px gaps, so the first group starts at x 170.
        /// </summary>
        private void drawTable(Graphics g)
		{
			int startX = 10;
			int y = 0;

			for (int i = 0; i < values.Count; i++)
			{
				drawCell(g, new Rectangle(10, 30 + y * ROW_HEIGHT, CELL_WIDTH, ROW_HEIGHT), values[i], System.Drawing.Brushes.Black, false);
				y++;
			}
			// The header sits at y 10 and values start at y 30, one 20 px row each.
			drawCell(g, new Rectangle(10, 10, CELL_WIDTH, ROW_HEIGHT), "Values", System.Drawing.Brushes.Black, true);
			y++;

			// After the values, one row stays blank and yy marks the "Inactive filters" header
			// row: with 2 values the header lands at y 90 and the first inactive filter at y 110.
			// The header is drawn even when there are no inactive filters.
			int yy = y;
			y++;
			for (int i = 0; i < inactiveFilters.Count; i++)
			{
				drawCell(g, new Rectangle(10, 30 + y * ROW_HEIGHT, CELL_WIDTH, ROW_HEIGHT), inactiveFilters[i], System.Drawing.Brushes.Black, false);
				y++;
			}
			drawCell(g, new Rectangle(10, 30 + yy * ROW_HEIGHT, CELL_WIDTH, ROW_HEIGHT), "Inactive filters", System.Drawing.Brushes.Black, true);
			startX += CELL_WIDTH;
            startX += 10;

            startX += this.DrawDataColumns(g, "Rows", rows, startX);
			startX += 10;

            startX += this.DrawDataColumns(g, "Columns", columns, startX);
            startX += 10;

            startX += this.DrawDataColumns(g, "Filters", filters, startX);
		}

		/// <summary>
		/// While loading, only "Loading..." is drawn, centred on the control, and the table is
		/// skipped.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			
			Graphics g = e.Graphics;
			g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

			if (loading)
			{
				string str = "Loading...";
				Font font = new Font("Arial", 14);

				SizeF size = g.MeasureString(str, font);

				g.DrawString("Loading...", font, System.Drawing.Brushes.Black, new PointF(this.Width / 2 - size.Width / 2, this.Height / 2 - size.Height / 2));
				return;
			}

			drawTable(g);
		}
	}
}
