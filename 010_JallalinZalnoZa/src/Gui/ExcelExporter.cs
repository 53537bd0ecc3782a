/*
 * Lays out one summary table on an Excel worksheet from a list of data columns, each showing which
 * members are selected or deselected. The method first fills an in-memory string grid and notes
 * the sheet ranges of the selected and deselected blocks as it goes. It then writes the grid with
 * a single assignment and applies borders, autofit, fills and header merging afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui
{
    public partial class ExcelExporter: Form
    {
        /// <summary>
        /// The grid is maxHeightHint plus four rows high. Grid row 0 holds the table name, row 1
        /// the column names, and the member lists start at row index 2.
        /// </summary>
        private static void InfoTableWriteColumnedTable(List<VisualDataManager.DataColumn> values, string tableName, Microsoft.Office.Interop.Excel.Worksheet sheet, int row, int col, int maxHeightHint)
        {
            // With no columns there is nothing to write, and returning here keeps data[0, 0] and
            // the ranges ending at col + values.Count - 1 from being built on an empty grid.
            if (values.Count == 0)
            {
                return;
            }

            List<Microsoft.Office.Interop.Excel.Range> allSelectedRanges = new List<Microsoft.Office.Interop.Excel.Range>();
            List<Microsoft.Office.Interop.Excel.Range> deselectedRanges = new List<Microsoft.Office.Interop.Excel.Range>();
            string[,] data = new string[maxHeightHint + 4, values.Count];
            data[0, 0] = tableName;
            Microsoft.Office.Interop.Excel.Range range;
            for (int i = 0; i < values.Count; i++)
            {
                VisualDataManager.DataColumn column = values[i];
                // Grid row where the next block begins. It stays 3 in the all-selected case, so
                // the green range there covers only the sheet row row + 2.
                int tableHeight = 3;

                data[1, i] = column.Name;
                // The shorter list is written first and flagged true. For example, 2 included
                // against 5 excluded takes the middle branch (selected, then deselected), while 5
                // against 2 takes the last branch.
                if (column.Excluded.Count == 0)
                {
                    InfoTableWriteListOfMembers("All selected", column.Included, data, 2, i, false);
                    allSelectedRanges.Add((Microsoft.Office.Interop.Excel.Range)sheet.Range[sheet.Cells[row + 2, col + i], sheet.Cells[row + tableHeight - 1, col + i]]);
                }
                else if (column.Included.Count < column.Excluded.Count)
                {
                    //WRITE SELECTED
                    tableHeight = InfoTableWriteListOfMembers("Selected", column.Included, data, 2, i, true);
                    allSelectedRanges.Add((Microsoft.Office.Interop.Excel.Range)sheet.Range[sheet.Cells[row + 2, col + i], sheet.Cells[row + tableHeight - 1, col + i]]);
                    // Grid row index tableHeight maps to sheet row row + tableHeight, the first
                    // row of the second block.
                    int border = row + tableHeight;
                    //WRITE DESELECTED
                    tableHeight = InfoTableWriteListOfMembers("Deselected", column.Excluded, data, tableHeight, i, false);
                    deselectedRanges.Add((Microsoft.Office.Interop.Excel.Range)sheet.Range[sheet.Cells[border, col + i], sheet.Cells[row + tableHeight - 1, col + i]]);
                }
                else
                {
                    //WRITE DESELECTED
                    tableHeight = InfoTableWriteListOfMembers("Deselected", column.Excluded, data, 2, i, true);
                    deselectedRanges.Add((Microsoft.Office.Interop.Excel.Range)sheet.Range[sheet.Cells[row + 2, col + i], sheet.Cells[row + tableHeight - 1, col + i]]);
                    int border = row + tableHeight;
                    //WRITE SELECTED
                    tableHeight = InfoTableWriteListOfMembers("Selected", column.Included, data, tableHeight, i, false);
                    allSelectedRanges.Add((Microsoft.Office.Interop.Excel.Range)sheet.Range[sheet.Cells[border, col + i], sheet.Cells[row + tableHeight - 1, col + i]]);
                }
            }

            // Spans the whole grid, maxHeightHint + 4 rows by values.Count columns, so one Value2
            // assignment writes every cell at once.
            Microsoft.Office.Interop.Excel.Range dataRange = (Microsoft.Office.Interop.Excel.Range)sheet.Range[sheet.Cells[row, col], sheet.Cells[row + data.GetLength(0) - 1, col + data.GetLength(1) - 1]];
            dataRange.Value2 = data;
            dataRange.BorderAround(Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous, Microsoft.Office.Interop.Excel.XlBorderWeight.xlThick);
            // Draws a medium line under the table-name row and a hairline under the column-name
            // row, both inside the thick outer border.
            range = (Microsoft.Office.Interop.Excel.Range)sheet.Range[sheet.Cells[row, col], sheet.Cells[row, col + data.GetLength(1) - 1]];
            range.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeBottom].Weight = Microsoft.Office.Interop.Excel.XlBorderWeight.xlMedium;

            range = (Microsoft.Office.Interop.Excel.Range)sheet.Range[sheet.Cells[row + 1, col], sheet.Cells[row + 1, col + data.GetLength(1) - 1]];
            range.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeBottom].Weight = Microsoft.Office.Interop.Excel.XlBorderWeight.xlHairline;

            for (int i = 0; i < values.Count; i++) //general structure for tables.
            {
                // Covers every row except the table name, so AutoFit widths follow the column
                // names and members rather than the title that is merged across the columns later.
                range = (Microsoft.Office.Interop.Excel.Range)sheet.Range[sheet.Cells[row + 1, col + i], sheet.Cells[row + 1 + data.GetLength(0) - 2, col + i]];
                // The last column gets no right line because the thick outer border already bounds
                // it.
                if (i < values.Count - 1)
                {
                    range.Borders[Microsoft.Office.Interop.Excel.XlBordersIndex.xlEdgeRight].Weight = Microsoft.Office.Interop.Excel.XlBorderWeight.xlThin;
                }
                range.Columns.AutoFit();

            }
            // The first cell of each coloured block is italicised.
            foreach (Microsoft.Office.Interop.Excel.Range r in allSelectedRanges)
            {
                r.Interior.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbLightGreen;
                ((Microsoft.Office.Interop.Excel.Range)r.Cells[1, 1]).Font.Italic = true;
            }
            foreach (Microsoft.Office.Interop.Excel.Range r in deselectedRanges)
            {
                r.Interior.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbLightPink;
                ((Microsoft.Office.Interop.Excel.Range)r.Cells[1, 1]).Font.Italic = true;
            }
            // Merging after the Value2 write keeps the table name, which sits in the top-left cell
            // of the merged range.
            range = (Microsoft.Office.Interop.Excel.Range)sheet.Range[sheet.Cells[row, col], sheet.Cells[row, col + values.Count - 1]];
            range.Merge();
            range.Font.Bold = true;

            // Centers both the merged table name and the column-name row.
            range = (Microsoft.Office.Interop.Excel.Range)sheet.Range[sheet.Cells[row, col], sheet.Cells[row + 1, col + values.Count - 1]]; //center header
            range.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
        }
    }
}
