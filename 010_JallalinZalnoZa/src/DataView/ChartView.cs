using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.DataView.ChartEssentials;
using Jallalin.ZalnoZa.DataView.ChartTypes;
using Jallalin.ZalnoZa.DataView.Drawing;
using Jallalin.ZalnoZa.Gui;
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.DataView
{
    /// <summary>
    /// The chart view of the main window: draws the active tab's series with the tab's chart
    /// type, again whenever the data, the chart settings or the size change. Hovering a series
    /// names it; double-clicking a line opens its line settings; the find bar highlights the
    /// series whose name holds the text.
    /// </summary>
    internal class ChartView : DataView, IPowerPointExportable, ICopySpeciable
    {
        private ChartDrawer drawer;
        private Tab dataTab;
        private ChartDrawerResultGui result;
        private ExportSettings previewSettings;
        private readonly ToolTip toolTip = new ToolTip();
        private string toolTipText;
        private readonly List<Series> matches = new List<Series>();
        private int selectedMatch = -1;

        /// <summary>The chart was drawn for another tab: the find bar must be cleared.</summary>
        public event Action CleanFindControl;

        /// <summary>The chart was drawn again: the find bar must search again.</summary>
        public event Action RefindFindControl;

        public ChartView()
        {
            var menu = new ContextMenuStrip();
            menu.Items.Add("Copy", null, (s, e) => CopySpecial(Width, Height, true));
            menu.Items.Add("Copy special...", null, (s, e) => new CopySpecialDialog(this).Show(this));
            menu.Items.Add("Export to PowerPoint...", null, (s, e) => ExportToPowerPoint());
            ContextMenuStrip = menu;
        }

        private TabBase ActiveTab
        {
            get { return TabPanel.MainInstance == null ? null : TabPanel.MainInstance.ActiveTab; }
        }

        public ChartConfiguration ChartConfiguration
        {
            get { return ActiveTab == null ? null : ActiveTab.ChartConfiguration; }
        }

        public DataManager Manager
        {
            get { return ActiveTab == null ? null : ActiveTab.Manager; }
        }

        public override bool Active
        {
            get { return base.Active; }
            set
            {
                bool was = base.Active;
                base.Active = value;
                if (value && !was)
                    Redraw();
            }
        }

        /// <summary>Follows the active tab: its data and chart settings drive the drawing.</summary>
        public override void ActiveViewChanged()
        {
            TabBase tab = ActiveTab;
            if (tab == null)
                return;
            if (drawer == null)
            {
                drawer = new ChartDrawer(tab);
                drawer.DataDrawerFinished += drawer_DataDrawerFinished;
                drawer.DataDrawerFailed += drawer_DataDrawerFailed;
                drawer.DataDrawerChanged += drawer_DataDrawerChanged;
            }
            else if (drawer.Tab != tab)
            {
                drawer.SetActiveTab(tab);
                if (CleanFindControl != null)
                    CleanFindControl();
            }
            Tab master = tab is TabSlave ? ((TabSlave)tab).Parent : tab as Tab;
            if (master != dataTab)
            {
                if (dataTab != null)
                    dataTab.DataChanged -= dataTab_DataChanged;
                dataTab = master;
                if (dataTab != null)
                    dataTab.DataChanged += dataTab_DataChanged;
            }
            Redraw();
        }

        private void dataTab_DataChanged(object sender, EventArgs e)
        {
            RedrawOnGuiThread();
        }

        private void drawer_DataDrawerChanged(DataDrawerChangedPackage package)
        {
            RedrawOnGuiThread();
        }

        /// <summary>
        /// Without a handle InvokeRequired is false on any thread, so a network-thread draw would run
        /// beside the GUI thread's over the same chart entities; the view draws when it is laid out.
        /// </summary>
        private void RedrawOnGuiThread()
        {
            if (!IsHandleCreated)
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(Redraw));
                return;
            }
            Redraw();
        }

        /// <summary>Draws the active tab's chart at the view's size (only while the view is shown).</summary>
        public void Redraw()
        {
            if (drawer == null || !Active || Width < 10 || Height < 10)
                return;
            State = DataViewStates.Painting;
            drawer.Draw(ClientSize, DataDrawerStyle.GuiBuffers, false, previewSettings);
        }

        public void AbortDrawer()
        {
            if (drawer != null)
                drawer.Abort();
        }

        private void drawer_DataDrawerFinished(DataDrawerResult drawerResult, ExportSettings exportSettings, TabBase tab)
        {
            var gui = drawerResult as ChartDrawerResultGui;
            if (gui == null)
                return;
            result = gui;
            State = DataViewStates.Complete;
            Invalidate();
            if (RefindFindControl != null)
                RefindFindControl();
        }

        private void drawer_DataDrawerFailed(DataDrawerError error)
        {
            result = null;
            State = DataViewStates.LoadedNoData;
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Redraw();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (result == null)
            {
                e.Graphics.Clear(Color.White);
                using (var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                    e.Graphics.DrawString(State == DataViewStates.Painting ? "Loading..." : "No data to show", Font, Brushes.Gray, ClientRectangle, sf);
                return;
            }
            e.Graphics.DrawImageUnscaled(result.DrawingBuffer, 0, 0);
            if (selectedMatch >= 0 && selectedMatch < matches.Count)
            {
                using (var pen = new Pen(Color.FromArgb(246, 136, 4), 3))
                {
                    foreach (ChartEntity entity in result.ChartEntities.Where(c => c.Series == matches[selectedMatch] && c.DrawPath != null))
                        e.Graphics.DrawPath(pen, entity.DrawPath);
                }
            }
        }

        /// <summary>The chart entity under a point of the view, from the collision buffer.</summary>
        private ChartEntity EntityAt(Point p)
        {
            if (result == null || result.CollisionBuffer == null || p.X < 0 || p.Y < 0 || p.X >= result.CollisionBuffer.Width || p.Y >= result.CollisionBuffer.Height)
                return null;
            int number = result.CollisionBuffer.GetPixel(p.X, p.Y).ToArgb() & 0xFFFFFF;
            return number > 0 && number <= result.ChartEntities.Count ? result.ChartEntities[number - 1] : null;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            ChartEntity entity = EntityAt(e.Location);
            string text = entity == null ? null : entity.PointName ?? (entity.Series != null ? entity.Series.Caption : null);
            if (text != toolTipText)
            {
                toolTipText = text;
                toolTip.SetToolTip(this, text ?? string.Empty);
            }
        }

        /// <summary>Double-clicking a line series opens its line settings.</summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            ChartEntity entity = EntityAt(e.Location);
            if (entity != null && entity.Series != null && entity.SplitFieldSeries != null && entity.Series.SeriesSettings != null
                && entity.Series.SeriesSettings.SeriesBrushType == SeriesBrushType.Line && entity.Series.SeriesSettings.SeriesBrushLine != null)
            {
                new LineSettingsForm(entity.Series, entity.SplitFieldSeries.AllSeries).ShowDialog(this);
            }
        }

        #region Search

        /// <summary>Finds the series whose name holds the text; returns the first, or "" for none.</summary>
        public string SetSearchString(string text)
        {
            matches.Clear();
            if (!string.IsNullOrEmpty(text) && result != null)
            {
                foreach (SplitFieldSeries sfs in result.SplitFieldSeries.Where(s => s != null))
                    matches.AddRange(sfs.AllSeries.Where(s => s.Caption != null && s.Caption.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0));
            }
            selectedMatch = matches.Count > 0 ? 0 : -1;
            Invalidate();
            return CurrentMatch();
        }

        public int GetMatchCount()
        {
            return matches.Count;
        }

        public int GetSelectedMatch()
        {
            return selectedMatch;
        }

        public string SelectNextMatch()
        {
            if (matches.Count > 0)
                selectedMatch = (selectedMatch + 1) % matches.Count;
            Invalidate();
            return CurrentMatch();
        }

        public string SelectPreviousMatch()
        {
            if (matches.Count > 0)
                selectedMatch = (selectedMatch - 1 + matches.Count) % matches.Count;
            Invalidate();
            return CurrentMatch();
        }

        private string CurrentMatch()
        {
            return selectedMatch >= 0 ? matches[selectedMatch].Caption : string.Empty;
        }

        #endregion

        #region Export and copy

        public void ExportToPowerPoint()
        {
            new PowerpointExporter(this).Show(TabPanel.MainInstance);
        }

        public override void DrawExportPreview(ExportSettings exportSettings)
        {
            previewSettings = exportSettings;
            Redraw();
        }

        /// <summary>Copies the chart, drawn at the given size, to the clipboard as a picture.</summary>
        public void CopySpecial(int width, int height, bool whiteBackground)
        {
            if (drawer == null)
                return;
            var settings = new ExportSettings { DrawSize = new Size(width, height), CopySpecialWhiteBackground = whiteBackground };
            Bitmap bitmap = drawer.RenderBitmap(settings.DrawSize, settings);
            if (bitmap != null)
                Clipboard.SetImage(bitmap);
        }

        #endregion
    }
}
