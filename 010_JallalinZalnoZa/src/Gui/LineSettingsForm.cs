/*
 * Edits one chart series' marker shape, marker size and line style through clickable preview
 * tiles. Each choice is written straight into the series' SeriesBrushLine, and
 * FireLineSettingsChanged is raised so the chart updates while the form is open. The constructor
 * builds one tile per LineMarkerType and LineTypeType value, wraps the tiles into rows, and sizes
 * both group boxes and the form around them. The None marker tile and the None line tile disable
 * each other, so both groups cannot be set to None here. The apply-to-all buttons copy the current
 * choice to every series in the list given and to the active chart's defaults.
 */
using Jallalin.ZalnoZa.DataView;
using Jallalin.ZalnoZa.DataView.Drawing;
using Jallalin.ZalnoZa.Gui.TabElements;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui
{
    public class LineSettingsForm : Form
    {
        private DataView.ChartEssentials.Series series;
        /// <summary>
        /// Series list that only the apply-to-all buttons use.
        /// </summary>
        private List<DataView.ChartEssentials.Series> allSeries;
        private SeriesBrushLine sbl;
        /// <summary>
        /// Chosen marker tile, shown with a Fixed3D border; the click handler moves that border
        /// from this tile to the clicked one.
        /// </summary>
        private PictureBox selected;
        private PictureBox selectedLine;
        /// <summary>
        /// The None tiles are kept so that each group can enable or disable the other group's None
        /// tile.
        /// </summary>
        private PictureBox lineNone;
        private PictureBox markerNone;
        /// <summary>
        /// Set at the end of the full constructor; until then markerScale_ValueChanged ignores the
        /// Value assigned during setup.
        /// </summary>
        private bool initialized;

        private IContainer components;
        private GroupBox gbMarker;
        private NumericUpDown markerScale;
        private GroupBox gbLineType;
        private Button btnClose;
        private Label lblMarkerSize;
        private Button actionApplyMarkerToAll;
        private Button actionApplyTypeToAll;

        public LineSettingsForm()
        {
            InitializeComponent();
        }

        internal LineSettingsForm(DataView.ChartEssentials.Series series, List<DataView.ChartEssentials.Series> allSeries)
            : this()
        {
            this.series = series;
            this.allSeries = allSeries;

            this.sbl = series.SeriesSettings.SeriesBrushLine;
            // With no brush settings there is nothing to edit, so the form closes and skips the
            // layout, and initialized stays false.
            if (this.sbl == null)
            {
                this.Close();
                return;
            }

            // Marker tiles are 24 px square on a 30 px stride. A new row starts when the next tile
            // plus the 19 px right margin would pass the box width. At the designer width of 373
            // that gives 11 tiles per row, at x = 19, 49, ... 319.
            var left = 19;
            var top = 29;
            foreach (DataView.Drawing.LineMarkerType lmt in Enum.GetValues(typeof(DataView.Drawing.LineMarkerType)))
            {
                var pb = this.AddType(lmt);
                this.gbMarker.Controls.Add(pb);
                pb.SetBounds(left, top, 24, 24);
                left += 30;

                // The tile that matches the series' current marker starts out selected.
                if (lmt == sbl.LineMarker.Type)
                {
                    pb.BorderStyle = BorderStyle.Fixed3D;
                    this.selected = pb;
                }
                if (lmt == DataView.Drawing.LineMarkerType.None)
                {
                    this.markerNone = pb;
                }

                if (left + 24 + 19 > this.gbMarker.Width)
                {
                    left = 19;
                    top += 29;
                }
            }

            this.markerScale.SetBounds(19, top + 29, this.markerScale.Width, this.markerScale.Height);
            // Assigned before initialized is set, so the change handler ignores it. A value
            // outside the designer range 1..40 makes NumericUpDown throw.
            this.markerScale.Value = (decimal)sbl.LineMarker.MarkerScale;

            // Size label and spin box sit one 29 px row below the last tile row, with the spin box
            // at x = 86 to the right of the label.
            this.lblMarkerSize.SetBounds(19, top + 29 + 2, this.lblMarkerSize.Width, this.lblMarkerSize.Height);

            this.markerScale.SetBounds(86, top + 29, this.markerScale.Width, this.markerScale.Height);

            // Height leaves room for the size row. If no wrap happened, top stays 29 and the box
            // becomes 87 px high.
            this.gbMarker.Height = top + 58;

            // Keeps the apply button 5 px inside the bottom-right corner of the resized box.
            this.actionApplyMarkerToAll.SetBounds(this.gbMarker.Width - this.actionApplyMarkerToAll.Width - 5,
                this.gbMarker.Height - this.actionApplyMarkerToAll.Height - 5,
                this.actionApplyMarkerToAll.Width, this.actionApplyMarkerToAll.Height);

            var gbTop = this.gbMarker.Bottom + 6;

            // The marker type is None while the line previews are drawn and is put back
            // afterwards, so sbl.Draw renders them with no marker type set.
            var oldType = sbl.LineMarker.Type;
            sbl.LineMarker.Type = LineMarkerType.None;

            left = 19;
            top = 25;
            // Line tiles are 50 x 20 on a 56 px stride with the same wrap rule. At width 373 that
            // gives 6 per row, at x = 19, 75, ... 299, with rows 25 px apart.
            foreach (DataView.Drawing.LineTypeType ltt in Enum.GetValues(typeof(DataView.Drawing.LineTypeType)))
            {
                var pb = this.AddLineType(ltt);
                this.gbLineType.Controls.Add(pb);
                pb.SetBounds(left, top, 50, 20);
                left += 56;

                if (ltt == sbl.LineType.Type)
                {
                    pb.BorderStyle = BorderStyle.Fixed3D;
                    this.selectedLine = pb;
                }
                if (ltt == DataView.Drawing.LineTypeType.None)
                {
                    this.lineNone = pb;
                }

                if (left + 50 + 19 > this.gbLineType.Width)
                {
                    left = 19;
                    top += 25;
                }
            }
            sbl.LineMarker.Type = oldType;

            // Line box goes 6 px below the marker box and is sized to its last row plus 29 px.
            this.gbLineType.SetBounds(12, gbTop, this.gbLineType.Width, top + 29);

            this.actionApplyTypeToAll.SetBounds(this.gbLineType.Width - this.actionApplyTypeToAll.Width - 5,
                this.gbLineType.Height - this.actionApplyTypeToAll.Height - 5,
                this.actionApplyTypeToAll.Width, this.actionApplyTypeToAll.Height);

            // Form height follows the line box and leaves 75 px below it for the Close button.
            this.Height = this.gbLineType.Bottom + 75;

            var title = "";
            this.Text = this.Text + "  (" + title + ")";

            // Sets up the None pairing: a series with no marker cannot have its line set to None,
            // and a series with no line cannot drop its marker.
            if (series.SeriesSettings.SeriesBrushLine.LineMarker.Type == LineMarkerType.None)
            {
                this.lineNone.Enabled = false;
                this.lineNone.BackColor = Color.Transparent;
            }
            if (series.SeriesSettings.SeriesBrushLine.LineType.Type == LineTypeType.None)
            {
                this.markerNone.Enabled = false;
                this.markerNone.BackColor = Color.Transparent;
            }

            this.initialized = true;
        }

        /// <summary>
        /// Builds one clickable marker tile whose Tag holds the enum value read back on click. For
        /// None, or when the brush line has no Pen, the tile stays blank white.
        /// </summary>
        private PictureBox AddType(LineMarkerType type)
        {
            var pb = new PictureBox();
            pb.BackColor = Color.White;
            pb.Tag = type;
            pb.BorderStyle = BorderStyle.FixedSingle;
            pb.MouseClick += new MouseEventHandler(this.pbMarker_MouseClick);

            if (type != LineMarkerType.None && this.sbl.Pen != null)
            {
                var b = new Bitmap(24, 24);
                using (var g = Graphics.FromImage(b))
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;

                    // Scale is prepended to the translation, so points are scaled by 10 and then
                    // shifted by 11: a path point (-1, -1) lands at (1, 1) and (1, 1) lands at
                    // (21, 21) inside the 24 px bitmap.
                    var m = new Matrix();
                    m.Translate(11f, 11f);
                    m.Scale(10, 10);

                    // Cloned so that the transform changes a copy, not the path object GetPath
                    // returned.
                    var path = (GraphicsPath)sbl.LineMarker.GetPath(type).Clone();
                    path.Transform(m);
                    g.FillPath(this.sbl.Pen.Brush, path);
                    // Filled with the Pen brush and outlined 2 px wide with the BorderPen brush.
                    g.DrawPath(new Pen(this.sbl.BorderPen.Brush, 2), path);
                    pb.Image = b;
                }
            }

            return pb;
        }

        /// <summary>
        /// Builds one line-style tile. Except for None, it draws a horizontal line from x = 2 to 48
        /// at y = 9 (20 / 2 - 1) through sbl.Draw in the tile's style.
        /// </summary>
        private PictureBox AddLineType(LineTypeType dashStyle)
        {
            var pb = new PictureBox();
            pb.BackColor = Color.White;
            pb.Tag = dashStyle;
            pb.BorderStyle = BorderStyle.FixedSingle;
            pb.MouseClick += new MouseEventHandler(this.pbLine_MouseClick);

            if (dashStyle != LineTypeType.None)
            {
                var b = new Bitmap(50, 20);
                using (var g = Graphics.FromImage(b))
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;

                    var m = new GraphicsPath();
                    m.AddLine(2, b.Height / 2 - 1, b.Width - 2, b.Height / 2 - 1);

                    sbl.Draw(g, m, dashStyle);
                    pb.Image = b;
                }
            }

            return pb;
        }

        /// <summary>
        /// Clicking a line tile other than the current one moves the Fixed3D border to it, writes
        /// its Tag to the series, marks the settings changed and notifies listeners. Choosing None
        /// disables the None marker tile; any other style enables it again.
        /// </summary>
        private void pbLine_MouseClick(object sender, MouseEventArgs e)
        {
            var pbLine = sender as PictureBox;
            if (pbLine == null)
            {
                return;
            }

            if (pbLine != this.selectedLine)
            {
                if (pbLine == this.lineNone)
                {
                    this.markerNone.Enabled = false;
                    this.markerNone.BackColor = Color.Transparent;
                }
                else
                {
                    this.markerNone.Enabled = true;
                    this.markerNone.BackColor = Color.White;
                }

                this.selectedLine.BorderStyle = BorderStyle.FixedSingle;
                this.selectedLine = pbLine;
                this.selectedLine.BorderStyle = BorderStyle.Fixed3D;

                this.sbl.LineType.Type = (LineTypeType)pbLine.Tag;
                this.series.SeriesSettings.IsChanged = true;
                this.series.FireLineSettingsChanged();
            }
        }

        /// <summary>
        /// Works like pbLine_MouseClick, for markers: choosing None disables the None line tile,
        /// and any other marker enables it again.
        /// </summary>
        private void pbMarker_MouseClick(object sender, MouseEventArgs e)
        {
            var pbMarker = sender as PictureBox;
            if (pbMarker == null)
            {
                return;
            }

            if (pbMarker != this.selected)
            {
                if (pbMarker == this.markerNone)
                {
                    this.lineNone.Enabled = false;
                    this.lineNone.BackColor = Color.Transparent;
                }
                else
                {
                    this.lineNone.Enabled = true;
                    this.lineNone.BackColor = Color.White;
                }

                this.selected.BorderStyle = BorderStyle.FixedSingle;
                this.selected = pbMarker;
                this.selected.BorderStyle = BorderStyle.Fixed3D;

                this.sbl.LineMarker.Type = (LineMarkerType)pbMarker.Tag;
                this.series.SeriesSettings.IsChanged = true;
                this.series.FireLineSettingsChanged();
            }
        }

        /// <summary>
        /// Pushes the new size to the marker; does nothing during construction.
        /// </summary>
        private void markerScale_ValueChanged(object sender, EventArgs e)
        {
            if (!this.initialized)
                return;

            this.sbl.LineMarker.MarkerScale = (float)this.markerScale.Value;
            this.series.SeriesSettings.IsChanged = true;
            this.series.FireLineSettingsChanged();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Stores the marker type as the active chart's default: Scatter and the three line chart
        /// types each have their own field, and other chart types set none. It then copies type and
        /// size to every series, and each series raises its own change event.
        /// </summary>
        private void actionApplyMarkerToAll_Click(object sender, EventArgs e)
        {
            var cc = TabPanel.MainInstance.ActiveTab.ChartConfiguration;
            if (cc.ChartType == DataView.ChartTypes.ChartType.Scatter)
                cc.DefaultScatterMarkerType = sbl.LineMarker.Type;
            else if (cc.ChartType == DataView.ChartTypes.ChartType.Line || cc.ChartType == DataView.ChartTypes.ChartType.LineStacked || cc.ChartType == DataView.ChartTypes.ChartType.LineStacked100)
                cc.DefaultLinerMarkerType = sbl.LineMarker.Type;

            foreach (var s in this.allSeries)
            {
                s.SeriesSettings.SeriesBrushLine.LineMarker.Type = this.sbl.LineMarker.Type;
                s.SeriesSettings.SeriesBrushLine.LineMarker.MarkerScale = this.sbl.LineMarker.MarkerScale;
                s.SeriesSettings.IsChanged = true;
                s.FireLineSettingsChanged();
            }
        }

        /// <summary>
        /// Same as the marker button but for the line style only; marker size is left unchanged.
        /// </summary>
        private void actionApplyTypeToAll_Click(object sender, EventArgs e)
        {
            var cc = TabPanel.MainInstance.ActiveTab.ChartConfiguration;
            if (cc.ChartType == DataView.ChartTypes.ChartType.Scatter)
                cc.DefaultScatterLineType = sbl.LineType.Type;
            else if (cc.ChartType == DataView.ChartTypes.ChartType.Line || cc.ChartType == DataView.ChartTypes.ChartType.LineStacked || cc.ChartType == DataView.ChartTypes.ChartType.LineStacked100)
                cc.DefaultLineLineType = sbl.LineType.Type;

            foreach (var s in this.allSeries)
            {
                s.SeriesSettings.SeriesBrushLine.LineType.Type = this.sbl.LineType.Type;
                s.SeriesSettings.IsChanged = true;
                s.FireLineSettingsChanged();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gbMarker = new GroupBox();
            this.lblMarkerSize = new Label();
            this.markerScale = new NumericUpDown();
            this.gbLineType = new GroupBox();
            this.btnClose = new Button();
            this.actionApplyMarkerToAll = new Button();
            this.actionApplyTypeToAll = new Button();
            this.gbMarker.SuspendLayout();
            ((ISupportInitialize)this.markerScale).BeginInit();
            this.gbLineType.SuspendLayout();
            this.SuspendLayout();

            this.gbMarker.Controls.Add(this.actionApplyMarkerToAll);
            this.gbMarker.Controls.Add(this.lblMarkerSize);
            this.gbMarker.Controls.Add(this.markerScale);
            this.gbMarker.Location = new Point(12, 12);
            this.gbMarker.Name = "gbMarker";
            this.gbMarker.Size = new Size(373, 151);
            this.gbMarker.TabIndex = 0;
            this.gbMarker.TabStop = false;
            this.gbMarker.Text = "Marker";

            this.lblMarkerSize.AutoSize = true;
            this.lblMarkerSize.Location = new Point(19, 107);
            this.lblMarkerSize.Name = "lblMarkerSize";
            this.lblMarkerSize.Size = new Size(61, 13);
            this.lblMarkerSize.TabIndex = 6;
            this.lblMarkerSize.Text = "Marker size";

            this.markerScale.Location = new Point(86, 105);
            this.markerScale.Maximum = 40;
            this.markerScale.Minimum = 1;
            this.markerScale.Name = "markerScale";
            this.markerScale.Size = new Size(65, 20);
            this.markerScale.TabIndex = 0;
            this.markerScale.Value = 1;
            this.markerScale.ValueChanged += new EventHandler(this.markerScale_ValueChanged);

            this.gbLineType.Controls.Add(this.actionApplyTypeToAll);
            this.gbLineType.Location = new Point(12, 169);
            this.gbLineType.Name = "gbLineType";
            this.gbLineType.Size = new Size(373, 133);
            this.gbLineType.TabIndex = 1;
            this.gbLineType.TabStop = false;
            this.gbLineType.Text = "Line";

            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnClose.Location = new Point(300, 310);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);

            this.actionApplyMarkerToAll.Location = new Point(254, 122);
            this.actionApplyMarkerToAll.Name = "actionApplyMarkerToAll";
            this.actionApplyMarkerToAll.Size = new Size(109, 23);
            this.actionApplyMarkerToAll.TabIndex = 7;
            this.actionApplyMarkerToAll.Text = "Apply to all lines";
            this.actionApplyMarkerToAll.UseVisualStyleBackColor = true;
            this.actionApplyMarkerToAll.Click += new EventHandler(this.actionApplyMarkerToAll_Click);

            this.actionApplyTypeToAll.Location = new Point(254, 104);
            this.actionApplyTypeToAll.Name = "actionApplyTypeToAll";
            this.actionApplyTypeToAll.Size = new Size(109, 23);
            this.actionApplyTypeToAll.TabIndex = 8;
            this.actionApplyTypeToAll.Text = "Apply to all lines";
            this.actionApplyTypeToAll.UseVisualStyleBackColor = true;
            this.actionApplyTypeToAll.Click += new EventHandler(this.actionApplyTypeToAll_Click);

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(397, 345);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.gbLineType);
            this.Controls.Add(this.gbMarker);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "LineSettingsForm";
            this.Text = "Line Settings";
            this.gbMarker.ResumeLayout(false);
            this.gbMarker.PerformLayout();
            ((ISupportInitialize)this.markerScale).EndInit();
            this.gbLineType.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
