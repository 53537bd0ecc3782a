/*
 * A preferences panel that shows the active tab's chart configuration and writes each edit
 * straight back to it: tag checkboxes, background color, export background choice, font family and
 * font size. The constructor copies values from TabPanel.MainInstance.ActiveTab.ChartConfiguration
 * into the controls and sets active last, so handlers fired while loading do not write back. For a
 * TabSlave tab, the background and font groups are disabled, and the font values shown come from
 * the parent tab's configuration. Font size is stored as the trackbar value divided by ten and
 * shown as a percentage.
 */
using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Design.DesignLibraries;
using Jallalin.ZalnoZa.Gui.Preferences.ChartStyleControls;
using Jallalin.ZalnoZa.Gui.Controls;
using Jallalin.ZalnoZa.Gui.TabElements;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Properties;

namespace Jallalin.ZalnoZa.Gui.Preferences
{
    public class ChartGeneral : UserControl
    {
        /// <summary>
        /// False until the constructor has filled the controls. The checkbox, font picker,
        /// reset-font and ValueChanged/KeyUp handlers check it, so loading stored values does not
        /// write them back.
        /// </summary>
        private bool active;
        /// <summary>
        /// Set on MouseDown and cleared on MouseUp. While it is set, ValueChanged skips its write,
        /// so a drag commits FontSize once, on release.
        /// </summary>
        private bool tsMouseDown;

        private Label lblHeader;
        private ChartStyleValueLabels chartStyleValueLabels1;
        private CheckBox drawDateStamp;
        private CheckBox drawCubeVersion;
        private GroupBox groupBox1;
        private CheckBox drawLicenseName;
        private RadioButton useWhiteOnExport;
        private RadioButton useBackgroundOnExport;
        private Label label1;
        private PictureBox backgroundColor;
        private Label label2;
        private GroupBox groupBox2;
        private Button button1;
        private GroupBox gbFont;
        private Label label3;
        private Button btResetFont;
        private Controls.FontPickerComboBox fontPickerComboBox1;
        private TrackBar trackBar1;
        private Label infoFontSize;
        private Label label5;

        private IContainer components;

        public ChartGeneral()
        {
            InitializeComponent();
            drawCubeVersion.Checked = TabPanel.MainInstance.ActiveTab.ChartConfiguration.DrawCubeVersion;
            drawDateStamp.Checked = TabPanel.MainInstance.ActiveTab.ChartConfiguration.DrawDateStamp;
            drawLicenseName.Checked = TabPanel.MainInstance.ActiveTab.ChartConfiguration.DrawLicenseName;

            backgroundColor.BackColor = TabPanel.MainInstance.ActiveTab.ChartConfiguration.BackgroundColor;
            // The two radio buttons share a group box, so checking one unchecks the other. Their
            // handlers do not check active, so this line already writes the same
            // UseBackgroundColorOnExport value back.
            if (TabPanel.MainInstance.ActiveTab.ChartConfiguration.UseBackgroundColorOnExport)
                useBackgroundOnExport.Checked = true;
            else
                useWhiteOnExport.Checked = true;
            // A TabSlave only displays its parent's font settings here; the disabled groups keep
            // them from being edited through this tab.
            if (TabPanel.MainInstance.ActiveTab is TabSlave) {
                groupBox2.Enabled = false;
                gbFont.Enabled = false;
                fontPickerComboBox1.SetDefaultFontFamily(((TabSlave)TabPanel.MainInstance.ActiveTab).Parent.ChartConfiguration.FontName);
                // FontSize 1.2 gives trackbar value 12 and the label "120%". The trackbar accepts
                // 5 to 20, so a stored FontSize must lie between 0.5 and 2.0 or the Value setter
                // throws.
                trackBar1.Value = (int)(((TabSlave)TabPanel.MainInstance.ActiveTab).Parent.ChartConfiguration.FontSize * 10);
                infoFontSize.Text = (trackBar1.Value*10).ToString() + "%";
            }
            else  {
                fontPickerComboBox1.SetDefaultFontFamily(TabPanel.MainInstance.ActiveTab.ChartConfiguration.FontName);
                trackBar1.Value = (int)(TabPanel.MainInstance.ActiveTab.ChartConfiguration.FontSize * 10);
                infoFontSize.Text = (trackBar1.Value * 10).ToString() + "%";
            }
            
            // Must stay after all control assignments above, or their change events would write
            // into the configuration during loading.
            active = true;
        }

