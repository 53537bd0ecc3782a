// Stand-in for the PowerPoint interop library (Microsoft.Office.Interop.PowerPoint), holding only what
// the project's code calls. There is no PowerPoint process: every `new Application()` sees the same
// open presentations (PowerPoint runs once per user), kept in memory with their slides, shapes, text,
// tags, pictures and charts. SaveAs/Save writes a presentation as a plain listing of its slides and
// shapes, with the pictures copied into "<name>_files" beside it; Open reads such a listing back.
// Showing PowerPoint (Visible), and the program's end, write each open presentation so into
// POWERPOINT_OUTBOX (else <temp>/PowerPointOutbox); at its start it opens the listings (*.pptx) in
// POWERPOINT_OPEN, as the presentations the user has open. A new presentation takes the first name
// "Presentation<n>" no open one has. A chart's data is an Excel stand-in workbook.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpSlideLayout { ppLayoutBlank }

    public enum PpPlaceholderType { ppPlaceholderBody, ppPlaceholderPicture }

    public class Application : _Application
    {
        private static readonly Presentations open = OpenAtStart();
        private MsoTriState visible;

        /// <summary>Slides copied with Slide.Copy, for Slides.Paste.</summary>
        internal static List<Slide> Clipboard = new List<Slide>();

        public Presentations Presentations => open;
        public DocumentWindows Windows => new DocumentWindows(open);
        /// <summary>
        /// This stub gives the name "PowerPoint", while PowerPoint's Application.Name gives
        /// "Microsoft PowerPoint".
        /// </summary>
        public string Name => "PowerPoint";

        /// <summary>Showing PowerPoint shows the user every open presentation: each is written, as SaveAs does, into the outbox.</summary>
        public MsoTriState Visible
        {
            get => visible;
            set
            {
                visible = value;
                if (value != MsoTriState.msoFalse)
                    WriteOpen();
            }
        }

        private static void WriteOpen()
        {
            string outbox = Environment.GetEnvironmentVariable("POWERPOINT_OUTBOX");
            if (string.IsNullOrEmpty(outbox))
                outbox = Path.Combine(Path.GetTempPath(), "PowerPointOutbox");
            Directory.CreateDirectory(outbox);
            foreach (Presentation presentation in open)
                PresentationFile.Write(presentation, Path.Combine(outbox, Path.GetFileNameWithoutExtension(presentation.Name) + ".pptx"));
        }

        /// <summary>The presentations still open when the program ends stay with the user: they are written as on Visible.</summary>
        private static Presentations OpenAtStart()
        {
            AppDomain.CurrentDomain.ProcessExit += (s, e) => WriteOpen();
            var presentations = new Presentations();
            string folder = Environment.GetEnvironmentVariable("POWERPOINT_OPEN");
            if (Directory.Exists(folder))
                foreach (string file in Directory.GetFiles(folder, "*.pptx").OrderBy(f => f))
                    presentations.Open(file);
            return presentations;
        }
    }

    /// <summary>The windows of the presentations opened with one.</summary>
    public class DocumentWindows : IEnumerable
    {
        private readonly Presentations presentations;
        internal DocumentWindows(Presentations presentations) { this.presentations = presentations; }

        public int Count => presentations.Cast<Presentation>().Count(p => p.HasWindow);

        public IEnumerator GetEnumerator() => presentations.Cast<Presentation>().Where(p => p.HasWindow).GetEnumerator();
    }

    public class Presentations : IEnumerable
    {
        private readonly List<Presentation> items = new List<Presentation>();
        private int created;

        public int Count => items.Count;

        public Presentation this[object index] => index is string name
            ? items.FirstOrDefault(p => p.Name == name) ?? throw new COMException("No open presentation is named " + name)
            : items[Convert.ToInt32(index) - 1];

        public Presentation Add(MsoTriState withWindow = MsoTriState.msoTrue)
        {
            string name;
            do
                name = "Presentation" + ++created;
            while (items.Any(p => string.Equals(Path.GetFileNameWithoutExtension(p.Name), name, StringComparison.OrdinalIgnoreCase)));
            var presentation = new Presentation(this, name, withWindow != MsoTriState.msoFalse);
            items.Add(presentation);
            return presentation;
        }

        /// <summary>Opens a presentation the stand-in saved.</summary>
        public Presentation Open(string fileName, MsoTriState readOnly = MsoTriState.msoFalse, MsoTriState untitled = MsoTriState.msoFalse, MsoTriState withWindow = MsoTriState.msoTrue)
        {
            if (!File.Exists(fileName))
                throw new COMException("Cannot find " + fileName);
            var presentation = new Presentation(this, Path.GetFileName(fileName), withWindow != MsoTriState.msoFalse) { FullName = Path.GetFullPath(fileName) };
            PresentationFile.Read(presentation, fileName);
            items.Add(presentation);
            return presentation;
        }

        internal void Remove(Presentation presentation) => items.Remove(presentation);

        public IEnumerator GetEnumerator() => items.ToList().GetEnumerator();
    }

    public class Presentation
    {
        private readonly Presentations owner;

        internal Presentation(Presentations owner, string name, bool hasWindow)
        {
            this.owner = owner;
            Name = name;
            FullName = name;
            HasWindow = hasWindow;
            Slides = new Slides(this);
        }

        public string Name { get; private set; }
        public string FullName { get; internal set; }
        public Slides Slides { get; }
        public Master SlideMaster { get; } = new Master();
        internal bool HasWindow { get; }

        public void Save()
        {
            if (!Path.IsPathRooted(FullName))
                throw new COMException("Presentation " + Name + " has not been saved yet; use SaveAs.");
            SaveAs(FullName);
        }

        /// <summary>
        /// The fileFormat and embedTrueTypeFonts arguments are ignored here, and the listing is
        /// written whatever the extension, unlike PowerPoint, which saves in the format asked for
        /// and can embed the fonts.
        /// </summary>
        public void SaveAs(string fileName, object fileFormat = null, MsoTriState embedTrueTypeFonts = MsoTriState.msoFalse)
        {
            string path = Path.GetFullPath(fileName);
            PresentationFile.Write(this, path);
            FullName = path;
            Name = Path.GetFileName(path);
        }

        public void Close() => owner.Remove(this);
    }

    /// <summary>The slide master; slides take their size from it. 720 x 540 points is a 4:3 slide.</summary>
    public class Master
    {
        public float Width { get; set; } = 720;
        public float Height { get; set; } = 540;
    }

    public class Slides : IEnumerable
    {
        private readonly List<Slide> items = new List<Slide>();
        private int created;

        internal Slides(Presentation presentation) { Presentation = presentation; }

        internal Presentation Presentation { get; }
        public int Count => items.Count;
        public Slide this[int index] => items[index - 1];

        /// <summary>
        /// The layout is ignored and every slide comes out blank, with no placeholders on the
        /// slide, unlike PowerPoint, which lays out the slide's placeholders from the layout. An
        /// index past the end is also clamped here to the end of the list.
        /// </summary>
        public Slide Add(int index, PpSlideLayout layout)
        {
            var slide = new Slide(Presentation, ++created);
            items.Insert(Math.Max(0, Math.Min(index - 1, items.Count)), slide);
            return slide;
        }

        /// <summary>Inserts the copied slides at index (after the last slide when the index is out of range).</summary>
        public SlideRange Paste(int index = -1)
        {
            if (Application.Clipboard.Count == 0)
                throw new COMException("There is nothing to paste.");
            int at = index < 1 || index > items.Count + 1 ? items.Count : index - 1;
            var pasted = Application.Clipboard.Select(s => s.Clone(Presentation, ++created)).ToList();
            items.InsertRange(at, pasted);
            return new SlideRange(pasted[0]);
        }

        internal int IndexOf(Slide slide) => items.IndexOf(slide) + 1;

        public IEnumerator GetEnumerator() => items.ToList().GetEnumerator();
    }

    public class Slide
    {
        internal Slide(Presentation presentation, int slideId)
        {
            Presentation = presentation;
            SlideID = slideId;
            Shapes = new Shapes(this);
            var notes = new Shapes(this);
            notes.Add(new Shape(notes, "Slide Image Placeholder 1", ShapeKind.Placeholder) { HasText = false, Placeholder = PpPlaceholderType.ppPlaceholderPicture });
            notes.Add(new Shape(notes, "Notes Placeholder 2", ShapeKind.Placeholder) { Placeholder = PpPlaceholderType.ppPlaceholderBody });
            NotesPage = new SlideRange(this) { NotesShapes = notes };
        }

        internal Presentation Presentation { get; }
        public int SlideID { get; }
        public string Name => "Slide" + SlideID;
        public int SlideIndex => Presentation.Slides.IndexOf(this);
        public int SlideNumber => SlideIndex;
        public Shapes Shapes { get; }
        public SlideRange NotesPage { get; }
        public Master CustomLayout => Presentation.SlideMaster;

        /// <summary>
        /// Copy puts the slide in a list kept inside this process, not on the system clipboard as
        /// PowerPoint does, so only Slides.Paste in the same program sees it.
        /// </summary>
        public void Copy() => Application.Clipboard = new List<Slide> { this };

        /// <summary>
        /// The empty body here does nothing, while PowerPoint makes the slide the selection in its
        /// window.
        /// </summary>
        public void Select()
        {
        }

        internal Slide Clone(Presentation presentation, int slideId)
        {
            var copy = new Slide(presentation, slideId);
            foreach (Shape shape in Shapes)
                copy.Shapes.Add(shape.Clone(copy.Shapes));
            copy.NotesPage.Shapes[2].TextFrame.TextRange.Text = NotesPage.Shapes[2].TextFrame.TextRange.Text;
            return copy;
        }
    }

    /// <summary>A slide as a pasted range (SlideIndex), or a slide's notes page (Shapes: 1 the slide image, 2 the notes text).</summary>
    public class SlideRange
    {
        private readonly Slide slide;
        internal SlideRange(Slide slide) { this.slide = slide; }

        internal Shapes NotesShapes { get; set; }
        public Shapes Shapes => NotesShapes ?? slide.Shapes;
        public int SlideIndex => slide.SlideIndex;
        public int Count => 1;
        public Slide this[object index] => Convert.ToInt32(index) == 1 ? slide : throw new COMException("The index is out of range.");
    }

    public class Shapes : IEnumerable
    {
        private readonly List<Shape> items = new List<Shape>();

        internal Shapes(Slide slide) { Slide = slide; }

        internal Slide Slide { get; }
        public int Count => items.Count;

        public Shape this[object index] => index is string name
            ? items.FirstOrDefault(s => s.Name == name) ?? throw new COMException("No shape is named " + name)
            : items[Convert.ToInt32(index) - 1];

        /// <summary>Picture placeholders and other placeholders on the slide.</summary>
        public IEnumerable Placeholders => items.Where(s => s.Kind == ShapeKind.Placeholder).ToList();

        internal Shape Add(Shape shape)
        {
            items.Add(shape);
            return shape;
        }

        private string NextName(string kind) => kind + " " + (items.Count + 1);

        /// <summary>A picture from the file; a width or height of -1 takes the picture's own size.</summary>
        public Shape AddPicture(string fileName, MsoTriState linkToFile, MsoTriState saveWithDocument, float left, float top, float width = -1, float height = -1)
        {
            if (!File.Exists(fileName))
                throw new COMException("Cannot find the picture " + fileName);
            var shape = new Shape(this, NextName("Picture"), ShapeKind.Picture) { HasText = false, PictureFile = Path.GetFullPath(fileName), Left = left, Top = top };
            var size = width < 0 || height < 0 ? shape.PictureSize() : new System.Drawing.SizeF(width, height);
            shape.Width = width < 0 ? size.Width : width;
            shape.Height = height < 0 ? size.Height : height;
            return Add(shape);
        }

        /// <summary>
        /// The type is ignored here: every auto shape has the same kind, is named "Rectangle n" and
        /// has no stored shape type, while PowerPoint draws and names the shape for the type given.
        /// </summary>
        public Shape AddShape(MsoAutoShapeType type, float left, float top, float width, float height) =>
            Add(new Shape(this, NextName("Rectangle"), ShapeKind.AutoShape) { Left = left, Top = top, Width = width, Height = height });

        public Shape AddLine(float beginX, float beginY, float endX, float endY) =>
            Add(new Shape(this, NextName("Straight Connector"), ShapeKind.Line) { HasText = false, Left = beginX, Top = beginY, Width = endX - beginX, Height = endY - beginY });

        public Shape AddPlaceholder(PpPlaceholderType type, float left = -1, float top = -1, float width = -1, float height = -1) =>
            Add(new Shape(this, NextName("Placeholder"), ShapeKind.Placeholder) { Placeholder = type, Left = left, Top = top, Width = width, Height = height });

        /// <summary>A chart whose data is an Excel stand-in workbook with a table "Table1" on Sheet1.</summary>
        public Shape AddChart(XlChartType type = XlChartType.xlPie, float left = -1, float top = -1, float width = -1, float height = -1)
        {
            var shape = new Shape(this, NextName("Chart"), ShapeKind.Chart)
            {
                HasText = false,
                Left = left < 0 ? 120 : left,
                Top = top < 0 ? 110 : top,
                Width = width < 0 ? 480 : width,
                Height = height < 0 ? 320 : height
            };
            shape.ChartShape = new Chart(type);
            return Add(shape);
        }

        /// <summary>The shapes at the given 1-based indexes (or names).</summary>
        public ShapeRange Range(object index = null)
        {
            var picked = index is IEnumerable many && !(index is string)
                ? many.Cast<object>().Select(i => this[i]).ToList()
                : index == null ? items.ToList() : new List<Shape> { this[index] };
            return new ShapeRange(this, picked);
        }

        internal void Remove(Shape shape) => items.Remove(shape);

        internal void Reorder(Shape shape, MsoZOrderCmd command)
        {
            int at = items.IndexOf(shape);
            items.RemoveAt(at);
            switch (command)
            {
                case MsoZOrderCmd.msoSendToBack: at = 0; break;
                case MsoZOrderCmd.msoBringForward: at = Math.Min(at + 1, items.Count); break;
                case MsoZOrderCmd.msoSendBackward: at = Math.Max(at - 1, 0); break;
                default: at = items.Count; break;
            }
            items.Insert(at, shape);
        }

        public IEnumerator GetEnumerator() => items.ToList().GetEnumerator();
    }

    public class ShapeRange : IEnumerable
    {
        private readonly Shapes owner;
        private readonly List<Shape> shapes;

        internal ShapeRange(Shapes owner, List<Shape> shapes)
        {
            this.owner = owner;
            this.shapes = shapes;
        }

        public int Count => shapes.Count;

        /// <summary>Puts the shapes into one group shape, spanning them all, at the top of the slide.</summary>
        public Shape Group()
        {
            var group = new Shape(owner, "Group " + (owner.Count + 1), ShapeKind.Group)
            {
                HasText = false,
                Left = shapes.Min(s => s.Left),
                Top = shapes.Min(s => s.Top),
                Width = shapes.Max(s => s.Left + s.Width) - shapes.Min(s => s.Left),
                Height = shapes.Max(s => s.Top + s.Height) - shapes.Min(s => s.Top)
            };
            foreach (var shape in shapes)
                owner.Remove(shape);
            group.GroupItems.AddRange(shapes);
            return owner.Add(group);
        }

        public IEnumerator GetEnumerator() => shapes.GetEnumerator();
    }

    internal enum ShapeKind { AutoShape, Picture, Line, Placeholder, Chart, Group, Table, TextBox }

    public class Shape
    {
        private readonly Shapes owner;
        private readonly TextRange2Class text = new TextRange2Class();

        internal Shape(Shapes owner, string name, ShapeKind kind)
        {
            this.owner = owner;
            Name = name;
            Kind = kind;
            TextFrame2 = new TextFrame2(text);
        }

        internal ShapeKind Kind { get; }
        internal bool HasText { get; set; } = true;
        internal string PictureFile { get; set; }
        internal PpPlaceholderType? Placeholder { get; set; }
        internal Chart ChartShape { get; set; }
        internal Table TableShape { get; set; }
        internal List<Shape> GroupItems { get; } = new List<Shape>();

        public string Name { get; set; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public Tags Tags { get; } = new Tags();
        public FillFormat Fill { get; } = new FillFormatClass();
        public LineFormat Line { get; } = new LineFormat();
        public ShadowFormat Shadow { get; } = new ShadowFormat();
        public MsoTriState HasTextFrame => HasText ? MsoTriState.msoTrue : MsoTriState.msoFalse;
        public MsoTriState HasChart => ChartShape != null ? MsoTriState.msoTrue : MsoTriState.msoFalse;
        public MsoTriState HasTable => TableShape != null ? MsoTriState.msoTrue : MsoTriState.msoFalse;

        /// <summary>Only shapes that hold text have a text frame; asking any other shape fails, as in PowerPoint.</summary>
        public TextFrame TextFrame => HasText ? new TextFrame(text) : throw new COMException(Name + " has no text frame.");
        public TextFrame2 TextFrame2 { get; }
        public Chart Chart => ChartShape ?? throw new COMException(Name + " is not a chart.");
        public Table Table => TableShape ?? throw new COMException(Name + " is not a table.");
        public PlaceholderFormat PlaceholderFormat => Placeholder != null ? new PlaceholderFormat(Placeholder.Value) : throw new COMException(Name + " is not a placeholder.");

        public void Delete() => owner.Remove(this);

        public void ZOrder(MsoZOrderCmd zOrderCmd) => owner.Reorder(this, zOrderCmd);

        /// <summary>Scales the width by factor, of the picture's own width when relative to the original size.</summary>
        public void ScaleWidth(float factor, MsoTriState relativeToOriginalSize, MsoScaleFrom fScale = MsoScaleFrom.msoScaleFromTopLeft)
        {
            float width = factor * (relativeToOriginalSize != MsoTriState.msoFalse && PictureFile != null ? PictureSize().Width : Width);
            Left -= (width - Width) * (fScale == MsoScaleFrom.msoScaleFromMiddle ? 0.5f : fScale == MsoScaleFrom.msoScaleFromBottomRight ? 1 : 0);
            Width = width;
        }

        public void ScaleHeight(float factor, MsoTriState relativeToOriginalSize, MsoScaleFrom fScale = MsoScaleFrom.msoScaleFromTopLeft)
        {
            float height = factor * (relativeToOriginalSize != MsoTriState.msoFalse && PictureFile != null ? PictureSize().Height : Height);
            Top -= (height - Height) * (fScale == MsoScaleFrom.msoScaleFromMiddle ? 0.5f : fScale == MsoScaleFrom.msoScaleFromBottomRight ? 1 : 0);
            Height = height;
        }

        /// <summary>The picture's size in points (pixels at its resolution).</summary>
        internal System.Drawing.SizeF PictureSize()
        {
            using (var image = System.Drawing.Image.FromFile(PictureFile))
                return new System.Drawing.SizeF(image.Width * 72f / image.HorizontalResolution, image.Height * 72f / image.VerticalResolution);
        }

        internal Shape Clone(Shapes newOwner)
        {
            var copy = new Shape(newOwner, Name, Kind)
            {
                HasText = HasText, PictureFile = PictureFile, Placeholder = Placeholder, ChartShape = ChartShape, TableShape = TableShape,
                Left = Left, Top = Top, Width = Width, Height = Height
            };
            copy.text.Text = text.Text;
            copy.Fill.ForeColor.RGB = Fill.ForeColor.RGB;
            copy.Fill.BackColor.RGB = Fill.BackColor.RGB;
            copy.Fill.Visible = Fill.Visible;
            copy.Line.Weight = Line.Weight;
            copy.Line.Visible = Line.Visible;
            foreach (var tag in Tags.All)
                copy.Tags.Add(tag.Key, tag.Value);
            copy.GroupItems.AddRange(GroupItems.Select(s => s.Clone(newOwner)));
            return copy;
        }
    }

    public class TextFrame
    {
        internal TextFrame(TextRange2Class text) { TextRange = new TextRange(text); }

        public TextRange TextRange { get; }
        public MsoTriState HasText => TextRange.Text.Length > 0 ? MsoTriState.msoTrue : MsoTriState.msoFalse;
    }

    /// <summary>The shape's text as the older text range; it is the same text as TextFrame2's.</summary>
    public class TextRange
    {
        private readonly TextRange2Class text;
        internal TextRange(TextRange2Class text) { this.text = text; }

        public string Text { get => text.Text; set => text.Text = value ?? ""; }
        public Font Font => new Font(text);
    }

    public class Font
    {
        private readonly TextRange2Class text;
        internal Font(TextRange2Class text) { this.text = text; }

        public ColorFormat Color => text.Font.Fill.ForeColor;
        public float Size { get => text.Font.Size; set => text.Font.Size = value; }
        public MsoTriState Bold { get => text.Font.Bold; set => text.Font.Bold = value; }
    }

    public class TextFrame2
    {
        internal TextFrame2(TextRange2Class text) { TextRange = text; }

        public TextRange2 TextRange { get; }
        public MsoTriState HasText => TextRange.Text.Length > 0 ? MsoTriState.msoTrue : MsoTriState.msoFalse;
        public MsoTriState WordWrap { get; set; } = MsoTriState.msoTrue;
        public float MarginLeft { get; set; } = 7.2f;
        public float MarginRight { get; set; } = 7.2f;
    }

    /// <summary>Named values on a shape; names are matched ignoring case, and a missing one reads as "".</summary>
    public class Tags
    {
        internal readonly List<KeyValuePair<string, string>> All = new List<KeyValuePair<string, string>>();

        public int Count => All.Count;

        public string this[string name] => All.FirstOrDefault(t => string.Equals(t.Key, name, StringComparison.OrdinalIgnoreCase)).Value ?? "";

        public void Add(string name, string value)
        {
            Delete(name);
            All.Add(new KeyValuePair<string, string>(name.ToUpperInvariant(), value));
        }

        public void Delete(string name) => All.RemoveAll(t => string.Equals(t.Key, name, StringComparison.OrdinalIgnoreCase));
    }

    public class LineFormat
    {
        public float Weight { get; set; } = 0.75f;
        public MsoTriState Visible { get; set; } = MsoTriState.msoTrue;
        public ColorFormat ForeColor { get; } = new ColorFormatClass();
    }

    public class ShadowFormat
    {
        public MsoTriState Visible { get; set; } = MsoTriState.msoFalse;
    }

    public class PlaceholderFormat
    {
        internal PlaceholderFormat(PpPlaceholderType type) { Type = type; }
        public PpPlaceholderType Type { get; }
    }

    /// <summary>A table of cells, each holding a text shape.</summary>
    public class Table
    {
        private readonly Shape[,] cells;

        internal Table(int rows, int columns)
        {
            cells = new Shape[rows, columns];
            var owner = new Shapes(null);
            for (int row = 0; row < rows; row++)
                for (int column = 0; column < columns; column++)
                    cells[row, column] = new Shape(owner, "Cell", ShapeKind.AutoShape);
        }

        public Rows Rows => new Rows(cells.GetLength(0));
        public Columns Columns => new Columns(cells.GetLength(1));
        public Cell Cell(int row, int column) => new Cell(cells[row - 1, column - 1]);
    }

    public class Rows
    {
        internal Rows(int count) { Count = count; }
        public int Count { get; }
    }

    public class Columns
    {
        internal Columns(int count) { Count = count; }
        public int Count { get; }
    }

    public class Cell
    {
        internal Cell(Shape shape) { Shape = shape; }
        public Shape Shape { get; }
    }

    /// <summary>A chart: its data is the range of Table1 on Sheet1 of its workbook, one series per
    /// column after the first and one point per row after the header.</summary>
    public class Chart
    {
        private readonly Dictionary<(int, int), ChartFormat> formats = new Dictionary<(int, int), ChartFormat>();

        internal Chart(XlChartType type)
        {
            ChartType = type;
            var workbook = new Excel.Application().Workbooks.Add();
            var sheet = (Excel.Worksheet)workbook.Worksheets[1];
            ((Excel.Worksheet)workbook.Worksheets[3]).Delete();
            ((Excel.Worksheet)workbook.Worksheets[2]).Delete();
            sheet.ListObjects.Add(null, sheet.Range["A1", "B2"]);
            ChartData = new ChartData(workbook);
        }

        public XlChartType ChartType { get; }
        public ChartData ChartData { get; }
        public ChartArea ChartArea { get; } = new ChartArea();
        public bool HasLegend { get; set; } = true;
        public bool HasTitle { get; set; }

        internal Excel.Range DataRange => ((Excel.Worksheet)ChartData.Workbook.Worksheets["Sheet1"]).ListObjects["Table1"].Range;

        internal ChartFormat Format(int series, int point)
        {
            if (!formats.TryGetValue((series, point), out var format))
                formats[(series, point)] = format = new ChartFormat();
            return format;
        }

        /// <summary>The whole collection, or one series by 1-based number.</summary>
        public object SeriesCollection(object index = null)
        {
            var all = new SeriesCollection(this);
            return index == null || index == Type.Missing ? all : (object)all.Item(Convert.ToInt32(index));
        }
    }

    public class ChartData
    {
        internal ChartData(Excel.Workbook workbook) { Workbook = workbook; }
        public dynamic Workbook { get; }
    }

    public class ChartArea
    {
        public ChartFont Font { get; } = new ChartFont();
    }

    public class ChartFont
    {
        public object Size { get; set; } = 10f;
        public object Name { get; set; } = "Calibri";
    }

    public class SeriesCollection : IEnumerable
    {
        private readonly Chart chart;
        internal SeriesCollection(Chart chart) { this.chart = chart; }

        public int Count => Math.Max(0, chart.DataRange.Columns.Count - 1);

        public Series Item(int index) => index >= 1 && index <= Count ? new Series(chart, index) : throw new COMException("No series " + index);

        public IEnumerator GetEnumerator() => Enumerable.Range(1, Count).Select(Item).GetEnumerator();
    }

    public class Series
    {
        private readonly Chart chart;
        private readonly int index;

        internal Series(Chart chart, int index)
        {
            this.chart = chart;
            this.index = index;
        }

        public string Name => Convert.ToString(chart.DataRange.Cells[1, index + 1].Value, CultureInfo.CurrentCulture);
        public ChartFormat Format => chart.Format(index, 0);

        public object Points(object index = null)
        {
            int count = Math.Max(0, chart.DataRange.Rows.Count - 1);
            if (index == null || index == Type.Missing)
                return Enumerable.Range(1, count).Select(i => new Point(chart.Format(this.index, i))).ToList();
            int number = Convert.ToInt32(index);
            return number >= 1 && number <= count ? new Point(chart.Format(this.index, number)) : throw new COMException("No point " + number);
        }
    }

    public class Point
    {
        internal Point(ChartFormat format) { Format = format; }
        public ChartFormat Format { get; }
    }

    public class ChartFormat
    {
        public FillFormat Fill { get; } = new FillFormatClass();
        public LineFormat Line { get; } = new LineFormat();
    }

    /// <summary>The stand-in's file form of a presentation: a tab-separated listing of slides and
    /// shapes (text escaped), pictures copied into "<name>_files" beside it.</summary>
    internal static class PresentationFile
    {
        private static string Escape(string text) => text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n").Replace("\v", "\\v");

        private static string Unescape(string text)
        {
            var result = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] != '\\' || i + 1 == text.Length)
                {
                    result.Append(text[i]);
                    continue;
                }
                char next = text[++i];
                result.Append(next == 't' ? '\t' : next == 'r' ? '\r' : next == 'n' ? '\n' : next == 'v' ? '\v' : next);
            }
            return result.ToString();
        }

        private static string Number(float value) => value.ToString(CultureInfo.InvariantCulture);

        public static void Write(Presentation presentation, string path)
        {
            string folderName = Path.GetFileNameWithoutExtension(path) + "_files";
            string folder = Path.Combine(Path.GetDirectoryName(path), folderName);
            var listing = new StringBuilder("PowerPoint stand-in presentation " + Escape(presentation.Name) + "\t"
                + Number(presentation.SlideMaster.Width) + "\t" + Number(presentation.SlideMaster.Height) + "\n");
            foreach (Slide slide in presentation.Slides)
            {
                listing.Append("Slide\t" + slide.SlideIndex + "\n");
                foreach (Shape shape in slide.Shapes)
                    WriteShape(listing, "Shape", shape, slide, folder, folderName);
                listing.Append("Notes\t" + Escape(slide.NotesPage.Shapes[2].TextFrame.TextRange.Text) + "\n");
            }
            File.WriteAllText(path, listing.ToString());
        }

        private static void WriteShape(StringBuilder listing, string line, Shape shape, Slide slide, string folder, string folderName)
        {
            string picture = "";
            if (shape.PictureFile != null)
            {
                Directory.CreateDirectory(folder);
                picture = "slide" + slide.SlideIndex + "_" + shape.Name.Replace(' ', '_') + Path.GetExtension(shape.PictureFile);
                string target = Path.Combine(folder, picture);
                if (!string.Equals(Path.GetFullPath(shape.PictureFile), target, StringComparison.Ordinal))
                    File.Copy(shape.PictureFile, target, true);
                picture = Path.Combine(folderName, picture);
            }
            listing.Append(line + "\t" + Escape(shape.Name) + "\t" + shape.Kind + "\t" + Number(shape.Left) + "\t" + Number(shape.Top) + "\t"
                + Number(shape.Width) + "\t" + Number(shape.Height) + "\t" + picture + "\t" + (shape.HasText ? Escape(shape.TextFrame.TextRange.Text) : "") + "\n");
            foreach (var tag in shape.Tags.All)
                listing.Append("Tag\t" + Escape(tag.Key) + "\t" + Escape(tag.Value) + "\n");
            foreach (var member in shape.GroupItems)
                WriteShape(listing, "Member", member, slide, folder, folderName);
        }

        public static void Read(Presentation presentation, string path)
        {
            var lines = File.ReadAllLines(path);
            if (lines.Length == 0 || !lines[0].StartsWith("PowerPoint stand-in presentation"))
                throw new COMException(path + " is not a presentation this stand-in can read.");
            var size = lines[0].Split('\t');
            presentation.SlideMaster.Width = float.Parse(size[1], CultureInfo.InvariantCulture);
            presentation.SlideMaster.Height = float.Parse(size[2], CultureInfo.InvariantCulture);
            Slide slide = null;
            Shape last = null, group = null;
            foreach (var fields in lines.Skip(1).Select(l => l.Split('\t')))
            {
                switch (fields[0])
                {
                    case "Slide":
                        slide = presentation.Slides.Add(presentation.Slides.Count + 1, PpSlideLayout.ppLayoutBlank);
                        break;
                    case "Shape":
                    case "Member":
                        var kind = (ShapeKind)Enum.Parse(typeof(ShapeKind), fields[2]);
                        last = new Shape(slide.Shapes, Unescape(fields[1]), kind)
                        {
                            HasText = kind == ShapeKind.AutoShape || kind == ShapeKind.Placeholder || kind == ShapeKind.TextBox,
                            Left = float.Parse(fields[3], CultureInfo.InvariantCulture),
                            Top = float.Parse(fields[4], CultureInfo.InvariantCulture),
                            Width = float.Parse(fields[5], CultureInfo.InvariantCulture),
                            Height = float.Parse(fields[6], CultureInfo.InvariantCulture),
                            PictureFile = fields[7].Length > 0 ? Path.Combine(Path.GetDirectoryName(path), fields[7]) : null
                        };
                        if (kind == ShapeKind.Placeholder)
                            last.Placeholder = PpPlaceholderType.ppPlaceholderPicture;
                        if (last.HasText)
                            last.TextFrame.TextRange.Text = Unescape(fields[8]);
                        if (fields[0] == "Member")
                            group.GroupItems.Add(last);
                        else
                            slide.Shapes.Add(last);
                        if (kind == ShapeKind.Group)
                            group = last;
                        break;
                    case "Tag":
                        last.Tags.Add(Unescape(fields[1]), Unescape(fields[2]));
                        break;
                    case "Notes":
                        slide.NotesPage.Shapes[2].TextFrame.TextRange.Text = Unescape(fields[1]);
                        break;
                }
            }
        }
    }
}
