/*
 * Fills a PowerPoint presentation with cube output. Any text shape whose text parses as a cube
 * browser script gets a table, report, chart picture or map picture built at the same position and
 * size. Run walks every slide, reads variable definitions from the notes and links each source
 * shape to its generated shapes through a shared ShapeID tag, so sources whose output still exists
 * are skipped. Generated shapes carry the CUBEAUTO tag and the cube name, so Clear can delete them
 * and untag their sources for the next run. Chart insertion waits on the chart drawer's events
 * through the shared tempChartFileName and skipSlide fields, while map insertion polls the main
 * map view. The static setUpManager helpers and fillAutoCubeShape build a data manager's layout
 * from field lists, adding values first so that sorting and value filters can index them.
 */
using System;
using Microsoft.Office.Interop.PowerPoint;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Linq;
using System.Drawing;

using Jallalin.ZalnoZa.DataView;
using Jallalin.ZalnoZa.DataView.Drawing;
using Jallalin.ZalnoZa.Gui.TabElements;
using WelleLia.FileControl;

namespace Jallalin.ZalnoZa.Gui.PowerPointAuto
{
    /// <summary>
    /// Drives one presentation. Run regenerates the output, Clear removes it, and the three events
    /// report the number of slides, the progress of each slide and the end of a run.
    /// </summary>
    class CubeAutoPresentation
    {
        /// <summary>
        /// The presentation given to the constructor. Run and clearAutocubeShapes iterate over its
        /// slides.
        /// </summary>
        private Presentation ppPres;
        /// <summary>
        /// Filled by extractVariables from notes text. A later definition of the same name
        /// overwrites an earlier one, across all slides of a run.
        /// </summary>
        private Dictionary<string, string> variables = new Dictionary<string, string>();
        /// <summary>
        /// Set by chartDrawer_ChartDrawerFailed when a draw ends with an error. insertChart reads
        /// it and resets it, then returns null for that chart.
        /// </summary>
        private bool skipSlide = false;
        /// <summary>
        /// Path of the last finished EMF chart, with "" meaning none is ready yet. insertChart
        /// polls until it is non-empty and clears it after inserting the picture, so each chart
        /// waits for its own file.
        /// </summary>
        private string tempChartFileName = "";
        
        /// <summary>
        /// A single drawer reused for every chart. insertChart points it at each script's tab
        /// through SetActiveTab before drawing.
        /// </summary>
        private Jallalin.ZalnoZa.DataView.Drawing.ChartDrawer chartDrawer = null;

