/*
 * Builds a preferences panel that edits one chart axis in place. The constructor copies the axis
 * settings into check boxes, radio buttons, a trackbar and two numeric fields. After that, each
 * control's change handler writes the new choice straight back to the same Axis object. The
 * initlialized flag separates these two phases: handlers return early until loading is finished,
 * so filling the controls is not echoed back as edits. The blank-values choice is stored on the
 * chart configuration of the main TabPanel's active tab, not on the axis. The enabled state of the
 * groups, the trackbar and the frequency field follows the Show axis box and the Fixed radio
 * buttons.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.DataView.ChartEssentials;
using Jallalin.ZalnoZa.DataView.ChartTypes;
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.Preferences
{
    public class AxisPanel : UserControl
    {

        /// <summary>
        /// Axis being edited; every handler writes to this reference directly.
        /// </summary>
        Axis currAxis;
        /// <summary>
        /// False while the constructor loads values. Setting Checked or Value there raises the same
        /// change events a user would, and every handler except infoLabelOffset_ValueChanged
        /// returns at once while this is false.
        /// </summary>
        bool initlialized;
        IContainer components;
        Label lblHeader;
        CheckBox chkDraw;
        Label label6;
        TrackBar trkSize;
        RadioButton rdoDrawCenter;
        RadioButton rdoDrawEdge;
        GroupBox grpPosition;
        RadioButton rdoLblFrqAuto;
        RadioButton rdoLblFrqFixed;
        GroupBox grpFrequency;
        GroupBox grpLabelArea;
        RadioButton rdoLabelAreaFixed;
        RadioButton rdoLabelAreaAuto;
        CheckBox multiLevel;
        GroupBox grpBreakMultilevel;
        CheckBox breakCategories;
        GroupBox hrizontalAxProp;
        RadioButton rdoLblOrientationVert;
        RadioButton rdoLblOrientationHorz;
        RadioButton rdoLblOrientationAuto;
        CheckBox infoLabelStartOffset;
        RadioButton rdoLblFrqAuto5;
        RadioButton rdoLblFrqAuto2;
        RadioButton rdoLblFrqAll;
        Label label1;
        NumericUpDown labelFreq;
        NumericUpDown infoLabelOffset;
        GroupBox gbBlanks;
        RadioButton blanksShowMiddle;
        RadioButton blanksShowAll;
        RadioButton blanksHide;

        /// <summary>
        /// Order matters here: InitializeComponent must run first so the controls exist with their
        /// handlers attached, and initlialized is set only at the very end. A radio group whose
        /// axis value matches none of the cases is left with no button checked.
        /// </summary>
        internal AxisPanel(Axis CurrAxis, string header)
        {
            InitializeComponent();

            currAxis = CurrAxis;
            lblHeader.Text = header;
            multiLevel.Checked = currAxis.MultiLevel;
            grpFrequency.Visible = true;
            // grpBreakMultilevel starts hidden in InitializeComponent; this line makes it visible.
            grpBreakMultilevel.Visible = true;

            // NumericUpDown throws if Value lies outside Minimum..Maximum (0 to 100000 here), so
            // MajorUnit and LabelOffset must fall in that range. For example, a MajorUnit of 2.5
            // loads as 2.5m.
            labelFreq.Value = (decimal)currAxis.MajorUnit;
            infoLabelOffset.Value = (decimal)currAxis.LabelOffset;

            // With a fixed major unit the number field stays editable. Otherwise the field is
            // disabled and one of the four automatic radios is chosen from LabelFrequencyAutoType.
            if (currAxis.UseFixedMajorUnit)
            {
                rdoLblFrqFixed.Checked = true;
                labelFreq.Enabled = true;
            }
            else
            {
                labelFreq.Enabled = false;
                switch (currAxis.LabelFrequencyAutoType)
                {
                    case AxisLabelFrequencyAutoType.All:
                        rdoLblFrqAll.Checked = true;
                        break;
                    case AxisLabelFrequencyAutoType.Auto:
                        rdoLblFrqAuto.Checked = true;
                        break;
                    case AxisLabelFrequencyAutoType.Auto2:
                        rdoLblFrqAuto2.Checked = true;
                        break;
                    case AxisLabelFrequencyAutoType.Auto5:
                        rdoLblFrqAuto5.Checked = true;
                        break;
                }
            }

            if (currAxis.BreakMultilevel)
            {
                breakCategories.Checked = true;
            }
            else
            {
                breakCategories.Checked = false;
            }

            if (currAxis.LableCategoriesIndependently)
            {
                infoLabelStartOffset.Checked = true;
            }
            else
            {
                infoLabelStartOffset.Checked = false;
            }

            if (currAxis.AxisAtEdge)
            {
                rdoDrawEdge.Checked = true;
            }
            else
            {
                rdoDrawCenter.Checked = true;
            }

            // chkDraw starts unchecked from InitializeComponent, so a false DrawAxis needs no else
            // branch.
            if (currAxis.DrawAxis)
            {
                chkDraw.Checked = true;
            }

            // Automatic is selected whenever UseFixedLabelOrientation is false; otherwise the
            // choice follows LabelOrientation.
            if (!currAxis.UseFixedLabelOrientation)
            {
                rdoLblOrientationAuto.Checked = true;
            }
            else if (currAxis.LabelOrientation == AxisLabelOrientation.Horizontal)
            {
                rdoLblOrientationHorz.Checked = true;
            }
            else if (currAxis.LabelOrientation == AxisLabelOrientation.Vertical)
            {
                rdoLblOrientationVert.Checked = true;
            }

            // Maximum is assigned before Value because a TrackBar throws when Value lies outside
            // Minimum..Maximum, and its default Maximum is 10. For a vertical axis with
            // MaxSize.Width 200 and Width 80, the bar spans 0..200 and sits at 80. Vertical axes
            // are sized by width and horizontal ones by height; in automatic mode the bar is shown
            // but disabled.
            trkSize.Minimum = 0;
            if (currAxis.AxisOrientation == Orientation.Vertical)
            {
                trkSize.Maximum = currAxis.MaxSize.Width;
                trkSize.Value = currAxis.Width;
                if (currAxis.UseFixedWidth)
                {
                    rdoLabelAreaFixed.Checked = true;
                }
                else
                {
                    rdoLabelAreaAuto.Checked = true;
                    trkSize.Enabled = false;
                }
            }
            else if (currAxis.AxisOrientation == Orientation.Horizontal)
            {
                trkSize.Maximum = currAxis.MaxSize.Height;
                trkSize.Value = currAxis.Height;
                if (currAxis.UseFixedHeight)
                {
                    rdoLabelAreaFixed.Checked = true;
                }
                else
                {
                    rdoLabelAreaAuto.Checked = true;
                    trkSize.Enabled = false;
                }
            }

            // Same enable rule as chkDraw_CheckedChanged, applied here because that handler is
            // gated off during construction.
            if (chkDraw.Checked)
            {
                grpPosition.Enabled = true;
                grpLabelArea.Enabled = true;
                grpFrequency.Enabled = true;
            }
            else
            {
                grpPosition.Enabled = false;
                grpLabelArea.Enabled = false;
                grpFrequency.Enabled = false;
            }
            // Blank handling is read from the active tab's chart configuration rather than from
            // currAxis, so it belongs to the chart, not to this axis.
            switch (TabPanel.MainInstance.ActiveTab.ChartConfiguration.ShowBlankAs)
            {
                case ShowBlanksAsType.Hide:
                    blanksHide.Checked = true;
                    break;
                case ShowBlanksAsType.ShowAll:
                    blanksShowAll.Checked = true;
                    break;
                case ShowBlanksAsType.ShowMiddle:
                    blanksShowMiddle.Checked = true;
                    break;
            }
            initlialized = true;
        }

        /// <summary>
        /// Stores DrawAxis and greys out the position, label area and frequency groups when the
        /// axis is hidden. The multilevel, orientation and blank controls stay enabled.
        /// </summary>
        private void chkDraw_CheckedChanged(object sender, EventArgs e)
        {
            if (!initlialized) return;
            currAxis.DrawAxis = chkDraw.Checked;
            if (chkDraw.Checked)
            {
                grpPosition.Enabled = true;
                grpLabelArea.Enabled = true;
                grpFrequency.Enabled = true;
            }
            else
            {
                grpPosition.Enabled = false;
                grpLabelArea.Enabled = false;
                grpFrequency.Enabled = false;
            }
        }

        /// <summary>
        /// CheckedChanged fires both for the radio being cleared and for the one being set. Each
        /// orientation handler therefore acts only when its own button is checked, so one selection
        /// produces one write.
        /// </summary>
        private void rdoLblOrientationAuto_CheckedChanged(object sender, EventArgs e)
        {
            if (!initlialized) return;
            if (rdoLblOrientationAuto.Checked)
            {
                currAxis.UseFixedLabelOrientation = false;
            }
        }

        private void rdoLblOrientationVert_CheckedChanged(object sender, EventArgs e)
        {
            if (!initlialized) return;
            if (rdoLblOrientationVert.Checked)
            {
                currAxis.UseFixedLabelOrientation = true;
                currAxis.FixedLabelOrientation = AxisLabelOrientation.Vertical;
            }
        }

        private void rdoLblOrientationHorz_CheckedChanged(object sender, EventArgs e)
        {
            if (!initlialized) return;
            if (rdoLblOrientationHorz.Checked)
            {
                currAxis.UseFixedLabelOrientation = true;
                currAxis.FixedLabelOrientation = AxisLabelOrientation.Horizontal;
            }
        }

        private void rdoDrawEdge_CheckedChanged(object sender, EventArgs e)
        {
            if (!initlialized) return;
            if (rdoDrawEdge.Checked)
            {
                currAxis.AxisAtEdge = true;
            }
        }

        private void rdoDrawCenter_CheckedChanged(object sender, EventArgs e)
        {
            if (!initlialized) return;
            if (rdoDrawCenter.Checked)
            {
                currAxis.AxisAtEdge = false;
            }
        }

        /// <summary>
        /// The four automatic frequency handlers share one pattern: record the auto type, turn off
        /// the fixed major unit and lock the number field. FixedMajorUnit keeps whatever value it
        /// had.
        /// </summary>
        private void rdoLblFrqAuto_CheckedChanged(object sender, EventArgs e)
        {
            if (!initlialized) return;
            if (rdoLblFrqAuto.Checked)
            {
                currAxis.LabelFrequencyAutoType = AxisLabelFrequencyAutoType.Auto;
                currAxis.UseFixedMajorUnit = false;
                labelFreq.Enabled = false;
            }
        }

        /// <summary>
        /// Choosing Fixed only sets the flag and unlocks the field; FixedMajorUnit keeps its last
        /// value until labelFreq changes.
        /// </summary>
        private void rdoLblFrqFixed_CheckedChanged(object sender, EventArgs e)
        {
            if (!initlialized) return;
            if (rdoLblFrqFixed.Checked)
            {
                currAxis.UseFixedMajorUnit = true;
                labelFreq.Enabled = true;
            }
        }

        private void rdoLblFrqAuto5_CheckedChanged(object sender, EventArgs e)
        {
            if (!initlialized) return;
            if (rdoLblFrqAuto5.Checked)
            {
                currAxis.LabelFrequencyAutoType = AxisLabelFrequencyAutoType.Auto5;
                currAxis.UseFixedMajorUnit = false;
                labelFreq.Enabled = false;
            }
        }

        private void rdoLblFrqAuto2_CheckedChanged(object sender, EventArgs e)
        {
            if (!initlialized) return;
            if (rdoLblFrqAuto2.Checked)
            {
                currAxis.LabelFrequencyAutoType = AxisLabelFrequencyAutoType.Auto2;
                currAxis.UseFixedMajorUnit = false;
                labelFreq.Enabled = false;
            }
        }

        private void rdoLblFrqAll_CheckedChanged(object sender, EventArgs e)
        {
            if (!initlialized) return;
            if (rdoLblFrqAll.Checked)
            {
                currAxis.LabelFrequencyAutoType = AxisLabelFrequencyAutoType.All;
                currAxis.UseFixedMajorUnit = false;
                labelFreq.Enabled = false;
            }
        }

        /// <summary>
        /// Scroll is raised by user drags and keys, not by the Value assignment in the constructor.
        /// The new value goes to FixedWidth or FixedHeight, whereas the constructor read Width or
        /// Height.
        /// </summary>
        private void trkSize_Scroll(object sender, EventArgs e)
        {
            if (!initlialized) return;
            if (currAxis.AxisOrientation == Orientation.Vertical)
            {
                currAxis.FixedWidth = trkSize.Value;
            }
            else if (currAxis.AxisOrientation == Orientation.Horizontal)
            {
                currAxis.FixedHeight = trkSize.Value;
            }
        }

        /// <summary>
        /// Disables the trackbar whenever this button's state changes, including when it is cleared
        /// because Fixed was chosen. rdoLabelAreaFixed_CheckedChanged sets Enabled back to true
        /// when Fixed becomes checked.
        /// </summary>
        private void rdoLabelAreaAuto_CheckedChanged(object sender, EventArgs e)
        {
            if (!initlialized) return;
            trkSize.Enabled = false;
            if (rdoLabelAreaAuto.Checked)
            {
                if (currAxis.AxisOrientation == Orientation.Horizontal)
                {
                    currAxis.UseFixedHeight = false;
                }
                else if (currAxis.AxisOrientation == Orientation.Vertical)
                {
                    currAxis.UseFixedWidth = false;
                }
            }
        }

        private void rdoLabelAreaFixed_CheckedChanged(object sender, EventArgs e)
        {
            if (!initlialized) return;
            if (rdoLabelAreaFixed.Checked)
            {
                trkSize.Enabled = true;
                if (currAxis.AxisOrientation == Orientation.Horizontal)
                {
                    currAxis.UseFixedHeight = true;
                }
                else if (currAxis.AxisOrientation == Orientation.Vertical)
                {
                    currAxis.UseFixedWidth = true;
                }
            }
        }

        /// <summary>
        /// Editing the number switches the axis to a fixed major unit even when rdoLblFrqFixed is
        /// not the selected radio, and leaves the radio buttons unchanged. The decimal is stored as
        /// a double, so 5 becomes 5.0.
        /// </summary>
        private void labelFreq_ValueChanged(object sender, EventArgs e)
        {
            if (!initlialized) return;
            if (!rdoLblFrqFixed.Checked)
            {
                currAxis.UseFixedMajorUnit = true;
                labelFreq.Enabled = true;
            }
            currAxis.FixedMajorUnit = (double)labelFreq.Value;
        }

        /// <summary>
        /// The multilevel and category-labelling check boxes copy their state straight onto the
        /// matching axis property.
        /// </summary>
        private void multiLevel_CheckedChanged(object sender, EventArgs e)
        {
            if (!initlialized) return;
            currAxis.MultiLevel = multiLevel.Checked;
        }

        private void breakCategories_CheckedChanged(object sender, EventArgs e)
        {
            if (!initlialized) return;
            currAxis.BreakMultilevel = breakCategories.Checked;
        }
        private void infoLabelStartOffset_CheckedChanged(object sender, EventArgs e)
        {
            if (!initlialized) return;
            currAxis.LableCategoriesIndependently = infoLabelStartOffset.Checked;
        }
        /// <summary>
        /// Unlike the other handlers, this one has no initialized check. When the constructor loads
        /// a nonzero LabelOffset (the field starts at 0), it runs and writes the loaded value back
        /// to the axis.
        /// </summary>
        private void infoLabelOffset_ValueChanged(object sender, EventArgs e)
        {
            currAxis.LabelOffset = (double)infoLabelOffset.Value;
        }

        /// <summary>
        /// The blank handlers look up TabPanel.MainInstance.ActiveTab again on every change, so
        /// they affect whichever tab is active at that moment.
        /// </summary>
        private void blanksHide_CheckedChanged(object sender, EventArgs e)
        {
            if (!initlialized) return;
            if (blanksHide.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.ShowBlankAs = ShowBlanksAsType.Hide;
            }
        }

        private void blanksShowAll_CheckedChanged(object sender, EventArgs e)
        {
            if (!initlialized) return;
            if (blanksShowAll.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.ShowBlankAs = ShowBlanksAsType.ShowAll;
            }
        }

        private void blanksShowMiddle_CheckedChanged(object sender, EventArgs e)
        {
            if (!initlialized) return;
            if (blanksShowMiddle.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.ShowBlankAs = ShowBlanksAsType.ShowMiddle;
            }
        }

        /// <summary>
        /// Disposes components during managed cleanup; the base UserControl then disposes its child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every control and attaches the change handlers. Layout is suspended
        /// on the containers, and the trackbar and numeric fields are wrapped in BeginInit/EndInit,
        /// so the property settings apply together. labelFreq.Value = 1 and breakCategories.Checked
        /// = true are set before their handlers are attached, so these defaults raise no handler;
        /// the constructor then overwrites them from the axis.
        /// </summary>
        private void InitializeComponent()
        {
            lblHeader = new Label();
            chkDraw = new CheckBox();
            label6 = new Label();
            trkSize = new TrackBar();
            rdoDrawCenter = new RadioButton();
            rdoDrawEdge = new RadioButton();
            grpPosition = new GroupBox();
            rdoLblFrqAuto = new RadioButton();
            rdoLblFrqFixed = new RadioButton();
            grpFrequency = new GroupBox();
            infoLabelOffset = new NumericUpDown();
            labelFreq = new NumericUpDown();
            label1 = new Label();
            infoLabelStartOffset = new CheckBox();
            rdoLblFrqAuto5 = new RadioButton();
            rdoLblFrqAuto2 = new RadioButton();
            rdoLblFrqAll = new RadioButton();
            grpLabelArea = new GroupBox();
            rdoLabelAreaFixed = new RadioButton();
            rdoLabelAreaAuto = new RadioButton();
            multiLevel = new CheckBox();
            grpBreakMultilevel = new GroupBox();
            breakCategories = new CheckBox();
            hrizontalAxProp = new GroupBox();
            rdoLblOrientationVert = new RadioButton();
            rdoLblOrientationHorz = new RadioButton();
            rdoLblOrientationAuto = new RadioButton();
            gbBlanks = new GroupBox();
            blanksShowMiddle = new RadioButton();
            blanksShowAll = new RadioButton();
            blanksHide = new RadioButton();
            ((ISupportInitialize)trkSize).BeginInit();
            grpPosition.SuspendLayout();
            grpFrequency.SuspendLayout();
            ((ISupportInitialize)infoLabelOffset).BeginInit();
            ((ISupportInitialize)labelFreq).BeginInit();
            grpLabelArea.SuspendLayout();
            grpBreakMultilevel.SuspendLayout();
            hrizontalAxProp.SuspendLayout();
            gbBlanks.SuspendLayout();
            SuspendLayout();

            lblHeader.AutoSize = true;
            lblHeader.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblHeader.Location = new Point(13, 10);
            lblHeader.Name = "lblHeader";
            lblHeader.Size = new Size(38, 20);
            lblHeader.TabIndex = 4;
            lblHeader.Text = "Axis";

            chkDraw.AutoSize = true;
            chkDraw.Location = new Point(17, 46);
            chkDraw.Name = "chkDraw";
            chkDraw.Size = new Size(74, 17);
            chkDraw.TabIndex = 1;
            chkDraw.Text = "Show axis";
            chkDraw.UseVisualStyleBackColor = true;
            chkDraw.CheckedChanged += chkDraw_CheckedChanged;

            label6.AutoSize = true;
            label6.Location = new Point(17, 180);
            label6.Name = "label6";
            label6.Size = new Size(234, 13);
            label6.TabIndex = 17;
            label6.Text = "How much of the screen should the axis occupy";

            trkSize.LargeChange = 10;
            trkSize.Location = new Point(6, 49);
            trkSize.Name = "trkSize";
            trkSize.Size = new Size(253, 45);
            trkSize.TabIndex = 6;
            trkSize.TickFrequency = 5;
            trkSize.TickStyle = TickStyle.None;
            trkSize.Scroll += trkSize_Scroll;

            rdoDrawCenter.AutoSize = true;
            rdoDrawCenter.Location = new Point(15, 46);
            rdoDrawCenter.Name = "rdoDrawCenter";
            rdoDrawCenter.Size = new Size(141, 17);
            rdoDrawCenter.TabIndex = 3;
            rdoDrawCenter.TabStop = true;
            rdoDrawCenter.Text = "Draw axis at 0 if possible";
            rdoDrawCenter.UseVisualStyleBackColor = true;
            rdoDrawCenter.CheckedChanged += rdoDrawCenter_CheckedChanged;

            rdoDrawEdge.AutoSize = true;
            rdoDrawEdge.Location = new Point(15, 23);
            rdoDrawEdge.Name = "rdoDrawEdge";
            rdoDrawEdge.Size = new Size(191, 17);
            rdoDrawEdge.TabIndex = 2;
            rdoDrawEdge.TabStop = true;
            rdoDrawEdge.Text = "Draw axis at the edge of chart area";
            rdoDrawEdge.UseVisualStyleBackColor = true;
            rdoDrawEdge.CheckedChanged += rdoDrawEdge_CheckedChanged;

            grpPosition.Controls.Add(rdoDrawCenter);
            grpPosition.Controls.Add(rdoDrawEdge);
            grpPosition.Location = new Point(17, 92);
            grpPosition.Name = "grpPosition";
            grpPosition.Size = new Size(265, 80);
            grpPosition.TabIndex = 18;
            grpPosition.TabStop = false;
            grpPosition.Text = "Axis position";

            rdoLblFrqAuto.AutoSize = true;
            rdoLblFrqAuto.Location = new Point(67, 19);
            rdoLblFrqAuto.Name = "rdoLblFrqAuto";
            rdoLblFrqAuto.Size = new Size(47, 17);
            rdoLblFrqAuto.TabIndex = 7;
            rdoLblFrqAuto.TabStop = true;
            rdoLblFrqAuto.Text = "Auto";
            rdoLblFrqAuto.UseVisualStyleBackColor = true;
            rdoLblFrqAuto.CheckedChanged += rdoLblFrqAuto_CheckedChanged;

            rdoLblFrqFixed.AutoSize = true;
            rdoLblFrqFixed.Location = new Point(15, 49);
            rdoLblFrqFixed.Name = "rdoLblFrqFixed";
            rdoLblFrqFixed.Size = new Size(50, 17);
            rdoLblFrqFixed.TabIndex = 8;
            rdoLblFrqFixed.TabStop = true;
            rdoLblFrqFixed.Text = "Fixed";
            rdoLblFrqFixed.UseVisualStyleBackColor = true;
            rdoLblFrqFixed.CheckedChanged += rdoLblFrqFixed_CheckedChanged;

            grpFrequency.Controls.Add(infoLabelOffset);
            grpFrequency.Controls.Add(labelFreq);
            grpFrequency.Controls.Add(label1);
            grpFrequency.Controls.Add(infoLabelStartOffset);
            grpFrequency.Controls.Add(rdoLblFrqAuto5);
            grpFrequency.Controls.Add(rdoLblFrqAuto2);
            grpFrequency.Controls.Add(rdoLblFrqAll);
            grpFrequency.Controls.Add(rdoLblFrqAuto);
            grpFrequency.Controls.Add(rdoLblFrqFixed);
            grpFrequency.Location = new Point(17, 285);
            grpFrequency.Name = "grpFrequency";
            grpFrequency.Size = new Size(265, 129);
            grpFrequency.TabIndex = 24;
            grpFrequency.TabStop = false;
            grpFrequency.Text = "Label frequency";

            infoLabelOffset.Location = new Point(87, 75);
            infoLabelOffset.Maximum = 100000;
            infoLabelOffset.Name = "infoLabelOffset";
            infoLabelOffset.Size = new Size(93, 20);
            infoLabelOffset.TabIndex = 45;
            infoLabelOffset.ValueChanged += infoLabelOffset_ValueChanged;

            labelFreq.Location = new Point(87, 48);
            labelFreq.Maximum = 100000;
            labelFreq.Name = "labelFreq";
            labelFreq.Size = new Size(93, 20);
            labelFreq.TabIndex = 45;
            labelFreq.Value = 1;
            labelFreq.ValueChanged += labelFreq_ValueChanged;

            label1.AutoSize = true;
            label1.Location = new Point(12, 77);
            label1.Name = "label1";
            label1.Size = new Size(62, 13);
            label1.TabIndex = 45;
            label1.Text = "Label offset";

            infoLabelStartOffset.AutoSize = true;
            infoLabelStartOffset.Location = new Point(15, 101);
            infoLabelStartOffset.Name = "infoLabelStartOffset";
            infoLabelStartOffset.Size = new Size(173, 17);
            infoLabelStartOffset.TabIndex = 1;
            infoLabelStartOffset.Text = "Label categories independently";
            infoLabelStartOffset.UseVisualStyleBackColor = true;
            infoLabelStartOffset.CheckedChanged += infoLabelStartOffset_CheckedChanged;

            rdoLblFrqAuto5.AutoSize = true;
            rdoLblFrqAuto5.Location = new Point(186, 19);
            rdoLblFrqAuto5.Name = "rdoLblFrqAuto5";
            rdoLblFrqAuto5.Size = new Size(61, 17);
            rdoLblFrqAuto5.TabIndex = 12;
            rdoLblFrqAuto5.TabStop = true;
            rdoLblFrqAuto5.Text = "Auto x5";
            rdoLblFrqAuto5.UseVisualStyleBackColor = true;
            rdoLblFrqAuto5.CheckedChanged += rdoLblFrqAuto5_CheckedChanged;

            rdoLblFrqAuto2.AutoSize = true;
            rdoLblFrqAuto2.Location = new Point(119, 19);
            rdoLblFrqAuto2.Name = "rdoLblFrqAuto2";
            rdoLblFrqAuto2.Size = new Size(61, 17);
            rdoLblFrqAuto2.TabIndex = 11;
            rdoLblFrqAuto2.TabStop = true;
            rdoLblFrqAuto2.Text = "Auto x2";
            rdoLblFrqAuto2.UseVisualStyleBackColor = true;
            rdoLblFrqAuto2.CheckedChanged += rdoLblFrqAuto2_CheckedChanged;

            rdoLblFrqAll.AutoSize = true;
            rdoLblFrqAll.Location = new Point(15, 19);
            rdoLblFrqAll.Name = "rdoLblFrqAll";
            rdoLblFrqAll.Size = new Size(36, 17);
            rdoLblFrqAll.TabIndex = 10;
            rdoLblFrqAll.TabStop = true;
            rdoLblFrqAll.Text = "All";
            rdoLblFrqAll.UseVisualStyleBackColor = true;
            rdoLblFrqAll.CheckedChanged += rdoLblFrqAll_CheckedChanged;

            grpLabelArea.Controls.Add(rdoLabelAreaFixed);
            grpLabelArea.Controls.Add(rdoLabelAreaAuto);
            grpLabelArea.Controls.Add(trkSize);
            grpLabelArea.Location = new Point(17, 178);
            grpLabelArea.Name = "grpLabelArea";
            grpLabelArea.Size = new Size(265, 101);
            grpLabelArea.TabIndex = 26;
            grpLabelArea.TabStop = false;
            grpLabelArea.Text = "Axis label area";

            rdoLabelAreaFixed.AutoSize = true;
            rdoLabelAreaFixed.Location = new Point(106, 23);
            rdoLabelAreaFixed.Name = "rdoLabelAreaFixed";
            rdoLabelAreaFixed.Size = new Size(50, 17);
            rdoLabelAreaFixed.TabIndex = 8;
            rdoLabelAreaFixed.TabStop = true;
            rdoLabelAreaFixed.Text = "Fixed";
            rdoLabelAreaFixed.UseVisualStyleBackColor = true;
            rdoLabelAreaFixed.CheckedChanged += rdoLabelAreaFixed_CheckedChanged;

            rdoLabelAreaAuto.AutoSize = true;
            rdoLabelAreaAuto.Location = new Point(15, 23);
            rdoLabelAreaAuto.Name = "rdoLabelAreaAuto";
            rdoLabelAreaAuto.Size = new Size(72, 17);
            rdoLabelAreaAuto.TabIndex = 7;
            rdoLabelAreaAuto.TabStop = true;
            rdoLabelAreaAuto.Text = "Automatic";
            rdoLabelAreaAuto.UseVisualStyleBackColor = true;
            rdoLabelAreaAuto.CheckedChanged += rdoLabelAreaAuto_CheckedChanged;

            multiLevel.AutoSize = true;
            multiLevel.Location = new Point(17, 69);
            multiLevel.Name = "multiLevel";
            multiLevel.Size = new Size(96, 17);
            multiLevel.TabIndex = 9;
            multiLevel.Text = "Show all levels";
            multiLevel.UseVisualStyleBackColor = true;
            multiLevel.CheckedChanged += multiLevel_CheckedChanged;

            grpBreakMultilevel.Controls.Add(breakCategories);
            grpBreakMultilevel.Location = new Point(17, 420);
            grpBreakMultilevel.Name = "grpBreakMultilevel";
            grpBreakMultilevel.Size = new Size(265, 45);
            grpBreakMultilevel.TabIndex = 43;
            grpBreakMultilevel.TabStop = false;
            grpBreakMultilevel.Text = "Multiple levels";
            grpBreakMultilevel.Visible = false;

            breakCategories.AutoSize = true;
            breakCategories.Checked = true;
            breakCategories.CheckState = CheckState.Checked;
            breakCategories.Location = new Point(12, 19);
            breakCategories.Name = "breakCategories";
            breakCategories.Size = new Size(177, 17);
            breakCategories.TabIndex = 0;
            breakCategories.Text = "Break chart between categories";
            breakCategories.UseVisualStyleBackColor = true;
            breakCategories.CheckedChanged += breakCategories_CheckedChanged;

            hrizontalAxProp.Controls.Add(rdoLblOrientationVert);
            hrizontalAxProp.Controls.Add(rdoLblOrientationHorz);
            hrizontalAxProp.Controls.Add(rdoLblOrientationAuto);
            hrizontalAxProp.Location = new Point(17, 471);
            hrizontalAxProp.Name = "hrizontalAxProp";
            hrizontalAxProp.Size = new Size(265, 49);
            hrizontalAxProp.TabIndex = 44;
            hrizontalAxProp.TabStop = false;
            hrizontalAxProp.Text = "Label orientation";

            rdoLblOrientationVert.AutoSize = true;
            rdoLblOrientationVert.Location = new Point(95, 19);
            rdoLblOrientationVert.Name = "rdoLblOrientationVert";
            rdoLblOrientationVert.Size = new Size(60, 17);
            rdoLblOrientationVert.TabIndex = 41;
            rdoLblOrientationVert.TabStop = true;
            rdoLblOrientationVert.Text = "Vertical";
            rdoLblOrientationVert.UseVisualStyleBackColor = true;
            rdoLblOrientationVert.CheckedChanged += rdoLblOrientationVert_CheckedChanged;

            rdoLblOrientationHorz.AutoSize = true;
            rdoLblOrientationHorz.Location = new Point(173, 19);
            rdoLblOrientationHorz.Name = "rdoLblOrientationHorz";
            rdoLblOrientationHorz.Size = new Size(72, 17);
            rdoLblOrientationHorz.TabIndex = 42;
            rdoLblOrientationHorz.TabStop = true;
            rdoLblOrientationHorz.Text = "Horizontal";
            rdoLblOrientationHorz.UseVisualStyleBackColor = true;
            rdoLblOrientationHorz.CheckedChanged += rdoLblOrientationHorz_CheckedChanged;

            rdoLblOrientationAuto.AutoSize = true;
            rdoLblOrientationAuto.Location = new Point(11, 19);
            rdoLblOrientationAuto.Name = "rdoLblOrientationAuto";
            rdoLblOrientationAuto.Size = new Size(72, 17);
            rdoLblOrientationAuto.TabIndex = 40;
            rdoLblOrientationAuto.TabStop = true;
            rdoLblOrientationAuto.Text = "Automatic";
            rdoLblOrientationAuto.UseVisualStyleBackColor = true;
            rdoLblOrientationAuto.CheckedChanged += rdoLblOrientationAuto_CheckedChanged;

            gbBlanks.Controls.Add(blanksShowMiddle);
            gbBlanks.Controls.Add(blanksShowAll);
            gbBlanks.Controls.Add(blanksHide);
            gbBlanks.Location = new Point(17, 526);
            gbBlanks.Name = "gbBlanks";
            gbBlanks.Size = new Size(265, 67);
            gbBlanks.TabIndex = 45;
            gbBlanks.TabStop = false;
            gbBlanks.Text = "Blank values";

            blanksShowMiddle.AutoSize = true;
            blanksShowMiddle.Location = new Point(13, 42);
            blanksShowMiddle.Name = "blanksShowMiddle";
            blanksShowMiddle.Size = new Size(172, 17);
            blanksShowMiddle.TabIndex = 2;
            blanksShowMiddle.TabStop = true;
            blanksShowMiddle.Text = "Hide leading and trailing blanks";
            blanksShowMiddle.UseVisualStyleBackColor = true;
            blanksShowMiddle.CheckedChanged += blanksShowMiddle_CheckedChanged;

            blanksShowAll.AutoSize = true;
            blanksShowAll.Location = new Point(66, 19);
            blanksShowAll.Name = "blanksShowAll";
            blanksShowAll.Size = new Size(52, 17);
            blanksShowAll.TabIndex = 1;
            blanksShowAll.TabStop = true;
            blanksShowAll.Text = "Show";
            blanksShowAll.UseVisualStyleBackColor = true;
            blanksShowAll.CheckedChanged += blanksShowAll_CheckedChanged;

            blanksHide.AutoSize = true;
            blanksHide.Location = new Point(13, 19);
            blanksHide.Name = "blanksHide";
            blanksHide.Size = new Size(47, 17);
            blanksHide.TabIndex = 0;
            blanksHide.TabStop = true;
            blanksHide.Text = "Hide";
            blanksHide.UseVisualStyleBackColor = true;
            blanksHide.CheckedChanged += blanksHide_CheckedChanged;

            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.White;
            Controls.Add(gbBlanks);
            Controls.Add(hrizontalAxProp);
            Controls.Add(grpBreakMultilevel);
            Controls.Add(multiLevel);
            Controls.Add(grpLabelArea);
            Controls.Add(grpFrequency);
            Controls.Add(grpPosition);
            Controls.Add(label6);
            Controls.Add(lblHeader);
            Controls.Add(chkDraw);
            Name = "AxisPanel";
            Size = new Size(302, 599);
            ((ISupportInitialize)trkSize).EndInit();
            grpPosition.ResumeLayout(false);
            grpPosition.PerformLayout();
            grpFrequency.ResumeLayout(false);
            grpFrequency.PerformLayout();
            ((ISupportInitialize)infoLabelOffset).EndInit();
            ((ISupportInitialize)labelFreq).EndInit();
            grpLabelArea.ResumeLayout(false);
            grpLabelArea.PerformLayout();
            grpBreakMultilevel.ResumeLayout(false);
            grpBreakMultilevel.PerformLayout();
            hrizontalAxProp.ResumeLayout(false);
            hrizontalAxProp.PerformLayout();
            gbBlanks.ResumeLayout(false);
            gbBlanks.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
