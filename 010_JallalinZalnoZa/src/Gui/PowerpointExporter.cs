/*
 * Exports the current chart or map view into PowerPoint through Office interop, as a dialog docked
 * over the tab panel. There are three paths: a single export (btnExport_Click → exportSingle), a
 * loop that makes one slide per member of a chosen filter (exportMultiple → filterLoop, optionally
 * as an on-screen preview), and an export of every tab (btnExportAll_Click → exportProject). Each
 * path ends in sender_ExportImageDone, which puts the drawn picture on a new slide, on an open
 * presentation, or in place of a CUBEOUT text box. The background loops wait for that handler by
 * polling the shared flags exportFinished, readyForNextTab and legendSlide with Thread.Sleep. The
 * handler itself always runs on the GUI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Jallalin.ZalnoZa.DataView;
using Jallalin.ZalnoZa.DataView.Drawing;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Feedback;
using Jallalin.ZalnoZa.Gui.CbScript;
using Jallalin.ZalnoZa.Datastructure.License;
using WelleLia.ArcGISMap.Messages;
using WelleLia.FileControl;

using GalaSoft.MvvmLight.Messaging;
using WelleLia.ArcGISMap.Enums;

namespace Jallalin.ZalnoZa.Gui
{
  public class PowerpointExporter : Form
  {

    /// <summary>
    /// File-name fragments used to pick legend and popup images out of the map export folder.
    /// "Legend1" to "Legend3" all contain "Legend", so a file must also pass that general check.
    /// </summary>
    private const string LEGEND = "Legend";
    private const string POPUP = "Popup";

    private const string LAYER_LEGEND = "Legend1";
    private const string SIZE_LEGEND = "Legend2";
    private const string DATA_LEGEND = "Legend3";

    /// <summary>
    /// Cancelled by cancelTask_Click and polled inside filterLoop's wait. A cancelled source cannot
    /// be reset, so ReinitializeExportCancellation replaces it.
    /// </summary>
    private CancellationTokenSource _exportCancellation;
    private Microsoft.Office.Interop.PowerPoint.Application PPApp;
    private Microsoft.Office.Interop.PowerPoint.Presentation PPPres;
    private Microsoft.Office.Interop.PowerPoint.Slide PPslide;
    /// <summary>
    /// Filled from the chosen presentation's slide master, or set to fullSlideSize.
    /// </summary>
    private Size slideSize = new Size( 0, 0 );
    /// <summary>
    /// Picture size, in slide units, used when "Full slide" is chosen. Dividing by 0.75 gives the
    /// pixel draw size, for example 733×533.
    /// </summary>
    private Size fullSlideSize = new Size( 550, 400 );
    /// <summary>
    /// Size of the picture on the slide, clamped to 50..10000 by UpdateBitmapSize. Map exports
    /// overwrite it with the aspect-fitted size, and the legend and popup placement then read it.
    /// </summary>
    private Size bitmapSize = new Size( 0, 0 );
    private Microsoft.Office.Interop.PowerPoint.Shape PPshape;
    /// <summary>
    /// Handshake for exportProject: cleared before each tab and set again by the image-done or
    /// draw-failed handler. The project loop spins until it is set.
    /// </summary>
    private bool readyForNextTab = true;
    /// <summary>
    /// Slide the last picture went to. It is set at the end of sender_ExportImageDone, and map
    /// exports wait for it to become non-null before they add legends.
    /// </summary>
    private Microsoft.Office.Interop.PowerPoint.Slide legendSlide = null;
    private ShapeHolder ActiveShapeHolder;
    private IPowerPointExportable parent;
    private ExportImageDoneDelegate ImageListner;
    private DataManager manager;
    private DataDrawer chartDrawer;
    /// <summary>
    /// Handshake for filterLoop, set once a member's picture has been placed or its drawing failed.
    /// </summary>
    private bool exportFinished;
    private bool useProjectExport;
    private bool useMultipleExport;
    /// <summary>
    /// True while "Run preview" is looping. Members are then drawn on screen rather than into
    /// PowerPoint.
    /// </summary>
    private bool useMultipleExportPreview;
    private SplitItem selectedFilter = null;
    private bool useLoopChartTitle;
    private string loopChartTitle = "";
    private bool cancelMultipleExport = false;
    /// <summary>
    /// Pause in milliseconds between preview members, taken from inputDelay in seconds.
    /// </summary>
    private int previewDelay = 1000;
    private List<string> errorsExportingToMultipleCharts = new List<string>();
    private bool initialDrawAxisXTitles;
    private bool initialDrawAxisYTitles;
    /// <summary>
    /// One flag per tab for the current loop filter: slot 0 is the master tab, slot i+1 is slave
    /// tab i. It is rebuilt each time a filter is selected.
    /// </summary>
    private bool[] loopForTabs;
    private int exportMemberID = 0;
    /// <summary>
    /// Name of the member being exported. It keys CUBEOUT copies, replaces {i}/{f} in slide text
    /// and is recorded when drawing fails.
    /// </summary>
    private string exportMemberName = "";
    /// <summary>
    /// Set by exportProject while it swaps chart drawers, so that MainInstance_ActiveTabChanged
    /// does not replace the drawer mid-export.
    /// </summary>
    private bool freezeChartDrawer = false;
    private SelectOpenedPPT selectPPTForm = null;
    private ExportSettings exportSettings;
    private MapExportSettings mapExportSettings;
    /// <summary>
    /// Captured on the GUI thread so that code running on worker threads can show dialogs back on
    /// it.
    /// </summary>
    private TaskScheduler _guiScheduler;

    /// <summary>
    /// Must be constructed on the GUI thread, because the scheduler is taken from the current
    /// synchronization context. The form opens at the panel's top right, 20 pixels in from the
    /// right edge and 112 pixels down.
    /// </summary>
    internal PowerpointExporter(IPowerPointExportable sender)
    {
      InitializeComponent();
      this.parent = sender;

      this._guiScheduler = TaskScheduler.FromCurrentSynchronizationContext();

      this.StartPosition = FormStartPosition.Manual;
      this.Location = TabPanel.MainInstance.PointToScreen( new System.Drawing.Point(TabPanel.MainInstance.Right - this.Width - 20, 112 ) );
      this._exportCancellation = new CancellationTokenSource();
      if (TabPanel.MainInstance.ActiveTab != null)
      {
        // Builds the chart drawer and the tab checkboxes for the tab already active before
        // subscribing for later changes.
        this.MainInstance_ActiveTabChanged(TabPanel.MainInstance.ActiveTab);
      }
      TabPanel.MainInstance.ActiveTabChanged += new ActiveTabChangedHandler(MainInstance_ActiveTabChanged);
      this.manager = parent.Manager;

      this.mapExportSettings = new MapExportSettings();
      // Internal licences on a map view get the advanced and legend options. The title and
      // background options are hidden there.
      if (UserLicense.Instance.Internal)
      {
        var mapView = parent as ArcGisMapView;
        if (mapView != null)
        {
          advancedOptions.Visible = true;
          this.exportLegendsSettings.Visible = true;
          this.ignoreTitles.Visible = false;
          this.drawWhiteBackground.Visible = false;
        }
      }
      // Remembered so that preview and OnClosing can put the active tab's axis titles back.
      initialDrawAxisXTitles = TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.DrawAxisTitle;
      initialDrawAxisYTitles = TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.DrawAxisTitle;
      ImageListner = new ExportImageDoneDelegate(sender_ExportImageDone);
      // The parent may also report images itself; those go through the same handler as the chart
      // drawer's results.
      parent.ExportImageDone += ImageListner;

      // Restores the saved size mode. Custom mode enables the width and height boxes.
      switch (Properties.Exporter.Default.ChartSize)
      {
        case BasicPreferences.ExportSizeMode.Full:
          rdoFull.Checked = true;
          txtWidth.Enabled = false;
          txtHeight.Enabled = false;
          lblHeight.Enabled = false;
          lblWidth.Enabled = false;
          break;
        case BasicPreferences.ExportSizeMode.Custom:
          rdoCustom.Checked = true;
          txtWidth.Enabled = true;
          txtHeight.Enabled = true;
          lblHeight.Enabled = true;
          lblWidth.Enabled = true;
          break;
      }
      txtWidth.Text = Properties.Exporter.Default.CustomSize.Width.ToString();
      txtHeight.Text = Properties.Exporter.Default.CustomSize.Height.ToString();

      drawWhiteBackground.Checked = Properties.Exporter.Default.DrawWhiteBackground;
      ignoreTitles.Checked = Properties.Exporter.Default.IgnoreAxisTitle;
      chkPreview.Checked = Properties.Exporter.Default.PreviewSize;
      cubeScriptToSlideNotes.Checked = Properties.Exporter.Default.CubeScriptToSlideNotes;

      // Saved export format; setting a radio button also fires its CheckedChanged handler.
      switch (Properties.Exporter.Default.ExportFormat)
      {
        case ExportFormat.Bitmap:
          rdoBitmap.Checked = true;
          break;
        case ExportFormat.Vector:
          rdoVector.Checked = true;
          break;
      }
      this.affectTitle.Enabled = this.makeMultiple.Checked;
      if (!this.makeMultiple.Checked && this.affectTitle.Checked)
        this.affectTitle.Checked = false;
      // "Export all tabs" needs at least two tabs.
      this.btnExportAll.Enabled = TabPanel.MainInstance.Tabs.Count > 1;
    }

    /// <summary>
    /// Call after a cancelled loop so the next loop starts with an uncancelled token. An
    /// uncancelled source is kept as is.
    /// </summary>
    private void ReinitializeExportCancellation()
    {
      if (_exportCancellation.IsCancellationRequested)
      {
        _exportCancellation.Dispose();
        _exportCancellation = new CancellationTokenSource();
      }
    }

    /// <summary>
    /// Adds one checkbox per tab to the filter group in a row at y 211: "M" for the master tab,
    /// then 1, 2, … for its slave tabs. Each is placed after the previous one's auto-sized width.
    /// Tag holds the tab, and each box stays disabled until filterList_SelectedIndexChanged finds
    /// the filter in that tab.
    /// </summary>
    private void createCheckBoxes()
    {
      Tab tab;
      if (TabPanel.MainInstance.ActiveTab is Tab)
        tab = (Tab)TabPanel.MainInstance.ActiveTab;
      else
        tab = TabPanel.MainInstance.ActiveMasterTab;

      CheckBox c = new CheckBox();
      c.Text = "M"; // M for Master
      c.Checked = false;
      c.Tag = tab;
      c.AutoSize = true;
      c.Enabled = false;
      c.Location = new Point(10, 211);
      c.CheckedChanged += new EventHandler(cb_CheckedChanged);
      gbFilter.Controls.Add(c);

      int x = 10 + c.Width;
      int y = 211;
      int i = 1;
      foreach (TabSlave t in tab.SlaveTabs)
      {
        c = new CheckBox();
        c.Text = i.ToString();
        c.Checked = false;
        c.Tag = t;
        c.AutoSize = true;
        c.Enabled = false;
        c.Location = new Point(x, y);
        c.CheckedChanged += new EventHandler(cb_CheckedChanged);
        gbFilter.Controls.Add(c);
        i++;
        x += c.Width;
      }
    }

    private void cb_CheckedChanged(object sender, EventArgs e)
    {
      CheckBox cb = (CheckBox)sender;
      TabBase t = (TabBase)cb.Tag;
      // Needs loopForTabs, which exists once a filter has been selected. The main tab uses slot 0;
      // a slave tab the slot after its index in the parent's SlaveTabs.
      if (t is Tab)
      {
        loopForTabs[0] = cb.Checked;
      }
      else
      {
        TabSlave s = (TabSlave)t;
        loopForTabs[s.Parent.SlaveTabs.IndexOf(s) + 1] = cb.Checked;
      }
    }

    /// <summary>
    /// Runs on every tab switch and once from the constructor. It rebuilds the chart drawer on a
    /// clone of the active tab, so drawing for export does not disturb the tab on screen, and then
    /// resets the filter selection and tab checkboxes.
    /// </summary>
    private void MainInstance_ActiveTabChanged(TabBase tab)
    {
      if (this.freezeChartDrawer)
        return;
      TabBase t = this.CloneActiveTab();
      if (t is Tab)
        ((Tab)t).RefreshData();
      else
        ((TabSlave)t).Parent.RefreshData();
      chartDrawer = new ChartDrawer(t);
      chartDrawer.DataDrawerFinished += new DataDrawerFinishedHandler(chartDrawer_ChartDrawerFinished);
      chartDrawer.DataDrawerFailed += new DataDrawerFailedHandler(chartDrawer_ChartDrawerFailed);

      manager = parent.Manager;

      // Removes only the tab checkboxes and keeps the label and list. The index steps back after
      // each removal because RemoveAt shifts later controls down.
      for (int i = 0; i < gbFilter.Controls.Count; i++)
      {
        if (gbFilter.Controls[i] is CheckBox)
        {
          gbFilter.Controls.RemoveAt(i);
          i--;
        }
      }

      createCheckBoxes();

      // The old loop selection belonged to the previous tab. Clearing it forces a new pick before
      // a loop export.
      this.selectedFilter = null;
      this.filterList.SelectedIndex = -1;
      fillFilterList();
    }

    /// <summary>
    /// Drawer events may arrive on a worker thread, so the handler re-posts itself to the GUI
    /// thread. In loop mode the member name is recorded and exportFinished is set, so filterLoop
    /// moves on to the next member. In project mode readyForNextTab releases exportProject.
    /// </summary>
    private void chartDrawer_ChartDrawerFailed(DataDrawerError error)
    {
      if (this.InvokeRequired)
      {
        this.BeginInvoke(new DataDrawerFailedHandler(chartDrawer_ChartDrawerFailed), error);
      }
      else
      {
        if (!this.useMultipleExport)
          MessageBox.Show("Could not draw this chart.");
        if (this.useMultipleExport)
        {
          this.errorsExportingToMultipleCharts.Add(exportMemberName);
          if (!this.exportFinished)
            this.exportFinished = true;
        }
        else if (this.useProjectExport)
          this.readyForNextTab = true;

        if (PowerPointMapExportWithErrorFinished != null)
          PowerPointMapExportWithErrorFinished();

        // btnExportAll_Click disables the whole form, and this is where it comes back after a
        // failure.
        this.Enabled = true;
      }
    }

    public delegate void PowerPointMapExportFinishedSuccessfullyDelegate();
    public event PowerPointMapExportFinishedSuccessfullyDelegate PowerPointMapExportFinishedSuccessfully;
    public delegate void PowerPointMapExportFinishedWithErrorDelegate();
    public event PowerPointMapExportFinishedWithErrorDelegate PowerPointMapExportWithErrorFinished;

    /// <summary>
    /// Marshals to the GUI thread, then passes the file path of a PNG or EMF chart result, or of a
    /// map PNG, to sender_ExportImageDone. Other result types place nothing, but the form is still
    /// re-enabled.
    /// </summary>
    private void chartDrawer_ChartDrawerFinished(DataDrawerResult result, ExportSettings exportSettings, TabBase tab)
    {
      if (this.InvokeRequired)
      {
        this.BeginInvoke(new DataDrawerFinishedHandler(chartDrawer_ChartDrawerFinished), result, exportSettings, tab);
      }
      else
      {
        if (result is ChartDrawerResultPng)
          sender_ExportImageDone((result as ChartDrawerResultPng).Path, exportSettings, tab);
        else if (result is DataDrawerResultEmf)
          sender_ExportImageDone((result as DataDrawerResultEmf).Path, exportSettings, tab);
        else if (result is MapDrawerResultPng)
          sender_ExportImageDone((result as MapDrawerResultPng).Path, exportSettings, tab);
        this.Enabled = true;
      }
    }

    /// <summary>
    /// Starts PowerPoint through interop. On failure it tells the user, writes the exception text
    /// over OfficeLog.txt in the startup folder and returns false. Errors while logging are
    /// ignored.
    /// </summary>
    private bool connectToPP()
    {
      try
      {
        // The interop's coclass, created as PowerPoint's class id 91493441-5A91-11CF-8700-00AA0060263B.
        PPApp = new Microsoft.Office.Interop.PowerPoint.Application();
        return true;
      }
      catch (Exception ex)
      {
        MessageBox.Show("You need Microsoft Powerpoint 2007 to use this feature");
        System.IO.StreamWriter sw = null;
        try
        {
          sw = new System.IO.StreamWriter(Application.StartupPath + @"\OfficeLog.txt", false);
          sw.WriteLine(ex.ToString());
        }
        catch
        {
        }
        finally
        {
          if (sw != null)
            sw.Close();
        }
      }
      return false;
    }

    /// <summary>
    /// Runs on the "Reading from powerpoint" thread. Presentations are listed only when PowerPoint
    /// has at least one window open, and updatePowerPointInfo posts the results to the GUI thread.
    /// Any failure passes null, which shows the "need PowerPoint" message.
    /// </summary>
    private void readPowerPointInfo()
    {
      List<object> listItems = new List<object>();
      try
      {
        if (PPApp == null)
        {
          connectToPP();
        }

        if (PPApp != null && PPApp.Windows.Count > 0)
        {
          foreach (Microsoft.Office.Interop.PowerPoint.Presentation pres in PPApp.Presentations)
          {
            try
            {
              // Reading Name probes whether the presentation can be reached. One that cannot gets
              // a placeholder line instead of its CUBEOUT boxes.
              string test = pres.Name;
            }
            catch
            {
              listItems.Add("(Error loading presentation)");
              continue;
            }
            lookForCUBEOUT(ref listItems, pres);
          }
        }
        updatePowerPointInfo(listItems);
      }
      catch (Exception)
      {
        updatePowerPointInfo(null);
      }
    }

    /// <summary>
    /// Adds the presentation, then every text shape whose text starts with "CUBEOUT", in slide
    /// order. A shape with no ConnectID is a primary box: it is listed and keyed by Name. A shape
    /// with a ConnectID is a copy and is filed under an earlier primary of the same Name in
    /// SubShapes, keyed by ConnectID; sender_ExportImageDone looks these up by loop member name.
    /// Shapes without a text frame, a second primary with a Name already seen, and duplicate copies
    /// all throw and are skipped by the catch.
    /// </summary>
    private void lookForCUBEOUT(ref List<object> listItems, Microsoft.Office.Interop.PowerPoint.Presentation pres)
    {
      listItems.Add(new PresentationHolder(pres));
      SortedList<string, ShapeHolder> sortedShapeList = new SortedList<string, ShapeHolder>();
      foreach (Microsoft.Office.Interop.PowerPoint.Slide slide in pres.Slides)
      {
        foreach (Microsoft.Office.Interop.PowerPoint.Shape shape in slide.Shapes)
        {
          try
          {
            if (shape.TextFrame.TextRange.Text.StartsWith("CUBEOUT"))
            {
              ShapeHolder sh = new ShapeHolder(shape, slide, pres);
              if (sh.ConnectID == null || sh.ConnectID == "")
              {
                sortedShapeList.Add(sh.Name, sh);
                listItems.Add(sh);
              }
              else
              {
                if (sortedShapeList.ContainsKey(sh.Name))
                {
                  sortedShapeList[sh.Name].SubShapes.Add(sh.ConnectID, sh);
                }
              }
            }
          }
          catch
          {
          }
        }
      }
    }

    private delegate void projectExportFinishedHandler();

    private delegate void setActiveTabDelegate(TabBase tab);

    private delegate void updatePowerPointInfoHandler(List<object> listItems);

    /// <summary>
    /// Always ends on the GUI thread. The load buttons are re-enabled either way, and a null list
    /// disables exporting. Callers clear everything after entry 0 first, so the new items follow
    /// "Add to new presentation", which is then selected.
    /// </summary>
    private void updatePowerPointInfo(List<object> listItems)
    {
      if (this.InvokeRequired)
      {
        updatePowerPointInfoHandler handler = new updatePowerPointInfoHandler(updatePowerPointInfo);
        this.BeginInvoke(handler, listItems);
      }
      else
      {
        this.actionLoadFromPP.Enabled = true;
        this.selectPPTButton.Enabled = true;
        if (listItems == null)
        {
          MessageBox.Show("You need Microsoft Powerpoint 2007 to use this feature");
          this.lstPresentations.Enabled = false;
          this.btnExport.Enabled = false;
          return;
        }
        foreach (object obj in listItems)
        {
          this.lstPresentations.Items.Add(obj);
        }
        this.lstPresentations.SelectedIndex = 0;
      }
    }

    /// <summary>
    /// Lists the data manager's filters first, then its non-empty columns. Any exception leaves
    /// whatever was added so far.
    /// </summary>
    private void fillFilterList()
    {
      try
      {
        this.filterList.Items.Clear();

        for (int i = 0; i < this.manager.Filters.Count; i++) //Fills Filter list
          this.filterList.Items.Add(this.manager.Filters[i]);

        for (int i = 0; i < this.manager.Cols.Count; i++) //Fills Filter list
          if (!this.manager.Cols[i].Empty)
            this.filterList.Items.Add(this.manager.Cols[i]);
      }
      catch
      {
      }
    }

    /// <summary>
    /// Entry 0 is always "Add to new presentation". A presentation remembered on the parent is used
    /// again only if reading its FullName still works; otherwise it is forgotten.
    /// </summary>
    private void PowerpointExporter_Shown(object sender, EventArgs e)
    {
      this.lstPresentations.Items.Add("Add to new presentation");
      this.lstPresentations.SelectedIndex = 0;
      this.fillFilterList();

      if (parent.SelectedPPT != null)
      {
        try
        {
          string test = ((PresentationHolder)parent.SelectedPPT).PPPres.FullName;
          updateListBoxSelectedPPT(((PresentationHolder)parent.SelectedPPT).PPPres);
        }
        catch
        {
          parent.SelectedPPT = null;
        }
      }
    }

    /// <summary>
    /// Reports true when opening the file for reading raises an IOException. This includes a
    /// missing file, because FileNotFoundException is an IOException. Null or empty paths throw.
    /// </summary>
    private bool IsFileInUse(string path)
    {

      if (string.IsNullOrEmpty(path))
      {
        throw new ArgumentException("'path' cannot be null or empty.", "path");
      }

      try
      {
        using (var inputStream = File.Open(path, FileMode.Open, FileAccess.Read))
        {
        }
      }
      //The file is unavailable because it is:
      //still being written to
      //or being processed by another thread
      //or does not exist (has already been processed)
      catch (IOException)
      {
        return true;
      }

      //file is not locked
      return false;
    }


    private void PowerpointExporter_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Unsubscribing with a new delegate works because delegates compare equal by target and
      // method.
      TabPanel.MainInstance.ActiveTabChanged -= new ActiveTabChangedHandler(MainInstance_ActiveTabChanged);
      parent.ExportImageDone -= ImageListner;
      ((TabPanel)this.parent.Parent).setViewAreaBounds(ViewType.Chart);
    }

    /// <summary>
    /// Places one exported image and then decides what happens next. It re-posts itself to the GUI
    /// thread when needed. The target is a new blank slide when no slide is chosen. In a loop
    /// export with a CUBEOUT box it is that box's copy for the current member, or a fresh copy of
    /// the template slide. Otherwise it is the chosen slide and box. The mode flags then either
    /// release a waiting loop or, for a single export, show PowerPoint and close the form.
    /// </summary>
    void sender_ExportImageDone(string path, ExportSettings exportSettings, TabBase tab)
    {
      try
      {
        if (this.InvokeRequired)
        {
          ExportImageDoneDelegate handler = new ExportImageDoneDelegate(sender_ExportImageDone);
          this.BeginInvoke(handler, path, exportSettings, tab);
        }
        else
        { 
          Microsoft.Office.Interop.PowerPoint.Slide slide = PPslide;
          replaceShape = PPshape;
          if (PPslide == null) //Add to new presentation
          {
            // "Add to new presentation" and plain presentation targets append a blank slide at the
            // end.
            slide = this.PPPres.Slides.Add(PPPres.Slides.Count + 1, Microsoft.Office.Interop.PowerPoint.PpSlideLayout.ppLayoutBlank);
          }
          else
            if (this.useMultipleExport && this.ActiveShapeHolder != null)
            {
              if (this.ActiveShapeHolder.SubShapes.ContainsKey(exportMemberName)) //Is copy available?
              {
                slide = ActiveShapeHolder.SubShapes[exportMemberName].Slide;
                replaceShape = ActiveShapeHolder.SubShapes[exportMemberName].Shape;
              }
              else //Otherwise create one and set the cubeout-box
              {
                // No slide exists yet for this member: the template slide is copied to the end,
                // and its boxes are marked so a later scan files them as copies of this member.
                PPslide.Copy();
                Microsoft.Office.Interop.PowerPoint.SlideRange range = this.PPPres.Slides.Paste(this.PPPres.Slides.Count + 1);
                slide = PPPres.Slides[range.SlideIndex];
                foreach (Microsoft.Office.Interop.PowerPoint.Shape shape in slide.Shapes)
                {
                  try
                  {
                    if (shape.TextFrame.TextRange.Text.StartsWith("CUBEOUT"))
                    {
                      // Keeps the first line of the box text and adds "<member>" on a second line.
                      // For example "CUBEOUT chart" becomes "CUBEOUT chart\r<North>".
                      string t = shape.TextFrame.TextRange.Text.Split('\r')[0];
                      t = t + "\r<" + exportMemberName + ">";

                      shape.TextFrame.TextRange.Text = t;
                      ShapeHolder ts = new ShapeHolder(shape, slide, PPPres);
                      // The copied slide may hold several CUBEOUT boxes; only the one named like
                      // the chosen box is replaced.
                      if (ts.Name == ActiveShapeHolder.Name) // Is this the correct shape?
                        replaceShape = ts.Shape;
                    }
                    // {i} and {f} in any text on the copy become the member name. Shapes without
                    // text throw here and are skipped.
                    shape.TextFrame.TextRange.Text = shape.TextFrame.TextRange.Text.Replace("{i}", exportMemberName);
                    shape.TextFrame.TextRange.Text = shape.TextFrame.TextRange.Text.Replace("{f}", exportMemberName);
                  }
                  catch
                  {
                  }
                }
              }
            }
          try
          {
            if (replaceShape != null) //Resizing
            {
              List<RectangleF> masterRectangles = new List<RectangleF>();

              // Picture placeholders are noted and removed while the picture is added, then
              // re-created at the same rectangles afterwards.
              foreach (Microsoft.Office.Interop.PowerPoint.Shape shape in slide.Shapes.Placeholders)
              {
                if (shape.PlaceholderFormat.Type == Microsoft.Office.Interop.PowerPoint.PpPlaceholderType.ppPlaceholderPicture)
                {
                  masterRectangles.Add(new RectangleF(shape.Left, shape.Top, shape.Width, shape.Height));
                  shape.Delete();
                }
              }

              //Scaling, due to the fact that msPowerPoint uses percentage system to scale

              var left = replaceShape.Width;
              // Despite their names, left and top hold the box's width and height.
              var top = replaceShape.Height;
              replacedShapeTop = replaceShape.Top;
              replacedShapeLeft = replaceShape.Left;
              // Only the map image is fitted to its own aspect ratio. For example, a 300-wide by
              // 400-tall box with a 2:1 image takes the first branch and becomes 300×150. The
              // fitted size is kept in bitmapSize for legend placement.
              if (path == Path.Combine(FilePath.UserData, "MapExport", "_MapExport.png"))
              {
                Image im = Image.FromFile(path);
                float imageAspectRatio = (float)im.Width / (float)im.Height;
                // slide box is too narrow for image,
                if (top > left)
                {
                  top = left / imageAspectRatio;
                }
                // slide box is too short for image,
                else
                {
                  left = top * imageAspectRatio;
                }
                
                this.bitmapSize.Height = (int)top;
                this.bitmapSize.Width = (int)left;
                im.Dispose();
              }

              // The picture takes the box's top-left corner and is one unit larger each way than
              // the fitted size.
              Microsoft.Office.Interop.PowerPoint.Shape chartShape = slide.Shapes.AddPicture(path, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue,
                replaceShape.Left, replaceShape.Top, left + 1, top + 1); // I increase the size with one pixel

              // The checkbox's text says "transparent background"; left unchecked, the picture
              // gets a white fill.
              if (!this.drawWhiteBackground.Checked)
                chartShape.Fill.BackColor.RGB = 0xFFFFFF; //Sets picture background to white


              // A bitmap is reset to 100% of its own size, relative to the original picture, so it
              // keeps its native resolution instead of the box size.
              if (this.rdoBitmap.Checked) //Correct size
              {
                chartShape.ScaleWidth(1, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoScaleFrom.msoScaleFromTopLeft);
                chartShape.ScaleHeight(1, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoScaleFrom.msoScaleFromTopLeft);
              }
              // The CUBEOUT box goes only after the picture has taken its position. Placeholders
              // come back before the picture is brought to the front.
              replaceShape.Delete();
              foreach (RectangleF rec in masterRectangles)
              {
                slide.Shapes.AddPlaceholder(Microsoft.Office.Interop.PowerPoint.PpPlaceholderType.ppPlaceholderPicture, rec.Left,
                  rec.Top, rec.Width, rec.Height);
              }

              chartShape.ZOrder(Microsoft.Office.Core.MsoZOrderCmd.msoBringToFront);
            } //Resizing
            else
            {
              float left = this.bitmapSize.Width;
              float top = this.bitmapSize.Height;

              // Same aspect fit as above, applied to bitmapSize when there is no box to replace.
              if (path == Path.Combine(FilePath.UserData, "MapExport", "_MapExport.png"))
              {
                Image im = Image.FromFile(path);
                float imageAspectRatio = (float)im.Width / (float)im.Height;
                // slide box is too narrow for image,
                if (top > left)
                {
                  top = left / imageAspectRatio;
                }
                // slide box is too short for image,
                else
                {
                  left = top * imageAspectRatio;
                }

                this.bitmapSize.Height = (int)top;
                this.bitmapSize.Width = (int)left;
                im.Dispose();
              }

              // Without a box, the picture is centred on the point (360, 270) at bitmapSize.
              slide.Shapes.AddPicture(path, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue, 360 - left / 2, 270 - top / 2, left, top);
            }
            if( exportSettings.CubeScriptToSlideNotes )
              slide.NotesPage.Shapes[2].TextFrame.TextRange.Text = CubeBrowserScript.ScriptFromTab( tab );
          }
          catch
          {
          }
          // Publishing the slide releases the map export paths, which wait for it before they add
          // legends.
          this.legendSlide = slide;
          if (this.useMultipleExport)
          {
            this.exportFinished = true;
          }
          else if (this.useProjectExport)
          {
            this.readyForNextTab = true;
          }
          else
          {
            try
            {
              // Single export only: PowerPoint is made visible, the dialog closes and listeners
              // hear of success.
              this.PPApp.Visible = Microsoft.Office.Core.MsoTriState.msoTrue;
            }
            catch (Exception ex)
            {
              ErrorCatcher.FeedBackException(ex);
            }

            Close();
            if (PowerPointMapExportFinishedSuccessfully != null)
              PowerPointMapExportFinishedSuccessfully();
          }
        }
      }
      catch (Exception ex)
      {
        ErrorCatcher.FeedBackException(ex, "At sender_ExportImageDone");
        MessageBox.Show("Error exporting to PowerPoint.  If the problem persists please contact support.");
      }
    }

    /// <summary>
    /// Locks the dialog for the loop and starts filterLoop on its own thread with the settings. The
    /// loop field is taken only if the selected item is a SplitItem; otherwise selectedFilter keeps
    /// its earlier value, and filterLoop reports "Select a valid filter" when that is null.
    /// </summary>
    private void exportMultiple(ExportSettings exportSettings)
    {
      runPreview.Enabled = false;
      btnExport.Enabled = false;
      this.makeMultiple.Enabled = false;
      this.gbFilter.Enabled = false;
      this.affectTitle.Enabled = false;
      this.inputChartTitle.Enabled = false;
      this.cancelTask.Enabled = true;
      this.cancelMultipleExport = false;

      if (this.filterList.SelectedItem != null && this.filterList.SelectedItem is SplitItem)
        selectedFilter = (SplitItem)this.filterList.SelectedItem;

      this.useLoopChartTitle = this.affectTitle.Checked;
      loopChartTitle = this.inputChartTitle.Text;
      try
      {
        // Seconds to milliseconds: "1.5" gives 1500. If the text does not parse, the previous
        // delay stays.
        previewDelay = (int)(float.Parse(inputDelay.Text) * 1000);
      }
      catch
      {
      }

      Thread t1 = new Thread(filterLoop) { Name = "Filter loop" };
      t1.Start(exportSettings);
    }

    private void projectExportFinished()
    {
      runPreview.Enabled = true;
      btnExport.Enabled = true;
      this.makeMultiple.Enabled = true;
      this.gbFilter.Enabled = true;
      this.affectTitle.Enabled = true;
      this.inputChartTitle.Enabled = true;
      this.btnExportAll.Enabled = true;
      this.makeMultiple.Enabled = true;
      this.actionLoadFromPP.Enabled = true;
      this.selectPPTButton.Enabled = true;
      Close();
    }
    private void setActiveTab(TabBase tab)
    {
      TabPanel.MainInstance.ActiveTab = tab;
      TabPanel.MainInstance.View = ViewType.Map;

    }

    /// <summary>
    /// Runs on the "Project loop" thread. It exports clones of all tabs in turn, so refreshing them
    /// leaves the tabs on screen alone. Chart tabs get their own drawer, and map tabs borrow the
    /// shared map view. If the active tab was showing a map, its manager and configuration are put
    /// back on the map view at the end.
    /// </summary>
    private async void exportProject(ExportSettings exportSettings)
    {
      TabBase activeTab = CloneActiveTab();
      List<Tab> tabs = new List<Tab>();
      foreach (Tab tab in TabPanel.MainInstance.Tabs)
        tabs.Add(cloneTab(tab));
      ArcGisMapView mapView = TabPanel.MainInstance.MapView;
      WelleLia.CubeBrowser.Data.Configuration.MapConfiguration curentMapConfig = null;
      DataManager curentMapManager = null;
      if (activeTab.ActiveView == ViewType.Map)
      {
        curentMapManager = activeTab.Manager;
        curentMapConfig = activeTab.MapConfiguration;
      }

      for (int i = 0; i < tabs.Count; i++)
      {
        Tab tab = tabs[i];
        this.freezeChartDrawer = true;
        // The old drawer's handlers are removed before the new one is wired, so a result is not
        // reported twice.
        if (tab.ActiveView == ViewType.Chart)
        {
          chartDrawer.DataDrawerFinished -= new DataDrawerFinishedHandler(chartDrawer_ChartDrawerFinished);
          chartDrawer.DataDrawerFailed -= new DataDrawerFailedHandler(chartDrawer_ChartDrawerFailed);
          chartDrawer = new ChartDrawer(tab);
          chartDrawer.DataDrawerFinished += new DataDrawerFinishedHandler(chartDrawer_ChartDrawerFinished);
          chartDrawer.DataDrawerFailed += new DataDrawerFailedHandler(chartDrawer_ChartDrawerFailed);
        }
        else if (tab.ActiveView == ViewType.Map)
        {
          mapView.Manager = tab.Manager;
          mapView.MapConfiguration = tab.MapConfiguration;
          mapView.NeedSelectLayers = true;
        }
        tab.RefreshData();
        this.readyForNextTab = false;

        // Polls every 200 ms until drawing, data managers, the table content and, for a map tab,
        // the map's loading and drawing have all settled.
        while (chartDrawer.Status != DataDrawerStatus.Idle ||
            !chartDrawer.DataManagersIdle ||
              tab.Manager.TableContent.Refreshing ||
              tab.Manager.Status != DataManagerStatus.Idle ||
              (tab.ActiveView == ViewType.Map &&
              (mapView.MapLoadingStatus == EMapLoadingStatus.Started ||
                !mapView.IsMapDataAndLayersLoaded ||
               mapView.IsMapDrawingInProgress
                )))
        {
          Thread.Sleep(200);
        }
        if (tab.ActiveView == ViewType.Map)
        {
          var path = Path.Combine(FilePath.UserData, "MapExport");
          await mapView.ExportMapAsync(path, exportSettings.DrawSize, false, true);
          
          // Clearing the flag before the last map tab makes sender_ExportImageDone take its
          // single-export branch, which shows PowerPoint and closes the form.
          if (tab == tabs[tabs.Count - 1])
            useProjectExport = false;
          // Called from a worker thread; the handler re-posts to the GUI thread, and the loop
          // below waits for legendSlide.
          sender_ExportImageDone(Path.Combine(path, "_MapExport.png"), exportSettings, tab);
          while (this.legendSlide == null)
          {
            Thread.Sleep(10);
          }
          // Legends start at the right edge of the centred picture and at its top. For example,
          // with 550×400: x = 360 − 275 + 550 = 635 and y = 270 − 200 = 70.
          ExportLegendsToPowerPoint(path, 360 - this.bitmapSize.Width / 2 + this.bitmapSize.Width, 270 - this.bitmapSize.Height / 2);
        }
        else
          chartDrawer.Draw(exportSettings.DrawSize, rdoVector.Checked ? DataDrawerStyle.Metafile_IGNORE_ILLUSTRATOR : DataDrawerStyle.Bitmap, true, exportSettings);
        // On the last tab the wait is released here, so the loop does not depend on the handler's
        // flag.
        if (tab == tabs[tabs.Count - 1])
        {
          useProjectExport = false;
          this.readyForNextTab = true;
        }
        while (!readyForNextTab)
        {
          Thread.Sleep(10);
        }

        this.freezeChartDrawer = false;
        try
        {
          // Percentage of tabs done, rounded; the second of four tabs gives 50.
          this.loadingProgressBar.Invoke(
                  new updateProgressBarDelegate(updateProgressBar),
                  (int)Math.Round(((decimal)(i + 1) / (decimal)tabs.Count) * 100));
        }
        catch
        { }
        // Cleared so the next map tab waits for its own slide.
        this.legendSlide = null;
      }

      if (curentMapConfig != null && curentMapManager != null)
      {
        curentMapManager.SetMapDirty();
        mapView.Manager = curentMapManager;
        mapView.MapConfiguration = curentMapConfig;
        mapView.NeedSelectLayers = true;
        if (activeTab is Tab)
          ((Tab)activeTab).RefreshData();
        else
          ((TabSlave)activeTab).Parent.RefreshData();
      }
    }

    /// <summary>
    /// Must run on the GUI thread; worker code reaches it through Invoke.
    /// </summary>
    private void updateProgressBar(int pProgress)
    {
      this.loadingProgressBar.Value = pProgress;
    }

    /// <summary>
    /// Exports all tabs into the chosen presentation, or into a new one. The form and its close box
    /// are disabled while exportProject runs; a draw failure or the closing of the form ends that
    /// state.
    /// </summary>
    private void btnExportAll_Click(object sender, EventArgs e)
    {
      if (selectPPTForm != null)
        selectPPTForm.Dispose();

      exportMemberID = 0;
      if (PPApp == null && !connectToPP())
        return;
      try
      {
        if (PPPres == null)
        {
          PPPres = PPApp.Presentations.Add(Microsoft.Office.Core.MsoTriState.msoTrue);
        }
        runPreview.Enabled = false;
        btnExport.Enabled = false;
        btnExportAll.Enabled = false;
        this.makeMultiple.Enabled = false;
        this.actionLoadFromPP.Enabled = false;
        this.selectPPTButton.Enabled = false;
        this.useProjectExport = true;
        // Pixel draw size from the slide size: 550×400 becomes 733×533 after truncation.
        Size drawSize = new Size((int)(bitmapSize.Width / 0.75), (int)(bitmapSize.Height / 0.75));
        exportSettings = new ExportSettings
        {
          ExportFormat = rdoVector.Checked ? ExportFormat.Vector : ExportFormat.Bitmap,
          DrawSize = drawSize,
          DrawTransparentBackground = drawWhiteBackground.Checked,
          IgnoreTitles = this.ignoreTitles.Checked,
          CubeScriptToSlideNotes = this.cubeScriptToSlideNotes.Checked,
          MapExportSettings = mapExportSettings
        };
        ControlBox = false;
        this.Enabled = false;
        // exportProject is async void; after its first await, the rest of the loop continues on
        // thread-pool threads rather than on this thread.
        Thread t = new Thread(
          () => {
            this.exportProject(exportSettings); }) { Name = "Project loop" };
        t.Start();
      }
      catch (Exception ex)
      {
        ErrorCatcher.FeedBackException(ex, "At btnExportAll_Click");
        MessageBox.Show("Error exporting to PowerPoint.  If the problem persists please contact support.");
      }
    }

    /// <summary>
    /// Refreshes a clone of the active tab on a pool thread and waits every 100 ms for it to
    /// settle. It then either exports the map and places it with its legends, or asks the chart
    /// drawer to draw, whose finished event places the picture later. drawData is not read.
    /// </summary>
    private async Task exportSingle(ExportSettings exportSettings, bool drawData)
    {
      await Task.Run(async () =>
      {
        TabBase tab = CloneActiveTab();
        chartDrawer.SetActiveTab(tab);

        if (tab is Tab)
          ((Tab)tab).RefreshData();
        else
          ((TabSlave)tab).Parent.RefreshData();

        while (chartDrawer.Status != DataDrawerStatus.Idle || !chartDrawer.DataManagersIdle || tab.Manager.TableContent.Refreshing)
        {
          Thread.Sleep(100);
        }

        // Halfway mark once the data is ready.
        loadingProgressBar.Invoke(new updateProgressBarDelegate(updateProgressBar), 50);

        if (this.parent is ArcGisMapView)
        {
          ArcGisMapView mapView = this.parent as ArcGisMapView;
          var path = Path.Combine(FilePath.UserData, "MapExport");
          await mapView.ExportMapAsync(path, exportSettings.DrawSize, false, true);
          
          loadingProgressBar.Invoke(new updateProgressBarDelegate(updateProgressBar), 100);

          sender_ExportImageDone(Path.Combine(path, "_MapExport.png"), exportSettings, tab);
          while (this.legendSlide == null)
          {
            Thread.Sleep(10);
          }
          ExportLegendsToPowerPoint(path, 360 - this.bitmapSize.Width / 2 + this.bitmapSize.Width, 270 - this.bitmapSize.Height / 2);
        }
        else
        {
          chartDrawer.Draw(exportSettings.DrawSize, rdoVector.Checked ? DataDrawerStyle.Metafile_IGNORE_ILLUSTRATOR : DataDrawerStyle.Bitmap, true, rdoVector.Checked, exportSettings);
          loadingProgressBar.Invoke(new updateProgressBarDelegate(updateProgressBar), 100);
        }
      });
    }


    /// <summary>
    /// Adds the legend PNGs found under path, including subfolders, to legendSlide. Categories
    /// whose checkbox is cleared are left out. Legends go tallest first, left to right, starting at
    /// (mapWidth, mapHeight), with a 10-unit gap before each and pixel sizes scaled by 0.75. For
    /// example, 200 px and 100 px wide legends land at mapWidth+10 (width 150) and mapWidth+170
    /// (width 75).
    /// </summary>
    private void ExportLegendsToPowerPoint(string path, int mapWidth, int mapHeight)
    {
      var files = Directory.GetFiles(path, "*.png", SearchOption.AllDirectories).ToList();
      var legends = new Dictionary<string, Image>();
      foreach (var file in files)
      {
        if (this.chbLayerLegends.Checked == false && file.Contains(LAYER_LEGEND))
          continue;
        if (this.chbSizeLegends.Checked == false && file.Contains(SIZE_LEGEND))
          continue;
        if (this.chbDataLegends.Checked == false && file.Contains(DATA_LEGEND))
          continue;

        if (file.Contains(LEGEND))
        {
          // Each image stays open until it has been placed, then is disposed so its file is
          // released.
          Image im = Image.FromFile(file);
          legends.Add(file, im);
        }
      }
      var legendsList = legends.OrderByDescending(x => x.Value.Height);
      var legendsTotalWidth = 0;
      foreach (var legend in legendsList)
      {
        legendsTotalWidth += 10;
        this.legendSlide.Shapes.AddPicture(legend.Key, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue,
          mapWidth + legendsTotalWidth, mapHeight, (int)(legend.Value.Width * 0.75), (int)(legend.Value.Height * 0.75));
        legendsTotalWidth += (int)(legend.Value.Width * 0.75);
        legend.Value.Dispose();
      }
      // A popup image is scaled by how the slide picture compares with the map area: 82% of the
      // view's width and its full height. The popup's height factor scales both of its sides.
      if (files.Any(x => x.Contains(POPUP)))
      {
        var mapView = this.parent as ArcGisMapView;
        var popupScaleWidth = (float)(this.bitmapSize.Width / (mapView.Width * 0.82));
        var popupScaleHeight = (float)(this.bitmapSize.Height / (float)mapView.Height);

        var popup = files.First(x => x.Contains(POPUP));
        Image im = Image.FromFile(popup);
        float popupLocationX = 0;
        float popupLocationY = 0;
        // Custom size uses the popup position recorded before btnExport_Click rescaled the map. It
        // is offset from the replaced box's corner, and the image's height is subtracted so its
        // bottom edge sits on that point.
        if (this.rdoCustom.Checked)
        {
          popupLocationX = (float)(this.popupLocationPreScale.X * popupScaleWidth);
          popupLocationY = (float)(this.popupLocationPreScale.Y * popupScaleHeight);

          this.legendSlide.Shapes.AddPicture(popup, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue,
            this.replacedShapeLeft + popupLocationX, this.replacedShapeTop + popupLocationY - im.Height * popupScaleHeight, (int)(im.Width * popupScaleHeight), (int)(im.Height * popupScaleHeight));
        }
        else
        {
          // Full size takes the popup's current position. mapWidth − bitmapSize.Width is the left
          // edge of the centred picture.
          popupLocationX = (float)(mapView.PopupWindowLocation.X * popupScaleWidth);
          popupLocationY = (float)(mapView.PopupWindowLocation.Y * popupScaleHeight);

          this.legendSlide.Shapes.AddPicture(popup, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue,
            popupLocationX + mapWidth - this.bitmapSize.Width, popupLocationY, (int)(im.Width * popupScaleHeight), (int)(im.Height * popupScaleHeight));
        }
        im.Dispose();
      }
    }

    /// <summary>
    /// Entry point for exporting into a given PowerPoint app, presentation, slide and box. The
    /// picture size comes from the current size controls, and exportSingle runs on a new thread;
    /// that thread ends at its first await.
    /// </summary>
    public void ExportEmbeddedMap(Microsoft.Office.Interop.PowerPoint.Application msPPTApp,
      Microsoft.Office.Interop.PowerPoint.Presentation msPPTPres,
      Microsoft.Office.Interop.PowerPoint.Slide msPPTSlide,
      Microsoft.Office.Interop.PowerPoint.Shape msPPTShape)
    {
      PPApp = msPPTApp;
      PPPres = msPPTPres;
      PPslide = msPPTSlide;
      PPshape = msPPTShape;

      this.slideSize = fullSlideSize;
      if (PPslide != null || PPshape != null)
      {
        // A given slide or box means the real slide master size applies instead of the full-slide
        // default.
        this.slideSize.Width = (int)PPPres.SlideMaster.Width;
        this.slideSize.Height = (int)PPPres.SlideMaster.Height;
      }

      UpdateBitmapSize();

      Size drawSize = new Size((int)(bitmapSize.Width / 0.75), (int)(bitmapSize.Height / 0.75));
      var exportSettings = new ExportSettings
      {
        ExportFormat = rdoVector.Checked ? ExportFormat.Vector : ExportFormat.Bitmap,
        DrawSize = drawSize,
        DrawTransparentBackground = drawWhiteBackground.Checked,
        IgnoreTitles = this.ignoreTitles.Checked,
        CubeScriptToSlideNotes = this.cubeScriptToSlideNotes.Checked
      };

      var exportThread = new Thread(
          async () =>
          {
            await exportSingle(exportSettings, false);
          });
      exportThread.Start();
    }

    /// <summary>
    /// Starts a single or loop export. For a map view it first adapts the map for the picture.
    /// Custom size rescales the map, and full size sends a legend scale. Both are undone after a
    /// single export, or in filterLoopCallback after a loop.
    /// </summary>
    private async void btnExport_Click(object sender, EventArgs e)
    {
      if (selectPPTForm != null)
        selectPPTForm.Dispose();

      if (this.useMultipleExport && this.filterList.SelectedItem == null)
      {
        MessageBox.Show("Please select filter to loop.");
        return;
      }

      exportMemberID = 0;
      if (PPApp == null && !connectToPP())
        return;

      try
      {
        if (PPPres == null) //Add to new presentation
        {
          PPPres = PPApp.Presentations.Add(Microsoft.Office.Core.MsoTriState.msoTrue);
        }

        Size drawSize = new Size((int)(bitmapSize.Width / 0.75), (int)(bitmapSize.Height / 0.75));

        // -1 means the map scale was not changed, so nothing is restored.
        originalMapScale = -1d;

        wasLegendScaled = false;

        if (this.parent is ArcGisMapView)
        {
          ArcGisMapView mapView = this.parent as ArcGisMapView;

          if (rdoCustom.Checked)
          {
            popupLocationPreScale = mapView.PopupWindowLocation;
            originalMapScale = mapView.MapScale;
            // The map scale is multiplied by the ratio of the map area to the target pixel size.
            // For example, a view 800 high, scale 50000 and a 400-unit bitmap give 778.4 × 50000 /
            // 533.3 ≈ 72975.
            if (bitmapSize.Width >= bitmapSize.Height)
            {
              mapView.MapScale = mapView.Size.Height * 0.973 * mapView.MapScale / (bitmapSize.Height / 0.75);
            }
            else
            {
              mapView.MapScale = mapView.Size.Width * 0.82 * mapView.MapScale / (bitmapSize.Width / 0.75);
            }
          }
          else
          {
            // Full size draws at the view's map area: 82% of the width and 97.3% of the height.
            // For example, a 1000×800 view gives 820×778.
            drawSize = new Size((int)(mapView.Size.Width * 0.82), (int)(mapView.Size.Height * 0.973));
            var imageAspectRatio = (float)drawSize.Width / (float)drawSize.Height;
            float left = bitmapSize.Width;
            float top = bitmapSize.Height;
            // slide box is too narrow for image,
            if (top > left)
            {
              top = left / imageAspectRatio;
            }
            // slide box is too short for image,
            else
            {
              left = top * imageAspectRatio;
            }
            var percetage = 0d;
            // The legend scale is the fitted picture size over the draw size in slide units. For
            // example, 820×778 into 550×400 fits to about 421.6×400; the height is unchanged, so
            // the width ratio 421.6 / 615 ≈ 0.686 is sent.
            if ((int)top != bitmapSize.Height)
              percetage = (top * 100) / (drawSize.Height * 0.75) / 100;
            else
              percetage = (left * 100) / (drawSize.Width * 0.75) / 100;
            // Broadcast through the MVVM Light messenger; the same command with 1 undoes it.
            Messenger.Default.Send<LegendScaleCommand>(new LegendScaleCommand(percetage));
            wasLegendScaled = true;
          }
        }

        ExportSettings exportSettings = new ExportSettings
        {
          ExportFormat = rdoVector.Checked ? ExportFormat.Vector : ExportFormat.Bitmap,
          DrawSize = drawSize,
          DrawTransparentBackground = drawWhiteBackground.Checked,
          IgnoreTitles = this.ignoreTitles.Checked,
          CubeScriptToSlideNotes = this.cubeScriptToSlideNotes.Checked,
          MapExportSettings = mapExportSettings
        };
        // The shared mapExportSettings object is changed in place, so the last choice persists
        // between exports.
        exportSettings.MapExportSettings.MapAutoZoom = useAutoZoom.Checked;
        if (useMultipleExport)
        {
          useMultipleExportPreview = false;
          exportMultiple(exportSettings);
          return;
        }
        await Task.Run(async () =>
        {
          await exportSingle(exportSettings, true);
        });

        if (originalMapScale != -1d)
        {
          ((ArcGisMapView)this.parent).MapScale = originalMapScale;
        }

        if (wasLegendScaled)
        {
          Messenger.Default.Send<LegendScaleCommand>(new LegendScaleCommand(1));
        }


      }
      catch (Exception ex)
      {
        ErrorCatcher.FeedBackException(ex, "At btnExport_Click");
        MessageBox.Show("Error exporting to PowerPoint.  If the problem persists please contact support.");
      }
    }

    private void lstPresentations_SelectedIndexChanged(object sender, EventArgs e)
    {
      UpdateSlideSize();
    }

    /// <summary>
    /// Popup position captured before a custom-size rescale, used by ExportLegendsToPowerPoint.
    /// </summary>
    private System.Windows.Point popupLocationPreScale = new System.Windows.Point();
    private double originalMapScale = -1d;
    private bool wasLegendScaled = false;
    private Microsoft.Office.Interop.PowerPoint.Shape replaceShape;
    /// <summary>
    /// Corner of the replaced CUBEOUT box. A custom-size popup is placed relative to it.
    /// </summary>
    private float replacedShapeTop = 0;
    private float replacedShapeLeft = 0;

    /// <summary>
    /// Entry 0 is "Add to new presentation" and clears PPPres and the chosen box so the next export
    /// creates one.
    /// Picking a CUBEOUT box switches to custom size and copies the box size into the text boxes.
    /// </summary>
    private void UpdateSlideSize()
    {
      if (lstPresentations.SelectedIndex == 0) //Add to new presentation
      {
        this.PPPres = null;
        this.PPslide = null;
        this.PPshape = null;
        this.slideSize.Width = fullSlideSize.Width;
        this.slideSize.Height = fullSlideSize.Height;
      }
      else
      {
        // A whole presentation means new slides are appended to it; no box is replaced.
        if (lstPresentations.SelectedItem is PresentationHolder)
        {
          this.PPPres = ((PresentationHolder)lstPresentations.SelectedItem).PPPres;
          this.PPslide = null;
          this.PPshape = null;
          slideSize.Width = (int)this.PPPres.SlideMaster.Width;
          slideSize.Height = (int)this.PPPres.SlideMaster.Height;
        }
        if (lstPresentations.SelectedItem is ShapeHolder)
        {
          this.ActiveShapeHolder = (ShapeHolder)lstPresentations.SelectedItem;
          this.PPPres = ActiveShapeHolder.PPPres;
          this.PPslide = ActiveShapeHolder.Slide;
          this.PPshape = ActiveShapeHolder.Shape;
          slideSize.Width = (int)this.PPPres.SlideMaster.Width;
          slideSize.Height = (int)this.PPPres.SlideMaster.Height;

          // Custom is selected before the box size is written. Its handler first loads the saved
          // custom size, and the box's own size then replaces it.
          this.rdoCustom.Checked = true;
          txtWidth.Text = ((int)PPshape.Width).ToString();
          txtHeight.Text = ((int)PPshape.Height).ToString();
        }
      }
      UpdateBitmapSize();
    }

    /// <summary>
    /// Sets bitmapSize from the size mode, clamps each side to 50..10000 and writes the result back
    /// to the text boxes. Text that does not parse reads as 0 and becomes 50; "20000" becomes
    /// 10000. With preview on, the view is resized to the pixel size.
    /// </summary>
    private void UpdateBitmapSize()
    {
      if (rdoFull.Checked)
      {
        this.bitmapSize.Width = fullSlideSize.Width;
        this.bitmapSize.Height = fullSlideSize.Height;
      }
      if (rdoCustom.Checked)
      {
        int val;
        int.TryParse(txtWidth.Text, out val);
        this.bitmapSize.Width = val;
        int.TryParse(txtHeight.Text, out val);
        this.bitmapSize.Height = val;
      }
      if (this.bitmapSize.Width < 50)
        bitmapSize.Width = 50;
      if (bitmapSize.Width > 10000)
        bitmapSize.Width = 10000;

      if (this.bitmapSize.Height < 50)
        this.bitmapSize.Height = 50;
      if (bitmapSize.Height > 10000)
        bitmapSize.Height = 10000;

      txtHeight.Text = bitmapSize.Height.ToString();
      txtWidth.Text = bitmapSize.Width.ToString();
      if (chkPreview.Checked)
      {
        parent.Width = (int)(bitmapSize.Width / 0.75);
        parent.Height = (int)(bitmapSize.Height / 0.75);
      }
    }

    /// <summary>
    /// Rebuilds the tab and its slave tabs from cloned parts, so exportProject refreshes copies
    /// rather than the tabs on screen. A map tab's copy asks for its places' locations.
    /// </summary>
    private Tab cloneTab(Tab tab)
    {
      Tab newTab = new Tab(tab.Session.Clone(),tab.ChartConfiguration.Clone(), tab.MapConfiguration.Clone(), (GeneralOptions)tab.GeneralOptions.Clone());
      newTab.ActiveView = tab.ActiveView;
      newTab.Manager.FetchGeoPackages = newTab.ActiveView == ViewType.Map;
      foreach (TabSlave t in tab.SlaveTabs)
      {
        newTab.SlaveTabs.Add(new TabSlave( t.Session.Clone(), t.ChartConfiguration.Clone(), t.MapConfiguration.Clone(),
          (GeneralOptions)t.GeneralOptions.Clone(), newTab, t.Index));
      }
      return newTab;
    }

    /// <summary>
    /// Clones the active tab's master and all of its slave tabs, and returns the clone that matches
    /// the active tab. A slave clone is inserted among its cloned siblings in its original order,
    /// so indexes in loopForTabs still line up.
    /// </summary>
    private TabBase CloneActiveTab()
    {
      Tab mainTab;
      TabBase ret;
      if (TabPanel.MainInstance.ActiveTab is TabSlave)
        mainTab = ((TabSlave)TabPanel.MainInstance.ActiveTab).Parent;
      else
        mainTab = (Tab)TabPanel.MainInstance.ActiveTab;

      Tab newMainTab = new Tab(mainTab.Session.Clone(), mainTab.ChartConfiguration.Clone(), mainTab.MapConfiguration.Clone(), (GeneralOptions)mainTab.GeneralOptions.Clone());
      newMainTab.ActiveView = mainTab.ActiveView;
      // Only when exporting from the map view does the copy of a map-view tab fetch geo packages.
      if (this.parent is ArcGisMapView)
        newMainTab.Manager.FetchGeoPackages = newMainTab.ActiveView == ViewType.Map;

      if (TabPanel.MainInstance.ActiveTab is TabSlave)
      {
        TabSlave s = (TabSlave)TabPanel.MainInstance.ActiveTab;
        ret = new TabSlave(s.Session.Clone(), s.ChartConfiguration.Clone(), s.MapConfiguration.Clone(),
          (GeneralOptions)s.GeneralOptions.Clone(), newMainTab, s.Index);
      }
      else
        ret = newMainTab;

      foreach (TabSlave t in mainTab.SlaveTabs)
      {
        if (TabPanel.MainInstance.ActiveTab is TabSlave && t == (TabSlave)TabPanel.MainInstance.ActiveTab)
        {
          newMainTab.SlaveTabs.Add((TabSlave)ret);
        }
        else
          newMainTab.SlaveTabs.Add(new TabSlave( t.Session.Clone(), t.ChartConfiguration.Clone(), t.MapConfiguration.Clone(),
            (GeneralOptions)t.GeneralOptions.Clone(), newMainTab, t.Index));
      }

      return ret;
    }

    /// <summary>
    /// Finds the loop field in a tab by Id, searching columns before filters. It returns null when
    /// the tab lacks the field, and such tabs are skipped in the loop.
    /// </summary>
    private SplitItem findSplitField(TabBase tab)
    {
      foreach (CubeField f in tab.Manager.Cols)
      {
        if (f is SplitItem && f.Id == this.selectedFilter.Id)
          return (SplitItem)f;
      }
      foreach (CubeField f in tab.Manager.Filters)
      {
        if (f is SplitItem && f.Id == this.selectedFilter.Id)
          return (SplitItem)f;
      }
      return null;
    }

    /// <summary>
    /// Narrows the loop field to one member and records it for slide copies and error reports. On a
    /// chart view it also sets the title from the pattern: "{i} in {l}" with member "North" on
    /// field "Region" gives "North in Region". Change events are suspended before the title
    /// changes.
    /// </summary>
    private void loopStep(TabBase tab, SplitItem loopFilter, MemberField includeMember)
    {
      loopFilter.ExcludeAll();
      loopFilter.IncludeMember(includeMember);
      exportMemberID = (int)includeMember.Id;
      exportMemberName = includeMember.Name;
      if (this.useLoopChartTitle && this.parent is ChartView)
      {
        tab.ChartConfiguration.SuspendChangedEvent();
        tab.ChartConfiguration.Title = loopChartTitle.Replace("{i}", includeMember.Name).Replace("{l}", loopFilter.Name);
      }
    }

    /// <summary>
    /// Runs on the "Filter loop" thread. It gathers the members to loop over, sets each in turn on
    /// the ticked tabs, waits for data and drawing, and then either draws a preview or exports a
    /// slide. Afterwards it restores titles, included members and the map view, and posts
    /// filterLoopCallback to the GUI thread.
    /// </summary>
    private async void filterLoop(object exportSettings)
    {
      ExportSettings exportParameters = (ExportSettings)exportSettings;
      if (this.selectedFilter != null)
      {
        TabBase activeTab;
        // Preview works on the live tab so the view on screen changes. Export works on a clone
        // bound to the chart drawer.
        if (this.useMultipleExportPreview)
          activeTab = TabPanel.MainInstance.ActiveTab;
        else
        {
          activeTab = CloneActiveTab();
          chartDrawer.SetActiveTab(activeTab);
        }

        string chartTitleFormat = "";
        if (this.parent is ChartView)
          chartTitleFormat = ((ChartView)parent).ChartConfiguration.Title;

        //Find correct tabs (several tabs may have the same group by item)
        Dictionary<TabBase, SplitItem> loopItems = new Dictionary<TabBase, SplitItem>();
        Tab mainTab;
        if (activeTab is Tab)
          mainTab = (Tab)activeTab;
        else
          mainTab = ((TabSlave)activeTab).Parent;

        // Only tabs ticked in the "Loop on tabs" row take part.
        if (this.loopForTabs[0])
          loopItems.Add(mainTab, findSplitField(mainTab));

        for (int i = 0; i < mainTab.SlaveTabs.Count; i++)
        {
          TabSlave t = mainTab.SlaveTabs[i];
          if (this.loopForTabs[i + 1])
            loopItems.Add(t, findSplitField(t));
        }

        //Find member items
        bool selectedFilterIsCol = false;
        foreach (CubeField c in mainTab.Manager.Cols)
        {
          if (c.Equals(selectedFilter))
          {
            selectedFilterIsCol = true;
            break;
          }
        }

        List<MemberField> loopMemberItems = new List<MemberField>();
        DataManager loopManager = mainTab.Manager.Clone();
        // For a column field, the members come from a cloned manager's result. Other column fields
        // and all rows are moved into filters, the data is refreshed, and each non-total item on
        // the first column axis becomes a loop member. Otherwise the field's included members are
        // used.
        if (selectedFilterIsCol && loopManager.ResultTable != null)
        {
          //Move other group bys and rows to filters
          for (int i = loopManager.Cols.Count - 1; i >= 0; i--)
          {
            SplitItem s = loopManager.Cols[i] as SplitItem;
            if (s != null)
            {
              if (!s.Equals(selectedFilter))
                loopManager.InsertField(FieldPosition.Filters, 0, s);
            }
          }
          for (int i = loopManager.Rows.Count - 1; i >= 0; i--)
            loopManager.AddField(FieldPosition.Filters, loopManager.Rows[i]);

          loopManager.RefreshData();
          while (loopManager.Status != DataManagerStatus.Idle)
          {
            if (this.cancelMultipleExport)
              break;
            Thread.Sleep(100);
          }

          for (int i = 0; i < loopManager.ResultTable.ColDim.AxisList[0].Count; i++)
          {
            var indexer = loopManager.ResultTable.ColDim.AxisList[0][i];
            if (!indexer.Item.Total)
              loopMemberItems.Add(indexer.Item.MemberField);
          }
        }
        else
          loopMemberItems.AddRange(selectedFilter.IncludedMembers);

        WelleLia.CubeBrowser.Data.Configuration.MapConfiguration curentMapConfig = null;
        DataManager curentMapManager = null;
        // The shared map view is pointed at the loop tab's data for the duration of the loop; the
        // originals are kept for restoring.
        if (this.parent is ArcGisMapView)
        {
          curentMapManager = TabPanel.MainInstance.MapView.Manager;
          curentMapConfig = TabPanel.MainInstance.MapView.MapConfiguration;
          TabPanel.MainInstance.MapView.Manager = mainTab.Manager;
          TabPanel.MainInstance.MapView.MapConfiguration = mainTab.MapConfiguration;
        }

        bool exportCancelled = false;
        try
        {
          bool gotError = false;

          // The loop stops before the next member once cancelMultipleExport is set.
          for (int i = 0; i < loopMemberItems.Count && !this.cancelMultipleExport; i++)
          {
            MemberField item = loopMemberItems[i];
            foreach (KeyValuePair<TabBase, SplitItem> p in loopItems)
              if (p.Value != null)
                this.loopStep(p.Key, p.Value, item);

            if (this.parent is ArcGisMapView)
              TabPanel.MainInstance.MapView.MapConfiguration.MapState.AutoZoom = exportParameters.MapExportSettings.MapAutoZoom;

            mainTab.RefreshData();

            var mapView = TabPanel.MainInstance.MapView;
            while (chartDrawer.Status != DataDrawerStatus.Idle ||
              !chartDrawer.DataManagersIdle ||
                mainTab.Manager.TableContent.Refreshing ||
                mainTab.Manager.Status != DataManagerStatus.Idle ||
                (mainTab.ActiveView == ViewType.Map &&
                (mapView.MapLoadingStatus == EMapLoadingStatus.Started ||
                  !mapView.IsMapDataAndLayersLoaded ||
                 mapView.IsMapDrawingInProgress
                  )))
            {
              // A cancelled token throws here, and the catch below reports the cancellation.
              var cancellationToken = _exportCancellation.Token;
              cancellationToken.ThrowIfCancellationRequested();
              if (this.cancelMultipleExport)
                break;
              Thread.Sleep(200);
            }

            if (useMultipleExportPreview)
            {
              Thread.Sleep(100);

              ((DataView.DataView)this.parent).DrawExportPreview(new ExportSettings());

              Thread.Sleep(this.previewDelay);
            }
            else
            {
              Thread.Sleep(100);
              // Reset before drawing. The image-done or draw-failed handler, or the catch below,
              // sets it again, and the wait below spins until then.
              this.exportFinished = false;
              if (PPPres == null)
                PPPres = PPApp.Presentations.Add(Microsoft.Office.Core.MsoTriState.msoTrue);

              // A single new entry in the error list after this member means it failed, which
              // decides whether to show the dialog below.
              int exportErrorsSetSize = errorsExportingToMultipleCharts.Count;
              try
              {
                if (this.parent is ArcGisMapView)
                {
                  this.legendSlide = null;
                  var path = Path.Combine(FilePath.UserData, "MapExport");
                  // Map members are exported like a single map export: export the image, wait for
                  // its slide, then add legends.
                  await ((ArcGisMapView)this.parent).ExportMapAsync(path, exportParameters.DrawSize, false, true);

                  this.sender_ExportImageDone(Path.Combine(path, "_MapExport.png"), exportParameters, activeTab);
                  while (this.legendSlide == null)
                  {
                    Thread.Sleep(10);
                  }

                  ExportLegendsToPowerPoint(path, 360 - this.bitmapSize.Width / 2 + this.bitmapSize.Width, 270 - this.bitmapSize.Height / 2);

                }
                else
                {
                  // The chart result arrives later through chartDrawer_ChartDrawerFinished, and
                  // the wait below blocks until it is placed.
                  this.chartDrawer.Draw(exportParameters.DrawSize, rdoVector.Checked ? DataDrawerStyle.Metafile_IGNORE_ILLUSTRATOR
                    : DataDrawerStyle.Bitmap, true, true, exportParameters);
                }
              }
              catch (Exception)
              {
                errorsExportingToMultipleCharts.Add(exportMemberName);
                this.exportFinished = true;
              }
              while (!this.exportFinished)
              {
                Thread.Sleep(100);
              }
              loadingProgressBar.Invoke(
                    new updateProgressBarDelegate(updateProgressBar),
                    (int)Math.Round(((decimal)(i + 1) / (decimal)loopMemberItems.Count) * 100));

              // Each failure shows its own dialog until the user ticks "don't show next time".
              // After that the loop stays quiet and the summary below lists all failures.
              if (!gotError && errorsExportingToMultipleCharts.Count == exportErrorsSetSize + 1)
              {
                MessageForm msgForm = new MessageForm("Error exporting to MSPowerPoint",
                  "Couldn't draw chart for loop item: \"" + (errorsExportingToMultipleCharts[errorsExportingToMultipleCharts.Count - 1]) + "\"",
                  true, MessageFormButtons.Ok);
                msgForm.ShowDialog();
                gotError = msgForm.ResultDontShowNextTime;
              }
            }
          }

          if (errorsExportingToMultipleCharts.Count > 0 & gotError)
          {
            string msg = "The following member(s) of loop item " +
              "\"" + this.selectedFilter.SeriesName + "\"" + " couldn't be exported:\n\n" +
              string.Join("\n", errorsExportingToMultipleCharts.ToArray());
            MessageBox.Show(msg, errorsExportingToMultipleCharts.Count + " error(s) exporting to MSPowerPoint", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
          errorsExportingToMultipleCharts.Clear();
        }
        catch (OperationCanceledException)
        {
          exportCancelled = true;
        }

        if (exportCancelled)
        {
          // Shown on the GUI thread through the scheduler captured in the constructor.
          await Task.Factory.StartNew(() =>
          {
            MessageBox.Show(this, "Export looping has been cancelled by the user.");
          }, CancellationToken.None, TaskCreationOptions.None, _guiScheduler);
          ReinitializeExportCancellation();
        }

        if (this.parent is ChartView)
        {
          try
          {
            ChartView chartView = (ChartView)parent;
            if (chartView.ChartConfiguration != null)
              chartView.ChartConfiguration.Title = chartTitleFormat;
          }
          catch (Exception)
          {
          }
        }
        // The loop excluded all members but one; preview worked on the live tab, so every looped
        // member is included again.
        if (useMultipleExportPreview)
        {
          for (int i = 0; i < loopMemberItems.Count; i++)
          {

            MemberField item = loopMemberItems[i];
            foreach (KeyValuePair<TabBase, SplitItem> p in loopItems)
              if (p.Value != null)
                p.Value.IncludeMember(item);
          }
          mainTab.RefreshData();
        }
        // Map loops also include the members again and hand the map view back its own manager and
        // configuration. The loop then waits every 100 ms until the map has loaded and drawn.
        if (this.parent is ArcGisMapView)
        {
          foreach (MemberField item in loopMemberItems)
          {
            foreach (KeyValuePair<TabBase, SplitItem> p in loopItems)
              if (p.Value != null)
                p.Value.IncludeMember(item);
          }
          TabPanel.MainInstance.MapView.Manager = curentMapManager;
          TabPanel.MainInstance.MapView.MapConfiguration = curentMapConfig;

          TabPanel.MainInstance.MapView.Manager.SetMapDirty();
          TabPanel.MainInstance.MapView.Manager.RefreshData();
          while (TabPanel.MainInstance.MapView.MapLoadingStatus == EMapLoadingStatus.Started ||
                  !TabPanel.MainInstance.MapView.IsMapDataAndLayersLoaded ||
                 TabPanel.MainInstance.MapView.IsMapDrawingInProgress
                 )
          {
            Thread.Sleep(100);
          }
        }
      }
      else
      {
        MessageBox.Show("Select a valid filter");
      }

      exportMemberID = 0;

      try
      {
        // The callback must run on the GUI thread because it touches controls and may close the
        // form.
        this.BeginInvoke(new MethodInvoker(filterLoopCallback));
      }
      catch
      {
        MessageBox.Show("PowerPoint export failed!  Please contact support if the problem persists");
      }
    }

    /// <summary>
    /// Only the newly checked radio button recomputes the size, so the pair does not do it twice.
    /// </summary>
    private void rdoFull_CheckedChanged(object sender, EventArgs e)
    {
      if (rdoFull.Checked)
        UpdateBitmapSize();
    }

    /// <summary>
    /// Choosing Custom reloads the saved custom size into the boxes before recomputing.
    /// </summary>
    private void rdoCustom_CheckedChanged(object sender, EventArgs e)
    {
      if (rdoCustom.Checked)
      {
        txtWidth.Text = Properties.Exporter.Default.CustomSize.Width.ToString();
        txtHeight.Text = Properties.Exporter.Default.CustomSize.Height.ToString();
        UpdateBitmapSize();
        txtWidth.Enabled = true;
        txtHeight.Enabled = true;
        lblHeight.Enabled = true;
        lblWidth.Enabled = true;
      }
      else
      {
        txtWidth.Enabled = false;
        txtHeight.Enabled = false;
        lblHeight.Enabled = false;
        lblWidth.Enabled = false;
      }
    }

    private void txtWidth_Leave(object sender, EventArgs e)
    {
      UpdateBitmapSize();
    }

    private void txtHeight_Leave(object sender, EventArgs e)
    {
      UpdateBitmapSize();
    }

    /// <summary>
    /// Enter applies the typed size, just as leaving the box does.
    /// </summary>
    private void txtWidth_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (e.KeyChar == '\r')
        txtWidth_Leave(sender, e);
    }

    private void txtHeight_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (e.KeyChar == '\r')
        txtHeight_Leave(sender, e);
    }

    /// <summary>
    /// With preview on, the view is fixed at the export's pixel size and anchored top-left, and
    /// axis titles follow "Ignore axis titles". With preview off, the full layout and the original
    /// titles return, and a null setting ends the preview drawing. Errors here are ignored.
    /// </summary>
    private void chkPreview_CheckedChanged(object sender, EventArgs e)
    {
      try
      {
        ExportSettings previewSettings = new ExportSettings();
        if (chkPreview.Checked)
        {
          parent.SizeMode = DataViewSizeMode.Fixed;
          parent.Width = (int)(bitmapSize.Width / 0.75);
          parent.Height = (int)(bitmapSize.Height / 0.75);
          parent.Anchor = AnchorStyles.Top | AnchorStyles.Left;
          TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.DrawAxisTitle = !ignoreTitles.Checked;
          TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.DrawAxisTitle = !ignoreTitles.Checked;
        }
        else
        {
          parent.SizeMode = DataViewSizeMode.Full;
          ((TabPanel)this.parent.Parent).setViewAreaBounds(ViewType.Chart);
          ((TabPanel)this.parent.Parent).setViewAreaBounds(ViewType.Map);
          TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.DrawAxisTitle = this.initialDrawAxisXTitles;
          TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.DrawAxisTitle = this.initialDrawAxisYTitles;
          previewSettings = null;
        }
        ((DataView.DataView)this.parent).DrawExportPreview(previewSettings);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Unchecking clears the loop filter and clears and disables every tab checkbox. "Export all
    /// tabs" is available only when not looping.
    /// </summary>
    private void makeMultiple_CheckedChanged(object sender, EventArgs e)
    {
      if (!this.makeMultiple.Checked)
      {
        this.filterList.SelectedIndex = -1;
        this.selectedFilter = null;
        foreach (Control control in this.gbFilter.Controls)
        {
          if (control is CheckBox)
          {
            if (((CheckBox)control).Checked)
              ((CheckBox)control).Checked = false;
            if (control.Enabled)
              control.Enabled = false;
          }
        }
      }
      this.useMultipleExport = this.makeMultiple.Checked;
      this.filterList.Enabled = this.makeMultiple.Checked;
      this.runPreview.Enabled = this.makeMultiple.Checked;
      this.inputDelay.Enabled = this.makeMultiple.Checked;
      this.btnExportAll.Enabled = !this.makeMultiple.Checked;
      if (!this.makeMultiple.Checked && this.affectTitle.Checked)
        this.affectTitle.Checked = false;
      this.affectTitle.Enabled = this.makeMultiple.Checked;
    }

    /// <summary>
    /// Runs on the GUI thread when a loop ends. A preview leaves the dialog open; an export shows
    /// PowerPoint and closes it.
    /// </summary>
    private void filterLoopCallback()
    {
      runPreview.Enabled = true;
      btnExport.Enabled = true;
      this.cancelTask.Enabled = false;

      if (!useMultipleExportPreview)
      {
        // A loop export puts back the map and legend scales that btnExport_Click changed for it.
        if (originalMapScale != -1d)
          ((ArcGisMapView)this.parent).MapScale = originalMapScale;
        if (wasLegendScaled)
          Messenger.Default.Send<LegendScaleCommand>(new LegendScaleCommand(1));
        this.PPApp.Visible = Microsoft.Office.Core.MsoTriState.msoTrue;
        Close();
      }
    }

    /// <summary>
    /// Runs the loop as an on-screen preview with the same settings an export would use.
    /// </summary>
    private void runPreview_Click(object sender, EventArgs e)
    {
      Size drawSize = new Size((int)(bitmapSize.Width / 0.75), (int)(bitmapSize.Height / 0.75));

      ExportSettings exportSettings = new ExportSettings
      {
        ExportFormat = rdoVector.Checked ? ExportFormat.Vector : ExportFormat.Bitmap,
        DrawSize = drawSize,
        DrawTransparentBackground = drawWhiteBackground.Checked,
        IgnoreTitles = this.ignoreTitles.Checked,
        CubeScriptToSlideNotes = this.cubeScriptToSlideNotes.Checked,
        MapExportSettings = mapExportSettings

      };
      exportSettings.MapExportSettings.MapAutoZoom = useAutoZoom.Checked;
      useMultipleExportPreview = true;
      exportMultiple(exportSettings);
    }

    private delegate void updateProgressBarDelegate(int pProgress);

    /// <summary>
    /// Matches by reference to the tab stored in Tag. Returns null if no checkbox holds that tab.
    /// </summary>
    private CheckBox getTabCheckBox(TabBase tab)
    {
      foreach (Control control in this.gbFilter.Controls)
      {
        if (control is CheckBox
          && control.Tag != null
          && control.Tag is TabBase
          && control.Tag == tab)
          return (CheckBox)control;
      }
      return null;
    }

    private bool tabContainsField(TabBase tab, uint id)
    {
      foreach (CubeField f in tab.Manager.Filters)
      {
        if (f.Id == id)
          return true;
      }
      foreach (CubeField f in tab.Manager.Cols)
      {
        if (f.Id == id)
          return true;
      }

      return false;
    }

    /// <summary>
    /// Rebuilds loopForTabs, all false, and enables and ticks only the checkboxes of tabs that
    /// contain the selected field. For example, with a master and two slaves where only slave 2 has
    /// it, the result is [false, false, true]. Ticking also fires cb_CheckedChanged, which writes
    /// the same value.
    /// </summary>
    private void filterList_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (this.filterList.SelectedIndex < 0)
        return;

      Tab mainTab;
      if (TabPanel.MainInstance.ActiveTab is Tab)
        mainTab = (Tab)TabPanel.MainInstance.ActiveTab;
      else
        mainTab = TabPanel.MainInstance.ActiveMasterTab;

      uint selectedId = ((CubeField)this.filterList.SelectedItem).Id;

      this.loopForTabs = new bool[mainTab.SlaveTabs.Count + 1];
      CheckBox c = this.getTabCheckBox(mainTab);
      c.Enabled = tabContainsField(mainTab, selectedId);
      if (c.Enabled)
      {
        c.Checked = true;
        this.loopForTabs[0] = true;
      }
      for (int i = 0; i < mainTab.SlaveTabs.Count; i++)
      {
        TabSlave s = mainTab.SlaveTabs[i];
        c = this.getTabCheckBox(s);
        c.Enabled = tabContainsField(s, selectedId);
        if (c.Enabled)
        {
          c.Checked = true;
          this.loopForTabs[i + 1] = true;
        }
      }
    }

    /// <summary>
    /// The loop title only shows if the chart draws its title, so this also switches the chart
    /// view's title on or off.
    /// </summary>
    private void affectTitle_CheckedChanged(object sender, EventArgs e)
    {
      this.inputChartTitle.Enabled = this.affectTitle.Checked;
      if (this.parent is ChartView)
      {
        ((ChartView)this.parent).ChartConfiguration.DrawTitle = this.affectTitle.Checked;
      }
    }

    /// <summary>
    /// Stops pending data requests and sets both stop signals. The flag ends waits and the member
    /// loop; the token throws inside the wait so the cancellation message is shown.
    /// </summary>
    private void cancelTask_Click(object sender, EventArgs e)
    {
      this.manager.CancelRequests();
      this.cancelMultipleExport = true;
      this._exportCancellation.Cancel();
    }

    private void ignoreTitles_CheckedChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Every close restores the axis titles, full size mode and view bounds changed for preview,
    /// and sends a LayerManagerCommand.
    /// </summary>
    protected override void OnClosing(CancelEventArgs e)
    {
      base.OnClosing(e);
      TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.DrawAxisTitle = this.initialDrawAxisXTitles;
      TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.DrawAxisTitle = this.initialDrawAxisYTitles;
      this.parent.SizeMode = DataViewSizeMode.Full;
      ((TabPanel)this.parent.Parent).setViewAreaBounds(ViewType.Chart);
      ((TabPanel)this.parent.Parent).setViewAreaBounds(ViewType.Map);
      Messenger.Default.Send<LayerManagerCommand>(new LayerManagerCommand(true));
    }

    /// <summary>
    /// Reads PowerPoint on a worker thread. Meanwhile the list is cut back to entry 0 and the load
    /// buttons stay disabled until updatePowerPointInfo re-enables them. Any remembered
    /// presentation is forgotten.
    /// </summary>
    private void actionLoadFromPP_Click(object sender, EventArgs e)
    {
      Thread workingThread = new Thread(readPowerPointInfo) { Name = "Reading from powerpoint" };
      workingThread.Start();
      while (this.lstPresentations.Items.Count > 1)
        this.lstPresentations.Items.RemoveAt(1);
      this.actionLoadFromPP.Enabled = false;
      this.selectPPTButton.Enabled = false;

      this.parent.SelectedPPT = null;
    }

    /// <summary>
    /// Bitmap output cannot use the transparent-background option, so it is cleared and disabled.
    /// </summary>
    private void rdoBitmap_CheckedChanged(object sender, EventArgs e)
    {
      if (rdoBitmap.Checked)
      {
        this.drawWhiteBackground.Checked = false;
        this.drawWhiteBackground.Enabled = false;
      }
      else
        this.drawWhiteBackground.Enabled = true;

    }

    /// <summary>
    /// Only one selector window exists at a time; a second click brings it forward.
    /// </summary>
    private void selectPPTButton_Click(object sender, EventArgs e)
    {
      if (selectPPTForm == null)
      {
        selectPPTForm = new SelectOpenedPPT();
        selectPPTForm.formCallbackEvent += new SelectOpenedPPT.formCallbackHandler(selectedOpenPPT_callbackMethod);
        selectPPTForm.FormClosing += new FormClosingEventHandler(selectPPTForm_FormClosing);
        selectPPTForm.Show();
        this.actionLoadFromPP.Enabled = false;
        this.selectPPTButton.Enabled = false;
      }
      else
      {
        selectPPTForm.Focus();
        return;
      }
    }

    /// <summary>
    /// Releasing the selector lets the next click create a new one and re-enables the load buttons.
    /// </summary>
    void selectPPTForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      selectPPTForm.formCallbackEvent -= selectedOpenPPT_callbackMethod;
      selectPPTForm.FormClosing -= selectPPTForm_FormClosing;
      selectPPTForm = null;
      this.actionLoadFromPP.Enabled = true;
      this.selectPPTButton.Enabled = true;
    }

    /// <summary>
    /// The choice is remembered on the parent for the next time the dialog opens. A presentation is
    /// then scanned for CUBEOUT boxes on a worker thread.
    /// </summary>
    void selectedOpenPPT_callbackMethod(object selectedValueBack)
    {
      this.parent.SelectedPPT = selectedValueBack;
      if (selectedValueBack is PresentationHolder)
      {
        while (this.lstPresentations.Items.Count > 1)
          this.lstPresentations.Items.RemoveAt(1);
        Thread workingThread = new Thread(updateListBoxSelectedPPT);
        workingThread.Start(((PresentationHolder)selectedValueBack).PPPres);
      }
    }

    /// <summary>
    /// Thread entry point, so the presentation arrives as object. Its CUBEOUT boxes are listed
    /// through updatePowerPointInfo.
    /// </summary>
    private void updateListBoxSelectedPPT(object pres)
    {
      List<object> listItems = new List<object>();
      lookForCUBEOUT(ref listItems, (Microsoft.Office.Interop.PowerPoint.Presentation)pres);
      updatePowerPointInfo(listItems);
    }

    /// <summary>
    /// A null result from the advanced dialog keeps the earlier map settings.
    /// </summary>
    private void advancedOptions_Click(object sender, EventArgs e)
    {
      PowerPointExportAdvanced advancedSettings = new PowerPointExportAdvanced();
      advancedSettings.ShowDialog(this);
      if (advancedSettings.MapExportSettings != null)
      {
        mapExportSettings = advancedSettings.MapExportSettings;
      }
    }

    private IContainer components = null;
    private ListBox lstPresentations;
    private Label label1;
    private Button btnExport;
    private GroupBox groupBox1;
    private RadioButton rdoFull;
    private RadioButton rdoCustom;
    private Label lblHeight;
    private Label lblWidth;
    private TextBox txtHeight;
    private TextBox txtWidth;
    private CheckBox chkPreview;
    private ListBox filterList;
    private CheckBox makeMultiple;
    private Label label2;
    private Label label3;
    private TextBox inputDelay;
    private Label label4;
    private GroupBox groupBox2;
    private Button runPreview;
    private TextBox inputChartTitle;
    private CheckBox affectTitle;
    private Button cancelTask;
    private GroupBox groupBox3;
    private Button actionLoadFromPP;
    private RadioButton rdoBitmap;
    private RadioButton rdoVector;
    private Label label5;
    private Label label6;
    private Button btnExportAll;
    private GroupBox gbFilter;
    private Label label7;
    private CheckBox cubeScriptToSlideNotes;
    private Button selectPPTButton;
    private ProgressBar loadingProgressBar;
    private CheckBox useAutoZoom;
    private Button advancedOptions;
    private CheckBox chbLayerLegends;
    private CheckBox chbSizeLegends;
    private CheckBox chbDataLegends;
    private GroupBox exportLegendsSettings;
    private CheckBox ignoreTitles;
    private CheckBox drawWhiteBackground;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out the dialog. Defaults include "Full slide", vector output, all three legend types
    /// ticked, a preview delay of 1 second and the title pattern "{i}". The advanced options and
    /// legend group start hidden until the constructor shows them.
    /// </summary>
    private void InitializeComponent()
    {
      this.lstPresentations = new ListBox();
      this.label1 = new Label();
      this.btnExport = new Button();
      this.groupBox1 = new GroupBox();
      this.lblHeight = new Label();
      this.lblWidth = new Label();
      this.txtHeight = new TextBox();
      this.txtWidth = new TextBox();
      this.rdoCustom = new RadioButton();
      this.rdoFull = new RadioButton();
      this.chkPreview = new CheckBox();
      this.filterList = new ListBox();
      this.makeMultiple = new CheckBox();
      this.label2 = new Label();
      this.label3 = new Label();
      this.inputDelay = new TextBox();
      this.label4 = new Label();
      this.groupBox2 = new GroupBox();
      this.label6 = new Label();
      this.runPreview = new Button();
      this.inputChartTitle = new TextBox();
      this.affectTitle = new CheckBox();
      this.cancelTask = new Button();
      this.groupBox3 = new GroupBox();
      this.ignoreTitles = new CheckBox();
      this.drawWhiteBackground = new CheckBox();
      this.advancedOptions = new Button();
      this.cubeScriptToSlideNotes = new CheckBox();
      this.label5 = new Label();
      this.rdoBitmap = new RadioButton();
      this.rdoVector = new RadioButton();
      this.actionLoadFromPP = new Button();
      this.btnExportAll = new Button();
      this.gbFilter = new GroupBox();
      this.label7 = new Label();
      this.selectPPTButton = new Button();
      this.loadingProgressBar = new ProgressBar();
      this.useAutoZoom = new CheckBox();
      this.chbLayerLegends = new CheckBox();
      this.chbSizeLegends = new CheckBox();
      this.chbDataLegends = new CheckBox();
      this.exportLegendsSettings = new GroupBox();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.groupBox3.SuspendLayout();
      this.gbFilter.SuspendLayout();
      this.exportLegendsSettings.SuspendLayout();
      this.SuspendLayout();
      // 
      // lstPresentations
      // 
      this.lstPresentations.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
      this.lstPresentations.FormattingEnabled = true;
      this.lstPresentations.Location = new Point(12, 38);
      this.lstPresentations.Name = "lstPresentations";
      this.lstPresentations.Size = new Size(302, 199);
      this.lstPresentations.TabIndex = 0;
      this.lstPresentations.SelectedIndexChanged += new EventHandler(this.lstPresentations_SelectedIndexChanged);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new Point(12, 22);
      this.label1.Name = "label1";
      this.label1.Size = new Size(218, 13);
      this.label1.TabIndex = 1;
      this.label1.Text = "Select target presentation or CUBEOUT-box:";
      // 
      // btnExport
      // 
      this.btnExport.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.btnExport.Location = new Point(139, 554);
      this.btnExport.Name = "btnExport";
      this.btnExport.Size = new Size(96, 25);
      this.btnExport.TabIndex = 2;
      this.btnExport.Text = "Export";
      this.btnExport.UseVisualStyleBackColor = true;
      this.btnExport.Click += new EventHandler(this.btnExport_Click);
      // 
      // groupBox1
      // 
      this.groupBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.groupBox1.Controls.Add(this.lblHeight);
      this.groupBox1.Controls.Add(this.lblWidth);
      this.groupBox1.Controls.Add(this.txtHeight);
      this.groupBox1.Controls.Add(this.txtWidth);
      this.groupBox1.Controls.Add(this.rdoCustom);
      this.groupBox1.Controls.Add(this.rdoFull);
      this.groupBox1.Location = new Point(12, 284);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new Size(150, 109);
      this.groupBox1.TabIndex = 3;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Chart size";
      // 
      // lblHeight
      // 
      this.lblHeight.AutoSize = true;
      this.lblHeight.Enabled = false;
      this.lblHeight.Location = new Point(28, 87);
      this.lblHeight.Name = "lblHeight";
      this.lblHeight.Size = new Size(38, 13);
      this.lblHeight.TabIndex = 8;
      this.lblHeight.Text = "Height";
      // 
      // lblWidth
      // 
      this.lblWidth.AutoSize = true;
      this.lblWidth.Enabled = false;
      this.lblWidth.Location = new Point(28, 65);
      this.lblWidth.Name = "lblWidth";
      this.lblWidth.Size = new Size(35, 13);
      this.lblWidth.TabIndex = 7;
      this.lblWidth.Text = "Width";
      // 
      // txtHeight
      // 
      this.txtHeight.Enabled = false;
      this.txtHeight.Location = new Point(68, 84);
      this.txtHeight.Name = "txtHeight";
      this.txtHeight.Size = new Size(46, 20);
      this.txtHeight.TabIndex = 6;
      this.txtHeight.KeyPress += new KeyPressEventHandler(this.txtHeight_KeyPress);
      this.txtHeight.Leave += new EventHandler(this.txtHeight_Leave);
      // 
      // txtWidth
      // 
      this.txtWidth.Enabled = false;
      this.txtWidth.Location = new Point(68, 62);
      this.txtWidth.Name = "txtWidth";
      this.txtWidth.Size = new Size(46, 20);
      this.txtWidth.TabIndex = 5;
      this.txtWidth.KeyPress += new KeyPressEventHandler(this.txtWidth_KeyPress);
      this.txtWidth.Leave += new EventHandler(this.txtWidth_Leave);
      // 
      // rdoCustom
      // 
      this.rdoCustom.AutoSize = true;
      this.rdoCustom.Location = new Point(13, 41);
      this.rdoCustom.Name = "rdoCustom";
      this.rdoCustom.Size = new Size(60, 17);
      this.rdoCustom.TabIndex = 4;
      this.rdoCustom.TabStop = true;
      this.rdoCustom.Text = "Custom";
      this.rdoCustom.UseVisualStyleBackColor = true;
      this.rdoCustom.CheckedChanged += new EventHandler(this.rdoCustom_CheckedChanged);
      // 
      // rdoFull
      // 
      this.rdoFull.AutoSize = true;
      this.rdoFull.Checked = true;
      this.rdoFull.Location = new Point(13, 18);
      this.rdoFull.Name = "rdoFull";
      this.rdoFull.Size = new Size(65, 17);
      this.rdoFull.TabIndex = 0;
      this.rdoFull.TabStop = true;
      this.rdoFull.Text = "Full slide";
      this.rdoFull.UseVisualStyleBackColor = true;
      this.rdoFull.CheckedChanged += new EventHandler(this.rdoFull_CheckedChanged);
      // 
      // chkPreview
      // 
      this.chkPreview.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.chkPreview.AutoSize = true;
      this.chkPreview.Location = new Point(15, 559);
      this.chkPreview.Name = "chkPreview";
      this.chkPreview.Size = new Size(85, 17);
      this.chkPreview.TabIndex = 4;
      this.chkPreview.Text = "Preview size";
      this.chkPreview.UseVisualStyleBackColor = true;
      this.chkPreview.CheckedChanged += new EventHandler(this.chkPreview_CheckedChanged);
      // 
      // filterList
      // 
      this.filterList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
      this.filterList.Enabled = false;
      this.filterList.FormattingEnabled = true;
      this.filterList.Location = new Point(9, 35);
      this.filterList.Name = "filterList";
      this.filterList.Size = new Size(287, 147);
      this.filterList.TabIndex = 5;
      this.filterList.SelectedIndexChanged += new EventHandler(this.filterList_SelectedIndexChanged);
      // 
      // makeMultiple
      // 
      this.makeMultiple.AutoSize = true;
      this.makeMultiple.Location = new Point(333, 36);
      this.makeMultiple.Name = "makeMultiple";
      this.makeMultiple.Size = new Size(123, 17);
      this.makeMultiple.TabIndex = 6;
      this.makeMultiple.Text = "Make multiple charts";
      this.makeMultiple.UseVisualStyleBackColor = true;
      this.makeMultiple.CheckedChanged += new EventHandler(this.makeMultiple_CheckedChanged);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new Point(6, 16);
      this.label2.Name = "label2";
      this.label2.Size = new Size(97, 13);
      this.label2.TabIndex = 7;
      this.label2.Text = "Select filter to loop:";
      // 
      // label3
      // 
      this.label3.Location = new Point(330, 62);
      this.label3.Name = "label3";
      this.label3.Size = new Size(305, 33);
      this.label3.TabIndex = 8;
      this.label3.Text = "The exporter will loop through one of the filters and make one chart for each selected filter item.";
      // 
      // inputDelay
      // 
      this.inputDelay.Enabled = false;
      this.inputDelay.Location = new Point(199, 25);
      this.inputDelay.Name = "inputDelay";
      this.inputDelay.Size = new Size(96, 20);
      this.inputDelay.TabIndex = 9;
      this.inputDelay.Text = "1";
      this.inputDelay.TextAlign = HorizontalAlignment.Right;
      // 
      // label4
      // 
      this.label4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.label4.AutoSize = true;
      this.label4.Location = new Point(436, 410);
      this.label4.Name = "label4";
      this.label4.Size = new Size(148, 13);
      this.label4.TabIndex = 10;
      this.label4.Text = "{i}=loop filter item,{l}=loop filter";
      // 
      // groupBox2
      // 
      this.groupBox2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.groupBox2.Controls.Add(this.label6);
      this.groupBox2.Controls.Add(this.runPreview);
      this.groupBox2.Controls.Add(this.inputDelay);
      this.groupBox2.Location = new Point(333, 436);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new Size(301, 108);
      this.groupBox2.TabIndex = 11;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Preview";
      // 
      // label6
      // 
      this.label6.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.label6.AutoSize = true;
      this.label6.Location = new Point(6, 28);
      this.label6.Name = "label6";
      this.label6.Size = new Size(73, 13);
      this.label6.TabIndex = 19;
      this.label6.Text = "Preview delay";
      // 
      // runPreview
      // 
      this.runPreview.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.runPreview.Enabled = false;
      this.runPreview.Location = new Point(199, 72);
      this.runPreview.Name = "runPreview";
      this.runPreview.Size = new Size(96, 25);
      this.runPreview.TabIndex = 12;
      this.runPreview.Text = "Run preview";
      this.runPreview.UseVisualStyleBackColor = true;
      this.runPreview.Click += new EventHandler(this.runPreview_Click);
      // 
      // inputChartTitle
      // 
      this.inputChartTitle.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.inputChartTitle.Enabled = false;
      this.inputChartTitle.Location = new Point(439, 387);
      this.inputChartTitle.Name = "inputChartTitle";
      this.inputChartTitle.Size = new Size(196, 20);
      this.inputChartTitle.TabIndex = 12;
      this.inputChartTitle.Text = "{i}";
      // 
      // affectTitle
      // 
      this.affectTitle.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.affectTitle.AutoSize = true;
      this.affectTitle.Location = new Point(333, 389);
      this.affectTitle.Name = "affectTitle";
      this.affectTitle.Size = new Size(88, 17);
      this.affectTitle.TabIndex = 13;
      this.affectTitle.Text = "Set chart title";
      this.affectTitle.UseVisualStyleBackColor = true;
      this.affectTitle.CheckedChanged += new EventHandler(this.affectTitle_CheckedChanged);
      // 
      // cancelTask
      // 
      this.cancelTask.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.cancelTask.Enabled = false;
      this.cancelTask.Location = new Point(533, 554);
      this.cancelTask.Name = "cancelTask";
      this.cancelTask.Size = new Size(96, 25);
      this.cancelTask.TabIndex = 13;
      this.cancelTask.Text = "Cancel task";
      this.cancelTask.UseVisualStyleBackColor = true;
      this.cancelTask.Click += new EventHandler(this.cancelTask_Click);
      // 
      // groupBox3
      // 
      this.groupBox3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.groupBox3.Controls.Add(this.ignoreTitles);
      this.groupBox3.Controls.Add(this.drawWhiteBackground);
      this.groupBox3.Controls.Add(this.advancedOptions);
      this.groupBox3.Controls.Add(this.cubeScriptToSlideNotes);
      this.groupBox3.Controls.Add(this.label5);
      this.groupBox3.Controls.Add(this.rdoBitmap);
      this.groupBox3.Controls.Add(this.rdoVector);
      this.groupBox3.Location = new Point(12, 393);
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.Size = new Size(302, 151);
      this.groupBox3.TabIndex = 14;
      this.groupBox3.TabStop = false;
      this.groupBox3.Text = "Settings";
      // 
      // ignoreTitles
      // 
      this.ignoreTitles.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.ignoreTitles.AutoSize = true;
      this.ignoreTitles.Location = new Point(13, 130);
      this.ignoreTitles.Name = "ignoreTitles";
      this.ignoreTitles.Size = new Size(101, 17);
      this.ignoreTitles.TabIndex = 21;
      this.ignoreTitles.Text = "Ignore axis titles";
      this.ignoreTitles.UseVisualStyleBackColor = true;
      // 
      // drawWhiteBackground
      // 
      this.drawWhiteBackground.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.drawWhiteBackground.AutoSize = true;
      this.drawWhiteBackground.Location = new Point(13, 108);
      this.drawWhiteBackground.Name = "drawWhiteBackground";
      this.drawWhiteBackground.Size = new Size(189, 17);
      this.drawWhiteBackground.TabIndex = 20;
      this.drawWhiteBackground.Text = "Draw with transparent background";
      this.drawWhiteBackground.UseVisualStyleBackColor = true;
      // 
      // advancedOptions
      // 
      this.advancedOptions.Location = new Point(221, 121);
      this.advancedOptions.Name = "advancedOptions";
      this.advancedOptions.Size = new Size(75, 23);
      this.advancedOptions.TabIndex = 9;
      this.advancedOptions.Text = "Advanced";
      this.advancedOptions.UseVisualStyleBackColor = true;
      this.advancedOptions.Visible = false;
      this.advancedOptions.Click += new EventHandler(this.advancedOptions_Click);
      // 
      // cubeScriptToSlideNotes
      // 
      this.cubeScriptToSlideNotes.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.cubeScriptToSlideNotes.AutoSize = true;
      this.cubeScriptToSlideNotes.Location = new Point(13, 86);
      this.cubeScriptToSlideNotes.Name = "cubeScriptToSlideNotes";
      this.cubeScriptToSlideNotes.Size = new Size(181, 17);
      this.cubeScriptToSlideNotes.TabIndex = 19;
      this.cubeScriptToSlideNotes.Text = "Include CubeScript to slide notes";
      this.cubeScriptToSlideNotes.UseVisualStyleBackColor = true;
      // 
      // label5
      // 
      this.label5.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.label5.AutoSize = true;
      this.label5.Location = new Point(10, 18);
      this.label5.Name = "label5";
      this.label5.Size = new Size(72, 13);
      this.label5.TabIndex = 16;
      this.label5.Text = "Export format:";
      // 
      // rdoBitmap
      // 
      this.rdoBitmap.AutoSize = true;
      this.rdoBitmap.Location = new Point(40, 57);
      this.rdoBitmap.Name = "rdoBitmap";
      this.rdoBitmap.Size = new Size(100, 17);
      this.rdoBitmap.TabIndex = 18;
      this.rdoBitmap.Text = "Bitmap (Smaller)";
      this.rdoBitmap.UseVisualStyleBackColor = true;
      this.rdoBitmap.CheckedChanged += new EventHandler(this.rdoBitmap_CheckedChanged);
      // 
      // rdoVector
      // 
      this.rdoVector.AutoSize = true;
      this.rdoVector.Checked = true;
      this.rdoVector.Location = new Point(41, 34);
      this.rdoVector.Name = "rdoVector";
      this.rdoVector.Size = new Size(153, 17);
      this.rdoVector.TabIndex = 17;
      this.rdoVector.TabStop = true;
      this.rdoVector.Text = "Enhanced metafile (Vector)";
      this.rdoVector.UseVisualStyleBackColor = true;
      // 
      // actionLoadFromPP
      // 
      this.actionLoadFromPP.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.actionLoadFromPP.Location = new Point(12, 243);
      this.actionLoadFromPP.Name = "actionLoadFromPP";
      this.actionLoadFromPP.Size = new Size(150, 37);
      this.actionLoadFromPP.TabIndex = 15;
      this.actionLoadFromPP.Text = "Show all opened PowerPoint documents";
      this.actionLoadFromPP.UseVisualStyleBackColor = true;
      this.actionLoadFromPP.Click += new EventHandler(this.actionLoadFromPP_Click);
      // 
      // btnExportAll
      // 
      this.btnExportAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.btnExportAll.Location = new Point(241, 554);
      this.btnExportAll.Name = "btnExportAll";
      this.btnExportAll.Size = new Size(96, 25);
      this.btnExportAll.TabIndex = 16;
      this.btnExportAll.Text = "Export all tabs";
      this.btnExportAll.UseVisualStyleBackColor = true;
      this.btnExportAll.Click += new EventHandler(this.btnExportAll_Click);
      // 
      // gbFilter
      // 
      this.gbFilter.Controls.Add(this.label7);
      this.gbFilter.Controls.Add(this.label2);
      this.gbFilter.Controls.Add(this.filterList);
      this.gbFilter.Location = new Point(333, 98);
      this.gbFilter.Name = "gbFilter";
      this.gbFilter.Size = new Size(302, 260);
      this.gbFilter.TabIndex = 17;
      this.gbFilter.TabStop = false;
      this.gbFilter.Text = "Filter";
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.Location = new Point(6, 194);
      this.label7.Name = "label7";
      this.label7.Size = new Size(72, 13);
      this.label7.TabIndex = 8;
      this.label7.Text = "Loop on tabs:";
      // 
      // selectPPTButton
      // 
      this.selectPPTButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.selectPPTButton.Location = new Point(164, 243);
      this.selectPPTButton.Name = "selectPPTButton";
      this.selectPPTButton.Size = new Size(150, 37);
      this.selectPPTButton.TabIndex = 18;
      this.selectPPTButton.Text = "Select one opened PowerPoint document";
      this.selectPPTButton.UseVisualStyleBackColor = true;
      this.selectPPTButton.Click += new EventHandler(this.selectPPTButton_Click);
      // 
      // loadingProgressBar
      // 
      this.loadingProgressBar.Location = new Point(354, 554);
      this.loadingProgressBar.Name = "loadingProgressBar";
      this.loadingProgressBar.Size = new Size(103, 25);
      this.loadingProgressBar.TabIndex = 28;
      // 
      // useAutoZoom
      // 
      this.useAutoZoom.AutoSize = true;
      this.useAutoZoom.Location = new Point(333, 366);
      this.useAutoZoom.Name = "useAutoZoom";
      this.useAutoZoom.Size = new Size(75, 17);
      this.useAutoZoom.TabIndex = 29;
      this.useAutoZoom.Text = "AutoZoom";
      this.useAutoZoom.UseVisualStyleBackColor = true;
      // 
      // chbLayerLegends
      // 
      this.chbLayerLegends.AutoSize = true;
      this.chbLayerLegends.Checked = true;
      this.chbLayerLegends.CheckState = CheckState.Checked;
      this.chbLayerLegends.Location = new Point(7, 19);
      this.chbLayerLegends.Name = "chbLayerLegends";
      this.chbLayerLegends.Size = new Size(92, 17);
      this.chbLayerLegends.TabIndex = 0;
      this.chbLayerLegends.Text = "Layer legends";
      this.chbLayerLegends.UseVisualStyleBackColor = true;
      // 
      // chbSizeLegends
      // 
      this.chbSizeLegends.AutoSize = true;
      this.chbSizeLegends.Checked = true;
      this.chbSizeLegends.CheckState = CheckState.Checked;
      this.chbSizeLegends.Location = new Point(6, 62);
      this.chbSizeLegends.Name = "chbSizeLegends";
      this.chbSizeLegends.Size = new Size(86, 17);
      this.chbSizeLegends.TabIndex = 1;
      this.chbSizeLegends.Text = "Size legends";
      this.chbSizeLegends.UseVisualStyleBackColor = true;
      // 
      // chbDataLegends
      // 
      this.chbDataLegends.AutoSize = true;
      this.chbDataLegends.Checked = true;
      this.chbDataLegends.CheckState = CheckState.Checked;
      this.chbDataLegends.Location = new Point(6, 40);
      this.chbDataLegends.Name = "chbDataLegends";
      this.chbDataLegends.Size = new Size(89, 17);
      this.chbDataLegends.TabIndex = 2;
      this.chbDataLegends.Text = "Data legends";
      this.chbDataLegends.UseVisualStyleBackColor = true;
      // 
      // exportLegendsSettings
      // 
      this.exportLegendsSettings.Controls.Add(this.chbDataLegends);
      this.exportLegendsSettings.Controls.Add(this.chbSizeLegends);
      this.exportLegendsSettings.Controls.Add(this.chbLayerLegends);
      this.exportLegendsSettings.Location = new Point(168, 286);
      this.exportLegendsSettings.Name = "exportLegendsSettings";
      this.exportLegendsSettings.Size = new Size(140, 107);
      this.exportLegendsSettings.TabIndex = 30;
      this.exportLegendsSettings.TabStop = false;
      this.exportLegendsSettings.Text = "Export";
      this.exportLegendsSettings.Visible = false;
      // 
      // PowerpointExporter
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(646, 588);
      this.Controls.Add(this.exportLegendsSettings);
      this.Controls.Add(this.useAutoZoom);
      this.Controls.Add(this.loadingProgressBar);
      this.Controls.Add(this.selectPPTButton);
      this.Controls.Add(this.gbFilter);
      this.Controls.Add(this.btnExportAll);
      this.Controls.Add(this.actionLoadFromPP);
      this.Controls.Add(this.groupBox3);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.cancelTask);
      this.Controls.Add(this.affectTitle);
      this.Controls.Add(this.inputChartTitle);
      this.Controls.Add(this.groupBox2);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.btnExport);
      this.Controls.Add(this.makeMultiple);
      this.Controls.Add(this.chkPreview);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.lstPresentations);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.Icon = Properties.Resources.AppIcon;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "PowerpointExporter";
      this.Text = "Powerpoint Exporter";
      this.FormClosing += new FormClosingEventHandler(this.PowerpointExporter_FormClosing);
      this.Shown += new EventHandler(this.PowerpointExporter_Shown);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.groupBox3.ResumeLayout(false);
      this.groupBox3.PerformLayout();
      this.gbFilter.ResumeLayout(false);
      this.gbFilter.PerformLayout();
      this.exportLegendsSettings.ResumeLayout(false);
      this.exportLegendsSettings.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
