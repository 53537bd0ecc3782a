/*
 * Wraps a PowerPoint presentation and builds, at construction, a list of ReSlide objects, each
 * holding ReShape wrappers for the slide's shapes. The presentation is opened from a path or
 * adopted when passed in. ReShape replaces text in a shape's text frame or in every table cell. It
 * also fills a chart's embedded workbook by wrapping that workbook in ReWorkbook.
 */
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;
using System;
using System.Collections.Generic;
using Shape = Microsoft.Office.Interop.PowerPoint.Shape;

namespace WelleLia.REAL.OfficeWrapper.PowerPoint
{
    public class RePresentation
    {
        public string DesktopFilePath { get; private set; }
        public Presentation Presentation { get; private set; }
        public List<ReSlide> Slides { get; private set; }

        public RePresentation(string desktopFilePath, Presentation presentation = null)
        {
            DesktopFilePath = desktopFilePath;
            Application application = new Application();
            Slides = new List<ReSlide>();

            if (presentation == null)
            {
                // Opens the file writable, as an untitled copy, in a window.
                Presentation = application.Presentations.Open(desktopFilePath, MsoTriState.msoFalse, MsoTriState.msoTrue, MsoTriState.msoTrue);
            }
            else
            {
                Presentation = presentation;
            }
            foreach (Slide slide in Presentation.Slides)
            {
                Slides.Add(new ReSlide(slide));
            }
        }

        public ReSlide CopyAndPast(int slideIndexToCopy, int slideIndexToPaste = -1)
        {
            // Copies the slide to the clipboard and pastes it at slideIndexToPaste.
            Presentation.Slides[slideIndexToCopy].Copy();
            SlideRange pastedSlides = Presentation.Slides.Paste(slideIndexToPaste);

            // The pasted slide is taken from the range returned by Paste, wherever
            // slideIndexToPaste put it; slide indexes are 1-based.
            ReSlide slide = new ReSlide(pastedSlides[1]);

            slide.Slide.Select();

            return slide;
        }

    }

    public class ReSlide
    {
        public Slide Slide { get; set; }
        public List<ReShape> Shapes { get; private set; }

        public ReSlide(Slide slide = null)
        {
            Shapes = new List<ReShape>();
            if(slide != null)
            {
                Slide = slide;
            }

            // Shapes are wrapped from Slide, so a slide must have been given or set before this
            // loop runs.
            foreach (Shape shape in Slide.Shapes)
            {
                Shapes.Add(new ReShape(shape));
            }
        }
    }

    public class ReShape
    {
        public Shape Shape { get; set; }

        public ReShape(Shape shape = null)
        {
            if(shape != null)
            {
                Shape = shape;
            }
        }

        public void ReplaceTextInTextRange(string oldText, string newText, Shape shape = null)
        {
            if (shape == null)
            {
                shape = Shape;
            }

            // Text is written back only when oldText occurs in it, and then every occurrence is
            // replaced.
            if (shape.TextFrame.TextRange.Text.Contains(oldText))
            {
                shape.TextFrame.TextRange.Text = shape.TextFrame.TextRange.Text.Replace(oldText, newText);
            }
        }

        public void ReplaceTextInTable(string oldText, string newText, Shape shape = null)
        {
            if (shape == null)
            {
                shape = Shape;
            }

            // Table rows and columns are 1-based, and each cell's shape is passed explicitly to
            // the text replacement.
            for (int i = 1; i <= shape.Table.Rows.Count; i++)
            {
                for (int j = 1; j <= shape.Table.Columns.Count; j++)
                {
                    ReplaceTextInTextRange(oldText, newText, shape.Table.Cell(i, j).Shape);
                }
            }
        }

        public void WriteIntoEmbebedExcel<T>(List<T> resultsFromQuery, int leftColumnNumber = 1, int topRowNumber = 1, bool isToIncludeHeaders = false)
        {
            string filepath = "";
            bool pIsNewFile = false;
            bool pIsVisible = false;
            bool pIsReadOnly = false;

            // Passing the chart's embedded workbook makes ReWorkbook adopt it without starting a
            // new application.
            var reWorkbook = new Excel.ReWorkbook(filepath, pIsNewFile, pIsVisible, pIsReadOnly, (Microsoft.Office.Interop.Excel.Workbook)Shape.Chart.ChartData.Workbook);

            var reWorksheet = reWorkbook.GetSheet("Sheet1", false);

            var dataTableParameters = DalbeRa.DataTableFunctions.ToDataTable<T>(resultsFromQuery);

            // The range starts at A1 and spans one column per data column and one row more than
            // the data rows, for a header row; for example, 3 columns and 5 rows give "A1:C6".
            var rangeNeeded = reWorksheet.GetRange(reWorksheet.GetExcelColumnLetter(1) + "1:" + reWorksheet.GetExcelColumnLetter(dataTableParameters.Columns.Count) + (dataTableParameters.Rows.Count + 1));

            // The table named Table1 is resized to that range before the data is written into the
            // sheet.
            reWorksheet.Worksheet.ListObjects["Table1"].Resize(rangeNeeded);  //Please, do not remove this code.
            reWorksheet.SetDataTable(leftColumnNumber, topRowNumber, dataTableParameters, isToIncludeHeaders, true);
        }
    }
}