        private void drawCubeVersion_CheckedChanged(object sender, EventArgs e)
        {
            if (active)
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.DrawCubeVersion = drawCubeVersion.Checked;
        }

        private void drawDateStamp_CheckedChanged(object sender, EventArgs e)
        {
            if (active)
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.DrawDateStamp = drawDateStamp.Checked;
        }

        private void drawLicenseName_CheckedChanged(object sender, EventArgs e)
        {
            if (active)
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.DrawLicenseName = drawLicenseName.Checked;
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The swatch and configuration change only on OK; cancelling leaves both as they were.
        /// </summary>
        private void backgroundColor_Click(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            if (cd.ShowDialog(this) == DialogResult.OK) {
                backgroundColor.BackColor = cd.Color;

                TabPanel.MainInstance.ActiveTab.ChartConfiguration.BackgroundColor = cd.Color;
            }
        }

        private void useWhiteOnExport_CheckedChanged(object sender, EventArgs e)
        {
            if (useWhiteOnExport.Checked)
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.UseBackgroundColorOnExport = false;
        }

        private void useBackgroundOnExport_CheckedChanged(object sender, EventArgs e)
        {
            if (useBackgroundOnExport.Checked)
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.UseBackgroundColorOnExport = true;
        }

        /// <summary>
        /// Restores the application's default chart background color to both the swatch and the
        /// active configuration.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Color resetColor = Properties.Chart.Default.BackgroundColor;
            backgroundColor.BackColor = resetColor;
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.BackgroundColor = resetColor;
        }

        private void btResetFont_Click(object sender, EventArgs e)
        {
            if (active) {
                // The font name comes from the loaded chart design, while the size goes back to
                // 1.0, shown as 100%.
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.FontName = ChartViewDesign.LoadDesign().FontName;
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.FontSize = 1f;
                fontPickerComboBox1.SetDefaultFontFamily(TabPanel.MainInstance.ActiveTab.ChartConfiguration.FontName);
                // Setting Value to 10 also raises ValueChanged, which writes FontSize 1.0 again
                // when no mouse button is down.
                trackBar1.Value = 10;
                infoFontSize.Text = (trackBar1.Value * 10).ToString() + "%";
            }
        }

        private void fontPickerComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (active) {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.FontName = fontPickerComboBox1.SelectedFontFamily.Name;
            }
        }

        /// <summary>
        /// Commits the drag result once: a value of 7 stores FontSize 0.7 and shows "70%".
        /// </summary>
        private void trackBar1_MouseUp(object sender, MouseEventArgs e)
        {
            if (tsMouseDown) {
                tsMouseDown = false;
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.FontSize = trackBar1.Value / 10f;
                infoFontSize.Text = (trackBar1.Value * 10).ToString() + "%";
            }
        }

        private void trackBar1_MouseDown(object sender, MouseEventArgs e)
        {
            tsMouseDown = true;
        }

        /// <summary>
        /// Commits changes that arrive without a mouse press, such as the mouse wheel.
        /// </summary>
        private void trackBar1_ValueChanged(object sender, EventArgs e)
        {
            // Skipped while the mouse is held, so intermediate drag positions neither change the
            // configuration nor the label.
            if (active && !tsMouseDown) {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.FontSize = trackBar1.Value / 10f;
                infoFontSize.Text = (trackBar1.Value * 10).ToString() + "%";
            }
        }

        private void trackBar1_KeyUp(object sender, KeyEventArgs e)
        {
            // Keyboard moves have usually committed already through ValueChanged; this writes the
            // same value again on key release.
            if (active) {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.FontSize = trackBar1.Value / 10f;
                infoFontSize.Text = (trackBar1.Value * 10).ToString() + "%";
            }
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }


