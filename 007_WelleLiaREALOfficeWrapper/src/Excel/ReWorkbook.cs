/*
 * Wraps an Excel workbook reached over COM, keeping a name-keyed list of ReWorksheet wrappers that
 * mirrors the workbook's worksheets. A constructor either starts a new application and opens or
 * creates a workbook, or adopts an existing workbook object. After that, sheets are added,
 * removed, duplicated and read through the wrapper, which updates the list alongside the workbook.
 * Close and ReleaseObjects free the COM references in order (sheets, workbook, then application)
 * and force garbage collection. Static helpers turn column and row numbers into A1-style addresses
 * and report files or workbooks already open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;

namespace WelleLia.REAL.OfficeWrapper.Excel
{
    public class ReWorkbook
    {
        public Microsoft.Office.Interop.Excel.Workbook Workbook { get; private set; }
        public string FilePath { get; private set; }
        public SortedList<string, ReWorksheet> Sheets { get; private set; }
        public Microsoft.Office.Interop.Excel.Application ExcelApplication { get; private set; }

        public ReWorkbook()
        {
            try
            {
                // Creates the COM application from a fixed class ID, late-bound through dynamic,
                // then uses it through the typed Application property.
                Type officeType = Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046"));

                dynamic excelApplication = Activator.CreateInstance(officeType);

                excelApplication.DefaultSaveFormat = Microsoft.Office.Interop.Excel.XlFileFormat.xlExcel12;

                ExcelApplication = excelApplication;

                Workbook = ExcelApplication.Workbooks.Add(Type.Missing);

                Sheets = new SortedList<string, ReWorksheet>();

                ((Worksheet)Workbook.Sheets[1]).Delete();
                ((Worksheet)Workbook.Sheets[1]).Delete();
                ((Worksheet)Workbook.Sheets[1]).Name = "RE Sheet";

            }
            catch (Exception)
            {
                // Quits the started process so a failed setup does not leave it running, then
                // rethrows.
                if (ExcelApplication != null) ExcelApplication.Quit();
                throw;
            }
        }

        public ReWorkbook(string pFilePath, bool pIsNewFile = false, bool pIsVisible = false, bool pIsReadOnly = false, Microsoft.Office.Interop.Excel.Workbook workbook = null)
        {
            try
            {
                FilePath = pFilePath;
                Sheets = new SortedList<string, ReWorksheet>();

                // When a workbook object is passed in, no application is started and
                // ExcelApplication stays null, so the catch block and ReleaseObjects skip quitting
                // it.
                if(workbook != null)
                {
                    Workbook = workbook;
                }
                else
                {
                    Type officeType = Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046"));

                    dynamic excelApplication = Activator.CreateInstance(officeType);

                    excelApplication.DefaultSaveFormat = Microsoft.Office.Interop.Excel.XlFileFormat.xlExcel12;

                    excelApplication.Visible = pIsVisible;
                    ExcelApplication = excelApplication;

                    if (pIsVisible)
                        ExcelApplication.WindowState = Microsoft.Office.Interop.Excel.XlWindowState.xlMaximized;

                    if (!pIsNewFile)
                        Workbook = ExcelApplication.Workbooks.Open(pFilePath, Type.Missing, pIsReadOnly);
                    else
                    {
                        // Add makes the new workbook the active one, and it is then looked up by
                        // that name.
                        ExcelApplication.Workbooks.Add(Type.Missing);
                        Workbook = ExcelApplication.Workbooks[ExcelApplication.ActiveWorkbook.Name];
                    }
                }

                // Sheets is 1-based; chart sheets fail the Worksheet cast and are left out of the
                // list.
                for (int sheetNumber = 1; sheetNumber <= Workbook.Sheets.Count; sheetNumber++)
                {
                    var worksheet = Workbook.Sheets[sheetNumber] as Microsoft.Office.Interop.Excel.Worksheet;

                    if (worksheet != null) Sheets.Add(worksheet.Name, new ReWorksheet(worksheet, this));
                }
            }
            catch
            {
                // Quits the started process so a failed open does not leave it running, then
                // rethrows.
                if (ExcelApplication != null) ExcelApplication.Quit();
                throw;
            }
        }

        public void Close(bool saveChanges = true)
        {
            // saveChanges is passed to Close; afterwards every COM reference is released and the
            // application quits.
            Workbook.Close(saveChanges, Type.Missing, Type.Missing);  //CLOSES a workbook
            ReleaseObjects();
        }

        /// <summary>
        /// With pOnlyGc true, only the garbage collection passes run and no reference is released.
        /// Otherwise worksheet wrappers are released first, then the workbook, and finally the
        /// application is quit and released, leaving the properties null.
        /// </summary>
        public void ReleaseObjects(bool pOnlyGc = false)
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();

            if (!pOnlyGc)
            {
                if (Sheets != null)
                {
                    foreach (ReWorksheet sheet in Sheets.Values)
                    {
                        Microsoft.Office.Interop.Excel._Worksheet worksheet = sheet.Worksheet;
                        if (worksheet != null) Marshal.ReleaseComObject(worksheet);
                    }

                    Sheets = null;
                }

                if (Workbook != null)
                {
                    Marshal.ReleaseComObject(Workbook);
                    Workbook = null;
                }

                if (ExcelApplication != null)
                {
                    ExcelApplication.Quit();
                    Marshal.ReleaseComObject(ExcelApplication);
                    ExcelApplication = null;
                }
            }

            // A second pass collects objects whose finalizers ran during the first.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        public void Save()
        {
            if (Workbook != null)
                Workbook.Save();
        }

        public ReWorksheet AddSheet(string name = "", bool pReplaceIfExists = false)
        {
            ReWorksheet newSheet;

            if (Sheets.Count == 0)
            {
                ((Worksheet)Workbook.Sheets[1]).Name = name;

                newSheet = new ReWorksheet((Worksheet)Workbook.Sheets[1], this);

                Sheets.Add(name, newSheet);
            }
            else
            {
                // A sheet with an existing name is replaced only when replacing is allowed;
                // otherwise naming the new sheet below throws on the duplicate name.
                bool replaceSheet = Sheets.ContainsKey(name) && pReplaceIfExists;

                // Sheets.Add inserts the new sheet before the active sheet; the Move below puts it
                // after the current last sheet.
                Worksheet lastSheet = (Worksheet)Workbook.Sheets.Add();
                // The old sheet is deleted once the new one exists, as a workbook keeps at least
                // one sheet, and before the new one takes its name.
                if (replaceSheet) RemoveSheet(name);
                // An empty name keeps the default name the new sheet was given.
                lastSheet.Name = name == "" ? lastSheet.Name : name;

                lastSheet.Move(Type.Missing, Workbook.Sheets[Workbook.Sheets.Count]);

                newSheet = new ReWorksheet(lastSheet, this);

                Sheets.Add(name, newSheet);
            }
            return newSheet;
        }

        public void RemoveSheet(string name)
        {
            // The list entry is dropped first, and alerts are turned off so Delete runs without a
            // confirmation prompt, then turned back on.
            if (Sheets.Count == 0) return;

            if (Sheets.ContainsKey(name))
            {
                Sheets.Remove(name);

                Workbook.Application.DisplayAlerts = false;

                ((Worksheet)Workbook.Sheets[name]).Delete();

                Workbook.Application.DisplayAlerts = true;
            }
        }

        public void DuplicateSheet(string sheetNameToDuplicate, string sheetNameToCreate, int referenceWorksheetIndex = 1, bool copyBefore = true)
        {
            // Excel sheet names are limited to 31 characters, so longer names are cut to their
            // first 31.
            if (sheetNameToCreate.Length > 31)
                sheetNameToCreate = sheetNameToCreate.Substring(0, 31);

            var originWorksheet = (Worksheet)Workbook.Sheets[sheetNameToDuplicate];
            var destinationWorksheet = (Worksheet)Workbook.Sheets[referenceWorksheetIndex];

            Worksheet newWorksheet;
            // Copying before the reference sheet puts the copy at referenceWorksheetIndex; copying
            // after puts it at the next index. For example, with index 1 and copyBefore true the
            // copy becomes sheet 1.
            if (copyBefore)
            {
                originWorksheet.Copy(destinationWorksheet);
                newWorksheet = (Worksheet)Workbook.Sheets[referenceWorksheetIndex];
            }
            else
            {
                originWorksheet.Copy(Type.Missing, destinationWorksheet);
                newWorksheet = (Worksheet)Workbook.Sheets[referenceWorksheetIndex + 1];
            }
            newWorksheet.Name = sheetNameToCreate;
            Sheets.Add(sheetNameToCreate, new ReWorksheet(newWorksheet, this));
        }

        public ReWorksheet GetSheet(string name, bool readSheet = true, int headerRow = 1)
        {
            // Only sheets held in the Sheets list are found; when readSheet is true the sheet is
            // read with the given header row before it is returned.
            if (!Sheets.ContainsKey(name))
                throw new Exception("Cannot find sheet name " + name);

            var sheet = Sheets[name];
            if (readSheet)
                sheet.ReadSheet(false, headerRow);

            return sheet;
        }

        public void IsVisible(bool visibility)
        {
            ExcelApplication.Visible = visibility;
        }

        public void IsToUpdateScreen(bool pScreenUpdating)
        {
            ExcelApplication.ScreenUpdating = pScreenUpdating;
        }

        /// <summary>
        /// Opening the file with FileShare.None fails while another process has it open; only an
        /// IOException whose message contains that text counts as opened, and any other IOException
        /// is rethrown.
        /// </summary>
        public static bool IsOpened(string pWorkbookName)
        {
            FileStream fileStream = null;

            try
            {
                fileStream = new FileStream(pWorkbookName, FileMode.Open, FileAccess.Read, FileShare.None);
                return false;
            }
            catch (IOException ex)
            {
                if (ex.Message.Contains("The process cannot access the file"))
                    return true;
                throw;
            }
            finally
            {
                if (fileStream != null) fileStream.Close();
            }
        }

        public void AlterWarnings(bool pActive)
        {
            ExcelApplication.DisplayAlerts = pActive;
        }

        public void BringWindowToFront()
        {
            ExcelApplication.ActiveWindow.Activate();
        }

        public string GetOfficeAceOleDbVersion()
        {
            // Reports "12.0" when the application version is "14.0", and the application version
            // otherwise.
            return ExcelApplication.Version == "14.0"
                ? "12.0"
                : ExcelApplication.Version;
        }

        public string GetOfficeVersion()
        {
            return ExcelApplication.Version;
        }

        [Obsolete]
        public List<string> GetOpenedWorkbookNames()
        {
            // Lists the full names of workbooks in this wrapper's own application only.
            return ExcelApplication.Workbooks.Cast<Microsoft.Office.Interop.Excel.Workbook>().Select(workbook => workbook.FullName).ToList();
        }

        public static List<string> GetOpenedWorkbooks()
        {
            // Attaches to an already running Excel instance instead of this wrapper's, and lists
            // the full names of its workbooks.
            var excelApp = (Microsoft.Office.Interop.Excel.Application)Marshal.GetActiveObject("Excel.Application");

            return excelApp.Workbooks.Cast<Microsoft.Office.Interop.Excel.Workbook>().Select(workbook => workbook.FullName).ToList();
        }

        public static string GetRangeAddress(int leftColumn, int topRow, int? rightColumn = null, int? bottomRow = null)
        {
            // rightColumn and bottomRow must be given together or not at all; when both are
            // missing, the address spans a single cell, so (1, 1) gives "A1:A1" and (2, 3, 4, 5)
            // gives "B3:D5".
            if ((rightColumn == null && bottomRow != null) || (rightColumn != null && bottomRow == null))
                throw new ArgumentException("Arguments are not valid.");

            if (rightColumn == null)
            {
                rightColumn = leftColumn;
                bottomRow = topRow;
            }

            return GetExcelColumnLetter(leftColumn) + topRow + ":" + GetExcelColumnLetter(rightColumn.Value) + bottomRow;
        }

        /// <summary>
        /// Converts a 1-based column number to letters in bijective base 26. For 28: modulo 1 gives
        /// "B" and the dividend becomes 1, then modulo 0 gives "A", for "AB". For 26: modulo 25
        /// gives "Z" and the dividend becomes 0. Zero or negative input returns an empty string.
        /// </summary>
        public static string GetExcelColumnLetter(int columnNumber)
        {
            int dividend = columnNumber;

            string columnName = string.Empty;

            while (dividend > 0)
            {
                int modulo = (dividend - 1) % 26;
                columnName = Convert.ToChar(65 + modulo) + columnName;
                dividend = (dividend - modulo) / 26;
            }

            return columnName;
        }
    }
}
