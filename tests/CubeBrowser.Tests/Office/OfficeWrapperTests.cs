/*
 * Exercises the Excel and PowerPoint wrappers over interop objects and checks what the Office
 * objects hold afterwards as well as what SaveAs writes. ReWorkbook and ReWorksheet put a
 * DataTable onto a sheet, read it back by header and cell, and add, replace or remove sheets.
 * RePresentation copies a slide whose text is then changed on the copy alone. Each test works in
 * its own temp folder, made before it and deleted with all its files after it.
 */
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using WelleLia.REAL.OfficeWrapper.Excel;
using WelleLia.REAL.OfficeWrapper.PowerPoint;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using MsoTriState = Microsoft.Office.Core.MsoTriState;

namespace CubeBrowser.Tests.Office
{
    /// <summary>007's Excel and PowerPoint wrappers driven through the Office stand-ins, and the files
    /// the stand-ins write on SaveAs.</summary>
    [TestClass]
    public class OfficeWrapperTests
    {
        /// <summary>
        /// Per-test folder; the random name keeps tests from sharing or clashing over files.
        /// </summary>
        private string folder;

        [TestInitialize]
        public void CreateFolder()
        {
            // GetRandomFileName gives a fresh name on every call, so each test gets its own empty
            // folder.
            folder = Path.Combine(Path.GetTempPath(), "OfficeWrapperTests_" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
        }

        /// <summary>
        /// The recursive delete also removes the "_files" folders and the .csv files that SaveAs
        /// writes.
        /// </summary>
        [TestCleanup]
        public void DeleteFolder() => Directory.Delete(folder, true);

        [TestMethod]
        public void WorksheetTableWithBordersReadsBackAndSavesAsCsv()
        {
            Workbook workbook = new Microsoft.Office.Interop.Excel.Application().Workbooks.Add();
            var reWorkbook = new ReWorkbook("", workbook: workbook);
            ReWorksheet sheet = reWorkbook.AddSheet("Fields");
            var table = new DataTable();
            table.Columns.Add("Field");
            table.Columns.Add("Wells", typeof(int));
            table.Rows.Add("Johan Sverdrup", 42);
            table.Rows.Add("Troll, West", 7);

            // Writes the table at A1 with its header row, so the two data rows land in rows 2 and
            // 3.
            sheet.SetDataTable(1, 1, table, true, false);
            sheet.SetBorder("A1:B1", XlBordersIndex.xlEdgeBottom, xlBorderWeight: XlBorderWeight.xlMedium);
            // ReadSheet(true) is expected to read row 1 as headers, which fills the Columns map
            // used below.
            sheet.ReadSheet(true);

            // Three rows: the header plus two data rows. "Wells" is the second column, and its
            // row-3 cell is 7.
            Assert.AreEqual(3, sheet.NumberOfRows);
            Assert.AreEqual(2, sheet.Columns["Wells"]);
            Assert.AreEqual(7, sheet.GetCellContentInt("Wells", 3));
            Assert.AreEqual("Troll, West", sheet.GetCellContentString(1, 3));
            // The border was set on A1:B1 only, so B1 has a medium bottom edge and B2 below it has
            // no weight at all.
            Assert.AreEqual(XlBorderWeight.xlMedium, sheet.GetRange("B1").Borders[XlBordersIndex.xlEdgeBottom].Weight);
            Assert.IsNull(sheet.GetRange("B2").Borders[XlBordersIndex.xlEdgeBottom].Weight);

            string path = Path.Combine(folder, "export.xlsx");
            // SaveAs writes each sheet beside the workbook as name.sheet.csv, and the value
            // holding a comma is quoted there.
            workbook.SaveAs(path);
            CollectionAssert.AreEqual(new[] { "Field,Wells", "Johan Sverdrup,42", "\"Troll, West\",7" },
                File.ReadAllLines(Path.Combine(folder, "export.Fields.csv")));
            // The workbook file itself records the B1 border as a tab-separated Format line.
            StringAssert.Contains(File.ReadAllText(path), "Format\tFields\tB1\tBorder.xlEdgeBottom.Weight\txlMedium");
        }

        [TestMethod]
        public void AddSheetReplacingAnExistingNameDeletesTheOldSheet_EvenTheOnlyOne()
        {
            // Sheets 3 and 2 are deleted so Sheet1 is the only sheet left when it is replaced.
            Workbook workbook = new Microsoft.Office.Interop.Excel.Application().Workbooks.Add();
            ((Worksheet)workbook.Sheets["Sheet3"]).Delete();
            ((Worksheet)workbook.Sheets["Sheet2"]).Delete();
            var reWorkbook = new ReWorkbook("", workbook: workbook);
            Worksheet old = reWorkbook.Sheets["Sheet1"].Worksheet;

            // Replacing the only sheet must give a new Worksheet under the same name while the
            // count stays at 1, so the old sheet is not kept beside the new one.
            ReWorksheet replaced = reWorkbook.AddSheet("Sheet1", true);
            Assert.AreNotSame(old, replaced.Worksheet);
            Assert.AreSame(replaced.Worksheet, workbook.Sheets["Sheet1"]);
            Assert.AreEqual(1, workbook.Sheets.Count);

            reWorkbook.AddSheet("Fields");
            // RemoveSheet must drop the sheet both from the workbook and from the wrapper's Sheets
            // dictionary.
            reWorkbook.RemoveSheet("Sheet1");
            CollectionAssert.AreEqual(new[] { "Fields" }, workbook.Sheets.Cast<Worksheet>().Select(s => s.Name).ToArray());
            CollectionAssert.AreEqual(new[] { "Fields" }, reWorkbook.Sheets.Keys.ToArray());
        }

        [TestMethod]
        public void CopiedSlideWithPictureGetsItsOwnTextAndSavesAsListing()
        {
            string picture = Path.Combine(folder, "map.png");
            using (var bitmap = new Bitmap(40, 30))
                bitmap.Save(picture);
            // msoFalse creates the presentation without a window.
            var presentation = new PowerPoint.Application().Presentations.Add(MsoTriState.msoFalse);
            PowerPoint.Slide slide = presentation.Slides.Add(1, PowerPoint.PpSlideLayout.ppLayoutBlank);
            // The picture is added first, so it is shape 1 on the slide, and the text rectangle
            // added next is shape 2.
            slide.Shapes.AddPicture(picture, MsoTriState.msoFalse, MsoTriState.msoTrue, 85, 70, 550, 400);
            slide.Shapes.AddShape(Microsoft.Office.Core.MsoAutoShapeType.msoShapeRectangle, 10, 10, 300, 40).TextFrame.TextRange.Text = "Production {i}";
            string path = Path.Combine(folder, "deck.pptx");
            try
            {
                var rePresentation = new RePresentation(path, presentation);
                // The copy becomes slide 2. The wrapper's Shapes list is 0-based, so Shapes[1] is
                // the text rectangle.
                ReSlide copy = rePresentation.CopyAndPast(1);
                copy.Shapes[1].ReplaceTextInTextRange("{i}", "North");
                // Replacing the text on the copy alone is expected to leave "Production {i}" on
                // the first slide.
                presentation.SaveAs(path);

                var saved = new RePresentation(path);
                Assert.AreEqual(2, saved.Slides.Count);
                Assert.AreEqual("Production {i}", saved.Slides[0].Shapes[1].Shape.TextFrame.TextRange.Text);
                Assert.AreEqual("Production North", saved.Slides[1].Shapes[1].Shape.TextFrame.TextRange.Text);
                string[] listing = File.ReadAllLines(path);
                // Both slides list the picture with the same position and size, 85,70 and 550x400.
                Assert.AreEqual(2, listing.Count(l => l.StartsWith("Shape\tPicture 1\tPicture\t85\t70\t550\t400\t")));
                // The copied slide's picture is saved under the name slide2_Picture_1.png in
                // deck_files.
                Assert.IsTrue(File.Exists(Path.Combine(folder, "deck_files", "slide2_Picture_1.png")));
                saved.Presentation.Close();
            }
            finally
            {
                // Closes the presentation even if an assertion fails; the reopened copy is closed
                // inside the try.
                presentation.Close();
            }
        }
    }
}