        /// <summary>
        /// Builds the controls and wires their event handlers. It must run before the constructor
        /// reads or sets any control. The trackbar runs from 5 to 20, starting at 10. The export
        /// color label and its two radio buttons are created hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblHeader = new System.Windows.Forms.Label();
            this.drawDateStamp = new System.Windows.Forms.CheckBox();
            this.drawCubeVersion = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.drawLicenseName = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.backgroundColor = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.useBackgroundOnExport = new System.Windows.Forms.RadioButton();
            this.useWhiteOnExport = new System.Windows.Forms.RadioButton();
            this.gbFont = new System.Windows.Forms.GroupBox();
            this.infoFontSize = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.btResetFont = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.fontPickerComboBox1 = new Jallalin.ZalnoZa.Gui.Controls.FontPickerComboBox();
            this.chartStyleValueLabels1 = new Jallalin.ZalnoZa.Gui.Preferences.ChartStyleControls.ChartStyleValueLabels();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundColor)).BeginInit();
            this.gbFont.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.Location = new System.Drawing.Point(13, 10);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(49, 20);
            this.lblHeader.TabIndex = 28;
            this.lblHeader.Text = "Other";
            // 
            // drawDateStamp
            // 
            this.drawDateStamp.AutoSize = true;
            this.drawDateStamp.Location = new System.Drawing.Point(6, 45);
            this.drawDateStamp.Name = "drawDateStamp";
            this.drawDateStamp.Size = new System.Drawing.Size(108, 17);
            this.drawDateStamp.TabIndex = 32;
            this.drawDateStamp.Text = "Show date stamp";
            this.drawDateStamp.UseVisualStyleBackColor = true;
            this.drawDateStamp.CheckedChanged += new System.EventHandler(this.drawDateStamp_CheckedChanged);
            // 
            // drawCubeVersion
            // 
            this.drawCubeVersion.AutoSize = true;
            this.drawCubeVersion.Location = new System.Drawing.Point(6, 22);
            this.drawCubeVersion.Name = "drawCubeVersion";
            this.drawCubeVersion.Size = new System.Drawing.Size(117, 17);
            this.drawCubeVersion.TabIndex = 31;
            this.drawCubeVersion.Text = "Show cube version";
            this.drawCubeVersion.UseVisualStyleBackColor = true;
            this.drawCubeVersion.CheckedChanged += new System.EventHandler(this.drawCubeVersion_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.drawLicenseName);
            this.groupBox1.Controls.Add(this.drawCubeVersion);
            this.groupBox1.Controls.Add(this.drawDateStamp);
            this.groupBox1.Location = new System.Drawing.Point(17, 33);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(269, 94);
            this.groupBox1.TabIndex = 33;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Tags";
            // 
            // drawLicenseName
            // 
            this.drawLicenseName.AutoSize = true;
            this.drawLicenseName.Location = new System.Drawing.Point(6, 68);
            this.drawLicenseName.Name = "drawLicenseName";
            this.drawLicenseName.Size = new System.Drawing.Size(105, 17);
            this.drawLicenseName.TabIndex = 33;
            this.drawLicenseName.Text = "Show user name";
            this.drawLicenseName.UseVisualStyleBackColor = true;
            this.drawLicenseName.CheckedChanged += new System.EventHandler(this.drawLicenseName_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.button1);
            this.groupBox2.Controls.Add(this.backgroundColor);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.useBackgroundOnExport);
            this.groupBox2.Controls.Add(this.useWhiteOnExport);
            this.groupBox2.Location = new System.Drawing.Point(19, 432);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(269, 74);
            this.groupBox2.TabIndex = 34;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Background";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(163, 25);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(87, 23);
            this.button1.TabIndex = 5;
            this.button1.Text = "reset to default";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // backgroundColor
            // 
            this.backgroundColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.backgroundColor.Location = new System.Drawing.Point(119, 24);
            this.backgroundColor.Name = "backgroundColor";
            this.backgroundColor.Size = new System.Drawing.Size(24, 24);
            this.backgroundColor.TabIndex = 4;
            this.backgroundColor.TabStop = false;
            this.backgroundColor.Click += new System.EventHandler(this.backgroundColor_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(94, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Background color:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 68);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Export color:";
            this.label1.Visible = false;
            // 
            // useBackgroundOnExport
            // 
            this.useBackgroundOnExport.AutoSize = true;
            this.useBackgroundOnExport.Location = new System.Drawing.Point(141, 66);
            this.useBackgroundOnExport.Name = "useBackgroundOnExport";
            this.useBackgroundOnExport.Size = new System.Drawing.Size(83, 17);
            this.useBackgroundOnExport.TabIndex = 1;
            this.useBackgroundOnExport.TabStop = true;
            this.useBackgroundOnExport.Text = "Background";
            this.useBackgroundOnExport.UseVisualStyleBackColor = true;
            this.useBackgroundOnExport.Visible = false;
            this.useBackgroundOnExport.CheckedChanged += new System.EventHandler(this.useBackgroundOnExport_CheckedChanged);
            // 
            // useWhiteOnExport
            // 
            this.useWhiteOnExport.AutoSize = true;
            this.useWhiteOnExport.Location = new System.Drawing.Point(82, 66);
            this.useWhiteOnExport.Name = "useWhiteOnExport";
            this.useWhiteOnExport.Size = new System.Drawing.Size(53, 17);
            this.useWhiteOnExport.TabIndex = 0;
            this.useWhiteOnExport.TabStop = true;
            this.useWhiteOnExport.Text = "White";
            this.useWhiteOnExport.UseVisualStyleBackColor = true;
            this.useWhiteOnExport.Visible = false;
            this.useWhiteOnExport.CheckedChanged += new System.EventHandler(this.useWhiteOnExport_CheckedChanged);
            // 
            // gbFont
            // 
            this.gbFont.Controls.Add(this.infoFontSize);
            this.gbFont.Controls.Add(this.label5);
            this.gbFont.Controls.Add(this.trackBar1);
            this.gbFont.Controls.Add(this.fontPickerComboBox1);
            this.gbFont.Controls.Add(this.btResetFont);
            this.gbFont.Controls.Add(this.label3);
            this.gbFont.Location = new System.Drawing.Point(17, 133);
            this.gbFont.Name = "gbFont";
            this.gbFont.Size = new System.Drawing.Size(269, 123);
            this.gbFont.TabIndex = 35;
            this.gbFont.TabStop = false;
            this.gbFont.Text = "Font";
            // 
            // infoFontSize
            // 
            this.infoFontSize.AutoSize = true;
            this.infoFontSize.Location = new System.Drawing.Point(185, 62);
            this.infoFontSize.Name = "infoFontSize";
            this.infoFontSize.Size = new System.Drawing.Size(33, 13);
            this.infoFontSize.TabIndex = 36;
            this.infoFontSize.Text = "100%";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 62);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(27, 13);
            this.label5.TabIndex = 37;
            this.label5.Text = "Size";
            // 
            // trackBar1
            // 
            this.trackBar1.AutoSize = false;
            this.trackBar1.Location = new System.Drawing.Point(58, 51);
            this.trackBar1.Maximum = 20;
            this.trackBar1.Minimum = 5;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(121, 31);
            this.trackBar1.TabIndex = 36;
            this.trackBar1.Value = 10;
            this.trackBar1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.trackBar1_KeyUp);
            this.trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
            this.trackBar1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trackBar1_MouseDown);
            this.trackBar1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trackBar1_MouseUp);
            // 
            // btResetFont
            // 
            this.btResetFont.Location = new System.Drawing.Point(58, 88);
            this.btResetFont.Name = "btResetFont";
            this.btResetFont.Size = new System.Drawing.Size(110, 23);
            this.btResetFont.TabIndex = 52;
            this.btResetFont.Text = "Reset to default";
            this.btResetFont.UseVisualStyleBackColor = true;
            this.btResetFont.Click += new System.EventHandler(this.btResetFont_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 27);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(31, 13);
            this.label3.TabIndex = 49;
            this.label3.Text = "Font:";
            // 
            // fontPickerComboBox1
            // 
            this.fontPickerComboBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.fontPickerComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fontPickerComboBox1.FormattingEnabled = true;
            this.fontPickerComboBox1.Location = new System.Drawing.Point(58, 24);
            this.fontPickerComboBox1.Name = "fontPickerComboBox1";
            this.fontPickerComboBox1.Size = new System.Drawing.Size(121, 21);
            this.fontPickerComboBox1.TabIndex = 53;
            this.fontPickerComboBox1.SelectedIndexChanged += new System.EventHandler(this.fontPickerComboBox1_SelectedIndexChanged);
            // 
            // chartStyleValueLabels1
            // 
            this.chartStyleValueLabels1.Location = new System.Drawing.Point(17, 262);
            this.chartStyleValueLabels1.Name = "chartStyleValueLabels1";
            this.chartStyleValueLabels1.Size = new System.Drawing.Size(271, 164);
            this.chartStyleValueLabels1.TabIndex = 29;
            // 
            // ChartGeneral
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.gbFont);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.chartStyleValueLabels1);
            this.Controls.Add(this.lblHeader);
            this.Name = "ChartGeneral";
            this.Size = new System.Drawing.Size(309, 521);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundColor)).EndInit();
            this.gbFont.ResumeLayout(false);
            this.gbFont.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
