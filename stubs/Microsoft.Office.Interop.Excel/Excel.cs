// Stand-in for the Excel interop library (Microsoft.Office.Interop.Excel), holding only what the
// project's code calls. There is no Excel process: `new Application()` keeps workbooks, sheets, cell
// values and formats (fonts, fills, borders, merges) in memory. SaveAs/Save writes the workbook as
// plain files: one CSV of values per sheet ("<name>.<sheet>.csv") and, at the given path, a listing
// of the sheets and of every cell format. Open reads that listing and its CSVs back. Showing Excel
// (Visible) writes each open workbook so into EXCEL_OUTBOX (else <temp>/ExcelOutbox).
// Formulas are kept as text; nothing is calculated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// No process is started; every object is a view over dictionaries held by each Worksheet. A
    /// Range, Font, Interior, Border or Validation holds only coordinates and reads or writes those
    /// dictionaries on each call, so it keeps naming the same cells after rows or cells are
    /// inserted or deleted, unlike an Excel Range, which moves with its cells. ScreenUpdating,
    /// Calculation, EnableEvents, DisplayAlerts, WindowState and DefaultSaveFormat are only stored,
    /// and nothing here reads them.
    /// </summary>
    public class Application
    {
        private bool visible;

        public Application()
        {
            Workbooks = new Workbooks(this);
            ActiveWindow = new Window();
        }

        public Workbooks Workbooks { get; }
        public Workbook ActiveWorkbook { get; internal set; }
        public object ActiveSheet => ActiveWorkbook?.ActiveSheet;
        public Window ActiveWindow { get; }
        /// <summary>
        /// Always "16.0" here, whereas Excel reports the version actually running.
        /// </summary>
        public string Version => "16.0";
        public XlFileFormat DefaultSaveFormat { get; set; }
        public XlWindowState WindowState { get; set; }
        public XlCalculation Calculation { get; set; }

        /// <summary>Showing Excel shows the user every open workbook: each is written, as SaveAs does, into the outbox.</summary>
        public bool Visible
        {
            get => visible;
            set
            {
                visible = value;
                if (!value)
                    return;
                string outbox = Environment.GetEnvironmentVariable("EXCEL_OUTBOX");
                if (string.IsNullOrEmpty(outbox))
                    outbox = Path.Combine(Path.GetTempPath(), "ExcelOutbox");
                Directory.CreateDirectory(outbox);
                foreach (Workbook workbook in Workbooks)
                    WorkbookFile.Write(workbook, Path.Combine(outbox, Path.GetFileNameWithoutExtension(workbook.Name) + ".xlsx"));
            }
        }

        public bool DisplayAlerts { get; set; } = true;
        public bool ScreenUpdating { get; set; } = true;
        public bool EnableEvents { get; set; } = true;
        public bool DisplayStatusBar { get; set; } = true;

        /// <summary>Closes every workbook without saving.</summary>
        public void Quit()
        {
            foreach (Workbook workbook in Workbooks.Cast<Workbook>().ToList())
                workbook.Close(false);
        }
    }

    public class Window
    {
        public bool FreezePanes { get; set; }

        /// <summary>
        /// Does nothing here, and FreezePanes is likewise only stored, with no pane frozen on any
        /// sheet.
        /// </summary>
        public void Activate()
        {
        }
    }

    public class Workbooks : IEnumerable
    {
        private readonly List<Workbook> items = new List<Workbook>();
        private static int created; // over all instances, so that each workbook has its own name in the outbox

        internal Workbooks(Application application)
        {
            Application = application;
        }

        public Application Application { get; }
        public int Count => items.Count;

        public Workbook this[object index] => index is string name
            ? items.FirstOrDefault(w => w.Name == name) ?? throw new COMException("No open workbook is named " + name)
            : items[Convert.ToInt32(index) - 1];

        /// <summary>A new workbook "BookN" with three sheets, which becomes the active one.</summary>
        public Workbook Add(object template = null)
        {
            // Always three sheets, and the template is ignored; Excel takes the sheet count from
            // its SheetsInNewWorkbook setting or copies the template.
            var workbook = new Workbook(Application, "Book" + ++created);
            for (int i = 1; i <= 3; i++)
                workbook.Sheets.Insert(workbook.Sheets.Count, new Worksheet(workbook, "Sheet" + i));
            return Register(workbook);
        }

        /// <summary>Opens a workbook the stand-in saved (its listing file and the CSVs beside it).</summary>
        public Workbook Open(string filename, object updateLinks = null, object readOnly = null)
        {
            if (!File.Exists(filename))
                throw new COMException("Cannot find " + filename);
            var workbook = new Workbook(Application, Path.GetFileName(filename)) { FullName = Path.GetFullPath(filename) };
            // Only the Sheet lines and the CSV values are taken back, so Format and Merged lines
            // are not applied and updateLinks and readOnly are ignored. A value that parses as an
            // invariant number returns as a double; any other value, a date included, returns as
            // the text it was written as.
            WorkbookFile.Read(workbook, filename);
            return Register(workbook);
        }

        internal Workbook Register(Workbook workbook)
        {
            items.Add(workbook);
            Application.ActiveWorkbook = workbook;
            return workbook;
        }

        internal void Remove(Workbook workbook)
        {
            items.Remove(workbook);
            if (Application.ActiveWorkbook == workbook)
                Application.ActiveWorkbook = items.LastOrDefault();
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class Workbook
    {
        private readonly List<PivotCache> pivotCaches = new List<PivotCache>();

        internal Workbook(Application application, string name)
        {
            Application = application;
            Name = name;
            FullName = name;
            Sheets = new Sheets(this, new List<Worksheet>());
            Connections = new Connections();
        }

        public Application Application { get; }
        public string Name { get; private set; }
        public string FullName { get; internal set; }
        public Sheets Sheets { get; }
        public Sheets Worksheets => Sheets;
        public Connections Connections { get; }
        public object ActiveSheet { get; internal set; }
        internal List<Worksheet> SelectedSheets { get; set; } = new List<Worksheet>();

        public PivotCaches PivotCaches() => new PivotCaches(pivotCaches);

        /// <summary>Writes the workbook to FullName; a workbook never saved has no file to write to.</summary>
        public void Save()
        {
            if (!Path.IsPathRooted(FullName))
                throw new COMException("Workbook " + Name + " has not been saved yet; use SaveAs.");
            SaveAs(FullName);
        }

        public void SaveAs(object filename, object fileFormat = null, object password = null)
        {
            // The fileFormat and password arguments are ignored: the listing and CSVs are written
            // whatever format is asked for, and nothing is protected.
            string path = Path.GetFullPath((string)filename);
            WorkbookFile.Write(this, path);
            FullName = path;
            Name = Path.GetFileName(path);
        }

        public void Close(object saveChanges = null, object filename = null, object routeWorkbook = null)
        {
            // An omitted saveChanges closes without saving here, where Excel would ask the user
            // about unsaved changes.
            if (saveChanges is bool save && save)
            {
                if (filename is string path)
                    SaveAs(path);
                else
                    Save();
            }
            Application.Workbooks.Remove(this);
        }
    }

    public class Sheets : IEnumerable
    {
        private readonly Workbook workbook;
        private readonly List<Worksheet> items;

        internal Sheets(Workbook workbook, List<Worksheet> items)
        {
            this.workbook = workbook;
            this.items = items;
        }

        public int Count => items.Count;

        /// <summary>A sheet by 1-based number or by name; an array of names gives those sheets together.</summary>
        public dynamic this[object index]
        {
            get
            {
                if (index is Array names)
                    return new Sheets(workbook, names.Cast<object>().Select(n => Find(n)).ToList());
                return Find(index);
            }
        }

        private Worksheet Find(object index)
        {
            if (index is string name)
                return items.FirstOrDefault(s => s.Name == name) ?? throw new COMException("No sheet is named " + name);
            int number = Convert.ToInt32(index);
            if (number < 1 || number > items.Count)
                throw new COMException("No sheet number " + number);
            return items[number - 1];
        }

        /// <summary>Adds a sheet before or after the one given, else before the active sheet, and activates it.</summary>
        public object Add(object before = null, object after = null, object count = null, object type = null)
        {
            // Only one sheet is added whatever count says, and type is ignored.
            var sheet = new Worksheet(workbook, NewName());
            int at = before is Worksheet b ? items.IndexOf(b)
                : after is Worksheet a ? items.IndexOf(a) + 1
                : Math.Max(0, items.IndexOf(workbook.ActiveSheet as Worksheet));
            Insert(at, sheet);
            sheet.Activate();
            return sheet;
        }

        internal string NewName()
        {
            int number = 1;
            while (items.Any(s => s.Name == "Sheet" + number))
                number++;
            return "Sheet" + number;
        }

        internal void Insert(int at, Worksheet sheet)
        {
            items.Insert(at, sheet);
            if (workbook.ActiveSheet == null)
                workbook.ActiveSheet = sheet;
        }

        internal void Move(Worksheet sheet, object before, object after)
        {
            items.Remove(sheet);
            int at = before is Worksheet b ? items.IndexOf(b) : after is Worksheet a ? items.IndexOf(a) + 1 : items.Count;
            items.Insert(at, sheet);
        }

        internal void Remove(Worksheet sheet)
        {
            if (items.Count == 1)
                throw new COMException("A workbook must contain at least one sheet.");
            items.Remove(sheet);
            if (workbook.ActiveSheet == sheet)
                workbook.ActiveSheet = items[0];
        }

        internal int IndexOf(Worksheet sheet) => items.IndexOf(sheet);

        public void Select(object replace = null)
        {
            workbook.SelectedSheets = items.ToList();
            workbook.ActiveSheet = items.FirstOrDefault();
        }

        public IEnumerator GetEnumerator() => items.ToList().GetEnumerator();
    }

    public interface _Worksheet
    {
    }

    public class Worksheet : _Worksheet
    {
        internal const int MaxRows = 1048576;
        internal const int MaxColumns = 16384;
        private string name;

        internal readonly Dictionary<(int Row, int Column), Dictionary<string, object>> CellProps = new Dictionary<(int, int), Dictionary<string, object>>();
        internal readonly Dictionary<int, Dictionary<string, object>> RowProps = new Dictionary<int, Dictionary<string, object>>();
        internal readonly Dictionary<int, Dictionary<string, object>> ColumnProps = new Dictionary<int, Dictionary<string, object>>();
        internal readonly List<(int R1, int C1, int R2, int C2)> Merged = new List<(int, int, int, int)>();
        internal readonly List<PivotTable> PivotTableList = new List<PivotTable>();

        internal Worksheet(Workbook parent, string name)
        {
            Parent = parent;
            this.name = name;
            Shapes = new Shapes();
            ListObjects = new ListObjects();
            Sort = new Sort(this);
            AutoFilter = new AutoFilter(Sort);
        }

        public Workbook Parent { get; }
        public Application Application => Parent.Application;

        /// <summary>Names are 1 to 31 characters, without []:*?/\ and unique in the workbook.</summary>
        public string Name
        {
            get => name;
            set
            {
                if (string.IsNullOrEmpty(value) || value.Length > 31 || value.IndexOfAny("[]:*?/\\".ToCharArray()) >= 0
                    || Parent.Sheets.Cast<Worksheet>().Any(s => s != this && string.Equals(s.Name, value, StringComparison.OrdinalIgnoreCase)))
                    throw new COMException("Invalid sheet name: " + value);
                name = value;
            }
        }

        public XlSheetVisibility Visible { get; set; }
        public Shapes Shapes { get; }
        public ListObjects ListObjects { get; }
        public Sort Sort { get; }
        public AutoFilter AutoFilter { get; }

        /// <summary>Turning the filter off shows the rows it hid.</summary>
        public bool AutoFilterMode
        {
            get => AutoFilter.Range != null;
            set
            {
                if (value)
                    return;
                foreach (var row in RowProps.Values)
                    row.Remove("Filtered");
                AutoFilter.Range = null;
            }
        }

        public Range Cells => new Range(this, 1, 1, MaxRows, MaxColumns);
        public Range Range => Cells;
        public Range Rows => new Range(this, 1, 1, MaxRows, MaxColumns, RangeKind.Rows);
        public Range Columns => new Range(this, 1, 1, MaxRows, MaxColumns, RangeKind.Columns);

        /// <summary>From the first to the last cell holding a value or a format; A1 on an empty sheet.</summary>
        public Range UsedRange
        {
            get
            {
                if (CellProps.Count == 0)
                    return new Range(this, 1, 1, 1, 1);
                return new Range(this, CellProps.Keys.Min(k => k.Row), CellProps.Keys.Min(k => k.Column), CellProps.Keys.Max(k => k.Row), CellProps.Keys.Max(k => k.Column));
            }
        }

        public object PivotTables(object index = null)
        {
            var tables = new PivotTables(PivotTableList);
            return index == null || index == Type.Missing ? tables : (object)tables.Item(index);
        }

        public void Activate()
        {
            Parent.ActiveSheet = this;
            Parent.Application.ActiveWorkbook = Parent;
        }

        public void Select(object replace = null)
        {
            Parent.SelectedSheets = new List<Worksheet> { this };
            Activate();
        }

        /// <summary>
        /// No confirmation is asked, whatever DisplayAlerts holds, unlike Excel.
        /// </summary>
        public void Delete() => Parent.Sheets.Remove(this);

        public void Move(object before = null, object after = null) => Parent.Sheets.Move(this, before, after);

        /// <summary>Copies the sheet (values and formats) before or after the one given, named "Name (2)".</summary>
        public void Copy(object before = null, object after = null)
        {
            // With neither before nor after, the copy goes to the end of this workbook, whereas
            // Excel puts it into a new workbook. Shapes, tables and pivot tables are not copied,
            // and the copy is not activated.
            int number = 2;
            while (Parent.Sheets.Cast<Worksheet>().Any(s => s.Name == name + " (" + number + ")"))
                number++;
            var copy = new Worksheet(Parent, name + " (" + number + ")") { Visible = Visible };
            foreach (var cell in CellProps)
                copy.CellProps[cell.Key] = new Dictionary<string, object>(cell.Value);
            foreach (var row in RowProps)
                copy.RowProps[row.Key] = new Dictionary<string, object>(row.Value);
            foreach (var column in ColumnProps)
                copy.ColumnProps[column.Key] = new Dictionary<string, object>(column.Value);
            copy.Merged.AddRange(Merged);
            int at = before is Worksheet b ? Parent.Sheets.IndexOf(b) : after is Worksheet a ? Parent.Sheets.IndexOf(a) + 1 : Parent.Sheets.Count;
            Parent.Sheets.Insert(at, copy);
        }

        /// <summary>Stands in for the PDF export: writes the values of the selected sheets (this one
        /// alone when it is not among them) as text to the file.</summary>
        public void ExportAsFixedFormat(XlFixedFormatType type, object filename = null, object quality = null,
            object includeDocProperties = null, object ignorePrintAreas = null, object from = null, object to = null, object openAfterPublish = null)
        {
            // The quality, document properties, print areas, page range and openAfterPublish
            // arguments are ignored.
            var sheets = Parent.SelectedSheets.Contains(this) ? Parent.SelectedSheets : new List<Worksheet> { this };
            var text = new StringBuilder("Excel stand-in: " + type + " export (values as CSV)\n");
            foreach (var sheet in sheets)
                text.Append("\n[" + sheet.Name + "]\n").Append(WorkbookFile.Csv(sheet));
            File.WriteAllText((string)filename, text.ToString());
        }

        internal Dictionary<string, object> Cell(int row, int column, bool create)
        {
            if (!CellProps.TryGetValue((row, column), out var cell) && create)
                CellProps[(row, column)] = cell = new Dictionary<string, object>();
            return cell;
        }

        /// <summary>Moves every cell the map sends elsewhere; cells mapped to null are dropped.</summary>
        internal void Remap(Func<int, int, (int, int)?> map)
        {
            var moved = new Dictionary<(int, int), Dictionary<string, object>>();
            foreach (var cell in CellProps)
            {
                var target = map(cell.Key.Row, cell.Key.Column);
                if (target != null)
                    moved[target.Value] = cell.Value;
            }
            CellProps.Clear();
            foreach (var cell in moved)
                CellProps[cell.Key] = cell.Value;
        }
    }

    public enum RangeKind { Cells, Rows, Columns }

    /// <summary>Holds Range.Range, which C# does not let Range declare itself.</summary>
    public abstract class RangeBase
    {
        public Range Range => (Range)this;
    }

    /// <summary>A block of cells (R1,C1)-(R2,C2) of one sheet. Setting a format sets it on every cell,
    /// or on the rows/columns when whole rows/columns are meant; reading gives the top-left cell's.</summary>
    public class Range : RangeBase, IEnumerable
    {
        internal readonly int R1, C1, R2, C2;
        private readonly RangeKind kind;

        internal Range(Worksheet sheet, int r1, int c1, int r2, int c2, RangeKind kind = RangeKind.Cells)
        {
            Worksheet = sheet;
            R1 = Math.Min(r1, r2);
            R2 = Math.Max(r1, r2);
            C1 = Math.Min(c1, c2);
            C2 = Math.Max(c1, c2);
            this.kind = kind;
        }

        public Worksheet Worksheet { get; }
        public Application Application => Worksheet.Application;
        public int Row => R1;
        public int Column => C1;
        public int Count => kind == RangeKind.Rows ? R2 - R1 + 1 : kind == RangeKind.Columns ? C2 - C1 + 1 : (R2 - R1 + 1) * (C2 - C1 + 1);

        private bool WholeColumns => R1 == 1 && R2 == Worksheet.MaxRows;
        private bool WholeRows => C1 == 1 && C2 == Worksheet.MaxColumns;

        /// <summary>Addresses ("A1", "B2:C3", "A:C", "3:6") or two corner ranges pick a block relative
        /// to this one; numbers pick a row/column of Rows/Columns, or a cell (row, column) counted from
        /// the top-left. Setting assigns the picked cells' value.</summary>
        public dynamic this[object a, object b = null]
        {
            get => Pick(a, b);
            set => Pick(a, b).Value = value is Range source ? source.Value : value;
        }

        private Range Pick(object a, object b)
        {
            bool noB = b == null || b == Type.Missing || b is System.Reflection.Missing;
            if (a is string || a is Range)
            {
                Range first = Resolve(a);
                Range second = noB ? first : Resolve(b);
                return new Range(Worksheet, Math.Min(first.R1, second.R1), Math.Min(first.C1, second.C1), Math.Max(first.R2, second.R2), Math.Max(first.C2, second.C2));
            }
            int n = Convert.ToInt32(a);
            if (kind == RangeKind.Rows)
                return new Range(Worksheet, R1 + n - 1, C1, R1 + n - 1, C2);
            if (kind == RangeKind.Columns)
                return new Range(Worksheet, R1, C1 + n - 1, R2, C1 + n - 1);
            if (noB)
            {
                int width = C2 - C1 + 1;
                return new Range(Worksheet, R1 + (n - 1) / width, C1 + (n - 1) % width, R1 + (n - 1) / width, C1 + (n - 1) % width);
            }
            int column = Convert.ToInt32(b);
            return new Range(Worksheet, R1 + n - 1, C1 + column - 1, R1 + n - 1, C1 + column - 1);
        }

        private Range Resolve(object corner)
        {
            if (corner is Range range)
                return range;
            var parts = ((string)corner).Replace("$", "").Split(':');
            var first = Address.Parse(parts[0], true);
            var last = Address.Parse(parts.Length > 1 ? parts[1] : parts[0], false);
            return new Range(Worksheet, R1 + first.Row - 1, C1 + first.Column - 1, R1 + last.Row - 1, C1 + last.Column - 1);
        }

        public Range Cells => new Range(Worksheet, R1, C1, R2, C2);
        public Range Rows => new Range(Worksheet, R1, C1, R2, C2, RangeKind.Rows);
        public Range Columns => new Range(Worksheet, R1, C1, R2, C2, RangeKind.Columns);
        public Range EntireColumn => new Range(Worksheet, 1, C1, Worksheet.MaxRows, C2);
        public Range EntireRow => new Range(Worksheet, R1, 1, R2, Worksheet.MaxColumns);

        internal IEnumerable<(int Row, int Column)> Positions()
        {
            for (int row = R1; row <= R2; row++)
                for (int column = C1; column <= C2; column++)
                    yield return (row, column);
        }

        /// <summary>A format of the top-left cell, else of its row, else of its column.</summary>
        internal object Get(string key)
        {
            // For a block whose cells differ, Excel gives null; here the top-left cell decides,
            // then its row, then its column.
            foreach (var props in new[] { Worksheet.Cell(R1, C1, false), Worksheet.RowProps.TryGetValue(R1, out var r) ? r : null, Worksheet.ColumnProps.TryGetValue(C1, out var c) ? c : null })
                if (props != null && props.TryGetValue(key, out var value))
                    return value;
            return null;
        }

        internal void Set(string key, object value)
        {
            if (WholeColumns)
                for (int column = C1; column <= C2; column++)
                    Props(Worksheet.ColumnProps, column)[key] = value;
            else if (WholeRows)
                for (int row = R1; row <= R2; row++)
                    Props(Worksheet.RowProps, row)[key] = value;
            else
                foreach (var position in Positions())
                    Worksheet.Cell(position.Row, position.Column, true)[key] = value;
        }

        private static Dictionary<string, object> Props(Dictionary<int, Dictionary<string, object>> all, int index)
        {
            if (!all.TryGetValue(index, out var props))
                all[index] = props = new Dictionary<string, object>();
            return props;
        }

        /// <summary>One cell gives its value; a block gives a 1-based object[,]. Setting a block from an
        /// array fills it from the array's top-left; a single value fills every cell. Cells formatted
        /// as text ("@") keep what is written as text.</summary>
        public object Value
        {
            get
            {
                if (R1 == R2 && C1 == C2)
                    return Worksheet.Cell(R1, C1, false)?.GetValueOrDefault("Value");
                var values = (object[,])Array.CreateInstance(typeof(object), new[] { R2 - R1 + 1, C2 - C1 + 1 }, new[] { 1, 1 });
                foreach (var cell in Worksheet.CellProps)
                    if (cell.Key.Row >= R1 && cell.Key.Row <= R2 && cell.Key.Column >= C1 && cell.Key.Column <= C2)
                        values[cell.Key.Row - R1 + 1, cell.Key.Column - C1 + 1] = cell.Value.GetValueOrDefault("Value");
                return values;
            }
            set
            {
                if (value is Array array && array.Rank == 2)
                {
                    int rowBase = array.GetLowerBound(0), columnBase = array.GetLowerBound(1);
                    // An array smaller than the block fills only its part and leaves the other
                    // cells as they were, where Excel fills them with #N/A. A larger array is cut
                    // to the block.
                    for (int row = 0; row < Math.Min(array.GetLength(0), R2 - R1 + 1); row++)
                        for (int column = 0; column < Math.Min(array.GetLength(1), C2 - C1 + 1); column++)
                            Write(R1 + row, C1 + column, array.GetValue(rowBase + row, columnBase + column));
                }
                else
                    foreach (var position in Positions())
                        Write(position.Row, position.Column, value);
            }
        }

        private void Write(int row, int column, object value)
        {
            var format = new Range(Worksheet, row, column, row, column).Get("NumberFormat") as string;
            if (value != null && !(value is string) && format == "@")
                value = Convert.ToString(value, CultureInfo.CurrentCulture);
            if (value == null || (value is string s && s.Length == 0 && format != "@"))
                Worksheet.Cell(row, column, false)?.Remove("Value");
            else
                Worksheet.Cell(row, column, true)["Value"] = value;
        }

        /// <summary>As Value, with dates as their serial number.</summary>
        public object Value2
        {
            get
            {
                object value = Value;
                if (value is DateTime date)
                    return date.ToOADate();
                if (value is object[,] values)
                    foreach (int row in Enumerable.Range(1, values.GetLength(0)))
                        foreach (int column in Enumerable.Range(1, values.GetLength(1)))
                            if (values[row, column] is DateTime d)
                                values[row, column] = d.ToOADate();
                return value;
            }
            set => Value = value;
        }

        public object Formula { get => Value; set => Value = value; }
        public object FormulaLocal { get => Value; set => Value = value; }
        public object NumberFormat { get => Get("NumberFormat"); set => Set("NumberFormat", value); }
        public object HorizontalAlignment { get => Get("HorizontalAlignment"); set => Set("HorizontalAlignment", value); }
        public object Orientation { get => Get("Orientation"); set => Set("Orientation", value); }
        public object WrapText { get => Get("WrapText"); set => Set("WrapText", value); }
        public object Hidden { get => Get("Hidden") ?? false; set => Set("Hidden", value); }
        public object ColumnWidth { get => Get("ColumnWidth"); set => Set("ColumnWidth", value); }
        public object RowHeight { get => Get("RowHeight"); set => Set("RowHeight", value); }
        public Font Font => new Font(this);
        public Interior Interior => new Interior(this);
        public Borders Borders => new BordersClass(this);
        public Validation Validation => new Validation(this);

        /// <summary>
        /// Only the sheet is activated: no cell selection is kept, and the result is always true.
        /// </summary>
        public object Select()
        {
            Worksheet.Activate();
            return true;
        }

        public object Activate() => Select();

        /// <summary>Merges the block; only the top-left value stays.</summary>
        public void Merge(object across = null)
        {
            // The across argument is ignored, so the whole block becomes one merged area even
            // where Excel would merge each row on its own. No alert is shown for the values
            // removed.
            foreach (var position in Positions().Skip(1))
                Worksheet.Cell(position.Row, position.Column, false)?.Remove("Value");
            Worksheet.Merged.Add((R1, C1, R2, C2));
        }

        /// <summary>
        /// Only merged areas lying wholly inside this block are removed. Called on one cell of a
        /// larger merged area, it leaves that area merged, whereas Excel unmerges the whole area.
        /// </summary>
        public void UnMerge() => Worksheet.Merged.RemoveAll(m => m.R1 >= R1 && m.R2 <= R2 && m.C1 >= C1 && m.C2 <= C2);

        public void Clear()
        {
            foreach (var position in Positions().ToList())
                Worksheet.CellProps.Remove(position);
            UnMerge();
        }

        public void ClearContents()
        {
            foreach (var position in Positions())
                Worksheet.Cell(position.Row, position.Column, false)?.Remove("Value");
        }

        /// <summary>Removes the cells; whole rows and up-shifts move the cells below up, whole columns
        /// and left-shifts move the cells on the right left.</summary>
        public object Delete(object shift = null)
        {
            int rows = R2 - R1 + 1, columns = C2 - C1 + 1;
            bool up = WholeRows || (!WholeColumns && !(shift is XlDeleteShiftDirection d && d == XlDeleteShiftDirection.xlShiftToLeft)
                && (shift is XlDeleteShiftDirection || columns >= rows));
            // Only cell entries move. Row and column formats, the Filtered marks on rows, merged
            // areas, tables and existing Range objects stay where they are, whereas Excel shifts
            // all of them with the cells.
            Worksheet.Remap((row, column) =>
            {
                if (row >= R1 && row <= R2 && column >= C1 && column <= C2)
                    return null;
                if (up && row > R2 && column >= C1 && column <= C2)
                    return (row - rows, column);
                if (!up && column > C2 && row >= R1 && row <= R2)
                    return (row, column - columns);
                return (row, column);
            });
            return true;
        }

        /// <summary>Inserts empty cells here, moving these and the cells below down (or right).</summary>
        public object Insert(object shift = null, object copyOrigin = null)
        {
            int rows = R2 - R1 + 1, columns = C2 - C1 + 1;
            // Without a shift direction the cells always move down, whereas Excel decides from the
            // range's shape. As with Delete, only cell entries move.
            bool down = !(shift is XlInsertShiftDirection d && d == XlInsertShiftDirection.xlShiftToRight);
            Worksheet.Remap((row, column) =>
                down && row >= R1 && column >= C1 && column <= C2 ? (row + rows, column)
                : !down && column >= C1 && row >= R1 && row <= R2 ? (row, column + columns)
                : (row, column));
            return true;
        }

        private IEnumerable<(int Row, int Column, string Text)> TextCells() =>
            Worksheet.CellProps.Where(c => c.Key.Row >= R1 && c.Key.Row <= R2 && c.Key.Column >= C1 && c.Key.Column <= C2 && c.Value.ContainsKey("Value"))
                .OrderBy(c => c.Key.Row).ThenBy(c => c.Key.Column)
                .Select(c => (c.Key.Row, c.Key.Column, Convert.ToString(c.Value["Value"], CultureInfo.CurrentCulture)));

        /// <summary>Replaces the text in the text cells: inside the text (xlPart) or whole cells (xlWhole).</summary>
        public bool Replace(object what, object replacement, object lookAt = null, object searchOrder = null, object matchCase = null)
        {
            var comparison = matchCase is bool m && m ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            string find = (string)what, with = (string)replacement;
            foreach (var cell in TextCells().ToList())
            {
                // Only cells holding strings are changed; numbers and dates are left alone, though
                // Excel also replaces within them.
                if (!(Worksheet.CellProps[(cell.Row, cell.Column)]["Value"] is string))
                    continue;
                if (lookAt is XlLookAt l && l == XlLookAt.xlWhole)
                {
                    if (string.Equals(cell.Text, find, comparison))
                        Worksheet.CellProps[(cell.Row, cell.Column)]["Value"] = with;
                    continue;
                }
                var text = new StringBuilder();
                int at = 0, found;
                while (find.Length > 0 && (found = cell.Text.IndexOf(find, at, comparison)) >= 0)
                {
                    text.Append(cell.Text, at, found - at).Append(with);
                    at = found + find.Length;
                }
                Worksheet.CellProps[(cell.Row, cell.Column)]["Value"] = text.Append(cell.Text.Substring(at)).ToString();
            }
            return true;
        }

        /// <summary>The first cell, row by row, whose text holds what; null when none does.</summary>
        public Range Find(object what, object after = null, object lookIn = null, object lookAt = null, object searchOrder = null,
            XlSearchDirection searchDirection = XlSearchDirection.xlNext, object matchCase = null)
        {
            // The after, lookIn and searchOrder arguments are ignored, so the search always runs
            // row by row from the top-left cell. Excel starts after the given cell, or after the
            // top-left one so that it is checked last, and wraps around.
            var comparison = matchCase is bool m && m ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            var cells = TextCells();
            if (searchDirection == XlSearchDirection.xlPrevious)
                cells = cells.Reverse();
            foreach (var cell in cells)
                if (lookAt is XlLookAt l && l == XlLookAt.xlWhole ? string.Equals(cell.Text, (string)what, comparison) : cell.Text.IndexOf((string)what, comparison) >= 0)
                    return new Range(Worksheet, cell.Row, cell.Column, cell.Row, cell.Column);
            return null;
        }

        public string get_Address(object rowAbsolute = null, object columnAbsolute = null, XlReferenceStyle referenceStyle = XlReferenceStyle.xlA1, object external = null, object relativeTo = null)
        {
            // Only A1 style is written: referenceStyle, external and relativeTo are ignored. A
            // whole column or row is written with both corner cells, as $A$1:$A$1048576, where
            // Excel writes $A:$A.
            bool rowAbs = !(rowAbsolute is bool r) || r, columnAbs = !(columnAbsolute is bool c) || c;
            string Cell(int row, int column) => (columnAbs ? "$" : "") + Address.ColumnLetters(column) + (rowAbs ? "$" : "") + row;
            return R1 == R2 && C1 == C2 ? Cell(R1, C1) : Cell(R1, C1) + ":" + Cell(R2, C2);
        }

        /// <summary>Filters the block on its field-th column: rows below the header whose text is not
        /// among the criteria are hidden; no criteria shows them all again.</summary>
        public object AutoFilter(object field = null, object criteria1 = null, XlAutoFilterOperator @operator = XlAutoFilterOperator.xlFilterValues, object criteria2 = null, object visibleDropDown = null)
        {
            // The operator and criteria2 are ignored, and each criterion is matched
            // case-sensitively as exact cell text, so Excel forms such as ">5" or wildcards are
            // not interpreted. A call with no arguments still sets the filter range and shows
            // every row, where Excel would toggle the filter.
            Worksheet.AutoFilter.Range = this;
            int column = C1 + (field == null || field == Type.Missing ? 1 : Convert.ToInt32(field)) - 1;
            var wanted = criteria1 is string one ? new[] { one } : (criteria1 as IEnumerable)?.Cast<object>().Select(Convert.ToString).ToArray();
            for (int row = R1 + 1; row <= Math.Min(R2, Worksheet.UsedRange.R2); row++)
            {
                if (!Worksheet.RowProps.TryGetValue(row, out var props))
                    Worksheet.RowProps[row] = props = new Dictionary<string, object>();
                string text = Convert.ToString(Worksheet.Cell(row, column, false)?.GetValueOrDefault("Value"), CultureInfo.CurrentCulture);
                // Rows are only marked Filtered in their row entry. Hidden reads a separate key,
                // so a filtered-out row still reports Hidden false, unlike Excel.
                if (wanted != null && !wanted.Contains(text))
                    props["Filtered"] = true;
                else
                    props.Remove("Filtered");
            }
            return true;
        }

        /// <summary>Sets each column's width to its longest text.</summary>
        public object AutoFit()
        {
            // Widths come from the character count of the cells' text plus one, or nine for a
            // column with no text, with no regard to fonts. Excel measures the rendered text, and
            // on rows it fits heights instead.
            for (int column = C1; column <= C2; column++)
            {
                int longest = TextCells().Where(c => c.Column == column).Select(c => c.Text.Length).DefaultIfEmpty(8).Max();
                Props(Worksheet.ColumnProps, column)["ColumnWidth"] = (double)longest + 1;
            }
            return true;
        }

        public object BorderAround(object lineStyle = null, XlBorderWeight weight = XlBorderWeight.xlThin, object colorIndex = null, object color = null)
        {
            // colorIndex and color are ignored; only the line style and weight are set on the four
            // outer edges.
            foreach (XlBordersIndex edge in new[] { XlBordersIndex.xlEdgeLeft, XlBordersIndex.xlEdgeTop, XlBordersIndex.xlEdgeBottom, XlBordersIndex.xlEdgeRight })
            {
                Border border = Borders[edge];
                border.LineStyle = lineStyle;
                border.Weight = weight;
            }
            return true;
        }

        public IEnumerator GetEnumerator()
        {
            if (kind == RangeKind.Rows)
                return Enumerable.Range(R1, R2 - R1 + 1).Select(row => new Range(Worksheet, row, C1, row, C2)).GetEnumerator();
            if (kind == RangeKind.Columns)
                return Enumerable.Range(C1, C2 - C1 + 1).Select(column => new Range(Worksheet, R1, column, R2, column)).GetEnumerator();
            return Positions().Select(p => new Range(Worksheet, p.Row, p.Column, p.Row, p.Column)).GetEnumerator();
        }
    }

    internal static class Address
    {
        /// <summary>"B3" gives (3, 2); "C" gives a whole column and "4" a whole row.</summary>
        public static (int Row, int Column) Parse(string address, bool first)
        {
            string letters = new string(address.TakeWhile(char.IsLetter).ToArray()).ToUpperInvariant();
            string digits = address.Substring(letters.Length);
            int column = letters.Length == 0 ? (first ? 1 : Worksheet.MaxColumns) : letters.Aggregate(0, (n, ch) => n * 26 + ch - 'A' + 1);
            int row = digits.Length == 0 ? (first ? 1 : Worksheet.MaxRows) : int.Parse(digits, CultureInfo.InvariantCulture);
            return (row, column);
        }

        public static string ColumnLetters(int column)
        {
            string letters = "";
            for (; column > 0; column = (column - 1) / 26)
                letters = (char)('A' + (column - 1) % 26) + letters;
            return letters;
        }
    }

    internal static class DictionaryExtensions
    {
        public static object GetValueOrDefault(this Dictionary<string, object> props, string key) =>
            props != null && props.TryGetValue(key, out var value) ? value : null;
    }

    public class Font
    {
        private readonly Range range;
        internal Font(Range range) { this.range = range; }
        public object Bold { get => range.Get("Font.Bold") ?? false; set => range.Set("Font.Bold", value); }
        public object Italic { get => range.Get("Font.Italic") ?? false; set => range.Set("Font.Italic", value); }
        public object Size { get => range.Get("Font.Size"); set => range.Set("Font.Size", value); }
        public object Name { get => range.Get("Font.Name"); set => range.Set("Font.Name", value); }
        public object Color { get => range.Get("Font.Color"); set => range.Set("Font.Color", value); }
    }

    public class Interior
    {
        private readonly Range range;
        internal Interior(Range range) { this.range = range; }
        public object Color { get => range.Get("Interior.Color"); set => range.Set("Interior.Color", value is XlRgbColor rgb ? (int)rgb : value); }
        public object ThemeColor { get => range.Get("Interior.ThemeColor"); set => range.Set("Interior.ThemeColor", value); }
    }

    public partial interface Border
    {
        object LineStyle { get; set; }
        object ThemeColor { get; set; }
        object TintAndShade { get; set; }
    }

    /// <summary>The borders of a block: an edge is kept on the cells along it.</summary>
    public class BordersClass : Borders
    {
        private readonly Range range;
        internal BordersClass(Range range) { this.range = range; }

        public Border this[XlBordersIndex index]
        {
            get
            {
                switch (index)
                {
                    case XlBordersIndex.xlEdgeLeft: return new BorderClass(new Range(range.Worksheet, range.R1, range.C1, range.R2, range.C1), index);
                    case XlBordersIndex.xlEdgeRight: return new BorderClass(new Range(range.Worksheet, range.R1, range.C2, range.R2, range.C2), index);
                    case XlBordersIndex.xlEdgeTop: return new BorderClass(new Range(range.Worksheet, range.R1, range.C1, range.R1, range.C2), index);
                    // Every other index, including the inside and diagonal borders, gets the
                    // bottom edge here, unlike Excel.
                    default: return new BorderClass(new Range(range.Worksheet, range.R2, range.C1, range.R2, range.C2), index);
                }
            }
        }

        public IEnumerator GetEnumerator() =>
            new[] { XlBordersIndex.xlEdgeLeft, XlBordersIndex.xlEdgeTop, XlBordersIndex.xlEdgeBottom, XlBordersIndex.xlEdgeRight }.Select(i => this[i]).GetEnumerator();
    }

    public class BorderClass : Border
    {
        private readonly Range cells;
        private readonly string prefix;

        internal BorderClass(Range cells, XlBordersIndex index)
        {
            this.cells = cells;
            prefix = "Border." + index + ".";
        }

        public object Weight { get => cells.Get(prefix + "Weight"); set => cells.Set(prefix + "Weight", value); }
        public object LineStyle { get => cells.Get(prefix + "LineStyle"); set => cells.Set(prefix + "LineStyle", value); }
        public object ThemeColor { get => cells.Get(prefix + "ThemeColor"); set => cells.Set(prefix + "ThemeColor", value); }
        public object TintAndShade { get => cells.Get(prefix + "TintAndShade"); set => cells.Set(prefix + "TintAndShade", value); }
    }

    /// <summary>A list validation on a block; adding one where one is already set fails, as in Excel.</summary>
    public class Validation
    {
        private readonly Range range;
        internal Validation(Range range) { this.range = range; }

        public void Add(XlDVType type, object alertStyle = null, object @operator = null, object formula1 = null, object formula2 = null)
        {
            if (range.Get("Validation.Type") != null)
                throw new COMException("The cells already hold a validation.");
            // alertStyle, operator and formula2 are ignored; only the type and formula1 are kept.
            range.Set("Validation.Type", type);
            range.Set("Validation.Formula1", formula1);
        }

        public void Delete()
        {
            foreach (var position in range.Positions())
                foreach (var key in range.Worksheet.Cell(position.Row, position.Column, false)?.Keys.Where(k => k.StartsWith("Validation.")).ToList() ?? new List<string>())
                    range.Worksheet.CellProps[position].Remove(key);
        }

        public bool IgnoreBlank { get => Equals(range.Get("Validation.IgnoreBlank"), true); set => range.Set("Validation.IgnoreBlank", value); }
        public bool InCellDropdown { get => Equals(range.Get("Validation.InCellDropdown"), true); set => range.Set("Validation.InCellDropdown", value); }
        public bool ShowInput { get => Equals(range.Get("Validation.ShowInput"), true); set => range.Set("Validation.ShowInput", value); }
        public bool ShowError { get => Equals(range.Get("Validation.ShowError"), true); set => range.Set("Validation.ShowError", value); }
        public string InputTitle { get => range.Get("Validation.InputTitle") as string; set => range.Set("Validation.InputTitle", value); }
        public string ErrorTitle { get => range.Get("Validation.ErrorTitle") as string; set => range.Set("Validation.ErrorTitle", value); }
        public string InputMessage { get => range.Get("Validation.InputMessage") as string; set => range.Set("Validation.InputMessage", value); }
        public string ErrorMessage { get => range.Get("Validation.ErrorMessage") as string; set => range.Set("Validation.ErrorMessage", value); }
    }

    public class AutoFilter
    {
        internal AutoFilter(Sort sort) { Sort = sort; }
        public Range Range { get; internal set; }
        public Sort Sort { get; }
    }

    /// <summary>Sorts the rows of the set range by its sort fields; numbers come before text.</summary>
    public class Sort
    {
        private readonly Worksheet sheet;
        private Range range;
        internal Sort(Worksheet sheet) { this.sheet = sheet; }

        public SortFields SortFields { get; } = new SortFields();
        public XlYesNoGuess Header { get; set; }
        public bool MatchCase { get; set; }
        public XlSortOrientation Orientation { get; set; }
        public XlSortMethod SortMethod { get; set; }

        public void SetRange(Range range) => this.range = range;

        public void Apply()
        {
            // Only xlYes skips a header row, so xlGuess is treated as no header, where Excel would
            // guess. Orientation and SortMethod are not read, so rows are always reordered.
            int first = range.R1 + (Header == XlYesNoGuess.xlYes ? 1 : 0);
            var comparer = StringComparer.Create(CultureInfo.CurrentCulture, !MatchCase);
            var rows = Enumerable.Range(first, Math.Max(0, range.R2 - first + 1))
                .Select(row => Enumerable.Range(range.C1, range.C2 - range.C1 + 1).Select(column => sheet.Cell(row, column, false)).ToArray()).ToList();
            IOrderedEnumerable<Dictionary<string, object>[]> ordered = null;
            foreach (var field in SortFields.Fields)
            {
                int at = ((Range)field.Key).C1 - range.C1;
                Func<Dictionary<string, object>[], (int, double, string)> key = cells =>
                {
                    object value = cells[at].GetValueOrDefault("Value");
                    // Empty cells rank after text. Because descending order reverses this rank
                    // too, blanks come first when sorting descending, whereas Excel always puts
                    // blanks last.
                    return value == null ? (2, 0, "") : value is string text ? (1, 0, text) : (0, Convert.ToDouble(value, CultureInfo.InvariantCulture), "");
                };
                var keyComparer = Comparer<(int, double, string)>.Create((x, y) =>
                    x.Item1 != y.Item1 ? x.Item1.CompareTo(y.Item1) : x.Item1 == 0 ? x.Item2.CompareTo(y.Item2) : comparer.Compare(x.Item3, y.Item3));
                bool descending = field.Order == XlSortOrder.xlDescending;
                ordered = ordered == null
                    ? (descending ? rows.OrderByDescending(key, keyComparer) : rows.OrderBy(key, keyComparer))
                    : (descending ? ordered.ThenByDescending(key, keyComparer) : ordered.ThenBy(key, keyComparer));
            }
            if (ordered == null)
                return;
            var sorted = ordered.ToList();
            for (int i = 0; i < sorted.Count; i++)
                for (int j = 0; j < sorted[i].Length; j++)
                {
                    if (sorted[i][j] == null)
                        sheet.CellProps.Remove((first + i, range.C1 + j));
                    else
                        sheet.CellProps[(first + i, range.C1 + j)] = sorted[i][j];
                }
        }
    }

    public class SortFields
    {
        internal readonly List<SortField> Fields = new List<SortField>();

        public void Clear() => Fields.Clear();

        public SortField Add(Range key, object sortOn = null, object order = null, object customOrder = null, object dataOption = null)
        {
            // sortOn, customOrder and dataOption are ignored.
            var field = new SortField { Key = key, Order = order is XlSortOrder o ? o : XlSortOrder.xlAscending };
            Fields.Add(field);
            return field;
        }
    }

    public class SortField
    {
        public object Key { get; internal set; }
        public XlSortOrder Order { get; internal set; }
    }

    public class Shapes : IEnumerable
    {
        private readonly List<Shape> items = new List<Shape>();

        public int Count => items.Count;

        public Shape AddPicture(string filename, Core.MsoTriState linkToFile, Core.MsoTriState saveWithDocument, float left, float top, float width, float height)
        {
            // The file is neither read nor checked, and linkToFile and saveWithDocument are
            // ignored; only the file name and position are kept.
            var shape = new Shape(this) { Name = "Picture " + (items.Count + 1), PictureFile = filename, Left = left, Top = top, Width = width, Height = height };
            items.Add(shape);
            return shape;
        }

        internal void Remove(Shape shape) => items.Remove(shape);

        public IEnumerator GetEnumerator() => items.ToList().GetEnumerator();
    }

    public class Shape
    {
        private readonly Shapes owner;
        internal Shape(Shapes owner) { this.owner = owner; }

        public string Name { get; set; }
        public string PictureFile { get; internal set; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }

        public void Delete() => owner.Remove(this);
    }

    public class ListObjects : IEnumerable
    {
        private readonly List<ListObject> items = new List<ListObject>();

        public int Count => items.Count;

        public ListObject this[object index] => index is string name
            ? items.FirstOrDefault(l => l.Name == name) ?? throw new COMException("No table is named " + name)
            : items[Convert.ToInt32(index) - 1];

        /// <summary>Makes the source range a table "TableN".</summary>
        public ListObject Add(object sourceType = null, object source = null, object linkSource = null, object hasHeaders = null, object destination = null)
        {
            // sourceType, linkSource, hasHeaders and destination are ignored; the table is only a
            // name and a range.
            var table = new ListObject { Name = "Table" + (items.Count + 1), Range = (Range)source };
            items.Add(table);
            return table;
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class ListObject
    {
        public string Name { get; set; }
        public Range Range { get; internal set; }

        public void Resize(Range range) => Range = range;
    }

    public class PivotCaches
    {
        private readonly List<PivotCache> caches;
        internal PivotCaches(List<PivotCache> caches) { this.caches = caches; }

        public int Count => caches.Count;

        public PivotCache Create(XlPivotTableSourceType sourceType, object sourceData = null, object version = null)
        {
            // Connection is simply set to sourceData, and version is ignored.
            var cache = new PivotCache { SourceType = sourceType, SourceData = sourceData, Connection = sourceData };
            caches.Add(cache);
            return cache;
        }
    }

    /// <summary>The source of pivot tables. The stand-in keeps the source and connection; it does
    /// not aggregate data.</summary>
    public class PivotCache
    {
        public XlPivotTableSourceType SourceType { get; internal set; }
        public object SourceData { get; internal set; }
        public object Connection { get; set; }
        public DateTime RefreshDate { get; private set; }

        /// <summary>
        /// Only stamps the time; no source is queried and no pivot table changes.
        /// </summary>
        public void Refresh() => RefreshDate = DateTime.Now;

        public PivotTable CreatePivotTable(object tableDestination, object tableName = null, object readData = null, object defaultVersion = null)
        {
            // A string address, which Excel accepts, throws here.
            var destination = tableDestination as Range ?? throw new COMException("The pivot table needs a destination range.");
            var table = new PivotTable(this) { Name = tableName as string ?? "PivotTable" + (destination.Worksheet.PivotTableList.Count + 1), Location = destination };
            destination.Worksheet.PivotTableList.Add(table);
            return table;
        }
    }

    public class PivotTables
    {
        private readonly List<PivotTable> tables;
        internal PivotTables(List<PivotTable> tables) { this.tables = tables; }

        public int Count => tables.Count;

        public PivotTable Item(object index) => index is string name
            ? tables.FirstOrDefault(t => t.Name == name) ?? throw new COMException("No pivot table is named " + name)
            : tables[Convert.ToInt32(index) - 1];
    }

    public class PivotTable
    {
        private readonly PivotCache cache;
        internal PivotTable(PivotCache cache) { this.cache = cache; }

        public string Name { get; set; }
        public Range Location { get; internal set; }

        public PivotCache PivotCache() => cache;
    }

    public class Connections : IEnumerable
    {
        private readonly List<WorkbookConnection> items = new List<WorkbookConnection>();

        public int Count => items.Count;

        public WorkbookConnection Add(string name, string description, object connectionString, object commandText, object lCmdtype = null)
        {
            // The connection is only recorded; nothing is opened or queried.
            var connection = new WorkbookConnection { Name = name, Description = description, ConnectionString = connectionString, CommandText = commandText };
            items.Add(connection);
            return connection;
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class WorkbookConnection
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public object ConnectionString { get; set; }
        public object CommandText { get; set; }
    }

    /// <summary>The stand-in's file form of a workbook: the listing at the path, a CSV per sheet beside it.</summary>
    internal static class WorkbookFile
    {
        private static string CsvPath(string path, Worksheet sheet) =>
            Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + "." + sheet.Name + ".csv");

        public static void Write(Workbook workbook, string path)
        {
            var listing = new StringBuilder("Excel stand-in workbook " + workbook.Name + "\n");
            foreach (Worksheet sheet in workbook.Sheets)
            {
                string csv = CsvPath(path, sheet);
                File.WriteAllText(csv, Csv(sheet));
                listing.Append("Sheet\t" + sheet.Name + "\t" + Path.GetFileName(csv) + "\t" + sheet.Visible + "\n");
                foreach (var cell in sheet.CellProps.OrderBy(c => c.Key.Row).ThenBy(c => c.Key.Column))
                    foreach (var prop in cell.Value.Where(p => p.Key != "Value").OrderBy(p => p.Key))
                        listing.Append("Format\t" + sheet.Name + "\t" + Address.ColumnLetters(cell.Key.Column) + cell.Key.Row + "\t" + prop.Key + "\t" + Text(prop.Value) + "\n");
                foreach (var merged in sheet.Merged)
                    listing.Append("Merged\t" + sheet.Name + "\t" + new Range(sheet, merged.R1, merged.C1, merged.R2, merged.C2).get_Address(false, false) + "\n");
            }
            File.WriteAllText(path, listing.ToString());
        }

        public static void Read(Workbook workbook, string path)
        {
            var lines = File.ReadAllLines(path);
            if (lines.Length == 0 || !lines[0].StartsWith("Excel stand-in workbook"))
                throw new COMException(path + " is not a workbook this stand-in can read.");
            foreach (var line in lines.Skip(1).Select(l => l.Split('\t')).Where(l => l[0] == "Sheet"))
            {
                var sheet = new Worksheet(workbook, line[1]) { Visible = (XlSheetVisibility)Enum.Parse(typeof(XlSheetVisibility), line[3]) };
                workbook.Sheets.Insert(workbook.Sheets.Count, sheet);
                var rows = ParseCsv(File.ReadAllText(Path.Combine(Path.GetDirectoryName(path), line[2])));
                for (int row = 0; row < rows.Count; row++)
                    for (int column = 0; column < rows[row].Count; column++)
                        if (rows[row][column].Length > 0)
                            sheet.Cell(row + 1, column + 1, true)["Value"] = double.TryParse(rows[row][column], NumberStyles.Float, CultureInfo.InvariantCulture, out double number) ? (object)number : rows[row][column];
            }
        }

        private static string Text(object value) => Convert.ToString(value, CultureInfo.InvariantCulture);

        /// <summary>Values from A1 to the last used cell, numbers in invariant form.</summary>
        public static string Csv(Worksheet sheet)
        {
            var text = new StringBuilder();
            if (sheet.CellProps.Count == 0)
                return "";
            var used = sheet.UsedRange;
            for (int row = 1; row <= used.R2; row++)
            {
                text.Append(string.Join(",", Enumerable.Range(1, used.C2).Select(column =>
                {
                    string value = Text(sheet.Cell(row, column, false)?.GetValueOrDefault("Value"));
                    return value.IndexOfAny(new[] { ',', '"', '\n', '\r' }) >= 0 ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
                })));
                text.Append('\n');
            }
            return text.ToString();
        }

        private static List<List<string>> ParseCsv(string text)
        {
            var rows = new List<List<string>>();
            var row = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                if (quoted)
                {
                    if (ch == '"' && i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
                    else if (ch == '"') quoted = false;
                    else field.Append(ch);
                }
                else if (ch == '"') quoted = true;
                else if (ch == ',') { row.Add(field.ToString()); field.Clear(); }
                else if (ch == '\n') { row.Add(field.ToString()); field.Clear(); rows.Add(row); row = new List<string>(); }
                else if (ch != '\r') field.Append(ch);
            }
            return rows;
        }
    }
}
