/*
 * Exports the active tab's data to PowerPoint as pie charts laid over a map picture, one pie for
 * each member of the column split item. The user picks a target in the list box: a new
 * presentation, an open presentation, or a shape whose text starts with "CUBEMB". A background
 * thread scans PowerPoint to fill that list. On export the table layout is checked,
 * PowerpointExporter places the map, and its success event starts the BackgroundWorker. For each
 * column member, the worker narrows the tab to that member, waits for the map drawer to report the
 * member's point, and adds a sized and coloured pie chart at that point. The tab settings the
 * worker changes are saved first and restored in RunWorkerCompleted, which then closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Gui;
using Jallalin.ZalnoZa.DataView;
using Jallalin.ZalnoZa.Datastructure;
using System.Reflection;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Win32;
using Excel = Microsoft.Office.Interop.Excel;
using Jallalin.ZalnoZa.DataView.Drawing;
using Telerik.WinControls.UI;
using Jallalin.ZalnoZa.Gui.TabElements;
using System.Threading;
using WelleLia.CubeBrowser.Datastructure;

namespace Jallalin.ZalnoZa.Gui.PowerPointEmbeddedMap
{
    /// <summary>
    /// Dialog that drives one embedded-map export; it closes itself once the worker completes or
    /// the map export reports an error.
    /// </summary>
    internal class PowerPointEmbeddedMapForm : Form
    {
        /// <summary>
        /// Only one export run at a time; OnClosing refuses to close the form while this worker is
        /// busy.
        /// </summary>
        private BackgroundWorker backgroundWorker = new BackgroundWorker();

        /// <summary>
        /// Owner that keeps the last chosen presentation in SelectedPPT, so a later opening of this
        /// dialog can preselect it.
        /// </summary>
        private IPowerPointExportable parent;
        private SelectOpenedPPT selectPPTForm;
        /// <summary>
        /// Created by connectToPPT on first use and reused for every later scan and export from
        /// this form.
        /// </summary>
        private Microsoft.Office.Interop.PowerPoint.Application pptApplication;
        private Microsoft.Office.Interop.PowerPoint.Presentation pptPresentation;
        private Microsoft.Office.Interop.PowerPoint.Slide pptSlide;
        private Microsoft.Office.Interop.PowerPoint.Shape pptShape;
        /// <summary>
        /// Bounds of the chosen CUBEMB shape; null makes the worker fall back to a fixed default
        /// area for placing pies.
        /// </summary>
        private RectangleF? pptShapeRectangle;
        /// <summary>
        /// The current* fields hold the tab and palette settings captured at the start of DoWork
        /// and written back in RunWorkerCompleted.
        /// </summary>
        private bool currentDrawText = true;
        private System.Globalization.CultureInfo currentCultureInfo;
        private bool currentColumnTotals = true;
        private bool currentRowTotals = true;
        private bool currentRowGrandTotals = true;
        private bool currentColumnGrandTotals = true;
        /// <summary>
        /// Delay in milliseconds between Office automation steps; it is replaced by the wait box
        /// value before the worker starts.
        /// </summary>
        private int waitMs = -1;
        /// <summary>
        /// Upper bound of the pie scale factor, copied from its numeric box before the worker
        /// starts; the lower bound is fixed at 0.075 in DoWork.
        /// </summary>
        private float maxSizePiesPPT;
        /// <summary>
        /// The column split item's included members before the export, put back in
        /// RunWorkerCompleted after the per-member loop has changed them.
        /// </summary>
        private List<MemberField> includedMembersOriginally;
        /// <summary>
        /// Set by DataDrawer_DataDrawerFinished and polled by the worker loop to learn that the map
        /// for the current member has been drawn.
        /// </summary>
        private bool tabDataRefreshed;
        /// <summary>
        /// Position of the single map point as a fraction of the drawn map bounds, written by the
        /// drawer callback and read by the worker.
        /// </summary>
        private PointF currentSeriePointPosition;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label infoLabel;
        private System.Windows.Forms.ProgressBar loadingProgressBar;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.NumericUpDown waitNumericUpDown;
        private System.Windows.Forms.Label waitLabel;
        private System.Windows.Forms.Button exportButton;
        private System.Windows.Forms.Button selectOnePPTButton;
        private System.Windows.Forms.Button showAllOpenedPPTButton;
        private System.Windows.Forms.Label selectPPTLabel;
        private System.Windows.Forms.ListBox pptPresentationsListBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown maxSizePiesPPTNumericUpDown;

        /// <summary>
        /// Wires the worker's handlers and enables cancellation, so cancelButton_Click can request
        /// a stop.
        /// </summary>
        internal PowerPointEmbeddedMapForm(IPowerPointExportable pSender)
            : base()
        {
            InitializeComponent();

            this.parent = pSender;

            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// Puts the "new presentation" entry at index 0, where
        /// pptPresentationsListBox_SelectedIndexChanged expects it. It then lists the owner's
        /// remembered presentation, if it still answers.
        /// </summary>
        private void PowerPointEmbeddedMap_Shown(object sender, EventArgs e)
        {
            this.pptPresentationsListBox.Items.Add("Add to new presentation");
            this.pptPresentationsListBox.SelectedIndex = 0;
            if (this.parent.SelectedPPT != null)
                try
                {
                    // Reading FullName makes the remembered presentation respond; any exception
                    // from this or the scan clears the owner's stored selection.
                    string pptFullName = ((PresentationHolder)this.parent.SelectedPPT).PPPres.FullName;
                    this.updateListBoxSelectedPPT(((PresentationHolder)this.parent.SelectedPPT).PPPres);
                }
                catch
                {
                    this.parent.SelectedPPT = null;
                }
        }

        /// <summary>
        /// Scans all open presentations on a separate thread. The three buttons stay disabled until
        /// updatePowerPointInfoGUI re-enables them.
        /// </summary>
        private void showAllOpenedPPTButton_Click(object sender, EventArgs e)
        {
            this.showAllOpenedPPTButton.Enabled = false;
            this.selectOnePPTButton.Enabled = false;
            this.exportButton.Enabled = false;
            Thread T = new Thread(new ThreadStart(this.readPowerPointInfo));
            T.Name = "Reading from MSPowerPoint";
            T.Start();
            // The remembered single selection is dropped once the user asks for the full list.
            this.parent.SelectedPPT = null;
        }

        /// <summary>
        /// Allows at most one picker window; a second click only focuses the open one.
        /// </summary>
        private void selectOnePPTButton_Click(object sender, EventArgs e)
        {
            if (this.selectPPTForm == null)
            {
                this.selectPPTForm = new SelectOpenedPPT();
                this.selectPPTForm.formCallbackEvent += new SelectOpenedPPT.formCallbackHandler(this.selectOnePPTButton_callbackMethod);
                this.selectPPTForm.FormClosing += new FormClosingEventHandler(this.selectOnePPTButton_FormClosing);
                this.selectPPTForm.Show();
                this.showAllOpenedPPTButton.Enabled = false;
                this.selectOnePPTButton.Enabled = false;
                this.exportButton.Enabled = false;
            }
            else
                this.selectPPTForm.Focus();
        }

        /// <summary>
        /// Detaching both handlers and clearing the field lets the next click create a fresh picker
        /// and re-enables the buttons.
        /// </summary>
        private void selectOnePPTButton_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.selectPPTForm.formCallbackEvent -= new SelectOpenedPPT.formCallbackHandler(this.selectOnePPTButton_callbackMethod);
            this.selectPPTForm.FormClosing -= new FormClosingEventHandler(this.selectOnePPTButton_FormClosing);
            this.selectPPTForm = null;
            this.showAllOpenedPPTButton.Enabled = true;
            this.selectOnePPTButton.Enabled = true;
            this.exportButton.Enabled = true;
        }

        /// <summary>
        /// Stores whatever the picker returns on the owner. Only a PresentationHolder triggers a
        /// scan of that presentation's shapes, which runs on its own thread.
        /// </summary>
        private void selectOnePPTButton_callbackMethod(object pSelectedValueBack)
        {
            this.parent.SelectedPPT = pSelectedValueBack;
            if (pSelectedValueBack is PresentationHolder)
            {
                Thread updateListBoxSelectedPPT = new Thread(new ParameterizedThreadStart(this.updateListBoxSelectedPPT));
                updateListBoxSelectedPPT.Start(((PresentationHolder)pSelectedValueBack).PPPres);
            }
        }

        /// <summary>
        /// CancelAsync only raises CancellationPending; DoWork polls it between steps and returns
        /// with e.Cancel set.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.backgroundWorker.CancelAsync();
            this.exportButton.Enabled = true;
            this.cancelButton.Enabled = false;
        }

        /// <summary>
        /// Requires exactly one data item, and exactly two column levels, since one level means no
        /// split item was chosen. It also requires at most one row level, whose first label's field
        /// must not have Id 0.
        /// </summary>
        private void exportButton_Click(object sender, EventArgs e)
        {
            if (TabPanel.MainInstance.ActiveTab.Manager.Datas.Count != 1 || TabPanel.MainInstance.ActiveTab.Manager.TableContent.ColDimension.GetLevelCount() < 1 || TabPanel.MainInstance.ActiveTab.Manager.TableContent.ColDimension.GetLevelCount() > 2)
            {
                MessageBox.Show("Exporting embedded maps with more than one geographic entity and/or value items is not supported.", "Feature not supported", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (TabPanel.MainInstance.ActiveTab.Manager.Datas.Count == 1 && TabPanel.MainInstance.ActiveTab.Manager.TableContent.ColDimension.GetLevelCount() == 1)
            {
                MessageBox.Show("You must choose one split item (geographic entity).", "Feature not supported", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (TabPanel.MainInstance.ActiveTab.Manager.TableContent.RowDimension.GetLevelCount() > 1)
            {
                MessageBox.Show("Exporting embedded maps with more than one row item (x-axis) is not supported.", "Feature not supported", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (TabPanel.MainInstance.ActiveTab.Manager.TableContent.RowDimension.GetLevelCount() == 1 && TabPanel.MainInstance.ActiveTab.Manager.TableContent.RowDimension.Labels[0].Field.Id == 0)
            {
                MessageBox.Show("Exporting embedded maps without row items (x-axis) is not supported.", "Feature not supported", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // A failed connection has already shown its message in connectToPPT, so the export
            // just stops.
            if (this.pptApplication == null)
                if (!this.connectToPPT())
                    return;

            this.pptApplication.Visible = Microsoft.Office.Core.MsoTriState.msoTrue;
            // A null presentation or slide here means the "new presentation" entry or a plain
            // presentation was selected. A new presentation and a blank slide at position 1 are
            // created as needed.
            if (this.pptPresentation == null)
                this.pptPresentation = this.pptApplication.Presentations.Add(Microsoft.Office.Core.MsoTriState.msoTrue);
            if (this.pptSlide == null)
                this.pptSlide = this.pptPresentation.Slides.Add(1, Microsoft.Office.Interop.PowerPoint.PpSlideLayout.ppLayoutBlank);

            // The pie loop does not start here; it starts only when the exporter raises its
            // success event.
            PowerpointExporter powerpointExporter = new PowerpointExporter(TabPanel.MainInstance.MapView);
            powerpointExporter.PowerPointMapExportFinishedSuccessfully += new PowerpointExporter.PowerPointMapExportFinishedSuccessfullyDelegate(this.exporter_PowerPointMapExportFinished);
            powerpointExporter.PowerPointMapExportWithErrorFinished += new PowerpointExporter.PowerPointMapExportFinishedWithErrorDelegate(this.exporter_PowerPointMapExportWithErrorFinished);
            powerpointExporter.ExportEmbeddedMap(this.pptApplication, this.pptPresentation, this.pptSlide, this.pptShape);
        }

        /// <summary>
        /// Closing is queued with BeginInvoke so it runs on the form's thread after the message box
        /// is handled.
        /// </summary>
        private void exporter_PowerPointMapExportWithErrorFinished()
        {
            this.BeginInvoke(new closeFormDelegate(this.closeForm));
            MessageBox.Show("An unexpected error occurred while exporting the map (as an image). Please make sure that you do not close MSPowerPoint instances while Cube Browser is exporting data.", "Unexpected error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Copies the numeric box values into fields first, because DoWork reads only the fields.
        /// The button states are then switched through BeginInvoke.
        /// </summary>
        private void exporter_PowerPointMapExportFinished()
        {
            this.waitMs = (int)this.waitNumericUpDown.Value;
            this.maxSizePiesPPT = (float)this.maxSizePiesPPTNumericUpDown.Value;
            this.backgroundWorker.RunWorkerAsync();
            this.exportButton.BeginInvoke(new setEnabledInControlDelegate(this.setEnabledInControl), this.exportButton, false);
            this.cancelButton.BeginInvoke(new setEnabledInControlDelegate(this.setEnabledInControl), this.cancelButton, true);
        }

        /// <summary>
        /// Reacts only to a map result with exactly one point on screen. It turns that point into
        /// fractions of the display bounds and sets tabDataRefreshed for the waiting worker.
        /// </summary>
        private void DataDrawer_DataDrawerFinished(DataDrawerResult result, ExportSettings exportSettings, TabBase tab)
        {
            if (result is MapDrawerResultGui)
            {
                MapDrawerResultGui mapDrawerResult = (MapDrawerResultGui)result;
                if (mapDrawerResult.MapPointsInScreen.Count == 1)
                {
                    PointF center = mapDrawerResult.MapPointsInScreen[0];
                    // Example: bounds X=50, Y=0, Width=250, Height=200 and a point at (150,100)
                    // give ((150-50)/(250-50), (100-0)/(200-0)) = (0.5, 0.5).
                    this.currentSeriePointPosition = new PointF((center.X - mapDrawerResult.DisplayBounds.X) / (mapDrawerResult.DisplayBounds.Width - mapDrawerResult.DisplayBounds.X), (center.Y - mapDrawerResult.DisplayBounds.Y) / (mapDrawerResult.DisplayBounds.Height - mapDrawerResult.DisplayBounds.Y));
                    this.tabDataRefreshed = true;
                }
            }
        }

        /// <summary>
        /// Runs in three phases: it reads pie sizes from a totals row, strips totals and text from
        /// the table, and then builds one chart for each leaf column member. Every wait loop checks
        /// CancellationPending, so Cancel takes effect within about 10 ms of a wait.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                this.currentDrawText = TabPanel.MainInstance.ActiveChartConfiguration.Palette.DrawText;
                this.currentColumnTotals = TabPanel.MainInstance.ActiveTab.Manager.TableContent.ShowSubTotalsCols;
                this.currentRowTotals = TabPanel.MainInstance.ActiveTab.Manager.TableContent.ShowSubTotalsRows;
                this.currentColumnGrandTotals = TabPanel.MainInstance.ActiveTab.Manager.TableContent.ShowTotalsCols;
                this.currentRowGrandTotals = TabPanel.MainInstance.ActiveTab.Manager.TableContent.ShowTotalsRows;
                this.currentCultureInfo = Thread.CurrentThread.CurrentCulture;

                SplitItem colSplitItem = TabPanel.MainInstance.ActiveTab.Manager.TableContent.ColDimension.Labels[0].Field;
                // The loop below replaces the included members again and again, so the starting
                // set is kept for RunWorkerCompleted.
                this.includedMembersOriginally = colSplitItem.IncludedMembers;
                this.loadingProgressBar.BeginInvoke(new updateProgressBarDelegate(this.updateProgressBar), 5);

                // With column totals off and row grand totals on, the last leaf row member is the
                // totals row whose cells give one value per column member.
                TabPanel.MainInstance.ActiveTab.Manager.TableContent.ShowTotalsCols = false;
                TabPanel.MainInstance.ActiveTab.Manager.TableContent.ShowTotalsRows = true;
                TabPanel.MainInstance.ActiveTab.Manager.TableContent.RefreshTable();
                // RefreshTable completes in the background; the worker polls Refreshing every 10
                // ms.
                while (TabPanel.MainInstance.ActiveTab.Manager.TableContent.Refreshing)
                {
                    Thread.Sleep(10);
                    if ((sender as BackgroundWorker).CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                List<TableViewDataCell> rowCells = TabPanel.MainInstance.ActiveTab.Manager.TableContent.LeafRowMembers[TabPanel.MainInstance.ActiveTab.Manager.TableContent.LeafRowMembers.Count - 1].Cells;
                List<float> rowSerieRelativeSizes = new List<float>();
                // Example: cell values 20, 50 and 100 give maxValue 100 and relative sizes 0.2,
                // 0.5 and 1.0.
                float maxValue = -1.0f;
                for (int i = 0; i < rowCells.Count; i++)
                {
                    rowSerieRelativeSizes.Add(rowCells[i].Value);
                    if (rowCells[i].Value > maxValue)
                        maxValue = rowCells[i].Value;
                }
                // We normalize all input data between [0,1]
                for (int i = 0; i < rowSerieRelativeSizes.Count; i++)
                {
                    rowSerieRelativeSizes[i] = rowSerieRelativeSizes[i] / maxValue;
                }
                // We let pies have a size between [0 + 0.075,1.0]
                float minSizePiesPPT = 0.075f;
                // This local copies the field. The numeric box allows 0.1 to 0.5, with a default
                // of 0.3.
                float maxSizePiesPPT = this.maxSizePiesPPT;
                for (int i = 0; i < rowSerieRelativeSizes.Count; i++)
                {
                    // Maps [0,1] linearly onto [0.075, max]. With max 0.3, a size of 0.2 becomes
                    // 0.225*0.2+0.075 = 0.12, and 1.0 becomes 0.3.
                    rowSerieRelativeSizes[i] = (maxSizePiesPPT - minSizePiesPPT) * rowSerieRelativeSizes[i] + minSizePiesPPT;
                }

                // These settings make the refreshed table hold only leaf data with no totals and
                // no drawn text, which is the shape the embedded chart data is built from.
                TabPanel.MainInstance.ActiveChartConfiguration.Palette.DrawText = false;
                TabPanel.MainInstance.ActiveTab.Manager.TableContent.ShowSubTotalsCols = false;
                TabPanel.MainInstance.ActiveTab.Manager.TableContent.ShowSubTotalsRows = false;
                TabPanel.MainInstance.ActiveTab.Manager.TableContent.ShowTotalsCols = false;
                TabPanel.MainInstance.ActiveTab.Manager.TableContent.ShowTotalsRows = false;
                TabPanel.MainInstance.ActiveTab.Manager.TableContent.DrawingToEmbeddedChartExport = true;
                TabPanel.MainInstance.ActiveTab.Manager.TableContent.RefreshTable();
                // Only the worker thread's culture is switched here; RunWorkerCompleted restores
                // the saved culture.
                Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                while (TabPanel.MainInstance.ActiveTab.Manager.TableContent.Refreshing)
                {
                    Thread.Sleep(10);
                    if ((sender as BackgroundWorker).CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                }

                if ((sender as BackgroundWorker).CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                // One entry for each leaf column member. The loop pairs entry index with
                // rowSerieRelativeSizes[index], so both lists are read in the same position order.
                List<MemberItem> includedItems = new List<MemberItem>();
                foreach (TableViewMember member in TabPanel.MainInstance.ActiveTab.Manager.TableContent.LeafColMembers)
                    includedItems.Add(member.Member.Parent);

                // Export output cube (data) as a pie chart embedded map (image)
                for (int index = 0; index < includedItems.Count; index++)
                {
                    // Narrows the split item to one member. The refresh must then finish and the
                    // drawer must report, through tabDataRefreshed, before the member's point is
                    // used.
                    colSplitItem.ExcludeAll();
                    colSplitItem.IncludeMember(includedItems[index].MemberField);
                    // Cleared before RefreshData so that a true value from an earlier member
                    // cannot end the wait early.
                    this.tabDataRefreshed = false;
                    TabPanel.MainInstance.ActiveTab.RefreshData();
                    while ((TabPanel.MainInstance.ActiveTab.Manager.Status == DataManagerStatus.Loading) || !this.tabDataRefreshed)
                    {
                        if ((sender as BackgroundWorker).CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }
                        Thread.Sleep(10);
                    }
                    this.tabDataRefreshed = false;

                    if ((sender as BackgroundWorker).CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }

                    // Without a CUBEMB shape, the map area is taken as left 85, top 70, width 550
                    // and height 400 points.
                    float left = this.pptShapeRectangle != null ? this.pptShapeRectangle.Value.Left : 85.0f;
                    float top = this.pptShapeRectangle != null ? this.pptShapeRectangle.Value.Top : 70.0f;
                    float width = this.pptShapeRectangle != null ? this.pptShapeRectangle.Value.Width : 550.0f;
                    float height = this.pptShapeRectangle != null ? this.pptShapeRectangle.Value.Height : 400.0f;
                    // X spans the whole width; Y starts 10% down and spans 80% of the height. With
                    // the defaults and the point (0.5, 0.5): x = 85+0.5*550 = 360, y =
                    // 70+400*0.2/2+0.5*400*0.8 = 250.
                    PointF center = new PointF(left + currentSeriePointPosition.X * width, top + height * 0.20f / 2.0f + currentSeriePointPosition.Y * height * 0.80f);
                    // A member whose point falls outside the slide gets no chart, but the progress
                    // bar still advances for it.
                    if ((center.X >= 0.0) && (center.Y >= 0.0) && (center.X <= this.pptSlide.CustomLayout.Width) && (center.Y <= this.pptSlide.CustomLayout.Height))
                    {
                        // AddChart creates a chart backed by an embedded Excel workbook, whose
                        // first sheet holds a table named "Table1" with sample data.
                        Microsoft.Office.Interop.PowerPoint.Shape outputCubeShapeAsPieChart = this.pptSlide.Shapes.AddChart(Microsoft.Office.Core.XlChartType.xlPie);
                        Excel.Workbook embeddedChartWorkbook = (Excel.Workbook)outputCubeShapeAsPieChart.Chart.ChartData.Workbook;
                        Excel.Worksheet embeddedChartWorkSheet = (Excel.Worksheet)embeddedChartWorkbook.Worksheets[1];
                        // Clears the sample data, then shrinks Table1 to (column levels + 2) rows
                        // by 2 columns. With two column levels that is A1:B4.
                        embeddedChartWorkSheet.Cells.Range["B1", "G1"].Clear();
                        embeddedChartWorkSheet.Cells.Range["A2", "G15"].Clear();
                        Excel.Range embeddedChartRange = embeddedChartWorkSheet.Cells.Range[embeddedChartWorkSheet.Cells[1, 1], embeddedChartWorkSheet.Cells[TabPanel.MainInstance.ActiveTab.Manager.TableContent.ColDimension.GetLevelCount() + 2, 2]];
                        embeddedChartWorkSheet.ListObjects["Table1"].Resize(embeddedChartRange);

                        // The info table goes on a new sheet inserted after the chart's data
                        // sheet.
                        Excel.Worksheet infoTableWorksheet = (Excel.Worksheet)embeddedChartWorkbook.Worksheets.Add(Type.Missing, embeddedChartWorkSheet);

                        int startX = 0;
                        int startY = 0;
                        // ColDimension's index count minus one is the last column index. Above
                        // 255, DoWork returns without setting e.Cancel, which ends the run for all
                        // remaining members.
                        int endX = TabPanel.MainInstance.ActiveTab.Manager.TableContent.ColDimension.GetIndexCount() - 1;
                        if (endX > 255)
                        {
                            MessageBox.Show("MS Excel does not support more than 255 data series.", "MS Excel limitation", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        int endY = TabPanel.MainInstance.ActiveTab.Manager.TableContent.RowDimension.GetIndexCount() - 1;
                        // Invoke runs exportData on the form's thread and blocks the worker until
                        // the table and info sheet are written.
                        this.Invoke(new exportDataDelegate(this.exportData), embeddedChartWorkSheet, infoTableWorksheet, startX, startY, endX, endY);
                        if ((sender as BackgroundWorker).CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }

                        try
                        {
                            // Any failure to rename either sheet is ignored, and the default names
                            // are kept.
                            infoTableWorksheet.Name = "InfoTable";
                            embeddedChartWorkSheet.Name = TabPanel.MainInstance.ActiveTab.Session.Name == null || TabPanel.MainInstance.ActiveTab.Session.Name.Trim() == string.Empty ? "Data" : TabPanel.MainInstance.ActiveTab.Session.Name;
                        }
                        catch { }

                        // Removes the header rows above the data so that one header row remains.
                        // Row levelCount+1 goes first, then row 2 once for each column level above
                        // the first.
                        embeddedChartWorkSheet.Select(Type.Missing);
                        ((Excel.Range)embeddedChartWorkSheet.Rows[TabPanel.MainInstance.ActiveTab.Manager.TableContent.ColDimension.GetLevelCount() + 1, System.Reflection.Missing.Value]).Delete(Excel.XlDeleteShiftDirection.xlShiftUp);
                        // With startY 0 this is 1 + column levels + endY. Example: two levels and
                        // endY 4 give 7, and the single pass of the loop lowers it to 6.
                        int endRow = 1 + TabPanel.MainInstance.ActiveTab.Manager.TableContent.ColDimension.GetLevelCount() + endY + 1 - startY - 1;
                        for (int rowIndex = 2; rowIndex <= TabPanel.MainInstance.ActiveTab.Manager.TableContent.ColDimension.GetLevelCount(); rowIndex++)
                        {
                            ((Excel.Range)embeddedChartWorkSheet.Rows[2, System.Reflection.Missing.Value]).Delete(Excel.XlDeleteShiftDirection.xlShiftUp);
                            endRow--;
                        }

                        // Table1 is resized first to 2x2 and then to its full size, with pauses
                        // between steps. With the default 100 ms each longer pause is 800 ms.
                        Thread.Sleep(this.waitMs);

                        embeddedChartRange = embeddedChartWorkSheet.Cells.Range[embeddedChartWorkSheet.Cells[1, 1], embeddedChartWorkSheet.Cells[2, 2]];
                        embeddedChartWorkSheet.ListObjects["Table1"].Resize(embeddedChartRange);

                        Thread.Sleep(8 * this.waitMs);

                        // The column count is 1 + row levels + endX when startX is 0; for example,
                        // one row level and endX 3 give 5 columns.
                        embeddedChartRange = embeddedChartWorkSheet.Cells.Range[embeddedChartWorkSheet.Cells[1, 1], embeddedChartWorkSheet.Cells[endRow, 1 + TabPanel.MainInstance.ActiveTab.Manager.TableContent.RowDimension.GetLevelCount() + endX + 1 - startX - 1]];
                        embeddedChartWorkSheet.ListObjects["Table1"].Resize(embeddedChartRange);

                        Thread.Sleep(8 * this.waitMs);

                        if ((sender as BackgroundWorker).CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }

                        // Passes this member's pie scale factor and slide position, so the list
                        // order must match includedItems.
                        this.formatEmbeddedChart(sender, e, embeddedChartRange, outputCubeShapeAsPieChart, rowSerieRelativeSizes[index], center);

                        try
                        {
                            // The embedded workbook is closed after formatting; a failure to close
                            // is ignored.
                            embeddedChartWorkbook.Close();
                        }
                        catch { }
                    }
                    if ((sender as BackgroundWorker).CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    // Progress runs from 5 to 95. Example: with four members the first step gives
                    // 5+Math.Round(22.5) = 5+22 = 27, because Math.Round rounds halves to even,
                    // and the last gives 95.
                    this.loadingProgressBar.BeginInvoke(new updateProgressBarDelegate(this.updateProgressBar), 5 + (int)Math.Round(((index + 1.0f) / includedItems.Count) * 90.0f));
                }
            }
            catch
            {
                // Any exception in the run ends it with this message; RunWorkerCompleted still
                // restores the tab settings afterwards.
                MessageBox.Show("An unexpected error occurred. Please make sure that you do not close neither MSPowerPoint nor MSExcel instances while Cube Browser is exporting data.", "Unexpected error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs after a normal finish, a cancel or an error. It restores the split item members,
        /// culture, palette text, the four totals flags and the export drawing mode. It then
        /// refreshes the tab, resets the progress bar and closes the form.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            SplitItem colSplitItem = TabPanel.MainInstance.ActiveTab.Manager.TableContent.ColDimension.Labels[0].Field;
            colSplitItem.ExcludeAll();
            for (int index = 0; index < this.includedMembersOriginally.Count; index++)
                colSplitItem.IncludeMember(this.includedMembersOriginally[index]);

            // If no culture was saved, the current one is kept.
            Thread.CurrentThread.CurrentCulture = this.currentCultureInfo ?? Thread.CurrentThread.CurrentCulture;
            TabPanel.MainInstance.ActiveChartConfiguration.Palette.DrawText = this.currentDrawText;
            TabPanel.MainInstance.ActiveTab.Manager.TableContent.ShowSubTotalsCols = this.currentColumnTotals;
            TabPanel.MainInstance.ActiveTab.Manager.TableContent.ShowSubTotalsRows = this.currentRowTotals;
            TabPanel.MainInstance.ActiveTab.Manager.TableContent.ShowTotalsCols = this.currentColumnGrandTotals;
            TabPanel.MainInstance.ActiveTab.Manager.TableContent.ShowTotalsRows = this.currentRowGrandTotals;
            TabPanel.MainInstance.ActiveTab.Manager.TableContent.DrawingToEmbeddedChartExport = false;
            TabPanel.MainInstance.ActiveTab.RefreshData();
            this.loadingProgressBar.BeginInvoke(new updateProgressBarDelegate(this.updateProgressBar), 0);
            this.BeginInvoke(new closeFormDelegate(this.closeForm));
        }

        /// <summary>
        /// Each choice resets what exportButton_Click will create. Index 0 clears everything, so a
        /// new presentation and slide are made. A presentation keeps only itself, so a new slide is
        /// added. A CUBEMB shape sets the slide, the shape and the area where pies are placed.
        /// </summary>
        private void pptPresentationsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.pptPresentationsListBox.SelectedIndex == 0)
            {
                this.pptPresentation = null;
                this.pptSlide = null;
                this.pptShape = null;
                this.pptShapeRectangle = null;
            }
            else if (this.pptPresentationsListBox.SelectedItem is PresentationHolder)
            {
                this.pptPresentation = ((PresentationHolder)this.pptPresentationsListBox.SelectedItem).PPPres;
                this.pptSlide = null;
                this.pptShape = null;
                this.pptShapeRectangle = null;
            }
            else if (this.pptPresentationsListBox.SelectedItem is ShapeHolder)
            {
                this.pptPresentation = ((ShapeHolder)this.pptPresentationsListBox.SelectedItem).PPPres;
                this.pptSlide = ((ShapeHolder)this.pptPresentationsListBox.SelectedItem).Slide;
                this.pptShape = ((ShapeHolder)this.pptPresentationsListBox.SelectedItem).Shape;
                this.pptShapeRectangle = new RectangleF(pptShape.Left, pptShape.Top, pptShape.Width, pptShape.Height);
            }
        }

        /// <summary>
        /// While the worker runs, closing is cancelled so the tab settings are always restored
        /// before the form goes away.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (this.backgroundWorker.IsBusy)
            {
                e.Cancel = true;
                MessageBox.Show("Action not allowed until export is completely finished.", "Action not allowed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
                base.OnClosing(e);
        }

        /// <summary>
        /// Takes object so it can also serve as a ParameterizedThreadStart target.
        /// updatePowerPointInfoGUI marshals to the form thread itself, so this runs on any thread.
        /// </summary>
        private void updateListBoxSelectedPPT(object pPresentation)
        {
            List<object> pptItems = new List<object>();
            this.lookForCUBEMB(ref pptItems, (Microsoft.Office.Interop.PowerPoint.Presentation)pPresentation);
            this.updatePowerPointInfoGUI(pptItems);
        }

        /// <summary>
        /// These delegates type the BeginInvoke and Invoke calls that move work from worker threads
        /// to the form thread.
        /// </summary>
        private delegate void updatePowerPointInfoGUIDelegate(List<object> pListItems);
        private delegate void updateProgressBarDelegate(int pProgress);
        private delegate void setEnabledInControlDelegate(Control control, bool enabled);
        private delegate void closeFormDelegate();
        private delegate void exportEmbeddedMapDelegate();
        private delegate void exportDataDelegate(Excel.Worksheet embeddedChartWorkSheet, Excel.Worksheet infoTableWorksheet, int startX, int startY, int endX, int endY);

        /// <summary>
        /// Runs on its own thread. Presentations are listed only when PowerPoint has an open
        /// window, and a presentation that fails to load adds an error text entry. Passing null to
        /// the GUI marks a failure to reach PowerPoint.
        /// </summary>
        private void readPowerPointInfo()
        {
            List<object> pptItems = new List<object>();
            try
            {
                if (this.pptApplication == null && !this.connectToPPT())
                    return;
                if (this.pptApplication != null && this.pptApplication.Windows.Count > 0)
                {
                    foreach (Microsoft.Office.Interop.PowerPoint.Presentation pPresentation in this.pptApplication.Presentations)
                    {
                        try
                        {
                            // Reading Name makes a failing presentation throw before any of its
                            // entries are added.
                            string presentationName = pPresentation.Name;
                            this.lookForCUBEMB(ref pptItems, pPresentation);
                        }
                        catch
                        {
                            pptItems.Add("(Error loading presentation)");
                        }
                    }
                }
                this.updatePowerPointInfoGUI(pptItems);
            }
            catch
            {
                this.updatePowerPointInfoGUI(null);
            }
        }

        /// <summary>
        /// Adds the presentation, then every shape whose text starts with "CUBEMB". Shapes with an
        /// empty ConnectID are listed and indexed by Name. Shapes with a ConnectID are attached to
        /// the already-seen shape of the same Name, and are dropped if none was seen.
        /// </summary>
        private void lookForCUBEMB(ref List<object> pListItems, Microsoft.Office.Interop.PowerPoint.Presentation pPresentation)
        {
            pListItems.Add(new PresentationHolder(pPresentation));
            SortedList<string, ShapeHolder> subShapes = new SortedList<string, ShapeHolder>();

            foreach (Slide pPPTSlide in pPresentation.Slides)
            {
                foreach (Microsoft.Office.Interop.PowerPoint.Shape pPPTShape in pPPTSlide.Shapes)
                {
                    try
                    {
                        // Shapes without text throw here and are skipped. A duplicate Name or
                        // ConnectID makes the Add call throw, so that shape is skipped as well.
                        if (pPPTShape.TextFrame.TextRange.Text.StartsWith("CUBEMB"))
                        {
                            ShapeHolder shapeHolder = new ShapeHolder(pPPTShape, pPPTSlide, pPresentation);
                            if (shapeHolder.ConnectID == null || shapeHolder.ConnectID == "")
                            {
                                subShapes.Add(shapeHolder.Name, shapeHolder);
                                pListItems.Add(shapeHolder);
                            }
                            else if (subShapes.ContainsKey(shapeHolder.Name))
                            {
                                subShapes[shapeHolder.Name].SubShapes.Add(shapeHolder.ConnectID, shapeHolder);
                            }
                        }
                    }
                    catch
                    {
                        //pass (when no text)
                    }
                }
            }
        }

        /// <summary>
        /// Calls from other threads are re-posted with BeginInvoke. On the form thread it either
        /// reports failure and disables the buttons, or replaces every list entry after index 0 and
        /// selects the new-presentation entry again.
        /// </summary>
        private void updatePowerPointInfoGUI(List<object> pListItems)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new updatePowerPointInfoGUIDelegate(this.updatePowerPointInfoGUI), pListItems);
                return;
            }

            this.showAllOpenedPPTButton.Enabled = true;
            this.selectOnePPTButton.Enabled = true;
            this.exportButton.Enabled = true;

            if (pListItems == null)
            {
                MessageBox.Show("You need Microsoft Powerpoint 2007 to use this feature.");
                this.showAllOpenedPPTButton.Enabled = false;
                this.selectOnePPTButton.Enabled = false;
                this.exportButton.Enabled = false;
                return;
            }
            while (pptPresentationsListBox.Items.Count > 1)
                pptPresentationsListBox.Items.RemoveAt(1);
            foreach (object pItem in pListItems)
            {
                pptPresentationsListBox.Items.Add(pItem);
            }
            pptPresentationsListBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Each call starts a new PowerPoint application object. On failure it shows a message and
        /// writes the exception to OfficeLog.txt in the startup folder, overwriting the file, then
        /// returns false.
        /// </summary>
        private bool connectToPPT()
        {
            try
            { 
                // Try to connect with a new PowerPoint
                this.pptApplication = new Microsoft.Office.Interop.PowerPoint.Application();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("You need Microsoft Powerpoint 2007 or higher to use this feature.");
                System.IO.StreamWriter sw = null;
                try
                {
                    sw = new System.IO.StreamWriter(System.Windows.Forms.Application.StartupPath + @"\OfficeLog.txt", false);
                    sw.WriteLine(ex.ToString());
                }
                finally
                {
                    if (sw != null)
                        sw.Close();
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Values passed in are 0 and 5 to 95, within the bar's default 0 to 100 range.
        /// </summary>
        private void updateProgressBar(int pProgress)
        {
            this.loadingProgressBar.Value = pProgress;
        }

        private void setEnabledInControl(Control control, bool enabled)
        {
            control.Enabled = enabled;
        }

        private void closeForm()
        {
            this.Close();
        }

        /// <summary>
        /// Runs on the form thread through Invoke and switches that thread's culture to en-US. It
        /// writes the table in flat format from cell (1,1) within the given index bounds, and the
        /// info table from cell (2,2).
        /// </summary>
        private void exportData(Excel.Worksheet embeddedChartWorkSheet, Excel.Worksheet infoTableWorksheet, int startX, int startY, int endX, int endY)
        {
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            ExcelExporter exporter = new ExcelExporter();
            exporter.SelectedExportMethod = ExcelExporter.ExportMethod.FlatFormat;
            int maxCol, maxRow;
            exporter.WriteTable(TabPanel.MainInstance.ActiveTab.Manager.TableContent, embeddedChartWorkSheet, 1, 1, out maxCol, out maxRow, false, false, false, null, TabPanel.MainInstance.ActiveTab, startX, startY, endX, endY, true, true, true);
            exporter.WriteInfoTable(infoTableWorksheet, TabPanel.MainInstance.ActiveTab.Manager, 2, 2);
        }

        /// <summary>
        /// Applies the chart formatting in waitMs-spaced steps: font, one palette colour per data
        /// row, black series outlines, no legend or title. It then scales the chart by factorSize
        /// and centres it on center.
        /// </summary>
        private void formatEmbeddedChart(object sender, DoWorkEventArgs e, Excel.Range embeddedChartRange, Microsoft.Office.Interop.PowerPoint.Shape shape, float factorSize, PointF center)
        {
            Thread.Sleep(this.waitMs);

            shape.Chart.ChartArea.Font.Size = 10.0f;
            shape.Chart.ChartArea.Font.Name = "Arial";

            Thread.Sleep(this.waitMs);

            // Row 1 is the header, so data row y maps to chart point y-1 and palette index y-2.
            for (int y = 2; y <= embeddedChartRange.Rows.Count; y++)
            {
                Excel.Range rangeItem = (Excel.Range)embeddedChartRange[y, 1];
                PatternInfo patternInfo = Jallalin.ZalnoZa.Datastructure.CubeStructure.Structure.GetPatternInfo(new Jallalin.ZalnoZa.Datastructure.MemberField(rangeItem.Value2.ToString(), 0));
                if (!patternInfo.InfoExists)
                {
                    try
                    { //This can be in range 1-6 because of memberfields
                        string cellText = rangeItem.Value2.ToString();
                        // Fallback for labels carrying a bracketed suffix. "North (12)" is cut
                        // before " (" to "North". A label without '(' makes Substring throw, and
                        // the first lookup result is kept.
                        patternInfo = Jallalin.ZalnoZa.Datastructure.CubeStructure.Structure.GetPatternInfo(new Jallalin.ZalnoZa.Datastructure.MemberField(cellText.Substring(0, cellText.IndexOf('(') - 1), 0));
                    }
                    catch
                    {

                    }
                }
                Brush brushColorArea = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Palette.GetBrush(patternInfo, y - 2, embeddedChartRange.Columns.Count);
                // Alpha 178 of 255 makes the fill partly transparent. The value is packed with red
                // in the low byte, as Office RGB expects; for example, red 255 and alpha 178 give
                // 0xB20000FF.
                Color colorSerie = new SolidBrush(Color.FromArgb(178, ((SolidBrush)brushColorArea).Color)).Color;
                ((Microsoft.Office.Interop.PowerPoint.Point)((Microsoft.Office.Interop.PowerPoint.Series)shape.Chart.SeriesCollection(1)).Points(y - 1)).Format.Fill.ForeColor.RGB = (colorSerie.A << 24) | (colorSerie.B << 16) | (colorSerie.G << 8) | colorSerie.R;
            }

            Thread.Sleep(this.waitMs);

            for (int i = 1; i <= ((Microsoft.Office.Interop.PowerPoint.SeriesCollection)shape.Chart.SeriesCollection(Type.Missing)).Count; i++)
            {
                ((Microsoft.Office.Interop.PowerPoint.Series)shape.Chart.SeriesCollection(i)).Format.Line.Visible = Microsoft.Office.Core.MsoTriState.msoTrue;
                ((Microsoft.Office.Interop.PowerPoint.Series)shape.Chart.SeriesCollection(i)).Format.Line.ForeColor.RGB = 0;
            }

            Thread.Sleep(this.waitMs);

            shape.Chart.HasLegend = false;

            Thread.Sleep(this.waitMs);

            shape.Chart.HasTitle = false;

            Thread.Sleep(this.waitMs);

            // msoFalse scales from the chart's current size. A factor of 0.3 shrinks it to 30%,
            // keeping the top-left corner before it is recentred.
            shape.ScaleWidth(factorSize, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoScaleFrom.msoScaleFromTopLeft);
            shape.ScaleHeight(factorSize, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoScaleFrom.msoScaleFromTopLeft);

            Thread.Sleep(this.waitMs);

            // Recentring after scaling puts the pie's middle on the map point computed in DoWork.
            shape.Left = center.X - shape.Width / 2.0f;
            shape.Top = center.Y - shape.Height / 2.0f;
        }

        /// <summary>
        /// Releases the designer components before the base form's own disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The wait box ranges from 0 to 1000 ms in steps of 10, defaulting to 100. The pie size
        /// box ranges from 0.1 to 0.5 in steps of 0.05, defaulting to 0.3, given as decimal bits
        /// with scale 1 or 2.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PowerPointEmbeddedMapForm));
            this.infoLabel = new System.Windows.Forms.Label();
            this.loadingProgressBar = new System.Windows.Forms.ProgressBar();
            this.cancelButton = new System.Windows.Forms.Button();
            this.waitNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.waitLabel = new System.Windows.Forms.Label();
            this.exportButton = new System.Windows.Forms.Button();
            this.selectOnePPTButton = new System.Windows.Forms.Button();
            this.showAllOpenedPPTButton = new System.Windows.Forms.Button();
            this.selectPPTLabel = new System.Windows.Forms.Label();
            this.pptPresentationsListBox = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.maxSizePiesPPTNumericUpDown = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.waitNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxSizePiesPPTNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // infoLabel
            // 
            this.infoLabel.Location = new System.Drawing.Point(360, 26);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(374, 154);
            this.infoLabel.TabIndex = 38;
            this.infoLabel.Text = resources.GetString("infoLabel.Text");
            // 
            // loadingProgressBar
            // 
            this.loadingProgressBar.Location = new System.Drawing.Point(530, 345);
            this.loadingProgressBar.Name = "loadingProgressBar";
            this.loadingProgressBar.Size = new System.Drawing.Size(198, 20);
            this.loadingProgressBar.TabIndex = 37;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cancelButton.Enabled = false;
            this.cancelButton.Location = new System.Drawing.Point(530, 371);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(96, 25);
            this.cancelButton.TabIndex = 36;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // waitNumericUpDown
            // 
            this.waitNumericUpDown.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.waitNumericUpDown.Location = new System.Drawing.Point(523, 203);
            this.waitNumericUpDown.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.waitNumericUpDown.Name = "waitNumericUpDown";
            this.waitNumericUpDown.Size = new System.Drawing.Size(59, 20);
            this.waitNumericUpDown.TabIndex = 35;
            this.waitNumericUpDown.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // waitLabel
            // 
            this.waitLabel.AutoSize = true;
            this.waitLabel.Location = new System.Drawing.Point(360, 205);
            this.waitLabel.Name = "waitLabel";
            this.waitLabel.Size = new System.Drawing.Size(76, 13);
            this.waitLabel.TabIndex = 34;
            this.waitLabel.Text = "Wait time (ms):";
            // 
            // exportButton
            // 
            this.exportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.exportButton.Location = new System.Drawing.Point(632, 371);
            this.exportButton.Name = "exportButton";
            this.exportButton.Size = new System.Drawing.Size(96, 25);
            this.exportButton.TabIndex = 33;
            this.exportButton.Text = "Export";
            this.exportButton.UseVisualStyleBackColor = true;
            this.exportButton.Click += new System.EventHandler(this.exportButton_Click);
            // 
            // selectOnePPTButton
            // 
            this.selectOnePPTButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.selectOnePPTButton.Location = new System.Drawing.Point(184, 356);
            this.selectOnePPTButton.Name = "selectOnePPTButton";
            this.selectOnePPTButton.Size = new System.Drawing.Size(170, 37);
            this.selectOnePPTButton.TabIndex = 32;
            this.selectOnePPTButton.Text = "Select one opened PowerPoint document";
            this.selectOnePPTButton.UseVisualStyleBackColor = true;
            this.selectOnePPTButton.Click += new System.EventHandler(this.selectOnePPTButton_Click);
            // 
            // showAllOpenedPPTButton
            // 
            this.showAllOpenedPPTButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.showAllOpenedPPTButton.Location = new System.Drawing.Point(12, 356);
            this.showAllOpenedPPTButton.Name = "showAllOpenedPPTButton";
            this.showAllOpenedPPTButton.Size = new System.Drawing.Size(170, 37);
            this.showAllOpenedPPTButton.TabIndex = 31;
            this.showAllOpenedPPTButton.Text = "Show all opened PowerPoint documents";
            this.showAllOpenedPPTButton.UseVisualStyleBackColor = true;
            this.showAllOpenedPPTButton.Click += new System.EventHandler(this.showAllOpenedPPTButton_Click);
            // 
            // selectPPTLabel
            // 
            this.selectPPTLabel.AutoSize = true;
            this.selectPPTLabel.Location = new System.Drawing.Point(12, 10);
            this.selectPPTLabel.Name = "selectPPTLabel";
            this.selectPPTLabel.Size = new System.Drawing.Size(211, 13);
            this.selectPPTLabel.TabIndex = 30;
            this.selectPPTLabel.Text = "Select target presentation or CUBEMB-box:";
            // 
            // pptPresentationsListBox
            // 
            this.pptPresentationsListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.pptPresentationsListBox.FormattingEnabled = true;
            this.pptPresentationsListBox.Location = new System.Drawing.Point(12, 26);
            this.pptPresentationsListBox.Name = "pptPresentationsListBox";
            this.pptPresentationsListBox.Size = new System.Drawing.Size(342, 316);
            this.pptPresentationsListBox.TabIndex = 29;
            this.pptPresentationsListBox.SelectedIndexChanged += new System.EventHandler(this.pptPresentationsListBox_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(360, 229);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(157, 13);
            this.label1.TabIndex = 39;
            this.label1.Text = "Max size pies in MSPowerPoint:";
            // 
            // maxSizePiesPPTNumericUpDown
            // 
            this.maxSizePiesPPTNumericUpDown.DecimalPlaces = 2;
            this.maxSizePiesPPTNumericUpDown.Increment = new decimal(new int[] { 5, 0, 0, 131072 });
            this.maxSizePiesPPTNumericUpDown.Location = new System.Drawing.Point(523, 227);
            this.maxSizePiesPPTNumericUpDown.Maximum = new decimal(new int[] { 5, 0, 0, 65536 });
            this.maxSizePiesPPTNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            this.maxSizePiesPPTNumericUpDown.Name = "maxSizePiesPPTNumericUpDown";
            this.maxSizePiesPPTNumericUpDown.Size = new System.Drawing.Size(59, 20);
            this.maxSizePiesPPTNumericUpDown.TabIndex = 40;
            this.maxSizePiesPPTNumericUpDown.Value = new decimal(new int[] { 3, 0, 0, 65536 });
            // 
            // PowerPointEmbeddedMapForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(739, 405);
            this.Controls.Add(this.maxSizePiesPPTNumericUpDown);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.loadingProgressBar);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.waitNumericUpDown);
            this.Controls.Add(this.waitLabel);
            this.Controls.Add(this.exportButton);
            this.Controls.Add(this.selectOnePPTButton);
            this.Controls.Add(this.showAllOpenedPPTButton);
            this.Controls.Add(this.selectPPTLabel);
            this.Controls.Add(this.pptPresentationsListBox);
            this.Name = "PowerPointEmbeddedMapForm";
            this.Text = "PowerPoint embedded map exporter";
            this.Shown += new System.EventHandler(this.PowerPointEmbeddedMap_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.waitNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxSizePiesPPTNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
