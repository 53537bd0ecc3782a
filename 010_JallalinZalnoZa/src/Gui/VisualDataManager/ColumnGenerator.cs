/*
 * Turns a list of data columns into positioned cells for drawing, one vertical strip per column
 * placed side by side from startX. Each strip starts with a header row and then summary and entry
 * rows for the column's included and excluded values. When an item count exceeds MaxRowCount,
 * GenerateColumn picks a shorter form: lists get trimmed, collapsed to a count, or ended with a
 * "... and N more." row. FitsToScreen makes these size tests, and GetCell builds every cell. A
 * final caption cell spans all strips, so the returned list is the only output and nothing is
 * shared between calls.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Jallalin.ZalnoZa.Gui.VisualDataManager
{
    public class ColumnGenerator
    {
        /// <summary>
        /// CellWidth is the width of every cell and also the horizontal step between strips; the
        /// caption is this times the column count.
        /// </summary>
        public int CellWidth { get; }
        /// <summary>
        /// RowHeight is the height of every cell and the vertical step between body rows, which
        /// begin at y = 50.
        /// </summary>
        public int RowHeight { get; }
        /// <summary>
        /// MaxRowCount is the limit FitsToScreen tests against and caps how many entries of one
        /// list are drawn.
        /// </summary>
        public int MaxRowCount { get; }
        
        public ColumnGenerator(int colCellWidth, int colCellHeight, int maxRowCountInColumn)
        {
            this.CellWidth = colCellWidth;
            this.RowHeight = colCellHeight;
            this.MaxRowCount = maxRowCountInColumn;
        }

        /// <summary>
        /// generates column
        /// </summary>
        /// <param name="name">caption shown above all columns</param>
        /// <param name="dataColumnList">list of dataColumns</param>
        /// <param name="startX">x position of the first column</param>
        /// <returns>generated column</returns>
        public IList<Cell> GenerateColumn(string name, IList<DataColumn> dataColumnList, int startX)
        {
            // Cells are added strip by strip, body rows first and then that strip's header, with
            // the caption last.
            IList<Cell> result = new List<Cell>();
            Cell cell;

            // Strip x is startX + CellWidth * index; with startX 10 and CellWidth 100, the third
            // strip (index 2) starts at 210.
            for (var index = 0; index < dataColumnList.Count; index++)
            {

                var dataColumn = dataColumnList[index];
                // rowCounter restarts at zero for each strip and sets the body row's y as 50 +
                // rowCounter * RowHeight; it grows after each row that later rows must sit below.
                var rowCounter = 0;
                // Only item counts are tested, not the summary rows. For example, with MaxRowCount
                // 5, Included 3 and Excluded 1 the total 4 fits, so rows are "Selected (3)", three
                // green entries, "Deselected (1)" and one red entry: six rows at y 50 to 150 for
                // RowHeight 20.
                if (FitsToScreen(dataColumn.Included.Count + dataColumn.Excluded.Count))
                {
                    if (dataColumn.Included.Count > 0)
                    {
                        // FilterText is put in front of the first summary label of the strip.
                        cell = GetCell(x: startX + (this.CellWidth * index), y: 50 + rowCounter * this.RowHeight, w: this.CellWidth, h: this.RowHeight, 
                                brush: Brushes.Gray, text: $"{dataColumn.FilterText}Selected ({dataColumn.Included.Count})",assosiatedDataColumnName: dataColumn.Name, isHeader:false);
                        result.Add(cell);
                        rowCounter++;
                        for (var row = 0; row < dataColumn.Included.Count && row < this.MaxRowCount; row++)
                        {
                            cell = GetCell(x: startX + (this.CellWidth * index), y: 50 + rowCounter * this.RowHeight, w: this.CellWidth, h: this.RowHeight,
                                    brush: Brushes.DarkGreen, text: $"   {dataColumn.Included[row]}", assosiatedDataColumnName: dataColumn.Name, isHeader: false);
                            result.Add(cell);
                            rowCounter++;
                        }
                        if( dataColumn.Included.Count > this.MaxRowCount)
                        {
                            cell = GetCell(x: startX + (this.CellWidth * index), y: 50 + rowCounter * this.RowHeight, w: this.CellWidth, h: this.RowHeight,
                                    brush: Brushes.DarkGreen, text: $"   ... and {dataColumn.Included.Count - this.MaxRowCount} more.", assosiatedDataColumnName: dataColumn.Name, isHeader: false);
                            result.Add(cell);
                            rowCounter++;
                        }
                    }
                    // Because rowCounter carries on from the included rows, the excluded section
                    // starts directly below them.
                    if (dataColumn.Excluded.Count > 0)
                    {
                        cell = GetCell(x: startX + (this.CellWidth * index), y: 50 + rowCounter * this.RowHeight, w: this.CellWidth, h: this.RowHeight, 
                                brush: Brushes.Gray, text: $"Deselected ({dataColumn.Excluded.Count})",assosiatedDataColumnName: dataColumn.Name, isHeader:false);
                        result.Add(cell);
                        rowCounter++;
                        for (var row = 0; row < dataColumn.Excluded.Count && row < this.MaxRowCount; row++)
                        {
                            cell = GetCell(x: startX + (this.CellWidth * index), y: 50 + rowCounter * this.RowHeight, w: this.CellWidth, h: this.RowHeight, 
                                    brush: Brushes.DarkRed, text: $"   {dataColumn.Excluded[row]}",assosiatedDataColumnName: dataColumn.Name, isHeader:false);
                            result.Add(cell);
                            rowCounter++;
                        }
                        if (dataColumn.Excluded.Count > this.MaxRowCount)
                        {
                            cell = GetCell(x: startX + (this.CellWidth * index), y: 50 + rowCounter * this.RowHeight, w: this.CellWidth, h: this.RowHeight, 
                                    brush: Brushes.DarkRed, text: $"   ... and {dataColumn.Excluded.Count-this.MaxRowCount} more.", assosiatedDataColumnName:dataColumn.Name, isHeader:false);
                            result.Add(cell);    
                        }
                    }
                }
                // EVERYTHING DOES NOT FIT CASES:
                else
                {
                    // When the strip does not fit, the branches below are tried in order. With
                    // nothing included, a single "All deselected (n)" row is drawn and no entries
                    // are listed.
                    if (dataColumn.Included.Count == 0)
                    {
                        cell = GetCell(x: startX + (this.CellWidth * index), y: 50 + rowCounter * this.RowHeight, w: this.CellWidth, h: this.RowHeight,
                                        brush: Brushes.Gray, text: $"{dataColumn.FilterText}All deselected ({dataColumn.Excluded.Count})", assosiatedDataColumnName: dataColumn.Name, isHeader: false);
                        result.Add(cell);
                    }
                    else if (FitsToScreen(dataColumn.Included.Count))
                    {
                        // When only the included list fits, it is drawn in full, then a Deselected
                        // summary and some excluded entries. For example, with MaxRowCount 5,
                        // Included 2 and Excluded 10, this gives "Selected (2)", two green rows,
                        // "Deselected (10)", three red rows and "... and 7 more.".
                        cell = GetCell(x: startX + (this.CellWidth * index), y: 50 + rowCounter * this.RowHeight, w: this.CellWidth, h: this.RowHeight, 
                                brush: Brushes.Gray, text: $"{dataColumn.FilterText}Selected ({dataColumn.Included.Count})",assosiatedDataColumnName: dataColumn.Name, isHeader:false);
                        result.Add(cell);
                        rowCounter++;
                        for (var row = 0; row < dataColumn.Included.Count && row < this.MaxRowCount; row++)
                        {
                            cell = GetCell(x: startX + (this.CellWidth * index), y: 50 + rowCounter * this.RowHeight, w: this.CellWidth, h: this.RowHeight, 
                                    brush: Brushes.DarkGreen, text: $"   {dataColumn.Included[row]}",assosiatedDataColumnName: dataColumn.Name, isHeader:false);
                            result.Add(cell);
                            rowCounter++;
                        }
                        if(dataColumn.Included.Count > this.MaxRowCount)
                        {
                            cell = GetCell(x: startX + (this.CellWidth * index), y: 50 + rowCounter * this.RowHeight, w: this.CellWidth, h: this.RowHeight, 
                                    brush: Brushes.DarkGreen, text: $"   ... and {dataColumn.Included.Count - this.MaxRowCount} more.",assosiatedDataColumnName: dataColumn.Name, isHeader:false);
                            result.Add(cell);
                        }
                        else
                        {
                            cell = GetCell(x: startX + (this.CellWidth * index), y: 50 + rowCounter * this.RowHeight, w: this.CellWidth, h: this.RowHeight, 
                                    brush: Brushes.Gray, text: $"Deselected ({dataColumn.Excluded.Count})", assosiatedDataColumnName: dataColumn.Name, isHeader:false);
                            result.Add(cell);
                            rowCounter++;
                            for (var row = dataColumn.Included.Count; row < dataColumn.Excluded.Count && row < this.MaxRowCount; row++)
                            {
                                cell = GetCell(x: startX + (this.CellWidth * index), y: 50 + rowCounter * this.RowHeight, w: this.CellWidth, h: this.RowHeight, 
                                        brush: Brushes.DarkRed, text: $"   {dataColumn.Excluded[row]}",assosiatedDataColumnName: dataColumn.Name, isHeader:false);
                                result.Add(cell);
                                rowCounter++;
                            }
                            if(dataColumn.Excluded.Count + dataColumn.Included.Count > this.MaxRowCount)
                            {
                                cell = GetCell(x: startX + (this.CellWidth * index), y: 50 + rowCounter * this.RowHeight, w: this.CellWidth, h: this.RowHeight, 
                                        brush: Brushes.DarkRed, text: $"   ... and {dataColumn.Excluded.Count - (this.MaxRowCount-dataColumn.Included.Count)} more.",assosiatedDataColumnName: dataColumn.Name, isHeader:false);
                                result.Add(cell);
                            }
                        }
                    }
                    else if (dataColumn.Excluded.Count == 0)
                    {
                        // With nothing excluded, a single "All selected (n)" row replaces the
                        // included list.
                        cell = GetCell(x: startX + (this.CellWidth * index), y: 50 + rowCounter * this.RowHeight, w: this.CellWidth, h: this.RowHeight, 
                                        brush: Brushes.Gray, text: $"{dataColumn.FilterText}All selected ({dataColumn.Included.Count})",assosiatedDataColumnName: dataColumn.Name, isHeader:false);
                        result.Add(cell);
                    }
                    else if (FitsToScreen(dataColumn.Excluded.Count))
                    {
                        // When only the excluded list fits, the included entries are cut to
                        // MaxRowCount minus Excluded.Count so that the whole excluded list still
                        // shows. For example, with MaxRowCount 5, Included 8 and Excluded 2, this
                        // gives "Selected (8)", three green rows, "... and 5 more.", "Deselected
                        // (2)" and two red rows.
                        if (dataColumn.Included.Count > 0)
                        {
                            cell = GetCell(x: startX + (this.CellWidth * index), y: 50 + rowCounter * this.RowHeight, w: this.CellWidth, h: this.RowHeight, 
                                    brush: Brushes.Gray, text: $"{dataColumn.FilterText}Selected ({dataColumn.Included.Count})", assosiatedDataColumnName: dataColumn.Name, isHeader: false);
                            result.Add(cell);
                            rowCounter++;
                            for (var row = 0; row < dataColumn.Included.Count && row < this.MaxRowCount-dataColumn.Excluded.Count; row++)
                            {
                                cell = GetCell(x: startX + (this.CellWidth * index), y: 50 + rowCounter * this.RowHeight, w: this.CellWidth, h: this.RowHeight, 
                                        brush: Brushes.DarkGreen, text: $"   {dataColumn.Included[row]}",assosiatedDataColumnName: dataColumn.Name, isHeader:false);
                                result.Add(cell);
                                rowCounter++;
                            }
                            if (dataColumn.Included.Count > this.MaxRowCount)
                            {
                                cell = GetCell(x: startX + (this.CellWidth * index), y: 50 + rowCounter * this.RowHeight, w: this.CellWidth, h: this.RowHeight,
                                        brush: Brushes.DarkGreen, text: $"   ... and {dataColumn.Included.Count - (this.MaxRowCount-dataColumn.Excluded.Count)} more.", assosiatedDataColumnName: dataColumn.Name, isHeader: false);
                                result.Add(cell);
                                rowCounter++;
                            }
                        }
                        // Here the excluded list is known to fit, so all of its entries follow its
                        // summary row.
                        cell = GetCell(x: startX + (this.CellWidth * index), y: 50 + rowCounter * this.RowHeight, w: this.CellWidth, h: this.RowHeight,
                                    brush: Brushes.Gray, text: $"Deselected ({dataColumn.Excluded.Count})", assosiatedDataColumnName: dataColumn.Name, isHeader: false);
                        result.Add(cell);
                        rowCounter++;
                        for (var row = 0; row < dataColumn.Excluded.Count && row < this.MaxRowCount; row++)
                        {
                            cell = GetCell(x: startX + (this.CellWidth * index), y: 50 + rowCounter * this.RowHeight, w: this.CellWidth, h: this.RowHeight, 
                                    brush: Brushes.DarkRed, text: $"   {dataColumn.Excluded[row]}",assosiatedDataColumnName: dataColumn.Name, isHeader:false);
                            result.Add(cell);
                            rowCounter++;
                        }
                        if (dataColumn.Excluded.Count > this.MaxRowCount)
                        {
                            cell = GetCell(x: startX + (this.CellWidth * index), y: 50 + rowCounter * this.RowHeight, w: this.CellWidth, h: this.RowHeight,
                                    brush: Brushes.DarkRed, text: $"   ... and {dataColumn.Excluded.Count - this.MaxRowCount} more.", assosiatedDataColumnName: dataColumn.Name, isHeader: false);
                            result.Add(cell);
                        }
                    }
                    // NONE OF THE ABOVE, BUT STILL DOES NOT FIT:
                    else
                    {
                        // IF INCLUDED LIST IS SMALLER THAN EXCLUDED, THEN PRINT INCLUDED
                        if(dataColumn.Included.Count <= dataColumn.Excluded.Count)
                        {
                            // When neither list fits, only the smaller list gets entries and ties
                            // go to the included list. For example, with MaxRowCount 5, Included 7
                            // and Excluded 9, this gives "Selected (7)", five green rows, "... and
                            // 2 more." and then the Deselected summary.
                            cell = GetCell(x: startX + (this.CellWidth * index), y: 50 + rowCounter * this.RowHeight, w: this.CellWidth, h: this.RowHeight, 
                                    brush: Brushes.Gray, text: $"{dataColumn.FilterText}Selected ({dataColumn.Included.Count})",assosiatedDataColumnName: dataColumn.Name, isHeader:false);
                            result.Add(cell);
                            rowCounter++;
                            for (var row = 0; row < dataColumn.Included.Count && row < this.MaxRowCount; row++)
                            {
                                cell = GetCell(x: startX + (this.CellWidth * index), y: 50 + rowCounter * this.RowHeight, w: this.CellWidth, h: this.RowHeight, 
                                        brush: Brushes.DarkGreen, text: $"   {dataColumn.Included[row]}",assosiatedDataColumnName: dataColumn.Name, isHeader:false);
                                result.Add(cell);
                                rowCounter++;
                            }
                            if (dataColumn.Included.Count > this.MaxRowCount)
                            {
                                cell = GetCell(x: startX + (this.CellWidth * index), y: 50 + rowCounter * this.RowHeight, w: this.CellWidth, h: this.RowHeight, 
                                        brush: Brushes.DarkGreen, text: $"   ... and {dataColumn.Included.Count - this.MaxRowCount} more.", assosiatedDataColumnName: dataColumn.Name, isHeader: false);
                                result.Add(cell);
                                rowCounter++;
                            }
                            // The larger excluded list is shown only as its count, with no
                            // entries.
                            cell = GetCell(x: startX + (this.CellWidth * index), y: 50 + rowCounter * this.RowHeight, w: this.CellWidth, h: this.RowHeight, 
                                    brush: Brushes.Gray, text: $"Deselected ({dataColumn.Excluded.Count})", assosiatedDataColumnName: dataColumn.Name, isHeader: false);
                            result.Add(cell);
                        }
                        // IF EXCLUDED LIST IS SMALLER THAN INCLUDED, THEN PRINT EXCLUDED
                        else
                        {
                            // The included list is larger here, so it is shown only as a count.
                            // FilterText moves to the Deselected label, which heads the entries
                            // that are listed.
                            cell = GetCell(x: startX + (this.CellWidth * index), y: 50 + rowCounter * this.RowHeight, w: this.CellWidth, h: this.RowHeight, 
                                    brush: Brushes.Gray, text: $"Selected ({dataColumn.Included.Count})", assosiatedDataColumnName: dataColumn.Name, isHeader: false);
                            result.Add(cell);
                            rowCounter++;
                            cell = GetCell(x: startX + (this.CellWidth * index), y: 50 + rowCounter * this.RowHeight, w: this.CellWidth, h: this.RowHeight, 
                                    brush: Brushes.Gray, text: $"{dataColumn.FilterText}Deselected ({dataColumn.Excluded.Count})", assosiatedDataColumnName: dataColumn.Name, isHeader: false);
                            result.Add(cell);
                            rowCounter++;
                            for (var row = 0; row < dataColumn.Excluded.Count && row < this.MaxRowCount; row++)
                            {
                                cell = GetCell(x: startX + (this.CellWidth * index), y: 50 + rowCounter * this.RowHeight, w: this.CellWidth, h: this.RowHeight, 
                                        brush: Brushes.DarkRed, text: $"   {dataColumn.Excluded[row]}",assosiatedDataColumnName: dataColumn.Name, isHeader:false);
                                result.Add(cell);
                                rowCounter++;
                            }
                            if (dataColumn.Excluded.Count > this.MaxRowCount)
                            {
                                cell = GetCell(x: startX + (this.CellWidth * index), y: 50 + rowCounter * this.RowHeight, w: this.CellWidth, h: this.RowHeight, 
                                        brush: Brushes.DarkRed, text: $"   ... and {dataColumn.Excluded.Count - this.MaxRowCount} more.", assosiatedDataColumnName: dataColumn.Name, isHeader: false);
                                result.Add(cell);
                            }
                        }
                    }
                }
                // The strip's header is fixed at y = 30, above the body rows, whatever the branch
                // above produced.
                cell = GetCell(x: startX + (this.CellWidth * index), y: 30, w: this.CellWidth, h: this.RowHeight,
                                brush: Brushes.Black, text: dataColumn.Name,assosiatedDataColumnName: dataColumn.Name, isHeader: true);
                result.Add(cell);
            }
            // The caption sits at y = 10 over all strips, so its width grows with the column
            // count; an empty list still gets a caption of zero width.
            cell = GetCell(x: startX, y: 10, w: this.CellWidth*dataColumnList.Count, h: this.RowHeight,
                                    brush: Brushes.Black, text: name, assosiatedDataColumnName: name, isHeader: true);
            result.Add(cell);
            return result;
        }

        /// <summary>
        /// Maps the named arguments onto the Cell constructor, whose parameter order differs
        /// (isHeader before the column name).
        /// </summary>
        private Cell GetCell(int x, int y, int w, int h, Brush brush, string text, string assosiatedDataColumnName, bool isHeader)
        {
            return new Cell(x, y, w, h, brush, text, isHeader, assosiatedDataColumnName);
        }

        /// <summary>
        /// The test is inclusive: with MaxRowCount 5, a count of 5 fits and 6 does not.
        /// </summary>
        private bool FitsToScreen(int rowsCount)
        {
            return rowsCount <= this.MaxRowCount;
        }

    }
}