        /// <summary>
        /// Raised once per slide after its shapes are handled, with the number of source shapes
        /// processed on that slide.
        /// </summary>
        public event SlideProccessedHandle SlideProccessed;
        /// <summary>
        /// Raised once when Run ends, either normally or after the user cancels an error dialog,
        /// with the total count processed on earlier slides.
        /// </summary>
        public event AutoCubeFinishedHandle Finished;
        /// <summary>
        /// Raised at the start of Run with the presentation's slide count, so a listener can size
        /// its progress display.
        /// </summary>
        public event SlideCountHandle SlideCount;
        public CubeAutoPresentation(Microsoft.Office.Interop.PowerPoint.Presentation pres)
        {
            ppPres = pres;

            TabBase tab;

            if (TabPanel.MainInstance.ActiveTab is Tab)
            {
                tab = (Tab)TabPanel.MainInstance.ActiveTab;
            }
            else
            {
                tab = TabPanel.MainInstance.ActiveMasterTab;
            }
            tab = new Tab(new Jallalin.ZalnoZa.Controls.TabElements.Session());
            // The drawer is built over a new tab with its own session. Its three events are wired
            // here once and stay wired for the drawer's whole lifetime.
            chartDrawer = new ChartDrawer(tab);
            chartDrawer.DataDrawerFinished += new DataDrawerFinishedHandler(chartDrawer_ChartDrawerFinished);
            chartDrawer.DataDrawerFailed += new DataDrawerFailedHandler(chartDrawer_ChartDrawerFailed);
            chartDrawer.DataDrawerChanged += new DataDrawerChangedHandler(chartDrawer_ChartDrawerChanged);
        }
        private void chartDrawer_ChartDrawerChanged(DataDrawerChangedPackage package)
        {
            if (package is ChartDrawerChangedPackage)
            {
                ChartDrawerChangedPackage changedPackage = (ChartDrawerChangedPackage)package; 
                if (tempChartFileName != "")
                {
                    if (changedPackage.Source.DataManagersIdle)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Only errors of type DataDrawerErrorEnum.Error set skipSlide. Other error types are
        /// ignored, and insertChart keeps waiting for a file.
        /// </summary>
        private void chartDrawer_ChartDrawerFailed(DataDrawerError error)
        {
            if (error.Type == DataDrawerErrorEnum.Error)
            {
                skipSlide = true;
            }
        }

        /// <summary>
        /// Only EMF results that report UpdateFinished store their path. Other result kinds and
        /// intermediate updates leave tempChartFileName empty, so insertChart keeps polling.
        /// </summary>
        private void chartDrawer_ChartDrawerFinished(DataDrawerResult result, ExportSettings exportSettings, TabBase tab)
        {
            if (result is DataDrawerResultEmf && result.UpdateFinished)
            {
                tempChartFileName = ((DataDrawerResultEmf)result).Path;
            }
        }

        /// <summary>
        /// Prepends the label's field caption, adding a "/" separator when the cell already has
        /// text. When two labels land in the same corner cell, both captions are kept: a cell
        /// holding "Year" that then gets a label for "Region" reads "Region/Year". The cell is
        /// given the Dark2 theme fill as a header.
        /// </summary>
        private void setCell(Microsoft.Office.Interop.PowerPoint.Shape cell, TableViewLabel label)
        {
            if (cell.TextFrame2.TextRange.Text != "")
            {
                cell.TextFrame2.TextRange.Text =
                    "/" + cell.TextFrame2.TextRange.Text;
            }
            cell.TextFrame2.TextRange.Text =
                label.Field.Caption + cell.TextFrame2.TextRange.Text;

            cell.Fill.ForeColor.ObjectThemeColor =
                Microsoft.Office.Core.MsoThemeColorIndex.msoThemeColorDark2;
        }
        /// <summary>
        /// Replaces any text in a header cell with the member's caption and gives it the Dark2
        /// header fill.
        /// </summary>
        private void setCell(Microsoft.Office.Interop.PowerPoint.Shape cell, TableViewMember member)
        {
            cell.TextFrame2.TextRange.Text = member.Member.MemberField.Caption;

            cell.Fill.ForeColor.ObjectThemeColor =
            Microsoft.Office.Core.MsoThemeColorIndex.msoThemeColorDark2;
        }

        /// <summary>
        /// Replaces a chart script with an EMF picture of the same bounds. It returns the new
        /// picture, or null when the drawer reports an error.
        /// </summary>
        private Microsoft.Office.Interop.PowerPoint.Shape insertChart(
            Microsoft.Office.Interop.PowerPoint.Slide slide,
            Microsoft.Office.Interop.PowerPoint.Shape shape,
            Jallalin.ZalnoZa.Gui.CbScript.CbScriptContainer container,
            int shapeID)
        {

            float left = shape.Left, top = shape.Top, width = shape.Width, height = shape.Height;

            // Converts shape points to draw pixels at 96 dpi, where 0.75 pt equals one pixel. For
            // example, a 360 x 270 pt shape is drawn at 480 x 360 px, and the cast truncates any
            // fraction.
            Size size = new Size((int)(width / 0.75), (int)(height / 0.75));
            ExportSettings settings = new ExportSettings();
            settings.ExportFormat = ExportFormat.Vector;
            settings.DrawSize = size;
            settings.DrawTransparentBackground = false;
            chartDrawer.SetActiveTab(container.Tab);
            // The drawing is delivered through the DataDrawerFinished and DataDrawerFailed events
            // rather than a return value. That is why the loop below waits on fields set by those
            // handlers.
            chartDrawer.Draw(size, DataDrawerStyle.EMF, true, settings);

            // Checks once per second. The loop ends only when a finished EMF path arrives or a
            // failure sets skipSlide, so if neither event fires, it keeps waiting.
            while (tempChartFileName == "")
            {
                if (skipSlide)
                {
                    // The flag is cleared before returning, so that a failure of this chart does
                    // not also skip the next one.
                    skipSlide = false;
                    return null;
                }
                System.Threading.Thread.Sleep(1000);
            }
            // The file is embedded rather than linked (LinkToFile false, SaveWithDocument true).
            // The picture is placed at the source position and made one point larger in each
            // direction.
            Microsoft.Office.Interop.PowerPoint.Shape newShape = slide.Shapes.AddPicture(
                tempChartFileName,
                Microsoft.Office.Core.MsoTriState.msoFalse,
                Microsoft.Office.Core.MsoTriState.msoTrue,
                left, 
                top,
                width + 1,
                height + 1);
            // These three tags mark the picture as generated, record its cube for a partial Clear,
            // and tie it to its source shape through the ShapeID that Run also writes onto the
            // source.
            newShape.Tags.Add("CUBEAUTO", "autoin");
            newShape.Tags.Add("Cube", container.CubeName);
            newShape.Tags.Add("ShapeID", shapeID.ToString());
            newShape.ZOrder(Microsoft.Office.Core.MsoZOrderCmd.msoBringToFront);

            // Reset after use, so the next insertChart call waits for a new file instead of
            // reusing this one.
            tempChartFileName = "";
            return newShape;
        }
        /// <summary>
        /// Replaces a map script with a picture of the main map view exported at the shape's pixel
        /// size. It returns null when there is no map view.
        /// </summary>
        private Microsoft.Office.Interop.PowerPoint.Shape insertMap(
            Microsoft.Office.Interop.PowerPoint.Slide slide,
            Microsoft.Office.Interop.PowerPoint.Shape shape,
            Jallalin.ZalnoZa.Gui.CbScript.CbScriptContainer container,
            int shapeID)
        {

            float left = shape.Left, top = shape.Top, width = shape.Width, height = shape.Height;

            Size size = new Size((int)(width / 0.75), (int)(height / 0.75));

            // The map view shows the script's tab and exports it as the PowerPoint export does
            // (skipped, like a failed chart, without a map view); then it shows the active tab again.
            ArcGisMapView mapView = TabPanel.MainInstance.MapView;
            if (mapView == null)
                return null;
            // The manager and map configuration are set inside the map view's Invoke, so the
            // change runs on the control's UI thread.
            mapView.Invoke(new MethodInvoker(() =>
            {
                mapView.Manager = container.Tab.Manager;
                mapView.MapConfiguration = container.Tab.MapConfiguration;
            }));
            // The script's tab is asked to fetch geo packages before refreshing, so the map has
            // geometry to draw once the data arrives.
            container.Tab.Manager.FetchGeoPackages = true;
            container.Tab.RefreshData();
            // Waits in 200 ms steps until three things hold at once: the tab's data manager is
            // idle, the map data and layers are loaded, and no drawing is in progress. Exporting
            // earlier could capture an incomplete map.
            while (container.Tab.Manager.Status != Datastructure.DataManagerStatus.Idle || !mapView.IsMapDataAndLayersLoaded || mapView.IsMapDrawingInProgress)
            {
                System.Threading.Thread.Sleep(200);
            }
            string folder = FilePath.CombineUserData("MapExport");
            // The asynchronous export is awaited with Wait, which blocks this thread until the
            // image file is written.
            mapView.ExportMapAsync(folder, size, false, false).Wait();
            // The export always writes to the same file name in the MapExport user folder. Each
            // map therefore overwrites the previous image, and AddPicture below embeds it before
            // the next export.
            string tempImageFile = Path.Combine(folder, WelleLia.ArcGISMap.ViewModels.MapViewModel.EXPORT_FILE);
            mapView.Invoke(new MethodInvoker(() =>
            {
                // Puts the active tab's manager and configuration back on the map view and
                // refreshes them, so the user's own map is shown again after the export.
                mapView.Manager = TabPanel.MainInstance.ActiveTab.Manager;
                mapView.MapConfiguration = TabPanel.MainInstance.ActiveTab.MapConfiguration;
                mapView.Manager.RefreshData();
            }));

            Microsoft.Office.Interop.PowerPoint.Shape newShape = slide.Shapes.AddPicture(
                tempImageFile,
                Microsoft.Office.Core.MsoTriState.msoFalse,
                Microsoft.Office.Core.MsoTriState.msoTrue,
                left,
                top,
                width + 1,
                height + 1);
            newShape.Tags.Add("CUBEAUTO", "autoin");
            newShape.Tags.Add("Cube", container.CubeName);
            newShape.Tags.Add("ShapeID", shapeID.ToString());
            newShape.ZOrder(Microsoft.Office.Core.MsoZOrderCmd.msoBringToFront);
            return newShape;
        }
    
        /// <summary>
        /// Stores an exported image path in the same field that insertChart polls. A non-empty
        /// value ends that wait.
        /// </summary>
        void chartView_ExportImageDone(string path)
        {
            tempChartFileName = path;
        }

        /// <summary>
        /// Builds a grid of rectangles from the tab's table content and groups them. Header rows
        /// come from column levels, header columns from row levels, and leaf values fill the body.
        /// </summary>
        private void insertTable(
            Microsoft.Office.Interop.PowerPoint.Slide slide, 
            Microsoft.Office.Interop.PowerPoint.Shape shape, 
            Jallalin.ZalnoZa.Gui.CbScript.CbScriptContainer container,
            int shapeID)
        {
            float left = shape.Left, top = shape.Top, width = shape.Width, height = shape.Height;

            Jallalin.ZalnoZa.Datastructure.TableContent tableContent = container.Tab.Manager.TableContent;


            // The totals flags are copied from the script's settings and RefreshTable runs before
            // any count is read, so the sizes below already include or omit the totals rows and
            // columns.
            tableContent.ShowTotalsRows = container.TableSettings.ShowGrandRowTotals;
            tableContent.ShowSubTotalsRows = container.TableSettings.ShowRowTotals;
            tableContent.ShowTotalsCols = container.TableSettings.ShowGrandColTotals;
            tableContent.ShowSubTotalsCols = container.TableSettings.ShowColTotals;
            tableContent.RefreshTable();

            // The grid has one row per column level plus one per leaf row, and one column per row
            // level plus one per leaf column. For example, 2 column levels and 5 leaf rows give 7
            // rows.
            int rows = tableContent.ColDimension.GetLevelCount() +
                tableContent.RowDimension.GetIndexCount();

            int cols = tableContent.RowDimension.GetLevelCount() +
                tableContent.ColDimension.GetIndexCount();

            int colsLevelCount = tableContent.ColDimension.GetLevelCount();
            int rowLevelCount = tableContent.RowDimension.GetLevelCount();

            Microsoft.Office.Interop.PowerPoint.Shape[,] cells = new 
                Microsoft.Office.Interop.PowerPoint.Shape[rows, cols];

            float totalWidth = (float)width;
            float totalHeight = (float)height;
            // Row-header columns are drawn twice as wide, so the divisor counts them twice. For
            // example, width 400 with 2 row levels and 6 leaf columns gives cols 8 and divisor 10,
            // so cellWidth is 40. That yields 2 x 80 + 6 x 40 = 400, the full width.
            float cellWidth = totalWidth / (cols + rowLevelCount);
            float cellHeight = totalHeight / rows;

            
            List<int> shapeIDs = new List<int>();

            for (int row = 0; row < rows; row++)
            {
                float pLeft = (float)left;
                for (int col = 0; col < cols; col++)
                {
                    float thisCellWidth = cellWidth;
                    if (col < rowLevelCount)
                    {
                        thisCellWidth = 2 * cellWidth;
                    }

                    Microsoft.Office.Interop.PowerPoint.Shape newShape = slide.Shapes.AddShape(
                        Microsoft.Office.Core.MsoAutoShapeType.msoShapeRectangle,
                        pLeft,
                        top + row * (cellHeight),
                        thisCellWidth,
                        cellHeight);
                    newShape.Fill.ForeColor.ObjectThemeColor = Microsoft.Office.Core.MsoThemeColorIndex.msoThemeColorBackground1;
                    newShape.Line.Weight = 1;
                    // Word wrap is off and the side margins are zero, so text stays on one line
                    // inside the narrow cells at the script's font size.
                    newShape.TextFrame2.WordWrap = Microsoft.Office.Core.MsoTriState.msoFalse;
                    newShape.TextFrame2.TextRange.Font.Size = container.TableSettings.FontSize;
                    newShape.TextFrame2.MarginLeft = 0;
                    newShape.TextFrame2.MarginRight = 0;
                    newShape.Tags.Add("CUBEAUTO", "autoin");
                    newShape.Tags.Add("Cube", container.CubeName);
                    newShape.Tags.Add("ShapeID", shapeID.ToString());


                    cells[row, col] = newShape;
                    // Records the index of the shape just added, which is the current shape count
                    // because AddShape appends to the slide. Range later selects the cells by
                    // these indices for grouping.
                    shapeIDs.Add(slide.Shapes.Count);
                    pLeft += thisCellWidth;
                }
            }



            // set the top corner cells with colored labels
            for (int y = 0; y < tableContent.ColDimension.GetLevelCount(); y++)
            {
                // Column dimension labels go in the last row-level column, and row labels go in
                // the last column-level row. If either level count is 0, there is no such cell and
                // those labels are not shown.
                if (rowLevelCount > 0)
                {
                    // Column-level labels go into the last row-header column, one per column
                    // level. This assumes Labels has an entry for each column level.
                    setCell(cells[y, tableContent.RowDimension.GetLevelCount() - 1],
                        tableContent.ColDimension.Labels[y]);
                }
                // set column headers
                for (int x = 0; x < tableContent.ColDimension.GetIndexCount(); x++)
                {
                    // Column member headers start after the row-header columns, at grid column
                    // rowLevelCount + x.
                    setCell(cells[y, rowLevelCount + x],
                        tableContent.ColDimension.GetMember(y, x));
                }
            }
            // set the row headers
            for (int x = 0; x < tableContent.RowDimension.GetLevelCount(); x++)
            {
                if (colsLevelCount > 0)
                {
                    // Row-level labels go into the last column-header row. Its last cell,
                    // [colsLevelCount-1, rowLevelCount-1], can also hold the last column label,
                    // and setCell joins the two as "RowCaption/ColCaption".
                    setCell(cells[tableContent.ColDimension.GetLevelCount() - 1, x],
                        tableContent.RowDimension.Labels[x]);
                }
                for (int y = 0; y < tableContent.RowDimension.GetIndexCount(); y++)
                {
                    // Row members start below the column-header rows and are left aligned.
                    // GetMember is called with the level first and the leaf index second.
                    setCell(cells[colsLevelCount + y, x],
                        tableContent.RowDimension.GetMember(x, y));
                    cells[colsLevelCount + y, x].TextFrame2.TextRange.ParagraphFormat.Alignment = Microsoft.Office.Core.MsoParagraphAlignment.msoAlignLeft;
                }
            }
            // Fill in values
            for (int valX = 0; valX < (rows - colsLevelCount); valX++)
            {
                // Each body row takes values from one leaf row member, in the same order as the
                // grid rows. The member's Cells are read by leaf column index.
                TableViewMember rowMember = tableContent.LeafRowMembers[valX];
                for (int valY = 0; valY < (cols - rowLevelCount); valY++)
                {
                    float tableValue = rowMember.Cells[valY].Value;
                    // Each value is formatted with the script's NumberFormat string through
                    // float.ToString, then right aligned and given the Dark1 text color.
                    cells[colsLevelCount + valX, rowLevelCount + valY].TextFrame2.TextRange.Text =
                        tableValue.ToString(container.TableSettings.NumberFormat);
                    cells[colsLevelCount + valX, rowLevelCount + valY].TextFrame2.TextRange.ParagraphFormat.Alignment = Microsoft.Office.Core.MsoParagraphAlignment.msoAlignRight;
                    cells[colsLevelCount + valX, rowLevelCount + valY].TextFrame2.TextRange.Font.Fill.ForeColor.ObjectThemeColor = Microsoft.Office.Core.MsoThemeColorIndex.msoThemeColorDark1;
                }
            }

            // All cells are grouped by the indices recorded above, and the group carries the same
            // tags, so Run and Clear treat the table as one generated shape.
            Microsoft.Office.Interop.PowerPoint.Shape group = slide.Shapes.Range(shapeIDs.ToArray()).Group();

            group.Tags.Add("CUBEAUTO", "autoin");
            group.Tags.Add("ShapeID", shapeID.ToString());
            group.Tags.Add("Cube", container.CubeName);
        }
    

        /// <summary>
        /// Processes all slides in order. For each slide it reads the notes, indexes the generated
        /// shapes already present, then turns every untagged source script into new output.
        /// </summary>
        public void Run()
        {
            if (SlideCount != null)
            {
                SlideCount(ppPres.Slides.Count);
            }

            int rowsProccessed = 0;
            foreach (Slide slide in ppPres.Slides)
            {
                foreach (Microsoft.Office.Interop.PowerPoint.Shape noteShape in slide.NotesPage.Shapes)
                {
                    // Any notes shape that reports msoTrue for HasTextFrame is passed on as it is.
                    // The CUBEDEF prefix is only checked in the msoCTrue branch.
                    if (noteShape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue || (noteShape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoCTrue && noteShape.TextFrame.TextRange.Text.StartsWith("CUBEDEF")))
                    {
                        extractVariables(noteShape.TextFrame.TextRange.Text);
                    }
                }

                int maxShapeID = 0;
                int addedTableRows = 0;
                Dictionary<int, Microsoft.Office.Interop.PowerPoint.Shape> existing = new Dictionary<int, Microsoft.Office.Interop.PowerPoint.Shape>();

                // The shape count is re-read on every pass. When a shape is deleted, i-- keeps the
                // loop on the same position, because the following shapes shift down by one.
                for (int i = 0; i < slide.Shapes.Count; i++)
                {
                    Microsoft.Office.Interop.PowerPoint.Shape shape = slide.Shapes[i + 1];

                    // Generated shapes with a numeric ShapeID are indexed by that ID, keeping the
                    // first one found for duplicates. Generated shapes whose ShapeID does not
                    // parse are deleted.
                    if (shape.Tags["CUBEAUTO"] == "autoin")
                    {
                        int shapeid = 0;

                        if (int.TryParse(shape.Tags["ShapeID"], out shapeid))
                        {
                            maxShapeID = Math.Max(maxShapeID, shapeid);
                          
                            if (!existing.ContainsKey(shapeid))
                            {
                                existing.Add(shapeid, shape);
                            }
                        }
                        else
                        {
                            shape.Delete();
                            i--;
                        }
                    }
                }
                
                // New outputs on this slide get IDs after the highest ID found. For example,
                // existing IDs 1 and 3 make the first new output 4.
                int idNew = maxShapeID + 1;                
                foreach (Microsoft.Office.Interop.PowerPoint.Shape shape in slide.Shapes)
                {
                    try
                    {
                    if (shape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                    {
                        if (shape.TextFrame2.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                        {
                            int shapeid = 0;
                            // A source tagged with an ID that still has generated output is
                            // skipped. If that output is gone, the stale tag is removed and the
                            // source is processed again.
                            if (int.TryParse(shape.Tags["ShapeID"], out shapeid))
                            {
                                if (existing.ContainsKey(shapeid))
                                {
                                    continue;
                                }
                                else
                                {
                                    shape.Tags.Delete("ShapeID");
                                }
                            }
                            string command = shape.TextFrame2.TextRange.Text;

                            Jallalin.ZalnoZa.Gui.CbScript.CbScriptContainer container = null;
                            try
                            {
                                // The whole text is parsed as a script. Script syntax errors just
                                // leave the text as ordinary content, while any other exception is
                                // wrapped and handled by the dialog below.
                                container = Jallalin.ZalnoZa.Gui.CbScript.CubeBrowserScript.TabFromString(command, true, true);
                            }
                            catch (Jallalin.ZalnoZa.Exceptions.CubeBrowserScriptException )
                            {
                                continue;
                            }
                            catch (Exception e)
                            {
                                throw new Exception("Error", e);
                            }
                            if (container == null)
                            {
                                continue;
                            }
                            // The output shape is chosen by the script's type. A type not listed
                            // here still gets a ShapeID and is counted, without any output.
                            switch (container.Type)
                            {
                                case CubeAutoShapeType.Table:
                                    insertTable(slide, shape, container, idNew);
                                    break;
                                case CubeAutoShapeType.Chart:
                                    insertChart(slide, shape, container, idNew);
                                    break;
                                case CubeAutoShapeType.Report:
                                    insertReport(slide, shape, container, idNew);
                                    break;
                                case CubeAutoShapeType.Map:
                                    insertMap(slide, shape, container, idNew);
                                    break;
                            }
                            // Tagging the source with the new ID links it to the output built
                            // above. The next Run sees this ID in existing and skips the source.
                            // The count also grows when insertChart or insertMap returned null.
                            shape.Tags.Add("ShapeID", idNew.ToString());
                            idNew++;
                            addedTableRows++;
                        }
                    }
                    }
                    catch (Exception e)
                    {

                        // A failing shape shows OK and Cancel. OK moves on to the next shape.
                        // Cancel raises Finished with the count from finished slides only and
                        // stops the run.
                        if (MessageBox.Show("In slide number " + slide.SlideNumber.ToString() + ": " + e.Message, "Shape failed", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                        {
                            if (Finished != null)
                            {
                                Finished(rowsProccessed);
                            }
                            return;
                        }
                    }
                }


                // The slide's count is added only after all its shapes are handled, which is why a
                // cancel reports earlier slides only.
                rowsProccessed += addedTableRows;

                if (SlideProccessed != null)
                {
                    SlideProccessed(addedTableRows);
                }
            }

            if (Finished != null)
            {
                Finished(rowsProccessed);
            }
        }

        /// <summary>
        /// With all true, every generated shape is removed. Otherwise only shapes with no cube tag
        /// or with the active cube's name are removed.
        /// </summary>
        public void Clear(bool all)
        {
            clearAutocubeShapes(all);
        }

        /// <summary>
        /// Shows the presentation's name as the text of this object.
        /// </summary>
        public override string ToString()
        {
            return ppPres.Name;
        }

        /// <summary>
        /// Reads definitions of the form V(name:value;name:value). For example, "CUBEDEF
        /// V(a:1;b:2)" sets a to 1 and b to 2. Only the first V( block is read, and nothing is done
        /// when it sits at position 0 or has no closing parenthesis.
        /// </summary>
        private void extractVariables(string codeBlock)
        {
            int pos = codeBlock.IndexOf("V(");
            if (pos<=0)
            {
                return;
            }
            int endPos = codeBlock.IndexOf(')', pos);
            if (endPos <= 0)
            {
                return;
            }


            string varStr = codeBlock.Substring(pos + 2, endPos - pos - 2);
            string[] defs = varStr.Split(';');
            for (int i = 0; i < defs.Length; i++)
            {
                // Parsing stops at the first definition without exactly one colon, and the earlier
                // definitions stay set. A trailing ";" produces an empty part and ends the loop
                // this way.
                string[] def = defs[i].Split(':');
                if (def.Length != 2)
                {
                    return;
                }
                variables[def[0]] = def[1];
            }
        }

        /// <summary>
        /// Builds a grouped report from the tab's data manager, with one label column and one
        /// column per included member of the last column field. It adds a header row, one row per
        /// non-total result row, and a Total row.
        /// </summary>
        private void insertReport(
            Microsoft.Office.Interop.PowerPoint.Slide slide,
            Microsoft.Office.Interop.PowerPoint.Shape shape,
            Jallalin.ZalnoZa.Gui.CbScript.CbScriptContainer container,
            int shapeID)
        {

            float left = shape.Left, top = shape.Top, width = shape.Width, height = shape.Height;

            Jallalin.ZalnoZa.Datastructure.DataManager dataManager = container.Tab.Manager;
            // Error if valueitems have to be more than one
            foreach (Jallalin.ZalnoZa.Datastructure.CubeField field in dataManager.Cols)
            {
                // A report shows a single value per cell, so it throws if any column split of data
                // values includes more than one member.
                if (field is Jallalin.ZalnoZa.Datastructure.MeasureInterfaceSplitField &&
                    ((Jallalin.ZalnoZa.Datastructure.MeasureInterfaceSplitField)field).IncludedMembersCount > 1)
                {
                    throw new Exception("Data values can not have more than one valueitem when using Report");
                }
            }
            // The last column field is taken as the report's column axis and must be a SplitItem.
            // Its included members, in order, become the value columns.
            Jallalin.ZalnoZa.Datastructure.SplitItem timeSplit =
                (Jallalin.ZalnoZa.Datastructure.SplitItem)dataManager.Cols[dataManager.Cols.Count - 1];

            List<Jallalin.ZalnoZa.Datastructure.MemberField> cols = new List<Jallalin.ZalnoZa.Datastructure.MemberField>();
            foreach (Jallalin.ZalnoZa.Datastructure.MemberField member in timeSplit.IncludedMembers)
            {
                cols.Add(member);
            }

            // Build rows
            List<CubeAutoReportRow> rows = new List<CubeAutoReportRow>();
            List<Jallalin.ZalnoZa.Datastructure.SplitItem> splits = new List<Jallalin.ZalnoZa.Datastructure.SplitItem>();
            foreach (Jallalin.ZalnoZa.Datastructure.CubeField field in dataManager.Rows)
            {
                splits.Add((Jallalin.ZalnoZa.Datastructure.SplitItem)field);
            }

            // addRows fills rows from the manager's result table. insertReport then reads
            // Values[col] for each included column member, so the result must have at least that
            // many columns.
            addRows(dataManager ,new List<Jallalin.ZalnoZa.Datastructure.MemberField>(), rows,cols);

            // Height will be all the object shapes we are adding. Width will be lefts + values.

            int shapeCountY = rows.Count + 1 + 1;
            // Rows are header plus data rows plus the Total row. Columns are the label column plus
            // one per value column.
            int shapeCountX = cols.Count + 1;
            float totalWidth = (float)width;
            float totalHeight = (float)height;
            Microsoft.Office.Interop.PowerPoint.Shape[,] cells = new Microsoft.Office.Interop.PowerPoint.Shape[shapeCountY, shapeCountX];
            // The label column is double width, so the divisor counts it twice. For example, 3
            // value columns give shapeCountX 4 and divisor 5: a width of 500 gives cellWidth 100,
            // so the label column is 200 and the values take 3 x 100.
            float cellWidth = totalWidth / (shapeCountX + 1);
            float cellHeight = totalHeight / shapeCountY;


            List<int> shapeIDs = new List<int>();

            for (int row = 0; row < shapeCountY; row++)
            {
                float pLeft = (float)left;
                for (int col = 0; col < shapeCountX; col++)
                {
                    float thisCellWidth = cellWidth;
                    if (col == 0)
                    {
                        thisCellWidth = 2 * cellWidth;
                    }

                    Microsoft.Office.Interop.PowerPoint.Shape newShape = slide.Shapes.AddShape(
                        Microsoft.Office.Core.MsoAutoShapeType.msoShapeRectangle,
                        pLeft,
                        top + row * (cellHeight),
                        thisCellWidth,
                        cellHeight);
                    newShape.Fill.ForeColor.ObjectThemeColor = Microsoft.Office.Core.MsoThemeColorIndex.msoThemeColorBackground1;
                    newShape.Line.Weight = 1;
                    // Cell outlines are hidden here. The report's ruling comes only from the lines
                    // and border box added after the grid.
                    newShape.Line.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;
                    newShape.TextFrame2.WordWrap = Microsoft.Office.Core.MsoTriState.msoFalse;
                    newShape.TextFrame2.TextRange.Font.Size = container.TableSettings.FontSize;
                    newShape.TextFrame2.MarginLeft = 1;
                    newShape.TextFrame2.MarginRight = 1;
                    newShape.Tags.Add("CUBEAUTO", "autoin");
                    newShape.Tags.Add("ShapeID", shapeID.ToString());
                    newShape.Tags.Add("Cube", container.CubeName);

                    cells[row, col] = newShape;
                    shapeIDs.Add(slide.Shapes.Count);
                    pLeft += thisCellWidth;
                }
            }

            // A vertical rule after the double-width label column, running the full height of the
            // report.
            Microsoft.Office.Interop.PowerPoint.Shape topLine = slide.Shapes.AddLine(
                left + cellWidth * 2, top,
                left + cellWidth * 2, top + height);
            topLine.Line.ForeColor.ObjectThemeColor = Microsoft.Office.Core.MsoThemeColorIndex.msoThemeColorDark1;
            topLine.Tags.Add("CUBEAUTO", "autoin");
            shapeIDs.Add(slide.Shapes.Count);

            // Horizontal rules under the header row and above the Total row. Each one spans the
            // full width of the report.
            Microsoft.Office.Interop.PowerPoint.Shape bottomLine = slide.Shapes.AddLine(
                left, top + cellHeight,
                left + width, top + cellHeight);
            bottomLine.Line.ForeColor.ObjectThemeColor = Microsoft.Office.Core.MsoThemeColorIndex.msoThemeColorDark1;
            bottomLine.Tags.Add("CUBEAUTO", "autoin");
            shapeIDs.Add(slide.Shapes.Count);
            Microsoft.Office.Interop.PowerPoint.Shape bottomLine2 = slide.Shapes.AddLine(
                left, top + height - cellHeight,
                left + width, top + height - cellHeight);
            bottomLine2.Line.ForeColor.ObjectThemeColor = Microsoft.Office.Core.MsoThemeColorIndex.msoThemeColorDark1;
            bottomLine2.Tags.Add("CUBEAUTO", "autoin");
            shapeIDs.Add(slide.Shapes.Count);
            // An unfilled outline around the whole report. Like the lines, it gets the CUBEAUTO
            // tag only, and the group below carries the ShapeID and cube tags for all of them.
            Microsoft.Office.Interop.PowerPoint.Shape borderBox = slide.Shapes.AddShape(
                    Microsoft.Office.Core.MsoAutoShapeType.msoShapeRectangle,
                    left,
                    top,
                    width,
                    height);
            borderBox.Fill.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;
            borderBox.Shadow.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;
            borderBox.Line.Weight = 1;
            borderBox.Line.ForeColor.ObjectThemeColor = Microsoft.Office.Core.MsoThemeColorIndex.msoThemeColorDark1;
            borderBox.Tags.Add("CUBEAUTO", "autoin");
            shapeIDs.Add(slide.Shapes.Count);

            // The corner cell names the first data measure, or its units name when it has units.
            // This requires Datas[0] to be a MeasureField.
            string upperLeftText = (dataManager.Datas[0] as Jallalin.ZalnoZa.Datastructure.MeasureField).Caption;

            if ((dataManager.Datas[0] as Jallalin.ZalnoZa.Datastructure.MeasureField).HasUnits)
            {
                upperLeftText = (dataManager.Datas[0] as Jallalin.ZalnoZa.Datastructure.MeasureField).UnitsName;
            }
            cells[0, 0].TextFrame2.TextRange.Text = upperLeftText;
            // Header cells use the script's custom font color and fill when those are enabled.
            // Without a custom fill they fall back to the Dark2 theme color.
            if (container.TableSettings.UseCustomHeaderFontColor)
            {

                cells[0, 0].TextFrame.TextRange.Font.Color.RGB = container.TableSettings.CustomHeaderFontColor;
            }
            if (container.TableSettings.UseCustomHeaderColor)
            {
                cells[0, 0].Fill.ForeColor.RGB = container.TableSettings.CustomHeaderColor;
            }
            else
            {
                cells[0, 0].Fill.ForeColor.ObjectThemeColor = Microsoft.Office.Core.MsoThemeColorIndex.msoThemeColorDark2;
            }
            // Set first row with col headers
            for (int col = 0; col < cols.Count; col++)
            {
                cells[0, col + 1].TextFrame2.TextRange.Text = cols[col].Name;
                if (container.TableSettings.UseCustomHeaderFontColor)
                {

                    cells[0, col + 1].TextFrame.TextRange.Font.Color.RGB = container.TableSettings.CustomHeaderFontColor;
                }
                if (container.TableSettings.UseCustomHeaderColor)
                {
                    cells[0, col + 1].Fill.ForeColor.RGB = container.TableSettings.CustomHeaderColor;
                }
                else
                {
                    cells[0, col + 1].Fill.ForeColor.ObjectThemeColor = Microsoft.Office.Core.MsoThemeColorIndex.msoThemeColorDark2;
                }


            }
            float[] colTotals = new float[cols.Count];
            for (int row = 0; row < rows.Count; row++)
            {
                cells[row + 1, 0].TextFrame2.TextRange.Text = rows[row].Name;
                cells[row + 1, 0].TextFrame2.TextRange.ParagraphFormat.Alignment = Microsoft.Office.Core.MsoParagraphAlignment.msoAlignLeft;
                cells[row + 1, 0].TextFrame2.TextRange.Font.Fill.ForeColor.ObjectThemeColor = Microsoft.Office.Core.MsoThemeColorIndex.msoThemeColorDark1;
                Microsoft.Office.Core.MsoTriState boldness = Microsoft.Office.Core.MsoTriState.msoFalse;
                // Rows whose Level is below the last row field are bold. addRows sets Level to 0
                // for every row, so all rows are bold when there are two or more row fields.
                if (rows[row].Level < dataManager.Rows.Count - 1)
                {
                    boldness = Microsoft.Office.Core.MsoTriState.msoTrue;
                }
                cells[row + 1, 0].TextFrame2.TextRange.Font.Bold = boldness;

                for (int col = 0; col < cols.Count; col++)
                {
                    float value = 0;
                    // A NaN value is shown as 0 and left out of the column total. For example,
                    // values 5, NaN and 2 show as 5, 0 and 2, and the total is 7.
                    if (!float.IsNaN(rows[row].Values[col]))
                    {
                        value = rows[row].Values[col];
                        colTotals[col] += value;
                    }

                    cells[row + 1, col + 1].TextFrame2.TextRange.Text = value.ToString(container.TableSettings.NumberFormat);
                    cells[row + 1, col + 1].TextFrame2.TextRange.Font.Bold = boldness;
                    cells[row + 1, col + 1].TextFrame2.TextRange.Font.Fill.ForeColor.ObjectThemeColor = Microsoft.Office.Core.MsoThemeColorIndex.msoThemeColorDark1;
                }
            }

            TableViewMember lastRow = container.Tab.Manager.TableContent.RowDimension.GetLeafMember(
                container.Tab.Manager.TableContent.RowDimension.GetIndexCount() - 1);

            // The last grid row holds the bold "Total" label and the summed column values,
            // formatted with the same NumberFormat.
            cells[shapeCountY - 1, 0].TextFrame2.TextRange.Text = "Total";
            cells[shapeCountY - 1, 0].TextFrame2.TextRange.ParagraphFormat.Alignment = Microsoft.Office.Core.MsoParagraphAlignment.msoAlignLeft;
            cells[shapeCountY - 1, 0].TextFrame2.TextRange.Font.Bold = Microsoft.Office.Core.MsoTriState.msoTrue;
            cells[shapeCountY - 1, 0].TextFrame2.TextRange.Font.Fill.ForeColor.ObjectThemeColor = Microsoft.Office.Core.MsoThemeColorIndex.msoThemeColorDark1;
            for (int col = 0; col < colTotals.Length; col++)
            {
                float val = colTotals[col];
                if (float.IsNaN(val))
                {
                    val = 0;
                }
                cells[shapeCountY - 1, col + 1].TextFrame2.TextRange.Text = val.ToString(container.TableSettings.NumberFormat);
                cells[shapeCountY - 1, col + 1].TextFrame2.TextRange.Font.Bold = Microsoft.Office.Core.MsoTriState.msoTrue;
                cells[shapeCountY - 1, col + 1].TextFrame2.TextRange.Font.Fill.ForeColor.ObjectThemeColor = Microsoft.Office.Core.MsoThemeColorIndex.msoThemeColorDark1;

            }

            // The cells, the three lines and the border are grouped by their recorded indices. The
            // group is tagged so the whole report is found and deleted as one generated shape.
            Microsoft.Office.Interop.PowerPoint.Shape group = slide.Shapes.Range(shapeIDs.ToArray()).Group();

            group.Tags.Add("CUBEAUTO", "autoin");
            group.Tags.Add("ShapeID", shapeID.ToString());
            group.Tags.Add("Cube", container.CubeName);
        }

        /// <summary>
        /// Turns each non-total leaf row of the manager's result table into a report row. It stores
        /// the leaf caption and one value per result column, read as result[column, row].
        /// </summary>
        void addRows(Jallalin.ZalnoZa.Datastructure.DataManager manager, List<Jallalin.ZalnoZa.Datastructure.MemberField> parents, List<CubeAutoReportRow> rows, List<Jallalin.ZalnoZa.Datastructure.MemberField> cols)
        {
            Jallalin.ZalnoZa.Datastructure.Data.ResultDataTable result = manager.ResultTable;

            int xCount = result.Width;
            int yCount = result.Height;

            for (int r = 0; r < yCount; r++)
            {
                CubeAutoReportRow row = new CubeAutoReportRow();
                var ss =result.RowDim.GetLeaf(r); 

                // Rows whose leaf item is a total are skipped, because insertReport adds its own
                // Total row from the column sums.
                if (ss.Item.Total)
                {
                    continue; 
                }

                var s =result.RowDim[0,r]; 
                row.Name = result.RowDim.GetLeaf(r).Item.MemberField.Caption;
                for (int c = 0; c < xCount; c++)
                {
                    row.Level = 0; 

                    row.Values.Add(result[c, r]);
                }
                rows.Add(row);
            }

        }

        /// <summary>
        /// Deletes the generated shapes chosen by the all flag. It then removes the ShapeID tag
        /// from every remaining shape that shared a deleted ID, so the next Run treats those
        /// sources as new.
        /// </summary>
        private void clearAutocubeShapes(bool all)
        {
            foreach (Slide slide in ppPres.Slides)
            {
                List<string> removedIDs = new List<string>();

                for (int i = 0; i < slide.Shapes.Count; i++)
                {
                    Microsoft.Office.Interop.PowerPoint.Shape shape = slide.Shapes[i + 1];
                    bool deleteShape = false;

                    // if the shape has been made by the autocube tools, delete it 
                    if (shape.Tags["CUBEAUTO"] =="autoin")
                    {
                        if (all)
                        {
                            deleteShape = true;
                        }
                        else if (shape.Tags["Cube"] == "" ||
                            shape.Tags["Cube"].ToLower() == 
                            Jallalin.ZalnoZa.Datastructure.License.UserLicense.Instance.ActiveCube.Name.ToLower())
                        {
                            deleteShape = true;
                        }
                    }
                    if (deleteShape)
                    {
                        removedIDs.Add(shape.Tags["ShapeID"]);
                        shape.Delete();
                        // The index is stepped back after each deletion, because the following
                        // shapes shift down and the count is re-read.
                        i--;
                    }
                }
                // Source text shapes still carry the ID of the output just removed. Dropping that
                // tag lets Run rebuild their output.
                foreach (Microsoft.Office.Interop.PowerPoint.Shape shape in slide.Shapes)
                {
                    string shapeID = shape.Tags["ShapeID"];
                    foreach (string s in removedIDs)
                    {
                        if (shapeID == s)
                        {
                            shape.Tags.Delete("ShapeID");
                            break;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Adds a clone of each named measure to the manager's data values, in list order. Names
        /// not found among the measures are skipped without error.
        /// </summary>
        internal static void setUpManagerValues(Jallalin.ZalnoZa.Datastructure.DataManager manager,
            List<CubeAutoField> fields)
        {
            foreach (CubeAutoField field in fields)
            {
                Jallalin.ZalnoZa.Datastructure.CubeField cubeField =
                    Jallalin.ZalnoZa.Datastructure.CubeStructure.Structure.Measures.GetFieldByName(field.Name);
                if (cubeField != null)
                {
                    cubeField = cubeField.Clone();
                    manager.AddField(Jallalin.ZalnoZa.Datastructure.FieldPosition.Datas, cubeField);
                }
            }
        }

        /// <summary>
        /// Inserts the listed fields at the given position, in list order through an increasing
        /// index. It applies each field's member filter and parameters first.
        /// </summary>
        internal static void setUpManagerPos(Jallalin.ZalnoZa.Datastructure.DataManager manager, 
            List<CubeAutoField> fields, 
            Jallalin.ZalnoZa.Datastructure.FieldPosition pos)
        {
            int order = 0;
            foreach (CubeAutoField field in fields)
            {
                Jallalin.ZalnoZa.Datastructure.CubeField cubeField;

                // "Data Values" refers to the manager's own data split field and is used without
                // cloning. Any other name must exist in the cube structure, or an exception is
                // thrown.
                if (field.Name == "Data Values" )
                {
                    cubeField = manager.DataSplitField;
                 }
                else
                {
                    cubeField =
                        Jallalin.ZalnoZa.Datastructure.CubeStructure.Structure.Fields.GetFieldByName(field.Name);
                    // Error if unknown field
                    if (cubeField == null)
                    {
                        throw new Exception("Unknown field:" + field.Name);
                    }

                    cubeField = cubeField.Clone();
                }

                if (cubeField is Jallalin.ZalnoZa.Datastructure.SplitItem)
                {
                    if (field.Filter.Count > 0)
                    {
                        // With Exclude, every member is included and then the listed ones are
                        // removed. Without it, every member is excluded and only the listed ones
                        // are added. An empty filter leaves the selection of the clone as it is.
                        if (field.Exclude)
                        {
                            ((Jallalin.ZalnoZa.Datastructure.SplitItem)cubeField).IncludeAll();
                            foreach (Jallalin.ZalnoZa.Datastructure.MemberField member in ((Jallalin.ZalnoZa.Datastructure.SplitItem)cubeField).Members)
                            {
                                if (field.Filter.Contains(member.Name))
                                {
                                    ((Jallalin.ZalnoZa.Datastructure.SplitItem)cubeField).ExcludeMember(member);
                                }
                            }
                        }
                        else
                        {
                            ((Jallalin.ZalnoZa.Datastructure.SplitItem)cubeField).ExcludeAll();
                            foreach (Jallalin.ZalnoZa.Datastructure.MemberField tempField in ((Jallalin.ZalnoZa.Datastructure.SplitItem)cubeField).Members)
                            {
                                if (field.Filter.Contains(tempField.Name))
                                {
                                    ((Jallalin.ZalnoZa.Datastructure.SplitItem)cubeField).IncludeMember(tempField);
                                }
                            }

                        }
                    }


                }
                // Every parameter casts the field to SplitItem, so a parameter on a field of any
                // other kind throws an InvalidCastException.
                foreach (KeyValuePair<string, string> parameter in field.Parameters)
                {
                    switch (parameter.Key)
                    {
                        case "Sorting":
                            // The format is "type[,dataIndex[,valueType[,percentile]]]". For
                            // example, "ValueD,1" sorts descending by manager.Datas[1], and
                            // "Value" alone uses Datas[0], because sortingValue starts at 0.
                            string[] param = parameter.Value.Split(',');
                            string sortingType = param[0];
                            int sortingValue = 0;
                            if (param.Length > 1)
                            {
                                if (!int.TryParse(param[1], out sortingValue))
                                {
                                    throw new Exception("Could not parse second parameter of " + parameter.Key + " into number");
                                }
                            }
                            switch (sortingType)
                            {
                                case "Default":
                                    ((Jallalin.ZalnoZa.Datastructure.SplitItem)cubeField).Sorting.Type = Jallalin.ZalnoZa.Datastructure.SortingType.Default;
                                    break;
                                case "DefaultD":
                                    ((Jallalin.ZalnoZa.Datastructure.SplitItem)cubeField).Sorting.Type = Jallalin.ZalnoZa.Datastructure.SortingType.DefaultDescending;
                                    break;
                                case "Alpha":
                                    ((Jallalin.ZalnoZa.Datastructure.SplitItem)cubeField).Sorting.Type = Jallalin.ZalnoZa.Datastructure.SortingType.Ascending;
                                    break;
                                case "AlphaD":
                                    ((Jallalin.ZalnoZa.Datastructure.SplitItem)cubeField).Sorting.Type = Jallalin.ZalnoZa.Datastructure.SortingType.Descending;
                                    break;
                                case "Manual":
                                    ((Jallalin.ZalnoZa.Datastructure.SplitItem)cubeField).Sorting.Type = Jallalin.ZalnoZa.Datastructure.SortingType.Manual;
                                    break;
                                case "Value":
                                    ((Jallalin.ZalnoZa.Datastructure.SplitItem)cubeField).Sorting.Type = Jallalin.ZalnoZa.Datastructure.SortingType.AscendingValue;
                                    ((Jallalin.ZalnoZa.Datastructure.SplitItem)cubeField).Sorting.ValueSortData = manager.Datas[sortingValue];
                                    break;
                                case "ValueD":
                                    ((Jallalin.ZalnoZa.Datastructure.SplitItem)cubeField).Sorting.Type = Jallalin.ZalnoZa.Datastructure.SortingType.DescendingValue;
                                    ((Jallalin.ZalnoZa.Datastructure.SplitItem)cubeField).Sorting.ValueSortData = manager.Datas[sortingValue];
                                    break;
                                default:
                                    throw new Exception("Unknown sorting type: " + parameter.Value);

                            }


                            if (param.Length > 2)
                            {
                                string valueString = param[2];
                                ((Jallalin.ZalnoZa.Datastructure.SplitItem)cubeField).Sorting.ValueType = (Jallalin.ZalnoZa.Datastructure.SortingValueType)Enum.Parse(typeof(Jallalin.ZalnoZa.Datastructure.SortingValueType), valueString);
                                float percFactor;
                                if (((Jallalin.ZalnoZa.Datastructure.SplitItem)cubeField).Sorting.ValueType == Jallalin.ZalnoZa.Datastructure.SortingValueType.Percentile &&
                                    param.Length > 3)
                                {
                                    if (float.TryParse(param[3], out percFactor))
                                    {
                                        ((Jallalin.ZalnoZa.Datastructure.SplitItem)cubeField).Sorting.PercentileFactor = percFactor;
                                    }
                                }

                            }

                            break;
                        case "ValueFilter":
                            // The format is "dataIndex[,count]". For example, "0,10" keeps the top
                            // 10 members by Datas[0]. Without a count, the last top count stored
                            // in the table settings is used.
                            int valueFilterValue = 0, number
                                = Jallalin.ZalnoZa.Properties.Table.Default.LastTopCount;
                            string[] vparam = parameter.Value.Split(',');
                            if (!int.TryParse(vparam[0], out valueFilterValue))
                            {
                                throw new Exception("Could not parse first parameter of " + parameter.Key + " into number");
                            }
                            if (vparam.Length > 1)
                            {
                                if (!int.TryParse(vparam[1], out number))
                                {
                                    throw new Exception("Could not parse second parameter of " + parameter.Key + " into number");
                                }
                            }
                            ((Jallalin.ZalnoZa.Datastructure.SplitItem)cubeField).Sorting.ValueFilterType =
                                Jallalin.ZalnoZa.Datastructure.ValueFilterType.Top;
                            ((Jallalin.ZalnoZa.Datastructure.SplitItem)cubeField).Sorting.ValueFilterData =
                                manager.Datas[valueFilterValue];
                            ((Jallalin.ZalnoZa.Datastructure.SplitItem)cubeField).Sorting.Count =
                                number;
                            break;
                        default:
                            throw new Exception("Unexpected field parameter: " + parameter.Key);

                    }


                }

                // Each field is inserted at the next index for its position, so the fields keep
                // their list order.
                manager.InsertField(pos, order, cubeField);
                order++;
            }
        }

        /// <summary>
        /// Resets the data manager's filters and data values, rebuilds them from the shape
        /// description, then blocks until the data and the table have finished refreshing.
        /// </summary>
        private void fillAutoCubeShape(CubeAutoShape cubeAutoShape, Jallalin.ZalnoZa.Datastructure.DataManager dataManager)
        {

            dataManager.ClearAllFilters(Jallalin.ZalnoZa.Datastructure.ClearFilterType.ClearAll);
            // Data fields are removed one at a time from the front until the list is empty, so the
            // new values start from index 0.
            while (dataManager.Datas.Count > 0)

            {
                dataManager.RemoveField(Jallalin.ZalnoZa.Datastructure.FieldPosition.Datas, dataManager.Datas[0]);
            }

            // Values are added before filters, columns and rows, so that Sorting and ValueFilter
            // indices in setUpManagerPos find their data fields.
            setUpManagerValues(dataManager, cubeAutoShape.Values);
            setUpManagerPos(dataManager, cubeAutoShape.Filters, 
              Jallalin.ZalnoZa.Datastructure.FieldPosition.Filters);
            setUpManagerPos(dataManager, cubeAutoShape.Columns, 
              Jallalin.ZalnoZa.Datastructure.FieldPosition.Columns);
            setUpManagerPos(dataManager, cubeAutoShape.Rows, 
              Jallalin.ZalnoZa.Datastructure.FieldPosition.Rows);

            dataManager.RefreshData();

            // Checks once per second until the manager is idle and the table content has stopped
            // refreshing. If either never happens, the wait does not end.
            while (
                dataManager.Status != Jallalin.ZalnoZa.Datastructure.DataManagerStatus.Idle ||
                dataManager.TableContent.Refreshing
                )
            {
                System.Threading.Thread.Sleep(1000);
            }
            // Give server some time to catch up.
            System.Threading.Thread.Sleep(1000);
        }
    }
}
