/*
 * Builds a WinForms options panel that edits one chart axis object in place: control handlers
 * write straight into currAxis, so changes take effect as they are made. The constructor copies
 * the axis into the controls while Suspended is true, so the handlers that test Suspended skip
 * their writes during that fill. When the active tab's chart configuration has IsLogarithmic set
 * but LogarithmicAxises clear, min and max are held on the axis as exponents of LogBase, and the
 * text boxes convert between shown value and exponent on input and on Leave. Auto/fixed radio
 * pairs decide whether a text box is editable, and the Show axis box enables or disables the
 * position, label area and units groups.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Gui.Controls;

namespace Jallalin.ZalnoZa.Gui.Preferences.Chart
{
    /// <summary>
    /// Suspended is not declared here, so it is inherited, and ConfigurationChanged overrides a
    /// base hook.
    /// </summary>
    public class DataAxisPanel : OptionsPanel 
    {
        /// <summary>
        /// The axis being edited; handlers assign its properties directly, and no copy is kept to
        /// undo them.
        /// </summary>
        private DataView.ChartEssentials.Axis currAxis;

        private System.ComponentModel.IContainer components;
    
        private CheckBox multiLevel;
        private Label lblHeader;
        private CheckBox chkDraw;
        private GroupBox grpDataAxis;
        private Panel panel1;
        private RadioButton rdoMaxAuto;
        private RadioButton rdoMaxFixed;
        private Label label2;
        private Panel panel3;
        private RadioButton rdoMinorAuto;
        private RadioButton rdoMinorFixed;
        private Label label3;
        private Panel panel4;
        private RadioButton rdoMajorAuto;
        private RadioButton rdoMajorFixed;
        private Label label5;
        private Panel panel2;
        private RadioButton rdoMinAuto;
        private RadioButton rdoMinFixed;
        private Label label4;
        private GroupBox hrizontalAxProp;
        private GroupBox grpLabelArea;
        private GroupBox grpPosition;
        private RadioButton rdoDrawCenter;
        private RadioButton rdoDrawEdge;
        private RadioButton rdoLblOrientationVert;
        private RadioButton rdoLblOrientationHorz;
        private RadioButton rdoLblOrientationAuto;
        private RadioButton rdoLabelAreaFixed;
        private RadioButton rdoLabelAreaAuto;
        /// <summary>
        /// Edits the label area thickness: width for a vertical axis, height for a horizontal one;
        /// its Maximum is set per axis in the constructor.
        /// </summary>
        private TrackBar trkSize;
        /// <summary>
        /// In logarithmic display mode txtMax and txtMin show plain values such as 1000 while the
        /// axis stores the exponent, 3 for LogBase 10.
        /// </summary>
        private Jallalin.ZalnoZa.Gui.Controls.PreferenceTextBox txtMax;
        private Jallalin.ZalnoZa.Gui.Controls.PreferenceTextBox txtMinor;
        private Jallalin.ZalnoZa.Gui.Controls.PreferenceTextBox txtMajor;
        private Jallalin.ZalnoZa.Gui.Controls.PreferenceTextBox txtMin;

        /// <summary>
        /// Fills the controls from CurrAxis and shows header in lblHeader; CurrAxis is dereferenced
        /// without a null check, so it must not be null.
        /// </summary>
        internal DataAxisPanel(DataView.ChartEssentials.Axis CurrAxis, string header)
        {
            InitializeComponent();


            // Raised before any Checked or Text assignment below, so the handlers that test
            // Suspended do not treat the fill as user edits; handlers that do not test it, such as
            // multiLevel, chkDraw, position and label orientation, still fire and write the same
            // values back to currAxis.
            Suspended = true;

            currAxis = CurrAxis;
            lblHeader.Text = header;
            multiLevel.Checked = this.currAxis.MultiLevel; 

            {
                grpDataAxis.Visible = true;

                // The unit boxes start from MajorUnit and MinorUnit, not from the fixed or auto
                // values the radio handlers use.
                txtMajor.Text = currAxis.MajorUnit.ToString();
                txtMinor.Text = currAxis.MinorUnit.ToString();

                // Logarithmic display mode: the stored min and max are exponents, so LogBase is
                // raised to them for display with the sign kept outside; with LogBase 10, MinValue
                // 2 shows 100 and MinValue -2 shows -100.
                if ((!TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.LogarithmicAxises) && (TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.IsLogarithmic))
                {
                    if (currAxis.MinValue < 0)
                        txtMin.Text = (-Math.Pow(TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.LogBase, Math.Abs(currAxis.MinValue))).ToString();
                    else
                        txtMin.Text = Math.Pow(TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.LogBase, currAxis.MinValue).ToString();

                    if (currAxis.MaxValue < 0)
                        txtMax.Text = (-Math.Pow(TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.LogBase, Math.Abs(currAxis.MaxValue))).ToString();
                    else
                        txtMax.Text = Math.Pow(TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.LogBase, currAxis.MaxValue).ToString();

                    // In this mode the units rows are read-only: the fixed options and unit boxes
                    // are disabled, leaving only auto selectable.
                    rdoMinorFixed.Enabled = false;
                    rdoMajorFixed.Enabled = false;

                    txtMajor.Enabled = false;
                    txtMinor.Enabled = false;
                }
                else
                {
                    txtMin.Text = currAxis.MinValue.ToString();
                    txtMax.Text = currAxis.MaxValue.ToString();
                }

                // Each auto/fixed pair: a fixed flag checks the fixed button, otherwise auto is
                // checked and the box disabled; Suspended keeps these Checked changes from running
                // the radio handlers, which would overwrite the fixed values with auto ones.
                if (currAxis.UseFixedMaxValue)
                {
                    rdoMaxFixed.Checked = true;
                }
                else
                {
                    rdoMaxAuto.Checked = true;
                    txtMax.Enabled = false;
                }

                if (currAxis.UseFixedMinValue)
                {
                    rdoMinFixed.Checked = true;
                }
                else
                {
                    rdoMinAuto.Checked = true;
                    txtMin.Enabled = false;
                }

                if (currAxis.UseFixedMinorUnit)
                {
                    rdoMinorFixed.Checked = true;
                }
                else
                {
                    rdoMinorAuto.Checked = true;
                    txtMinor.Enabled = false;
                }

                if (currAxis.UseFixedMajorUnit)
                {
                    rdoMajorFixed.Checked = true;
                }
                else
                {
                    rdoMajorAuto.Checked = true;
                    txtMajor.Enabled = false;
                }

                if (currAxis.AxisAtEdge)
                {
                    rdoDrawEdge.Checked = true;
                }
                else
                {
                    rdoDrawCenter.Checked = true;
                }

                // chkDraw is only ever set to true here; when DrawAxis is false it keeps its
                // designer default of unchecked, so its handler does not fire.
                if (currAxis.DrawAxis)
                {
                    chkDraw.Checked = true;
                }

                // If a fixed orientation is set but LabelOrientation is neither Horizontal nor
                // Vertical, no orientation button is checked.
                if (!currAxis.UseFixedLabelOrientation)
                {
                    rdoLblOrientationAuto.Checked = true;
                }
                else
                {
                    if (currAxis.LabelOrientation == DataView.ChartEssentials.AxisLabelOrientation.Horizontal)
                    {
                        rdoLblOrientationHorz.Checked = true;
                    }
                    else if (currAxis.LabelOrientation == DataView.ChartEssentials.AxisLabelOrientation.Vertical)
                    {
                        rdoLblOrientationVert.Checked = true;
                    }//if
                }//if
            }



            // Maximum is assigned before Value because TrackBar throws ArgumentOutOfRangeException
            // for a Value outside Minimum..Maximum; a current Width or Height larger than MaxSize
            // still throws here.
            trkSize.Minimum = 0;
            // For an orientation other than Vertical or Horizontal the slider keeps its designer
            // range and neither label area button is checked.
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
                }//if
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
                }//if
            }//if

            // Repeats chkDraw_CheckedChanged's enabling because that handler does not run when the
            // box stays unchecked, which would leave the groups enabled for a hidden axis. The
            // label orientation group and multiLevel are not part of this toggle.
            if (chkDraw.Checked)
            {
                this.grpPosition.Enabled = true;
                this.grpLabelArea.Enabled = true;
                this.grpDataAxis.Enabled = true;
            }
            else
            {
                this.grpPosition.Enabled = false;
                this.grpLabelArea.Enabled = false;
                this.grpDataAxis.Enabled = false;
            }//if

            // Cleared last so later user edits reach the guarded handlers.
            Suspended = false;
        }//constructor

        /// <summary>
        /// Runs the base hook, then sets Suspended true and back to false with nothing between, so
        /// no values are reread here and Suspended ends false whatever it was on entry.
        /// </summary>
        public override void ConfigurationChanged() {
            base.ConfigurationChanged();
            Suspended = true;
            
            Suspended = false;
        }//ConfigurationChanged

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.multiLevel = new System.Windows.Forms.CheckBox();
            this.lblHeader = new System.Windows.Forms.Label();
            this.chkDraw = new System.Windows.Forms.CheckBox();
            this.grpDataAxis = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rdoMaxAuto = new System.Windows.Forms.RadioButton();
            this.rdoMaxFixed = new System.Windows.Forms.RadioButton();
            this.txtMax = new Jallalin.ZalnoZa.Gui.Controls.PreferenceTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rdoMinorAuto = new System.Windows.Forms.RadioButton();
            this.rdoMinorFixed = new System.Windows.Forms.RadioButton();
            this.txtMinor = new Jallalin.ZalnoZa.Gui.Controls.PreferenceTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.rdoMajorAuto = new System.Windows.Forms.RadioButton();
            this.rdoMajorFixed = new System.Windows.Forms.RadioButton();
            this.txtMajor = new Jallalin.ZalnoZa.Gui.Controls.PreferenceTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rdoMinAuto = new System.Windows.Forms.RadioButton();
            this.rdoMinFixed = new System.Windows.Forms.RadioButton();
            this.txtMin = new Jallalin.ZalnoZa.Gui.Controls.PreferenceTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.hrizontalAxProp = new System.Windows.Forms.GroupBox();
            this.rdoLblOrientationVert = new System.Windows.Forms.RadioButton();
            this.rdoLblOrientationHorz = new System.Windows.Forms.RadioButton();
            this.rdoLblOrientationAuto = new System.Windows.Forms.RadioButton();
            this.grpLabelArea = new System.Windows.Forms.GroupBox();
            this.rdoLabelAreaFixed = new System.Windows.Forms.RadioButton();
            this.rdoLabelAreaAuto = new System.Windows.Forms.RadioButton();
            this.trkSize = new System.Windows.Forms.TrackBar();
            this.grpPosition = new System.Windows.Forms.GroupBox();
            this.rdoDrawCenter = new System.Windows.Forms.RadioButton();
            this.rdoDrawEdge = new System.Windows.Forms.RadioButton();
            this.grpDataAxis.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.hrizontalAxProp.SuspendLayout();
            this.grpLabelArea.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkSize)).BeginInit();
            this.grpPosition.SuspendLayout();
            this.SuspendLayout();
            // 
            // multiLevel
            // 
            this.multiLevel.AutoSize = true;
            this.multiLevel.Location = new System.Drawing.Point(17, 69);
            this.multiLevel.Name = "multiLevel";
            this.multiLevel.Size = new System.Drawing.Size(96, 17);
            this.multiLevel.TabIndex = 12;
            this.multiLevel.Text = "Show all levels";
            this.multiLevel.UseVisualStyleBackColor = true;
            this.multiLevel.CheckedChanged += new System.EventHandler(this.multiLevel_CheckedChanged);
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.Location = new System.Drawing.Point(13, 10);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(38, 20);
            this.lblHeader.TabIndex = 11;
            this.lblHeader.Text = "Axis";
            // 
            // chkDraw
            // 
            this.chkDraw.AutoSize = true;
            this.chkDraw.Location = new System.Drawing.Point(17, 46);
            this.chkDraw.Name = "chkDraw";
            this.chkDraw.Size = new System.Drawing.Size(74, 17);
            this.chkDraw.TabIndex = 10;
            this.chkDraw.Text = "Show axis";
            this.chkDraw.UseVisualStyleBackColor = true;
            this.chkDraw.CheckedChanged += new System.EventHandler(this.chkDraw_CheckedChanged);
            // 
            // grpDataAxis
            // 
            this.grpDataAxis.Controls.Add(this.panel1);
            this.grpDataAxis.Controls.Add(this.panel3);
            this.grpDataAxis.Controls.Add(this.panel4);
            this.grpDataAxis.Controls.Add(this.panel2);
            this.grpDataAxis.Location = new System.Drawing.Point(17, 285);
            this.grpDataAxis.Name = "grpDataAxis";
            this.grpDataAxis.Size = new System.Drawing.Size(265, 146);
            this.grpDataAxis.TabIndex = 24;
            this.grpDataAxis.TabStop = false;
            this.grpDataAxis.Text = "Axis units";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rdoMaxAuto);
            this.panel1.Controls.Add(this.rdoMaxFixed);
            this.panel1.Controls.Add(this.txtMax);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Location = new System.Drawing.Point(6, 19);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(253, 28);
            this.panel1.TabIndex = 7;
            // 
            // rdoMaxAuto
            // 
            this.rdoMaxAuto.AutoSize = true;
            this.rdoMaxAuto.Location = new System.Drawing.Point(62, 6);
            this.rdoMaxAuto.Name = "rdoMaxAuto";
            this.rdoMaxAuto.Size = new System.Drawing.Size(46, 17);
            this.rdoMaxAuto.TabIndex = 10;
            this.rdoMaxAuto.Text = "auto";
            this.rdoMaxAuto.UseVisualStyleBackColor = true;
            this.rdoMaxAuto.CheckedChanged += new System.EventHandler(this.rdoMaxAuto_CheckedChanged);
            // 
            // rdoMaxFixed
            // 
            this.rdoMaxFixed.AutoSize = true;
            this.rdoMaxFixed.Location = new System.Drawing.Point(114, 6);
            this.rdoMaxFixed.Name = "rdoMaxFixed";
            this.rdoMaxFixed.Size = new System.Drawing.Size(47, 17);
            this.rdoMaxFixed.TabIndex = 11;
            this.rdoMaxFixed.TabStop = true;
            this.rdoMaxFixed.Text = "fixed";
            this.rdoMaxFixed.UseVisualStyleBackColor = true;
            this.rdoMaxFixed.CheckedChanged += new System.EventHandler(this.rdoMaxFixed_CheckedChanged);
            // 
            // txtMax
            // 
            this.txtMax.Location = new System.Drawing.Point(167, 5);
            this.txtMax.Name = "txtMax";
            this.txtMax.Size = new System.Drawing.Size(83, 20);
            this.txtMax.TabIndex = 12;
            this.txtMax.TextChanged += new System.EventHandler(this.txtMax_TextChanged);
            this.txtMax.Leave += new System.EventHandler(this.txtMax_Leave);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(0, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Max value:";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rdoMinorAuto);
            this.panel3.Controls.Add(this.rdoMinorFixed);
            this.panel3.Controls.Add(this.txtMinor);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Location = new System.Drawing.Point(6, 79);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(253, 28);
            this.panel3.TabIndex = 8;
            // 
            // rdoMinorAuto
            // 
            this.rdoMinorAuto.AutoSize = true;
            this.rdoMinorAuto.Location = new System.Drawing.Point(62, 6);
            this.rdoMinorAuto.Name = "rdoMinorAuto";
            this.rdoMinorAuto.Size = new System.Drawing.Size(46, 17);
            this.rdoMinorAuto.TabIndex = 16;
            this.rdoMinorAuto.TabStop = true;
            this.rdoMinorAuto.Text = "auto";
            this.rdoMinorAuto.UseVisualStyleBackColor = true;
            this.rdoMinorAuto.CheckedChanged += new System.EventHandler(this.rdoMinorAuto_CheckedChanged);
            // 
            // rdoMinorFixed
            // 
            this.rdoMinorFixed.AutoSize = true;
            this.rdoMinorFixed.Location = new System.Drawing.Point(114, 6);
            this.rdoMinorFixed.Name = "rdoMinorFixed";
            this.rdoMinorFixed.Size = new System.Drawing.Size(47, 17);
            this.rdoMinorFixed.TabIndex = 17;
            this.rdoMinorFixed.TabStop = true;
            this.rdoMinorFixed.Text = "fixed";
            this.rdoMinorFixed.UseVisualStyleBackColor = true;
            this.rdoMinorFixed.CheckedChanged += new System.EventHandler(this.rdoMinorFixed_CheckedChanged);
            // 
            // txtMinor
            // 
            this.txtMinor.Location = new System.Drawing.Point(167, 5);
            this.txtMinor.Name = "txtMinor";
            this.txtMinor.Size = new System.Drawing.Size(83, 20);
            this.txtMinor.TabIndex = 18;
            this.txtMinor.TextChanged += new System.EventHandler(this.txtMinor_TextChanged);
            this.txtMinor.Leave += new System.EventHandler(this.txtMinor_Leave);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(0, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Minor unit:";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.rdoMajorAuto);
            this.panel4.Controls.Add(this.rdoMajorFixed);
            this.panel4.Controls.Add(this.txtMajor);
            this.panel4.Controls.Add(this.label5);
            this.panel4.Location = new System.Drawing.Point(6, 109);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(253, 28);
            this.panel4.TabIndex = 8;
            // 
            // rdoMajorAuto
            // 
            this.rdoMajorAuto.AutoSize = true;
            this.rdoMajorAuto.Location = new System.Drawing.Point(62, 6);
            this.rdoMajorAuto.Name = "rdoMajorAuto";
            this.rdoMajorAuto.Size = new System.Drawing.Size(46, 17);
            this.rdoMajorAuto.TabIndex = 19;
            this.rdoMajorAuto.TabStop = true;
            this.rdoMajorAuto.Text = "auto";
            this.rdoMajorAuto.UseVisualStyleBackColor = true;
            this.rdoMajorAuto.CheckedChanged += new System.EventHandler(this.rdoMajorAuto_CheckedChanged);
            // 
            // rdoMajorFixed
            // 
            this.rdoMajorFixed.AutoSize = true;
            this.rdoMajorFixed.Location = new System.Drawing.Point(114, 6);
            this.rdoMajorFixed.Name = "rdoMajorFixed";
            this.rdoMajorFixed.Size = new System.Drawing.Size(47, 17);
            this.rdoMajorFixed.TabIndex = 20;
            this.rdoMajorFixed.TabStop = true;
            this.rdoMajorFixed.Text = "fixed";
            this.rdoMajorFixed.UseVisualStyleBackColor = true;
            this.rdoMajorFixed.CheckedChanged += new System.EventHandler(this.rdoMajorFixed_CheckedChanged);
            // 
            // txtMajor
            // 
            this.txtMajor.Location = new System.Drawing.Point(167, 5);
            this.txtMajor.Name = "txtMajor";
            this.txtMajor.Size = new System.Drawing.Size(83, 20);
            this.txtMajor.TabIndex = 21;
            this.txtMajor.TextChanged += new System.EventHandler(this.txtMajor_TextChanged);
            this.txtMajor.Leave += new System.EventHandler(this.txtMajor_Leave);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(0, 8);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "Major unit:";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rdoMinAuto);
            this.panel2.Controls.Add(this.rdoMinFixed);
            this.panel2.Controls.Add(this.txtMin);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Location = new System.Drawing.Point(6, 49);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(253, 28);
            this.panel2.TabIndex = 8;
            // 
            // rdoMinAuto
            // 
            this.rdoMinAuto.AutoSize = true;
            this.rdoMinAuto.Location = new System.Drawing.Point(62, 6);
            this.rdoMinAuto.Name = "rdoMinAuto";
            this.rdoMinAuto.Size = new System.Drawing.Size(46, 17);
            this.rdoMinAuto.TabIndex = 12;
            this.rdoMinAuto.Text = "auto";
            this.rdoMinAuto.UseVisualStyleBackColor = true;
            this.rdoMinAuto.CheckedChanged += new System.EventHandler(this.rdoMinAuto_CheckedChanged);
            // 
            // rdoMinFixed
            // 
            this.rdoMinFixed.AutoSize = true;
            this.rdoMinFixed.Location = new System.Drawing.Point(114, 6);
            this.rdoMinFixed.Name = "rdoMinFixed";
            this.rdoMinFixed.Size = new System.Drawing.Size(47, 17);
            this.rdoMinFixed.TabIndex = 14;
            this.rdoMinFixed.TabStop = true;
            this.rdoMinFixed.Text = "fixed";
            this.rdoMinFixed.UseVisualStyleBackColor = true;
            this.rdoMinFixed.CheckedChanged += new System.EventHandler(this.rdoMinFixed_CheckedChanged);
            // 
            // txtMin
            // 
            this.txtMin.Location = new System.Drawing.Point(167, 5);
            this.txtMin.Name = "txtMin";
            this.txtMin.Size = new System.Drawing.Size(83, 20);
            this.txtMin.TabIndex = 15;
            this.txtMin.TextChanged += new System.EventHandler(this.txtMin_TextChanged);
            this.txtMin.Leave += new System.EventHandler(this.txtMin_Leave);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(0, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Min value:";
            // 
            // hrizontalAxProp
            // 
            this.hrizontalAxProp.Controls.Add(this.rdoLblOrientationVert);
            this.hrizontalAxProp.Controls.Add(this.rdoLblOrientationHorz);
            this.hrizontalAxProp.Controls.Add(this.rdoLblOrientationAuto);
            this.hrizontalAxProp.Location = new System.Drawing.Point(17, 437);
            this.hrizontalAxProp.Name = "hrizontalAxProp";
            this.hrizontalAxProp.Size = new System.Drawing.Size(265, 49);
            this.hrizontalAxProp.TabIndex = 22;
            this.hrizontalAxProp.TabStop = false;
            this.hrizontalAxProp.Text = "Label orientation";
            // 
            // rdoLblOrientationVert
            // 
            this.rdoLblOrientationVert.AutoSize = true;
            this.rdoLblOrientationVert.Location = new System.Drawing.Point(95, 19);
            this.rdoLblOrientationVert.Name = "rdoLblOrientationVert";
            this.rdoLblOrientationVert.Size = new System.Drawing.Size(60, 17);
            this.rdoLblOrientationVert.TabIndex = 41;
            this.rdoLblOrientationVert.TabStop = true;
            this.rdoLblOrientationVert.Text = "Vertical";
            this.rdoLblOrientationVert.UseVisualStyleBackColor = true;
            this.rdoLblOrientationVert.CheckedChanged += new System.EventHandler(this.rdoLblOrientationVert_CheckedChanged);
            // 
            // rdoLblOrientationHorz
            // 
            this.rdoLblOrientationHorz.AutoSize = true;
            this.rdoLblOrientationHorz.Location = new System.Drawing.Point(173, 19);
            this.rdoLblOrientationHorz.Name = "rdoLblOrientationHorz";
            this.rdoLblOrientationHorz.Size = new System.Drawing.Size(72, 17);
            this.rdoLblOrientationHorz.TabIndex = 42;
            this.rdoLblOrientationHorz.TabStop = true;
            this.rdoLblOrientationHorz.Text = "Horizontal";
            this.rdoLblOrientationHorz.UseVisualStyleBackColor = true;
            this.rdoLblOrientationHorz.CheckedChanged += new System.EventHandler(this.rdoLblOrientationHorz_CheckedChanged);
            // 
            // rdoLblOrientationAuto
            // 
            this.rdoLblOrientationAuto.AutoSize = true;
            this.rdoLblOrientationAuto.Location = new System.Drawing.Point(11, 19);
            this.rdoLblOrientationAuto.Name = "rdoLblOrientationAuto";
            this.rdoLblOrientationAuto.Size = new System.Drawing.Size(72, 17);
            this.rdoLblOrientationAuto.TabIndex = 40;
            this.rdoLblOrientationAuto.TabStop = true;
            this.rdoLblOrientationAuto.Text = "Automatic";
            this.rdoLblOrientationAuto.UseVisualStyleBackColor = true;
            this.rdoLblOrientationAuto.CheckedChanged += new System.EventHandler(this.rdoLblOrientationAuto_CheckedChanged);
            // 
            // grpLabelArea
            // 
            this.grpLabelArea.Controls.Add(this.rdoLabelAreaFixed);
            this.grpLabelArea.Controls.Add(this.rdoLabelAreaAuto);
            this.grpLabelArea.Controls.Add(this.trkSize);
            this.grpLabelArea.Location = new System.Drawing.Point(17, 178);
            this.grpLabelArea.Name = "grpLabelArea";
            this.grpLabelArea.Size = new System.Drawing.Size(265, 101);
            this.grpLabelArea.TabIndex = 28;
            this.grpLabelArea.TabStop = false;
            this.grpLabelArea.Text = "Axis label area";
            // 
            // rdoLabelAreaFixed
            // 
            this.rdoLabelAreaFixed.AutoSize = true;
            this.rdoLabelAreaFixed.Location = new System.Drawing.Point(106, 23);
            this.rdoLabelAreaFixed.Name = "rdoLabelAreaFixed";
            this.rdoLabelAreaFixed.Size = new System.Drawing.Size(50, 17);
            this.rdoLabelAreaFixed.TabIndex = 8;
            this.rdoLabelAreaFixed.TabStop = true;
            this.rdoLabelAreaFixed.Text = "Fixed";
            this.rdoLabelAreaFixed.UseVisualStyleBackColor = true;
            this.rdoLabelAreaFixed.CheckedChanged += new System.EventHandler(this.rdoLabelAreaFixed_CheckedChanged);
            // 
            // rdoLabelAreaAuto
            // 
            this.rdoLabelAreaAuto.AutoSize = true;
            this.rdoLabelAreaAuto.Location = new System.Drawing.Point(15, 23);
            this.rdoLabelAreaAuto.Name = "rdoLabelAreaAuto";
            this.rdoLabelAreaAuto.Size = new System.Drawing.Size(72, 17);
            this.rdoLabelAreaAuto.TabIndex = 7;
            this.rdoLabelAreaAuto.TabStop = true;
            this.rdoLabelAreaAuto.Text = "Automatic";
            this.rdoLabelAreaAuto.UseVisualStyleBackColor = true;
            this.rdoLabelAreaAuto.CheckedChanged += new System.EventHandler(this.rdoLabelAreaAuto_CheckedChanged);
            // 
            // trkSize
            // 
            this.trkSize.LargeChange = 10;
            this.trkSize.Location = new System.Drawing.Point(6, 49);
            this.trkSize.Name = "trkSize";
            this.trkSize.Size = new System.Drawing.Size(253, 45);
            this.trkSize.TabIndex = 6;
            this.trkSize.TickFrequency = 5;
            this.trkSize.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trkSize.Scroll += new System.EventHandler(this.trkSize_Scroll);
            // 
            // grpPosition
            // 
            this.grpPosition.Controls.Add(this.rdoDrawCenter);
            this.grpPosition.Controls.Add(this.rdoDrawEdge);
            this.grpPosition.Location = new System.Drawing.Point(17, 92);
            this.grpPosition.Name = "grpPosition";
            this.grpPosition.Size = new System.Drawing.Size(265, 80);
            this.grpPosition.TabIndex = 27;
            this.grpPosition.TabStop = false;
            this.grpPosition.Text = "Axis position";
            // 
            // rdoDrawCenter
            // 
            this.rdoDrawCenter.AutoSize = true;
            this.rdoDrawCenter.Location = new System.Drawing.Point(15, 46);
            this.rdoDrawCenter.Name = "rdoDrawCenter";
            this.rdoDrawCenter.Size = new System.Drawing.Size(141, 17);
            this.rdoDrawCenter.TabIndex = 3;
            this.rdoDrawCenter.TabStop = true;
            this.rdoDrawCenter.Text = "Draw axis at 0 if possible";
            this.rdoDrawCenter.UseVisualStyleBackColor = true;
            this.rdoDrawCenter.CheckedChanged += new System.EventHandler(this.rdoDrawCenter_CheckedChanged);
            // 
            // rdoDrawEdge
            // 
            this.rdoDrawEdge.AutoSize = true;
            this.rdoDrawEdge.Location = new System.Drawing.Point(15, 23);
            this.rdoDrawEdge.Name = "rdoDrawEdge";
            this.rdoDrawEdge.Size = new System.Drawing.Size(191, 17);
            this.rdoDrawEdge.TabIndex = 2;
            this.rdoDrawEdge.TabStop = true;
            this.rdoDrawEdge.Text = "Draw axis at the edge of chart area";
            this.rdoDrawEdge.UseVisualStyleBackColor = true;
            this.rdoDrawEdge.CheckedChanged += new System.EventHandler(this.rdoDrawEdge_CheckedChanged);
            // 
            // DataAxisPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.grpLabelArea);
            this.Controls.Add(this.grpPosition);
            this.Controls.Add(this.grpDataAxis);
            this.Controls.Add(this.multiLevel);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.chkDraw);
            this.Controls.Add(this.hrizontalAxProp);
            this.Name = "DataAxisPanel";
            this.Size = new System.Drawing.Size(300, 496);
            this.grpDataAxis.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.hrizontalAxProp.ResumeLayout(false);
            this.hrizontalAxProp.PerformLayout();
            this.grpLabelArea.ResumeLayout(false);
            this.grpLabelArea.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkSize)).EndInit();
            this.grpPosition.ResumeLayout(false);
            this.grpPosition.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Not guarded by Suspended: writes DrawAxis at once and enables or disables the same three
        /// groups as the constructor.
        /// </summary>
        private void chkDraw_CheckedChanged(object sender,EventArgs e) {
            currAxis.DrawAxis = chkDraw.Checked;
            if (chkDraw.Checked) {
                this.grpPosition.Enabled = true;
                this.grpLabelArea.Enabled = true;
                this.grpDataAxis.Enabled = true;
            } else {
                this.grpPosition.Enabled = false;
                this.grpLabelArea.Enabled = false;
                this.grpDataAxis.Enabled = false;
            }//if
        }//chkDraw_CheckedChanged

        /// <summary>
        /// Each label orientation handler acts only on its button becoming checked, so the uncheck
        /// event of the previous button changes nothing. The fixed ones write
        /// FixedLabelOrientation, while the constructor reads LabelOrientation.
        /// </summary>
        private void rdoLblOrientationAuto_CheckedChanged(object sender,EventArgs e) {
            if (rdoLblOrientationAuto.Checked) {
                currAxis.UseFixedLabelOrientation = false;
            }//if
        }

        private void rdoLblOrientationVert_CheckedChanged(object sender,EventArgs e) {
            if (rdoLblOrientationVert.Checked) {
                currAxis.UseFixedLabelOrientation = true;
                currAxis.FixedLabelOrientation = DataView.ChartEssentials.AxisLabelOrientation.Vertical;
            }//if
        }

        private void rdoLblOrientationHorz_CheckedChanged(object sender,EventArgs e) {
            if (rdoLblOrientationHorz.Checked) {
                currAxis.UseFixedLabelOrientation = true;
                currAxis.FixedLabelOrientation = DataView.ChartEssentials.AxisLabelOrientation.Horizontal;
            }//if
        }

        /// <summary>
        /// Edge and center share the single AxisAtEdge flag; only the newly checked button writes
        /// it.
        /// </summary>
        private void rdoDrawEdge_CheckedChanged(object sender,EventArgs e) {
            if (rdoDrawEdge.Checked) {
                currAxis.AxisAtEdge = true;
            }
        }//rdoDrawEdge

        private void rdoDrawCenter_CheckedChanged(object sender,EventArgs e) {
            if (rdoDrawCenter.Checked) {
                currAxis.AxisAtEdge = false;
            }
        }//rdoDrawCenter

        /// <summary>
        /// Switching to auto writes the auto max into txtMax; since Suspended is false, that
        /// assignment runs txtMax_TextChanged, which also stores it as FixedMaxValue. In
        /// logarithmic mode the shown value is 10 raised to the rounded-up exponent: AutoMaxValue
        /// 2.3 gives ceil 3 and the text 1000.
        /// </summary>
        private void rdoMaxAuto_CheckedChanged(object sender,EventArgs e) {
            if (Suspended) {
                return;
            }

            if (rdoMaxAuto.Checked) {
                currAxis.UseFixedMaxValue = false;
                if ((!TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.LogarithmicAxises) && (TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.IsLogarithmic)) {
                    txtMax.Text = Math.Pow(10, Math.Ceiling(currAxis.AutoMaxValue)).ToString();
                } else {
                    txtMax.Text = currAxis.AutoMaxValue.ToString();
                }//if
                txtMax.Enabled = false;
            }
        }//rdoMaxAuto

        /// <summary>
        /// Seeds FixedMaxValue from the auto value, rounded up to a whole exponent in logarithmic
        /// mode (2.3 becomes 3), before turning the fixed flag on; txtMax is not rewritten, so it
        /// keeps the text it already showed.
        /// </summary>
        private void rdoMaxFixed_CheckedChanged(object sender,EventArgs e) {
            if (Suspended) {
                return;
            }

            if (rdoMaxFixed.Checked) {
                if ((!TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.LogarithmicAxises) && (TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.IsLogarithmic)) {
                    currAxis.FixedMaxValue = Math.Ceiling(currAxis.AutoMaxValue);
                } else {
                    currAxis.FixedMaxValue = currAxis.AutoMaxValue;
                }
                currAxis.UseFixedMaxValue = true;
                txtMax.Enabled = true;
            }
        }//rdoMaxFixed

        /// <summary>
        /// Like rdoMaxAuto, but the logarithmic exponent is cast to int, which truncates toward
        /// zero: AutoMinValue -1.7 gives -1 and the text 0.1, and 2.9 gives 2 and the text 100.
        /// </summary>
        private void rdoMinAuto_CheckedChanged(object sender,EventArgs e) {
            if (Suspended) {
                return;
            }

            if (rdoMinAuto.Checked) {
                currAxis.UseFixedMinValue = false;
                if ((!TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.LogarithmicAxises) && (TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.IsLogarithmic)) {
                    txtMin.Text = Math.Pow(10, (int)currAxis.AutoMinValue).ToString();
                } else {
                    txtMin.Text = currAxis.AutoMinValue.ToString();
                }//if
                txtMin.Enabled = false; 
            }
        }//rdoMinAuto

        /// <summary>
        /// Sets the fixed flag first, then seeds FixedMinValue from the auto value, truncated to a
        /// whole exponent in logarithmic mode.
        /// </summary>
        private void rdoMinFixed_CheckedChanged(object sender,EventArgs e) {
            if (Suspended) {
                return;
            }

            if (rdoMinFixed.Checked) {
                currAxis.UseFixedMinValue = true;
                if ((!TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.LogarithmicAxises) && (TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.IsLogarithmic)) {
                    currAxis.FixedMinValue = (int)currAxis.AutoMinValue;
                } else {
                    currAxis.FixedMinValue = currAxis.AutoMinValue;
                }
                txtMin.Enabled = true;
            }
        }//rdoMinFixed

        /// <summary>
        /// Minor and major units have no logarithmic branch; assigning the text box goes through
        /// its TextChanged handler and so copies the auto unit into the fixed unit as well.
        /// </summary>
        private void rdoMinorAuto_CheckedChanged(object sender,EventArgs e) {
            if (Suspended) {
                return;
            }

            if (rdoMinorAuto.Checked) {
                currAxis.UseFixedMinorUnit = false;
                txtMinor.Text = currAxis.AutoMinorUnit.ToString();
                txtMinor.Enabled = false;
            }
        }//rdoMinorAuto

        /// <summary>
        /// Starts the fixed minor unit at the current auto unit, so at the moment of switching both
        /// values match; the text box keeps whatever it showed.
        /// </summary>
        private void rdoMinorFixed_CheckedChanged(object sender,EventArgs e) {
            if (Suspended) {
                return;
            }

            if (rdoMinorFixed.Checked) {
                currAxis.UseFixedMinorUnit = true;
                currAxis.FixedMinorUnit = currAxis.AutoMinorUnit;
                txtMinor.Enabled = true;
            }
        }//rdoMinorFixed

        private void rdoMajorAuto_CheckedChanged(object sender,EventArgs e) {
            if (Suspended) {
                return;
            }

            if (rdoMajorAuto.Checked) {
                currAxis.UseFixedMajorUnit = false;
                txtMajor.Text = currAxis.AutoMajorUnit.ToString();
                txtMajor.Enabled = false;
            }
        }//rdoMajorAuto

        /// <summary>
        /// Same pattern as rdoMinorFixed for the major unit.
        /// </summary>
        private void rdoMajorFixed_CheckedChanged(object sender,EventArgs e) {
            if (Suspended) {
                return;
            }

            if (rdoMajorFixed.Checked) {
                currAxis.UseFixedMajorUnit = true;
                currAxis.FixedMajorUnit = currAxis.AutoMajorUnit;
                txtMajor.Enabled = true;
            }
        }//rdoMajorFixed

        /// <summary>
        /// Writes FixedWidth or FixedHeight on every scroll according to the axis orientation,
        /// while the constructor reads Width and Height. Not guarded by Suspended.
        /// </summary>
        private void trkSize_Scroll(object sender,EventArgs e) {
            if (currAxis.AxisOrientation == Orientation.Vertical) {
                currAxis.FixedWidth = trkSize.Value;
            } else if (currAxis.AxisOrientation == Orientation.Horizontal) {
                currAxis.FixedHeight = trkSize.Value;
            }//if
        }//trkSize_Scroll

        /// <summary>
        /// Disables the slider on any change of this button, checked or unchecked;
        /// rdoLabelAreaFixed enables it when that one becomes checked. Only the checked state
        /// clears the fixed width or height flag.
        /// </summary>
        private void rdoLabelAreaAuto_CheckedChanged(object sender,EventArgs e) {
            trkSize.Enabled = false;
            if (rdoLabelAreaAuto.Checked) {
                if (currAxis.AxisOrientation == Orientation.Horizontal) {
                    currAxis.UseFixedHeight = false;
                } else if (currAxis.AxisOrientation == Orientation.Vertical) {
                    currAxis.UseFixedWidth = false;
                }//if
            }
        }//rdoLabelAreaAuto

        private void rdoLabelAreaFixed_CheckedChanged(object sender,EventArgs e) {
            if (rdoLabelAreaFixed.Checked) {
                trkSize.Enabled = true;
                if (currAxis.AxisOrientation == Orientation.Horizontal) {
                    currAxis.UseFixedHeight = true;
                } else if (currAxis.AxisOrientation == Orientation.Vertical) {
                    currAxis.UseFixedWidth = true;
                }//if
            }
        }//rdoLabelAreaFixed

        /// <summary>
        /// Unguarded, so the constructor's assignment of multiLevel.Checked runs this too and
        /// writes the same value back.
        /// </summary>
        private void multiLevel_CheckedChanged(object sender,EventArgs e) {
            currAxis.MultiLevel = this.multiLevel.Checked;
        }

        /// <summary>
        /// Parses on every keystroke with the current culture, matching the ToString calls that
        /// fill the box. Text rejected with FormatException, such as an empty box or a lone minus
        /// sign, is ignored and FixedMaxValue keeps its last value. In logarithmic mode the typed
        /// value becomes a signed exponent: with LogBase 10, 1000 stores 3 and -1000 stores -3.
        /// </summary>
        private void txtMax_TextChanged(object sender,EventArgs e) {

            if (Suspended) {
                return;
            }

            try {
                double val = double.Parse(txtMax.Text);
                if ((!TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.LogarithmicAxises) && (TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.IsLogarithmic)) {
                    if (val < 0) {
                        val = -Math.Log(Math.Abs(val), TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.LogBase);
                    } else {
                        val = Math.Log(val, TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.LogBase);
                    }//if
                }//if
                currAxis.FixedMaxValue = val;

            } catch (System.FormatException exFormat) {
            }
        }//txtMax_TextChanged

        /// <summary>
        /// Same parsing and conversion as txtMax_TextChanged, writing FixedMinValue.
        /// </summary>
        private void txtMin_TextChanged(object sender,EventArgs e) {

            if (Suspended) {
                return;
            }

            try {
                double val = double.Parse(txtMin.Text);
                if ((!TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.LogarithmicAxises) && (TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.IsLogarithmic)) {
                    if (val < 0) {
                        val = -Math.Log(Math.Abs(val), TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.LogBase);
                    } else {
                        val = Math.Log(val, TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.LogBase);
                    }//if
                }
                currAxis.FixedMinValue = val;
            } catch (System.FormatException exFormat) {
            }
        }//txtMin_TextChanged

        /// <summary>
        /// Units are parsed as plain doubles with no logarithmic conversion; unparsable text leaves
        /// FixedMinorUnit unchanged.
        /// </summary>
        private void txtMinor_TextChanged(object sender,EventArgs e) {

            if (Suspended) {
                return;
            }

            try {
                double val = double.Parse(txtMinor.Text);
                currAxis.FixedMinorUnit = val;
            } catch (System.FormatException exFormat) {
            }
        }//txtMinor_TextChanged

        private void txtMajor_TextChanged(object sender,EventArgs e) {

            if (Suspended) {
                return;
            }

            try {
                double val = double.Parse(txtMajor.Text);
                currAxis.FixedMajorUnit = val;
            } catch (System.FormatException exFormat) {
            }
        }//txtMajor_TextChanged        

        /// <summary>
        /// On leaving the box its text is rebuilt from the stored FixedMaxValue, so ignored input
        /// reverts to the last parsed value, and in logarithmic mode the exponent is shown as
        /// LogBase raised to it with the sign outside (exponent -3 with LogBase 10 shows -1000).
        /// </summary>
        private void txtMax_Leave(object sender,EventArgs e) {
            if ((!TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.LogarithmicAxises) && (TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.IsLogarithmic)) {
                double val = (currAxis.FixedMaxValue<0) ? -Math.Pow(TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.LogBase, Math.Abs(currAxis.FixedMaxValue)) : Math.Pow(TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.LogBase,currAxis.FixedMaxValue);
                txtMax.Text = val.ToString();
            } else {
                txtMax.Text = currAxis.FixedMaxValue.ToString();
            }//if
        }//txtMax_Leave

        /// <summary>
        /// Mirror of txtMax_Leave for FixedMinValue.
        /// </summary>
        private void txtMin_Leave(object sender,EventArgs e) {
            if ((!TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.LogarithmicAxises) && (TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.IsLogarithmic)) {
                double val = (currAxis.FixedMinValue < 0) ? -Math.Pow(TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.LogBase, Math.Abs(currAxis.FixedMinValue)) : Math.Pow(TabElements.TabPanel.MainInstance.ActiveTab.ChartConfiguration.LogBase, currAxis.FixedMinValue);
                txtMin.Text = val.ToString();
            } else {
                txtMin.Text = currAxis.FixedMinValue.ToString();
            }//if
            
        }//txtMin_Leave

        /// <summary>
        /// Resets txtMinor to the stored fixed minor unit, dropping any text that failed to parse;
        /// it runs whether or not the fixed option is selected.
        /// </summary>
        private void txtMinor_Leave(object sender,EventArgs e) {
            txtMinor.Text = currAxis.FixedMinorUnit.ToString();
        }//txtMinor_Leave

        /// <summary>
        /// Same reset for the major unit.
        /// </summary>
        private void txtMajor_Leave(object sender,EventArgs e) {
            txtMajor.Text = currAxis.FixedMajorUnit.ToString();
        }//txtMajor_Leave


    }//DataAxisPanel
}//namespace
