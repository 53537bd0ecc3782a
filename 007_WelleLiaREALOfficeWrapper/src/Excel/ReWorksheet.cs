namespace WelleLia.REAL.OfficeWrapper.Excel
{
    using System;
    using System.Globalization;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OleDb;
    using System.Drawing;
    using Microsoft.Office.Interop.Excel;

    public class ReWorksheet
    {
        /// <summary>
        /// Columns stays empty and NumberOfRows stays 0 until ReadSheet is called, so lookups by
        /// name fail before then.
        /// </summary>
        public ReWorksheet(Worksheet worksheet, ReWorkbook reWorkbook)
        {
            this.Worksheet = worksheet;
            this.Name = worksheet.Name;
            this.NumberOfRows = 0;
            this.Columns = new Dictionary<string, int>();
            this.IsSheetRead = false;
            this.ReWorkbook = reWorkbook;
        }

        // Public properties

        /// <summary>
        /// Name of the worksheet
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Worksheet opened in Excel instance
        /// </summary>
        public Worksheet Worksheet { get; private set; }

        /// <summary>
        /// Number of rows with content in the worksheet, including headers
        /// </summary>
        public int NumberOfRows { get; private set; }

        /// <summary>
        /// Dictionary of columns names and column numbers
        /// </summary>
        public Dictionary<string, int> Columns { get; private set; }

        /// <summary>
        /// Flag, indicating if ReadSheet() method has been called before
        /// </summary>
        public bool IsSheetRead { get; set; }

        public ReWorkbook ReWorkbook { get; private set; }

        /// <summary>
        /// Method reads column headers into Columns dictionary and get number of rows in worksheet
        /// </summary>
        public void ReadSheet(bool foreceReread = false, int lastHeaderRow = 1)
        {
            //block filter to prever scrolling issue
            Worksheet.AutoFilterMode = false;

            ///remove "new line" from worksheet name
            this.Name = Worksheet.Name.Replace("\n", "");

            NumberOfRows = lastHeaderRow;

            // The header row is read as wide as the sheet's used range, so the later empty-row
            // test checks every used column and not only the named ones.
            var headersRange = Worksheet.Range[Worksheet.Cells[lastHeaderRow, 1], Worksheet.Cells[lastHeaderRow, Worksheet.UsedRange.Columns.Count]];

            // Value2 of a multi-cell range is a 1-based object[,] array, which is why the header
            // loop below starts at index 1.
            var contentInHeaderRow = ToTwoDimensionalArray(headersRange.Value2);

            // Each pass first moves NumberOfRows down one row and then tests that row across the
            // header width. The loop stops at the first row with no content. For example, headers
            // in row 1, data in rows 2 to 5 and row 6 empty ends the loop at 6.
            while (!HasOnlyNulls(ToTwoDimensionalArray(Worksheet.Range[Worksheet.Cells[++NumberOfRows, 1], Worksheet.Cells[NumberOfRows, contentInHeaderRow.GetLength(1)]].Value2))) { }
            // Steps back from the first empty row to the last row with content, so the 6 from the
            // example above becomes 5. A sheet with only headers gives lastHeaderRow.
            NumberOfRows--;

            // The row count is recomputed on every call, but the Columns dictionary is rebuilt
            // only on the first call or when foreceReread is true.
            if (!IsSheetRead | foreceReread)
            {
                Columns.Clear();

                //Save as a dictionary all column names with column numbers
                for (int i = 1; i <= contentInHeaderRow.Length; i++)
                {
                    // Header names are taken left to right up to the first empty header cell.
                    // Columns after a gap are not mapped.
                    if ((contentInHeaderRow[1, i] == null))
                    {
                        break;
                    }
                    string headerColumnName = contentInHeaderRow[1, i].ToString();

                    if (!Columns.ContainsKey(headerColumnName))
                    {
                        Columns.Add(headerColumnName.Replace("\n", ""), i);
                    }
                    else
                    {
                        // Duplicate header names throw, so a name always maps to a single column
                        // number.
                        throw new Exception("Column header can only appear once. Header name " +
                                            headerColumnName + " appeared multiple times.");
                    }
                }
                IsSheetRead = true;
            }
        }

        /// <summary>
        /// Method set workbook sheet to be very hidden so it can't be unhidden from the Excel user interface
        /// </summary>
        public void HideSheet()
        {
            // A very hidden sheet cannot be unhidden from the Excel user interface, only through
            // code such as UnhideSheet.
            Worksheet.Visible = XlSheetVisibility.xlSheetVeryHidden;
        }

        /// <summary>
        /// Method set workbook visible if it was very hidden
        /// </summary>
        public void UnhideSheet()
        {
            Worksheet.Visible = XlSheetVisibility.xlSheetVisible;
        }

        /// <summary>
        /// Method append a column at the end of the sheet (after last column in Columns it puts header with column name)
        /// </summary>
        /// <param name="name">Column name</param>
        public void AddColumn(string name)
        {
            if (!Columns.ContainsKey(name))
            {
                // The new header goes right after the mapped columns, which assumes they fill
                // columns 1 to Columns.Count with no gaps. An existing name is ignored.
                int columnNumber = Columns.Count + 1;
                Worksheet.Cells[1, columnNumber] = name;
                Columns.Add(name, columnNumber);
            }
        }

        /// <summary>
        /// Method hides the column
        /// </summary>
        /// <param name="column">Column number or column name</param>
        public void HideColumn(object column)
        {
            int columnNumber = GetColumnNumber(column);
            string columnLetter = GetExcelColumnLetter(columnNumber);
            Worksheet.Range[columnLetter + ":" + columnLetter].EntireColumn.Hidden = true;                        
        }

        public void DeleteColumn(object column)
        {
            int columnNumber = GetColumnNumber(column);
            string columnLetter = GetExcelColumnLetter(columnNumber);
            // The name is looked up before the column is deleted, while the number still matches
            // the dictionary.
            string columnName = GetColumnName(column);
            Worksheet.Range[columnLetter + "1", columnLetter + "1"].EntireColumn.Delete();
            Columns.Remove(columnName);
            foreach (string key in new List<string>(Columns.Keys))
            {
                if (Columns[key] > columnNumber)
                {
                    Columns[key] = Columns[key] - 1;
                }
            }
        }

        /// <summary>
        /// Method hides column or columns range
        /// </summary>
        /// <param name="rangeAddress">Column over a range of columns or column ex. "R:W", "R" </param>
        public void HideColumnRange(string rangeAddress)
        {
            Worksheet.Range[rangeAddress].EntireColumn.Hidden = true;
        }

        public void HideRowRange(String rangeAddress)
        {
            Worksheet.Range[rangeAddress].EntireRow.Hidden = true;
        }

        /// <summary>
        /// Method sets wrapping for range
        /// </summary>
        /// <param name="rangeAddress">Range address (ex. "C1:C3")</param>
        /// <param name="pWrap">TRUE to wrap text
        /// FALSE to unwrap text, let it flow overflow
        /// </param>
        public void Wrarange(string rangeAddress, bool pWrap)
        {
            Worksheet.Range[rangeAddress].WrapText = pWrap;
        }

        /// <summary>
        /// Method replaces old text with new text in range
        /// </summary>
        /// <param name="oldText">Text to be replaced</param>
        /// <param name="newText">Replacement text</param>
        /// <param name="rangeAddress">Range address (ex. "C1:C3"). Null to look in whole worksheet</param>
        public void Replace(string oldText, string newText, string rangeAddress = null)
        {
            Range range = Worksheet.Cells;

            if (!string.IsNullOrEmpty(rangeAddress))
            {
                range = Worksheet.Range[rangeAddress];
            }
            // Matching is on part of the cell text, row by row and ignoring case. With no address,
            // the whole sheet is searched.
            range.Replace(oldText, newText, XlLookAt.xlPart,
                          XlSearchOrder.xlByRows, false);
        }

        public string Find(string rangeAddress, string text, bool matchCase = false)
        {
            var result = string.Empty;

            Range foundRange = Worksheet.Range[rangeAddress].Find(text, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSearchDirection.xlNext, matchCase);

            if (foundRange != null)
            {
                // Returns an absolute A1 address such as "$B$4", or an empty string when nothing
                // matches.
                result = foundRange.get_Address(true, true, XlReferenceStyle.xlA1);
            }

            return result;
        }

        public void DeleteRange(string rangeAddress, bool isToDeleteRows = true)
        {
            Range range = Worksheet.Range[rangeAddress];

            if (isToDeleteRows)
            {
                // Cells below move up to fill the gap. Without the flag, Excel chooses the shift
                // direction.
                range.Delete(XlDeleteShiftDirection.xlShiftUp);
            }
            else
            {
                range.Delete();
            }
        }

        public void ClearRange(string rangeAddress)
        {
            Range range = Worksheet.Range[rangeAddress];

            range.Clear();
        }

        public void ClearContentRange(string rangeAddress)
        {
            Range range = Worksheet.Range[rangeAddress];

            range.ClearContents();
        }

        /// <summary>
        /// Method sorts list by one of the columns
        /// </summary>
        /// <param name="column">Column number or column name</param>
        /// <param name="sortDirection">Sorting order (SortDirection.Ascending or SortDirection.Descending)</param>
        public void Sort(object column, SortDirection sortDirection)
        {
            int columnNumber = GetColumnNumber(column);
            var From = Worksheet.Cells[1, columnNumber];

            // Sort fields from earlier calls are cleared so that only this column decides the
            // order.
            Worksheet.Sort.SortFields.Clear();
            Worksheet.Sort.SortFields.Add(From, XlSortOn.xlSortOnValues, (sortDirection == SortDirection.Ascending) ? XlSortOrder.xlAscending : XlSortOrder.xlDescending, Type.Missing, XlSortDataOption.xlSortNormal);
            // The sort range runs from row 1 to NumberOfRows, so ReadSheet or the Set methods must
            // have set the row count first. Row 1 is treated as the header.
            var range = Worksheet.Range[Worksheet.Cells[1, 1], Worksheet.Cells[NumberOfRows, Worksheet.UsedRange.Columns.Count]];
            Worksheet.Sort.SetRange(range);
            Worksheet.Sort.Header = XlYesNoGuess.xlYes;
            Worksheet.Sort.MatchCase = false;
            Worksheet.Sort.Orientation = XlSortOrientation.xlSortColumns;
            Worksheet.Sort.SortMethod = XlSortMethod.xlPinYin;
            Worksheet.Sort.Apply();
        }

        public void ClearFilter(string rangeAddress, int field = 1)
        {
            Range range = Worksheet.Range[rangeAddress];

            range.AutoFilter(field, Type.Missing, XlAutoFilterOperator.xlFilterValues);
        }

        public void ApplyFilter(string rangeAddress, string criteria, int field = 1)
        {
            // Any existing filter on the field is cleared before the new criteria are applied.
            ClearFilter(rangeAddress, field);

            Range range = Worksheet.Range[rangeAddress];

            range.AutoFilter(field, Type.Missing, XlAutoFilterOperator.xlFilterValues);

            range.AutoFilter(field, criteria, XlAutoFilterOperator.xlFilterValues);
        }

        public void FreezePanes(object column, int rowNumber)
        {
            var columnNumber = GetColumnNumber(column);
            Range activeCell = Worksheet.Cells[rowNumber, columnNumber];
            // Panes are unfrozen first, so freezing again splits at the selected cell and not at
            // an earlier split.
            activeCell.Worksheet.Application.ActiveWindow.FreezePanes = false;
            // FreezePanes acts on the active window at the selected cell, so this cell must be
            // selected and active on the visible sheet.
            activeCell.Select();
            activeCell.Activate();
            activeCell.Worksheet.Application.ActiveWindow.FreezePanes = true;
        }

        /// <summary>
        /// Method merges cells in a range
        /// </summary>
        /// <param name="rangeAddress">Range address (ex. "C1:C3")</param>
        public void MergeCells(string rangeAddress)
        {
            Worksheet.Range[rangeAddress].Merge(false);
        }

        /// <summary>
        /// Method unmerges cells in a range
        /// </summary>
        /// <param name="rangeAddress">Range address (ex. "C1:C3")</param>
        public void UnMergeCells(string rangeAddress)
        {
            Worksheet.Range[rangeAddress].UnMerge();
        }

        /// <summary>
        /// Retrieve cell content from Excel worksheet
        /// </summary>
        /// <param name="column">Column number or column name</param>
        /// <param name="rowNumber">Row number</param>
        public string GetCellContentString(object column, int rowNumber)
        {
            int columnNumber = GetColumnNumber(column);
            object cellValue = Worksheet.Cells[rowNumber, columnNumber].Value;

            // Both an empty cell and an empty string return null. The typed getters below then
            // fail to parse and throw.
            return (cellValue != null && cellValue.ToString() != "") ? cellValue.ToString() : null;
        }

        /// <summary>
        /// Retrieve cell content from Excel worksheet
        /// </summary>
        /// <param name="column">Column number or column name</param>
        /// <param name="rowNumber">Row number</param>
        public DateTime GetCellContentDateTime(object column, int rowNumber)
        {
            string cellContentString = GetCellContentString(column, rowNumber);
            double date;

            DateTime cellValue;
            // A numeric string is read as an OLE Automation date serial, which is how Excel stores
            // dates. Any other text is parsed with the current culture.
            if (double.TryParse(cellContentString, out date))
            {
                try
                {
                    // FromOADate throws for serials outside the supported date range, and that
                    // error is reported as a format error.
                    cellValue = DateTime.FromOADate(date);
                }
                catch
                {
                    throw new Exception("Column " + column + " and row " + rowNumber + " content is not in DateTime format.");
                }
            }
            else
            {
                try
                {
                    cellValue = DateTime.Parse(cellContentString, CultureInfo.CurrentCulture);
                }
                catch
                {
                    throw new Exception("Column " + column + " and row " + rowNumber + " content is not in DateTime format.");
                }
            }

            return cellValue;
        }

        /// <summary>
        /// Retrieve cell content from Excel worksheet
        /// </summary>
        /// <param name="column">Column number or column name</param>
        /// <param name="rowNumber">Row number</param>
        public float GetCellContentFloat(object column, int rowNumber)
        {
            float cellValue;
            if (float.TryParse(GetCellContentString(column, rowNumber), out cellValue))
            {
                return cellValue;
            }
            else
            {
                throw new Exception("Column " + column + " and row " + rowNumber + " content is not in float number format.");
            }
        }

        /// <summary>
        /// Retrieve cell content from Excel worksheet
        /// </summary>
        /// <param name="column">Column number or column name</param>
        /// <param name="rowNumber">Row number</param>
        public int GetCellContentInt(object column, int rowNumber)
        {
            int cellValue;
            if (int.TryParse(GetCellContentString(column, rowNumber), out cellValue))
            {
                return cellValue;
            }
            else
            {
                throw new Exception("Column " + column + " and row " + rowNumber + " content is not in int number format.");
            }
        }

        /// <summary>
        /// Retrieve cell content from Excel worksheet
        /// </summary>
        /// <param name="column">Column number or column name</param>
        /// <param name="rowNumber">Row number</param>
        public short GetCellContentShort(object column, int rowNumber)
        {
            short cellValue;
            if (short.TryParse(GetCellContentString(column, rowNumber), out cellValue))
            {
                return cellValue;
            }
            else
            {
                throw new Exception("Column " + column + " and row " + rowNumber + " content is not in short number format.");
            }
        }

        /// <summary>
        /// Retrieve cell content from Excel worksheet
        /// </summary>
        /// <param name="column">Column number or column name</param>
        /// <param name="rowNumber">Row number</param>
        public bool GetCellContentBoolean(object column, int rowNumber)
        {
            string cellValue = GetCellContentString(column, rowNumber);

            if (cellValue != null)
            {
                // Accepted true values are "y", "yes", "1" and "true", and accepted false values
                // are "n", "no", "0" and "false". Matching ignores case and surrounding
                // whitespace. Anything else throws.
                if (cellValue.ToLowerInvariant().Trim().Equals("y") || cellValue.ToLowerInvariant().Trim().Equals("yes")
                    || cellValue.ToLowerInvariant().Trim().Equals("1") || cellValue.ToLowerInvariant().Trim().Equals("true"))
                {
                    return true;
                }
                else if (cellValue.ToLowerInvariant().Trim().Equals("n") || cellValue.ToLowerInvariant().Trim().Equals("no")
                         || cellValue.ToLowerInvariant().Trim().Equals("0") || cellValue.ToLowerInvariant().Trim().Equals("false"))
                {
                    return false;
                }
                else
                {
                    throw new Exception("Column " + column + " and row " + rowNumber + " content is not in boolean number format.");
                }
            }
            else
            {
                throw new Exception("Column " + column + " and row " + rowNumber + " content is not in boolean number format.");
            }
        }

        /// <summary>
        /// Convert excel column number to excel column letter
        /// 1 to A
        /// 2 to B
        /// 3 to C...
        /// 
        /// 27 to AA
        /// 28 to AB
        /// 29 to AC...
        /// </summary>
        /// <param name="columnNumber">Excel column number to be converted ex. 3 or 50 or...</param>
        /// <returns>Excel column letter ex. C or AA or ...</returns>
        public string GetExcelColumnLetter(int columnNumber)
        {
            int columnNumberToChange = columnNumber;
            string columnString = String.Empty;

            // A column number of zero or less skips the loop and returns an empty string.
            while (columnNumberToChange > 0)
            {
                // This is bijective base 26, with digits 1 to 26 standing for A to Z and no zero
                // digit. For 28, (27 % 26) = 1 gives B, then (28 - 2) / 26 = 1 gives A, so the
                // result is "AB". For 703 the result is "AAA".
                int currentLetterNumber = (columnNumberToChange - 1) % 26;
                char currentLetter = System.Convert.ToChar(65 + currentLetterNumber);
                columnString = currentLetter + columnString;
                columnNumberToChange = (columnNumberToChange - (currentLetterNumber + 1)) / 26;
            }

            return columnString;
        }

        /// <summary>
        /// Method converts worksheet to DataTable
        /// </summary>
        public DataTable GetSheetIntoDataTable()
        {
            var result = new DataTable();

            // Reads the file saved at ReWorkbook.FilePath through OLE DB, so changes not yet saved
            // in Excel are not included.
            OleDbConnection excelConnection = new OleDbConnection("Provider=Microsoft.ACE.OLEDB." + ReWorkbook.GetOfficeAceOleDbVersion() + ";Data Source=" + this.ReWorkbook.FilePath +";Extended Properties =Excel 8.0");

            // The sheet is addressed as "[Name$]", which is why ReadSheet removes newlines from
            // Name.
            OleDbDataAdapter adapter = new OleDbDataAdapter("select * from [" + Name + "$]", excelConnection);

            adapter.TableMappings.Add("Table", "TestTable");
            adapter.Fill(result);

            excelConnection.Close();

            return result;
        }

        /// <summary>
        /// Set cell content on Excel worksheet
        /// </summary>
        /// <param name="column">Column number or column name</param>
        /// <param name="rowNumber">Row number</param>
        /// <param name="cellValue">Value to be written in worksheet cell</param>
        /// <param name="viewDigits">Number of decimal place for float values, default value is 2 digits</param>
        /// <param name="roundDigits">Number of digits used in rounding float value</param>
        /// <param name="isNumber">If the value is a number use this number view</param>
        /// <param name="isPercentage">If the value is number and you want to view it as percentage than use this flag</param>
        public void SetCellContent(object column, int rowNumber, object cellValue, int viewDigits = 2, int? roundDigits = null, bool isNumber = false, bool isPercentage = false, bool isDate = false)
        {
            int columnNumber = GetColumnNumber(column);

            string viewDecimal = "";

            // A null value writes nothing, applies no format and leaves NumberOfRows unchanged.
            if (cellValue != null)
            {
                if (cellValue is float || cellValue is double)
                {
                    if (roundDigits.HasValue)
                    {
                        if (cellValue is float)
                        {
                            // With isPercentage, two more decimal places are kept because the
                            // percent format shows the value times 100. For 0.12345 with
                            // roundDigits 1, the value is rounded to 0.123 and shown as 12.3%.
                            cellValue = Math.Round((float)cellValue, (roundDigits.Value + (isPercentage ? 2 : 0)));
                        }
                        else if (cellValue is double)
                        {
                            cellValue = Math.Round((double)cellValue, (roundDigits.Value + (isPercentage ? 2 : 0)));
                        }
                    }
                }

                Worksheet.Cells[rowNumber, columnNumber].Value = cellValue;

                // Builds one "0" per view digit, so viewDigits 2 gives "00" and a number format of
                // "0.00".
                while (viewDigits > 0)
                {
                    viewDecimal += "0";

                    viewDigits--;
                }

                // Percentage takes precedence over isNumber, and isNumber over isDate. Only one
                // format is applied.
                if (isPercentage)
                {
                    Worksheet.Cells[rowNumber, columnNumber].NumberFormat = "0." + viewDecimal + "%";
                }
                else if (isNumber)
                {
                    if (viewDecimal.Equals(""))
                    {
                        Worksheet.Cells[rowNumber, columnNumber].NumberFormat = "0";
                    }
                    else
                    {
                        Worksheet.Cells[rowNumber, columnNumber].NumberFormat = "0." + viewDecimal;
                    }

                }
                else if (isDate)
                {
                    Worksheet.Cells[rowNumber, columnNumber].NumberFormat = "DD.MM.YYYY";
                }

                // NumberOfRows only grows here. Writing to a row above the current count never
                // lowers it.
                if (rowNumber > NumberOfRows)
                {
                    NumberOfRows = rowNumber;
                }
            }
        }

        /// <summary>
        /// Set cell content on Excel worksheet
        /// </summary>
        /// <param name="column">Column number or column name</param>
        /// <param name="rowNumber">Row number</param>
        /// <param name="cellValue">Value, formula to be written in worksheet cell</param>
        public void SetCellFormula(object column, int rowNumber, String cellValue)
        {
            int columnNumber = GetColumnNumber(column);

            Worksheet.Cells[rowNumber, columnNumber].FormulaLocal = cellValue;

            if (rowNumber > NumberOfRows)
            {
                NumberOfRows = rowNumber;
            }
        }

        public void SetValidation(string rangeAddress, string formula)
        {
            try
            {
                // Existing validation is deleted first because Validation.Add fails on cells that
                // already have validation.
                Worksheet.Cells.Range[rangeAddress].Cells.Validation.Delete();
                Worksheet.Cells.Range[rangeAddress].Cells.Validation.Add(XlDVType.xlValidateList, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlBetween, formula);
                Worksheet.Cells.Range[rangeAddress].Cells.Validation.IgnoreBlank = true;
                Worksheet.Cells.Range[rangeAddress].Cells.Validation.InCellDropdown = true;
                Worksheet.Cells.Range[rangeAddress].Cells.Validation.InputTitle = "";
                Worksheet.Cells.Range[rangeAddress].Cells.Validation.ErrorTitle = "";
                Worksheet.Cells.Range[rangeAddress].Cells.Validation.InputMessage = "";
                Worksheet.Cells.Range[rangeAddress].Cells.Validation.ErrorMessage = "";
                Worksheet.Cells.Range[rangeAddress].Cells.Validation.ShowInput = true;
                Worksheet.Cells.Range[rangeAddress].Cells.Validation.ShowError = true;
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Set a DataTable to Excel worksheet starting on specific row and column
        /// </summary>
        /// <param name="leftColumnNumber">Column number to be a start of enumeration</param>
        /// <param name="topRowNumber">Top row number to be a start of enumeration</param>
        /// <param name="dataTable">Data to be written in worksheet</param>
        /// <param name="isToIncludeHeaders">To include headers, row of column names before enumeration start row</param>
        public void SetDataTable(int leftColumnNumber, int topRowNumber, DataTable dataTable, bool isToIncludeHeaders = false, bool isToFormatToGeneral = true)
        {
            int numberOfColumns = dataTable.Columns.Count;
            int numberOfRows = dataTable.Rows.Count + (isToIncludeHeaders ? 1 : 0);

            // The target block is sized from the table. For left column 2, top row 3, 4 columns
            // and 10 rows with headers (11 rows), the block is B3:E13.
            Range dataRange = Worksheet.Range[GetExcelColumnLetter(leftColumnNumber) + topRowNumber + ":" + GetExcelColumnLetter(leftColumnNumber + numberOfColumns - 1) + (topRowNumber + numberOfRows - 1)];

            // The whole block is built in memory and written with one Value2 assignment instead of
            // one interop call per cell.
            object[,] table = new object[numberOfRows, numberOfColumns];

            //Set column names if isToIncludeHeaders is enabled
            if (isToIncludeHeaders)
            {
                for (int columnNumber = 0; columnNumber < dataTable.Columns.Count; columnNumber++)
                {
                    DataColumn column = dataTable.Columns[columnNumber];
                    table[0, columnNumber] = column.ColumnName; //Table array starts with 0 index (Excel starts from 1 index)
                }
            }

            for (int rowNumber = 0; rowNumber < dataTable.Rows.Count; rowNumber++)
            {
                for (int columnNumber = 0; columnNumber < dataTable.Columns.Count; columnNumber++)
                {
                    object value = dataTable.Rows[rowNumber][columnNumber];

                    if (value is bool)
                    {
                        // Each value goes through ToString and back, so the conversion depends on
                        // the current culture.
                        table[(isToIncludeHeaders ? rowNumber + 1 : rowNumber), columnNumber] = Convert.ToBoolean(dataTable.Rows[rowNumber][columnNumber].ToString());
                    }
                    else if (value is DateTime)
                    {
                        table[(isToIncludeHeaders ? rowNumber + 1 : rowNumber), columnNumber] = Convert.ToDateTime(dataTable.Rows[rowNumber][columnNumber].ToString());
                    }
                    //Decimal for now is all float
                    else if (value is decimal || value is double || value is float)
                    {
                        table[(isToIncludeHeaders ? rowNumber + 1 : rowNumber), columnNumber] = Convert.ToDouble(dataTable.Rows[rowNumber][columnNumber].ToString());
                    }
                    else if (value is byte || value is short || value is int || value is long)
                    {
                        // All integer types are written as Int32. A long outside the Int32 range
                        // makes Convert.ToInt32 throw an OverflowException.
                        table[(isToIncludeHeaders ? rowNumber + 1 : rowNumber), columnNumber] = Convert.ToInt32(dataTable.Rows[rowNumber][columnNumber].ToString());
                    }
                    else if (value is string)
                    {
                        table[(isToIncludeHeaders ? rowNumber + 1 : rowNumber), columnNumber] = Convert.ToString(dataTable.Rows[rowNumber][columnNumber].ToString());
                    }
                    else
                    {
                        // Values of any other type, including DBNull, leave the cell empty.
                        table[(isToIncludeHeaders ? rowNumber + 1 : rowNumber), columnNumber] = null; //Table array starts with 0 index (Excel starts from 1 index)
                    }
                }
            }

            if (isToFormatToGeneral)
            {
                // The text format is set before the values are written, so Excel stores them as
                // text instead of converting them to numbers or dates.
                dataRange.NumberFormat = "@";
            }
            dataRange.Value2 = table;

            if ((topRowNumber + numberOfRows - 1) > NumberOfRows)
            {
                // NumberOfRows is set to the last row of the block.
                NumberOfRows = topRowNumber + numberOfRows - 1;
            }
        }

        /// <summary>
        /// Set filled cell(s) to certain width
        /// </summary>
        /// <param name="rangeAddress">Range address (ex. "R:W", "R")</param>
        /// <param name="width">Number of width</param>
        public void SetColumnsWidth(string rangeAddress, float width)
        {
            Worksheet.Range[rangeAddress].EntireColumn.ColumnWidth = width;
        }

        /// <summary>
        /// Set filled row (s) to certain height
        /// </summary>
        /// <param name="rangeAddress">Range address (ex. "3:6", "3")</param>
        /// <param name="height">Number of height</param>
        public void SetRowsHeight(string rangeAddress, float height)
        {
            Worksheet.Range[rangeAddress].EntireRow.RowHeight = height;
        }

        /// <summary>
        /// Set alignment and orientation for filled cell(s)
        /// </summary>
        public void SetAlignmentRange(string rangeAddress, short alignment, int? orientation = null)
        {
            Range range = Worksheet.Range[rangeAddress];

            // 0 is left, 1 is center, 2 is right and 3 is justify. Any other value leaves the
            // alignment unchanged.
            if (alignment == 0)
            {
                range.HorizontalAlignment = XlHAlign.xlHAlignLeft;
            }
            else if (alignment == 1)
            {
                range.HorizontalAlignment = XlHAlign.xlHAlignCenter;
            }
            else if (alignment == 2)
            {
                range.HorizontalAlignment = XlHAlign.xlHAlignRight;
            }
            else if (alignment == 3)
            {
                range.HorizontalAlignment = XlHAlign.xlHAlignJustify;
            }

            if (orientation != null)
            {
                range.Orientation = orientation;
            }
        }

        /// <summary>
        /// Set the color of one cell
        /// </summary>
        /// <param name="columnNumber">The number of the column, starting at 1.</param>
        /// <param name="row">Row number</param>
        /// <param name="color">Cell Color.IndianRed, just examples</param>
        public void SetCellColor(int columnNumber, int row, Color color)
        {
            // ToOle turns the color into the OLE color value that Excel's Color property takes.
            Worksheet.Cells[row, columnNumber].Interior.Color = System.Drawing.ColorTranslator.ToOle(color);
        }

        /// <summary>
        /// Set the color of the cell text
        /// </summary>
        /// <param name="row">Row number</param>
        /// <param name="columnNumber">The number of the column, starting at 1.</param>
        /// <param name="color">Cell Color.IndianRed, just examples</param>
        public void SetCellTextColor(int columnNumber, int row, Color color)
        {
            Worksheet.Cells[row, columnNumber].Font.Color = System.Drawing.ColorTranslator.ToOle(color);
        }

        /// <summary>
        /// Set bold style to filled cell(s)
        /// </summary>
        public void SetBold(string rangeAddress, bool bold)
        {
            Worksheet.Range[rangeAddress].Font.Bold = bold;
        }

        public void SetItalic(string rangeAddress, bool isToItalic)
        {
            Worksheet.Range[rangeAddress].Font.Italic = isToItalic;
        }

        /// <summary>
        /// Set border style for filled cell(s)
        /// </summary>
        public void SetBorder(string rangeAddress, XlBordersIndex xlBordersIndex, XlLineStyle xlLineStyle = XlLineStyle.xlContinuous, XlThemeColor xlThemeColor = XlThemeColor.xlThemeColorDark2, short xlTintAndShade = 0, XlBorderWeight xlBorderWeight = XlBorderWeight.xlThin)
        {
            Border border = Worksheet.Range[rangeAddress].Borders[xlBordersIndex];

            border.LineStyle = xlLineStyle;
            border.ThemeColor = xlThemeColor;
            border.TintAndShade = xlTintAndShade;
            border.Weight = xlBorderWeight;
        }

        /// <summary>
        /// Method set format of the column or range
        /// </summary>
        /// <param name="columnOrRange">Column number, Column name or Range (ex. "A:C")</param>
        /// <param name="numberFormat">Number format ex. @ - text, dd. dd. yyyy - date</param>
        public void SetNumberFormat(Object columnOrRange, string numberFormat, bool isRange = false)
        {
            string range;

            if (isRange)
            {
                range = (string)columnOrRange;
            }
            else
            {
                // An argument that is neither string nor int leaves column 0, which gives an empty
                // letter and the address ":".
                int columnNumber = 0;

                if (columnOrRange is string) {
                    // A name missing from Columns throws KeyNotFoundException here.
                    columnNumber = Columns[(string)columnOrRange];
                }

                if (columnOrRange is int) {
                    columnNumber = (int) columnOrRange;
                }

                string columnLetter = GetExcelColumnLetter(columnNumber);

                range = columnLetter + ":" + columnLetter;
            }

            Worksheet.Range[range].NumberFormat = numberFormat;
        }

        /// <summary>
        /// Method adds pivot table on the Excel worksheet
        /// </summary>
        /// <param name="pivotTableName">Pivot table name</param>
        /// <param name="rangeAddress">Source data range (ex. "A1:C5")</param>
        /// <param name="filePath">File path of pivot table source data (if doesn't use rangeAddress parameter to determine source data)</param>
        /// <param name="accessCommand">Access command for going through database and setting right data columns and rows inside source data (must put filePath variable to use it)</param>
        public void AddPivotTable(string pivotTableName, string rangeAddress = null, string filePath = null, string accessCommand = null, ReWorksheet pivotChartSheetWrapper = null)
        {
            if (filePath != null && accessCommand != null)
            {
                // The Access source places a table named "REPivotTable" at A3 of the active sheet.
                // This sheet is not used as the target in this branch.
                Range pivotDestination = ((Worksheet)Worksheet.Application.ActiveSheet).Range["A3", "A3"];

                PivotCache pivotCache = Worksheet.Application.ActiveWorkbook.PivotCaches().Create(XlPivotTableSourceType.xlExternal, GetAccessConnection(Worksheet.Application.ActiveWorkbook, accessCommand, filePath), XlPivotTableVersionList.xlPivotTableVersion12);

                if (pivotCache != null && pivotDestination != null)
                {
                    // Create Pivot table
                    pivotCache.CreatePivotTable(pivotDestination, "REPivotTable", Type.Missing, XlPivotTableVersionList.xlPivotTableVersion12);
                }
            }
            else if (rangeAddress != null)
            {
                // The range source places the pivot table at A1 of this worksheet under the given
                // name.
                PivotCache pivotCache = Worksheet.Application.ActiveWorkbook.PivotCaches().Create(XlPivotTableSourceType.xlDatabase, rangeAddress, XlPivotTableVersionList.xlPivotTableVersion12);

                pivotCache.CreatePivotTable(Worksheet.Cells[1, 1], pivotTableName, true, XlPivotTableVersionList.xlPivotTableVersion12);
            }
        }

        /// <summary>
        /// Method which determine if this pivot table already exist on the worksheet
        /// </summary>
        /// <param name="pivotTableName">Pivot table name</param>
        public bool ContainPivotTable(string pivotTableName)
        {
            var worksheet = (Worksheet) Worksheet.Application.ActiveSheet;
            var pivotTables = (PivotTables)worksheet.PivotTables();

            try
            {
                // Only the first pivot table on the active sheet is compared. Any interop error
                // returns false.
                if (pivotTables.Count > 0 && pivotTables.Item(1).Name.Equals(pivotTableName))
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Method refresh pivot table source data (this method is not working for chart and pivot charts)
        /// </summary>
        /// <param name="pivotTableName">Pivot table name</param>
        public void RefreshPivotCache(string pivotTableName)
        {
            var worksheet = (Worksheet) Worksheet.Application.ActiveSheet;
            var pivotTables = (PivotTables) worksheet.PivotTables();

            // Refreshes the first pivot table on the active sheet, whatever name is passed.
            pivotTables.Item(1).PivotCache().Refresh();
        }

        /// <summary>
        /// Method gets pivot cache connection information on chart pivot tables or original pivot tables
        /// </summary>
        /// <param name="pivotTableName">Pivot table name</param>
        public object GetPivotCacheConnection(string pivotTableName)
        {
            var worksheet = (Worksheet) Worksheet.Application.ActiveSheet;
            var pivotTables = (PivotTables) worksheet.PivotTables();

            // Reads the connection of the first pivot table on the active sheet, whatever name is
            // passed.
            return pivotTables.Item(1).PivotCache().Connection;
        }

        /// <summary>
        /// Method sets pivot cache connection information on chart pivot tables or original pivot tables
        /// </summary>
        /// <param name="pivotTableName">Pivot table name</param>
        /// <param name="pivotChartSheetWrapper">Chart pivot table cache connection</param>
        public void SetPivotCacheConnection(string pivotTableName, object pivotChartSheetWrapper)
        {
            var worksheet = (Worksheet) Worksheet.Application.ActiveSheet;
            var pivotTables = (PivotTables) worksheet.PivotTables();

            // Replaces the connection of the first pivot table on the active sheet, whatever name
            // is passed.
            pivotTables.Item(1).PivotCache().Connection = pivotChartSheetWrapper;
        }

        /// <summary>
        /// Method adds connection on Excel workbook to Microsoft Access database and returns Connections object
        /// </summary>
        /// <param name="workbook">Workbook to add new connection</param>
        /// <param name="accessCommand">Access command for going through database and taking right data rows and columns</param>
        /// <param name="databaseFilePath">Microsoft Access database file path (this file must exist)</param>
        private object GetAccessConnection(Workbook workbook, string accessCommand, string databaseFilePath)
        {
            // The ACE OLE DB version comes from ReWorkbook, so it matches the provider used in
            // GetSheetIntoDataTable.
            return workbook.Connections.Add("Access", "", "OLEDB;Provider=Microsoft.ACE.OLEDB." + ReWorkbook.GetOfficeAceOleDbVersion() + ";Data Source=" + databaseFilePath + ";User Id=admin;Password=;", accessCommand, XlCmdType.xlCmdSql);
        }

        public void DisableEvents()
        {
            // Turns off redraw, recalculation, events and the status bar for the whole Excel
            // application, not only this sheet. EnableEvents must be called afterwards to restore
            // them.
            Worksheet.Application.ScreenUpdating = false;
            Worksheet.Application.Calculation = XlCalculation.xlCalculationManual;
            Worksheet.Application.EnableEvents = false;
            Worksheet.Application.DisplayStatusBar = false;
        }

        public void EnableEvents()
        {
            Worksheet.Application.ScreenUpdating = true;
            // Sets calculation back to automatic, not to whatever mode was set before
            // DisableEvents.
            Worksheet.Application.Calculation = XlCalculation.xlCalculationAutomatic;
            Worksheet.Application.EnableEvents = true;
            Worksheet.Application.DisplayStatusBar = true;
        }

        /// <summary>
        /// Method converts range on worksheet to an object[,] array
        /// </summary>
        /// <param name="rangeAddress">Range address (ex. "C1:C3")</param>
        public object[,] ConvertRangeToArray(string rangeAddress)
        {
            // A multi-cell range returns a 1-based object[,]. A single-cell range returns a
            // scalar, and this cast then fails.
            return (object[,])Worksheet.Range[rangeAddress].Value;
        }

        /// <summary>
        /// Method activate a worksheet, move to that worksheet it its first location
        /// </summary>
        public void Activate()
        {
            Worksheet.Activate();
        }

        // Private functions ======================================

        /// <summary>
        /// Method returns column number from column variable
        /// </summary>
        /// <param name="column">Column number or column name (if it is column number, just return it, if it is column name
        /// it searches column number from Columns Dictionary collection)</param>
        /// <returns>Column number based on the header name or just used column number</returns>
        private int GetColumnNumber(object column)
        {
            // Any other argument type, such as long or double, returns -1.
            int columnNumber = -1;

            string columnName = column as string;
            if (columnName != null)
            {
                // Names must match a key in Columns exactly, so ReadSheet or AddColumn must have
                // registered the header first.
                if (!Columns.ContainsKey(columnName))
                {
                    throw new Exception("Can't find column " + columnName + " in " + Name);
                }
                else
                {
                    columnNumber = Columns[columnName];
                }
            }
            else if (column is int || column is short)
            {
                columnNumber = Convert.ToInt32(column);
            }

            return columnNumber;
        }

        /// <summary>
        /// Method returns column name from column variable
        /// </summary>
        /// <param name="columnNameOrNumber">Column number or column name (if it is column number returns column name, else if it is just column name return it)</param>
        /// <returns>Column name based on the header number or just used column name</returns>
        private string GetColumnName(object columnNameOrNumber)
        {
            // Returns an empty string when no column has the given number or the argument is
            // neither string nor int.
            string columnName = "";

            string columnNameString = columnNameOrNumber as string;
            if (columnNameString != null)
            {
                columnName = columnNameString;
            }
            else if (columnNameOrNumber is int)
            {
                foreach (KeyValuePair<string, int> column in Columns)
                {
                    if (column.Value == (int)columnNameOrNumber)
                    {
                        columnName = column.Key;
                        break;
                    }
                }
            }

            return columnName;
        }

        // Value2 of a single cell is the value itself; it comes back in a 1-based 1x1 array.
        private static object[,] ToTwoDimensionalArray(object value)
        {
            var array = value as object[,];
            if (array != null)
            {
                return array;
            }
            array = (object[,])Array.CreateInstance(typeof(object), new[] { 1, 1 }, new[] { 1, 1 });
            array[1, 1] = value;
            return array;
        }

        /// <summary>
        /// Method returns flag if collection of cells has only nulls in it
        /// </summary>
        /// <param name="table">Excel table which cells are tested for nulls</param>
        /// <returns>- True in the case the table has only nulls in it
        ///          - False if table has at least one non restricted element in it</returns>
        private bool HasOnlyNulls(object[,] table)
        {
            for (int i = 1; i <= table.GetLength(1); i++)
            {
                if (table[1, i] != null)
                {
                    string element = table[1, i] as string;
                    if (element != null)
                    {
                        // A cell holding an empty string counts as content and ends the empty-row
                        // test. A cell holding only whitespace is treated like an empty cell.
                        if (string.IsNullOrEmpty(element) || !string.IsNullOrWhiteSpace(element))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // Any non-string value, such as a number or a date, counts as content.
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Method converts range on worksheet to a DataTable
        /// </summary>
        /// <param name="rangeAddress">Range address (ex. "C1:C3")</param>
        public DataTable ConvertRangeToDataTable(string rangeAddress)
        {
            var result = new DataTable();

            var rangeToConvert = ConvertRangeToArray(rangeAddress);

            for (int j = 1; j <= rangeToConvert.GetLength(1); j++)
            {
                //adding colums to datatable
                result.Columns.Add();
            }

            // Loops start at 1 because the Excel array is 1-based, while DataRow columns are
            // 0-based.
            for (int i = 1; i <= rangeToConvert.GetLength(0); i++)
            {
                DataRow row = result.NewRow();

                for (int j = 1; j <= rangeToConvert.GetLength(1); j++)
                {
                    //adding data to rows
                    row[j-1] = rangeToConvert[i, j];
                }
                //adding rows to datatable
                result.Rows.Add(row);
            }

            return result;
        }

        /// <summary>
        /// Method returns a range object with specific address
        /// </summary>
        /// <param name="rangeAddress">Range address (ex. "C1:C3")</param>
        public Range GetRange(string rangeAddress)
        {
            return Worksheet.Range[rangeAddress];
        }

        /// <summary>
        /// Method inserts a new range of cells and shifts down original set of cells to make place for new range
        /// </summary>
        /// <param name="rangeAddress">Range address (ex. "C1:C3")</param>
        public void Insert(string rangeAddress)
        {
            // Existing cells move down, and the new cells take their format from the cells to the
            // left or above.
            GetRange(rangeAddress).Insert(XlInsertShiftDirection.xlShiftDown, XlInsertFormatOrigin.xlFormatFromLeftOrAbove);
        }

        public void AddPicture(string imagePath, float left, float top, float width, float height)
        {
            this.Worksheet.Shapes.AddPicture(imagePath, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoTriState.msoTrue, left, top, width, height);
        }

        public void ChangeShapePicture(string shapeName, string imagePath)
        {
            foreach (Shape shape in this.Worksheet.Shapes)
            {
                if (shape.Name == shapeName)
                {
                    if (!string.IsNullOrEmpty(imagePath))
                    {
                        // The new picture takes the old shape's position and size before the old
                        // shape is deleted. With an empty path, the shape is only deleted.
                        this.AddPicture(imagePath, shape.Left, shape.Top, shape.Width, shape.Height);
                    }
                    shape.Delete();
                    // The loop ends right after the delete because the Shapes collection has just
                    // changed.
                    break;
                }
            }
        }

        /// <summary>
        /// Method sets a certain font size for chosen range on Excel worksheet
        /// </summary>
        /// <param name="rangeAddress">Range address (ex. "C1:C3")</param>
        /// <param name="size">Font size</param>
        public void SetFontSize(string rangeAddress, float size)
        {
            Worksheet.Range[rangeAddress].Font.Size = size;
        }

        /// <summary>
        /// Method sets a certain font for chosen range on Excel worksheet
        /// </summary>
        /// <param name="rangeAddress">Range address (ex. "C1:C3")</param>
        /// <param name="name">Font name</param>
        public void SetFontName(string rangeAddress, string name)
        {
            Worksheet.Range[rangeAddress].Font.Name = name;
        }

        public void SetThemeColorRange(string rangeAddress, XlThemeColor xlThemeColor)
        {
            Worksheet.Range[rangeAddress].Interior.ThemeColor = xlThemeColor;
        }

        public void SaveAs(Array sheetNames, string filepath)
        {
            // Selecting the sheets by name groups them first. This sheet is then activated before
            // the export to PDF.
            this.ReWorkbook.Workbook.Sheets[sheetNames].Select();
            this.Worksheet.Activate();
            this.Worksheet.ExportAsFixedFormat(XlFixedFormatType.xlTypePDF, filepath, XlFixedFormatQuality.xlQualityStandard);
        }
    }
}
