/*
 * Preferences panel for the X and Y axis gridlines of the active tab's chart: whether to draw
 * them, and whether the grid unit is automatic or a fixed number. The constructor copies the
 * ChartConfiguration values into the controls, and each control's handler writes its change
 * straight back to the active tab's axis settings. Clearing a Draw gridlines box disables that
 * axis's unit panel, and the unit text box is enabled only while Fixed is chosen. Unit text is
 * parsed on every change; when focus leaves the box, the text is replaced by the stored fixed
 * unit, so unparsable input reverts.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Gui.Controls;
using Jallalin.ZalnoZa.Gui.Preferences;
using Jallalin.ZalnoZa.Controls.TabElements;

namespace Jallalin.ZalnoZa.Controls.Preferences {
    public class GridPanel :  OptionsPanel {
        /// <summary>
        /// Stays false until the constructor ends, so the unit TextChanged handlers ignore the text
        /// set while loading.
        /// </summary>
        bool initialized;
        private IContainer components;
        private Label lblHeader;
        private GroupBox groupBox1;
        private CheckBox chkDrawX;
        private Label label1;
        private RadioButton rdoFixedX;
        private RadioButton rdoAutoX;
        private GroupBox groupBox2;
        private Label label2;
        private RadioButton rdoFixedY;
        private RadioButton rdoAutoY;
        private CheckBox chkDrawY;
        private Panel pnlX;
        private Panel pnlY;
        private PreferenceTextBox txtUnitX;
        private PreferenceTextBox txtUnitY;
        
        public GridPanel() {
            this.InitializeComponent();
            Suspended = true;
            // Setting Checked here raises the CheckedChanged handlers, which write the same values
            // back and set the enabled state of the panels and text boxes.
            this.chkDrawX.Checked = TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.DrawGridLines;
            this.chkDrawY.Checked = TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.DrawGridLines;
            // Shows GridUnit first; for an axis in fixed mode, the Fixed button's handler below
            // replaces this with FixedGridUnit.
            this.txtUnitX.Text = TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.GridUnit.ToString();
            this.txtUnitY.Text = TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.GridUnit.ToString();
            if (TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.UseFixedGridUnit)
                this.rdoFixedX.Checked = true;
            else
                this.rdoAutoX.Checked = true;
            if (TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.UseFixedGridUnit)
                this.rdoFixedY.Checked = true;
            else
                this.rdoAutoY.Checked = true;
            // Sets the panels' enabled state explicitly, because a checkbox left unchecked raises
            // no CheckedChanged and its panel would stay enabled.
            if (this.chkDrawY.Checked)
                this.pnlY.Enabled = true;
            else
                this.pnlY.Enabled = false;
            if (this.chkDrawX.Checked)
                this.pnlX.Enabled = true;
            else
                this.pnlX.Enabled = false;
            Suspended = false;
            this.initialized = true;
        }
        
        /// <summary>
        /// Only sets and then clears Suspended; the controls keep the values loaded in the
        /// constructor.
        /// </summary>
        public override void ConfigurationChanged() {
            Suspended = true;
            Suspended = false;
        }
        
        /// <summary>
        /// Disabling pnlX also disables its radio buttons and unit box, while their stored settings
        /// stay as they are.
        /// </summary>
        void chkDrawX_CheckedChanged(object sender, System.EventArgs e) {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.DrawGridLines = this.chkDrawX.Checked;
            if (this.chkDrawX.Checked)
                this.pnlX.Enabled = true;
            else
                this.pnlX.Enabled = false;
        }
        
        void chkDrawY_CheckedChanged(object sender, System.EventArgs e) {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.DrawGridLines = this.chkDrawY.Checked;
            if (this.chkDrawY.Checked)
                this.pnlY.Enabled = true;
            else
                this.pnlY.Enabled = false;
        }
        /// <summary>
        /// Acts only for the button that became checked; the handler of the button being unchecked
        /// also runs, but its Checked test fails.
        /// </summary>
        void rdoAutoX_CheckedChanged(object sender, EventArgs e) {
            if (this.rdoAutoX.Checked) {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.UseFixedGridUnit = false;
                this.txtUnitX.Enabled = false;
            }
        }
        
        void rdoFixedX_CheckedChanged(object sender, EventArgs e) {
            if (this.rdoFixedX.Checked) {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.UseFixedGridUnit = true;
                // Loads the stored fixed unit into the box before enabling it, so the box shows
                // the value in use rather than GridUnit or earlier unparsed text.
                this.txtUnitX_Leave(sender, new EventArgs());
                this.txtUnitX.Enabled = true;
            }
        }
        
        void rdoAutoY_CheckedChanged(object sender, EventArgs e) {
            if (this.rdoAutoY.Checked) {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.UseFixedGridUnit = false;
                this.txtUnitY.Enabled = false;
            }
        }
        
        void rdoFixedY_CheckedChanged(object sender, EventArgs e) {
            if (this.rdoFixedY.Checked) {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.UseFixedGridUnit = true;
                this.txtUnitY_Leave(sender, new EventArgs());
                this.txtUnitY.Enabled = true;
            }
        }
        
        /// <summary>
        /// Rewrites the box from the stored value when focus leaves, so unparsable text such as
        /// "abc" reverts to the last accepted number; this also raises TextChanged, which parses
        /// that same value again.
        /// </summary>
        void txtUnitX_Leave(object sender, EventArgs e) {
            this.txtUnitX.Text = TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.FixedGridUnit.ToString();
        }
        
        void txtUnitY_Leave(object sender, EventArgs e) {
            this.txtUnitY.Text = TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.FixedGridUnit.ToString();
        }
        
        /// <summary>
        /// Parses under the current culture; with a period as the decimal sign, "2.5" stores 2.5,
        /// while empty or unparsable text throws FormatException, which is caught so the stored
        /// unit keeps its last value.
        /// </summary>
        void txtUnitX_TextChanged(object sender, EventArgs e) {
            if (!this.initialized)
                return;
            if (this.Suspended)
                return;
            try {
                double d = Double.Parse(this.txtUnitX.Text);
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.FixedGridUnit = d;
            } catch (FormatException) { }
        }
        
        /// <summary>
        /// Works the same way as the X handler, but for the Y axis's fixed unit.
        /// </summary>
        void txtUnitY_TextChanged(object sender, EventArgs e) {
            if (!this.initialized)
                return;
            if (this.Suspended)
                return;
            try {
                double d = Double.Parse(this.txtUnitY.Text);
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.FixedGridUnit = d;
            } catch (FormatException) { }
        }
        
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (this.components != null) {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
        
        /// <summary>
        /// Each axis has a group box whose inner panel holds the Auto and Fixed buttons and the
        /// unit box; all event handlers are wired here.
        /// </summary>
        private void InitializeComponent() {
            this.lblHeader = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pnlX = new System.Windows.Forms.Panel();
            this.txtUnitX = new Jallalin.ZalnoZa.Gui.Controls.PreferenceTextBox();
            this.rdoAutoX = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.rdoFixedX = new System.Windows.Forms.RadioButton();
            this.chkDrawX = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.pnlY = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.txtUnitY = new Jallalin.ZalnoZa.Gui.Controls.PreferenceTextBox();
            this.rdoAutoY = new System.Windows.Forms.RadioButton();
            this.rdoFixedY = new System.Windows.Forms.RadioButton();
            this.chkDrawY = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.pnlX.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.pnlY.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.Location = new System.Drawing.Point(13, 10);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(71, 20);
            this.lblHeader.TabIndex = 5;
            this.lblHeader.Text = "Gridlines";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pnlX);
            this.groupBox1.Controls.Add(this.chkDrawX);
            this.groupBox1.Location = new System.Drawing.Point(17, 55);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(263, 108);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "X Axis";
            // 
            // pnlX
            // 
            this.pnlX.Controls.Add(this.txtUnitX);
            this.pnlX.Controls.Add(this.rdoAutoX);
            this.pnlX.Controls.Add(this.label1);
            this.pnlX.Controls.Add(this.rdoFixedX);
            this.pnlX.Location = new System.Drawing.Point(6, 48);
            this.pnlX.Name = "pnlX";
            this.pnlX.Size = new System.Drawing.Size(251, 54);
            this.pnlX.TabIndex = 5;
            // 
            // txtUnitX
            // 
            this.txtUnitX.Location = new System.Drawing.Point(119, 24);
            this.txtUnitX.Name = "txtUnitX";
            this.txtUnitX.Size = new System.Drawing.Size(124, 20);
            this.txtUnitX.TabIndex = 4;
            this.txtUnitX.TextChanged += new System.EventHandler(this.txtUnitX_TextChanged);
            this.txtUnitX.Leave += new System.EventHandler(this.txtUnitX_Leave);
            // 
            // rdoAutoX
            // 
            this.rdoAutoX.AutoSize = true;
            this.rdoAutoX.Location = new System.Drawing.Point(7, 25);
            this.rdoAutoX.Name = "rdoAutoX";
            this.rdoAutoX.Size = new System.Drawing.Size(47, 17);
            this.rdoAutoX.TabIndex = 2;
            this.rdoAutoX.TabStop = true;
            this.rdoAutoX.Text = "Auto";
            this.rdoAutoX.UseVisualStyleBackColor = true;
            this.rdoAutoX.CheckedChanged += new System.EventHandler(this.rdoAutoX_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(26, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Unit";
            // 
            // rdoFixedX
            // 
            this.rdoFixedX.AutoSize = true;
            this.rdoFixedX.Location = new System.Drawing.Point(60, 25);
            this.rdoFixedX.Name = "rdoFixedX";
            this.rdoFixedX.Size = new System.Drawing.Size(50, 17);
            this.rdoFixedX.TabIndex = 3;
            this.rdoFixedX.TabStop = true;
            this.rdoFixedX.Text = "Fixed";
            this.rdoFixedX.UseVisualStyleBackColor = true;
            this.rdoFixedX.CheckedChanged += new System.EventHandler(this.rdoFixedX_CheckedChanged);
            // 
            // chkDrawX
            // 
            this.chkDrawX.AutoSize = true;
            this.chkDrawX.Location = new System.Drawing.Point(13, 25);
            this.chkDrawX.Name = "chkDrawX";
            this.chkDrawX.Size = new System.Drawing.Size(92, 17);
            this.chkDrawX.TabIndex = 1;
            this.chkDrawX.Text = "Draw gridlines";
            this.chkDrawX.UseVisualStyleBackColor = true;
            this.chkDrawX.CheckedChanged += new System.EventHandler(this.chkDrawX_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.pnlY);
            this.groupBox2.Controls.Add(this.chkDrawY);
            this.groupBox2.Location = new System.Drawing.Point(17, 180);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(263, 108);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Y Axis";
            // 
            // pnlY
            // 
            this.pnlY.Controls.Add(this.label2);
            this.pnlY.Controls.Add(this.txtUnitY);
            this.pnlY.Controls.Add(this.rdoAutoY);
            this.pnlY.Controls.Add(this.rdoFixedY);
            this.pnlY.Location = new System.Drawing.Point(6, 53);
            this.pnlY.Name = "pnlY";
            this.pnlY.Size = new System.Drawing.Size(251, 49);
            this.pnlY.TabIndex = 9;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(26, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Unit";
            // 
            // txtUnitY
            // 
            this.txtUnitY.Location = new System.Drawing.Point(119, 23);
            this.txtUnitY.Name = "txtUnitY";
            this.txtUnitY.Size = new System.Drawing.Size(124, 20);
            this.txtUnitY.TabIndex = 8;
            this.txtUnitY.TextChanged += new System.EventHandler(this.txtUnitY_TextChanged);
            this.txtUnitY.Leave += new System.EventHandler(this.txtUnitY_Leave);
            // 
            // rdoAutoY
            // 
            this.rdoAutoY.AutoSize = true;
            this.rdoAutoY.Location = new System.Drawing.Point(7, 24);
            this.rdoAutoY.Name = "rdoAutoY";
            this.rdoAutoY.Size = new System.Drawing.Size(47, 17);
            this.rdoAutoY.TabIndex = 6;
            this.rdoAutoY.TabStop = true;
            this.rdoAutoY.Text = "Auto";
            this.rdoAutoY.UseVisualStyleBackColor = true;
            this.rdoAutoY.CheckedChanged += new System.EventHandler(this.rdoAutoY_CheckedChanged);
            // 
            // rdoFixedY
            // 
            this.rdoFixedY.AutoSize = true;
            this.rdoFixedY.Location = new System.Drawing.Point(60, 24);
            this.rdoFixedY.Name = "rdoFixedY";
            this.rdoFixedY.Size = new System.Drawing.Size(50, 17);
            this.rdoFixedY.TabIndex = 7;
            this.rdoFixedY.TabStop = true;
            this.rdoFixedY.Text = "Fixed";
            this.rdoFixedY.UseVisualStyleBackColor = true;
            this.rdoFixedY.CheckedChanged += new System.EventHandler(this.rdoFixedY_CheckedChanged);
            // 
            // chkDrawY
            // 
            this.chkDrawY.AutoSize = true;
            this.chkDrawY.Location = new System.Drawing.Point(13, 25);
            this.chkDrawY.Name = "chkDrawY";
            this.chkDrawY.Size = new System.Drawing.Size(92, 17);
            this.chkDrawY.TabIndex = 5;
            this.chkDrawY.Text = "Draw gridlines";
            this.chkDrawY.UseVisualStyleBackColor = true;
            this.chkDrawY.CheckedChanged += new System.EventHandler(this.chkDrawY_CheckedChanged);
            // 
            // GridPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblHeader);
            this.Name = "GridPanel";
            this.Size = new System.Drawing.Size(302, 310);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.pnlX.ResumeLayout(false);
            this.pnlX.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.pnlY.ResumeLayout(false);
            this.pnlY.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
