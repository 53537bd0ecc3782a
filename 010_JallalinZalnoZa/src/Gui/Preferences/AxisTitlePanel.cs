/*
 * Shows and edits the axis title settings of the chart configuration on the active tab of
 * TabPanel.MainInstance. The constructor copies each axis's show flag, title text and alignment,
 * and the Y title orientation, into the controls, and only then sets initialized. After that, each
 * event handler writes one control's value straight back to ActiveTab.ChartConfiguration, looking
 * up the active tab again on every event. The two checkboxes also enable or disable their axis
 * group box.
 */
namespace Jallalin.ZalnoZa.Gui.Preferences
{
    using Jallalin.ZalnoZa.Gui.Controls;
    using Jallalin.ZalnoZa.Gui.TabElements;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class AxisTitlePanel : OptionsPanel
    {
        /// <summary>
        /// Stays false until the constructor has loaded every control. Setting Checked or Text in
        /// code raises CheckedChanged or TextChanged, and every handler returns early while this is
        /// false, so loading does not write values back to the configuration.
        /// </summary>
        private bool initialized = false;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds the X title text box, its hint label and the three X alignment radios. It is
        /// disabled while the X title is hidden.
        /// </summary>
        private GroupBox grpX;
        private Label label1;
        private RadioButton rdoTitleFarX;
        private RadioButton rdoTitleCenterX;
        private RadioButton rdoTitleNearX;
        private Label lblHeader;
        private CheckBox chkDrawTitleX;
        private CheckBox chkDrawTitleY;
        /// <summary>
        /// Holds the Y title text box, its hint label, the three Y alignment radios, and panel1
        /// with the orientation radios.
        /// </summary>
        private GroupBox grpY;
        private Label label2;
        /// <summary>
        /// Gives the vertical and horizontal radios their own container. They then form a separate
        /// exclusive group, so choosing an orientation does not clear the Y alignment choice.
        /// </summary>
        private Panel panel1;
        private RadioButton rdoTitleHorzY;
        private RadioButton rdoTitleVertY;
        private RadioButton rdoTitleFarY;
        private RadioButton rdoTitleCenterY;
        private RadioButton rdoTitleNearY;
        private PreferenceTextBox txtTitleX;
        private PreferenceTextBox txtTitleY;

        public AxisTitlePanel()
        {
            this.InitializeComponent();

            // The two TextChanged handlers also return while Suspended is true.
            this.Suspended = true;

            this.chkDrawTitleX.Checked = TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.DrawAxisTitle;
            this.chkDrawTitleY.Checked = TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.DrawAxisTitle;
            this.txtTitleX.Text = TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.AxisTitle;
            this.txtTitleY.Text = TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.AxisTitle;

            // Checking one radio in grpX clears the others in the same container, so exactly one
            // of the three X radios stays checked.
            switch (TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.TitleAlignment)
            {
                case StringAlignment.Near:
                    this.rdoTitleNearX.Checked = true;
                    break;
                case StringAlignment.Center:
                    this.rdoTitleCenterX.Checked = true;
                    break;
                case StringAlignment.Far:
                    this.rdoTitleFarX.Checked = true;
                    break;
            }

            // For the Y axis, Near is shown as "Align top" and Far as "Align bottom".
            switch (TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.TitleAlignment)
            {
                case StringAlignment.Near:
                    this.rdoTitleNearY.Checked = true;
                    break;
                case StringAlignment.Center:
                    this.rdoTitleCenterY.Checked = true;
                    break;
                case StringAlignment.Far:
                    this.rdoTitleFarY.Checked = true;
                    break;
            }

            // Only the Y axis has an orientation setting.
            switch (TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.TitleOrientation)
            {
                case Orientation.Horizontal:
                    this.rdoTitleHorzY.Checked = true;
                    break;
                case Orientation.Vertical:
                    this.rdoTitleVertY.Checked = true;
                    break;
            }

            // This is set here because the checkbox handler returned early during loading.
            // Disabling a group box also disables every control inside it.
            if (this.chkDrawTitleX.Checked)
            {
                this.grpX.Enabled = true;
            }
            else
            {
                this.grpX.Enabled = false;
            }

            if (this.chkDrawTitleY.Checked)
            {
                this.grpY.Enabled = true;
            }
            else
            {
                this.grpY.Enabled = false;
            }

            // From this point on, every control change is written through to the configuration.
            this.initialized = true;

            this.Suspended = false;
        }

        /// <summary>
        /// Sets Suspended to true and then back to false. The method itself neither reads the
        /// configuration nor updates any control.
        /// </summary>
        public override void ConfigurationChanged()
        {
            this.Suspended = true;
            this.Suspended = false;
        }

        /// <summary>
        /// Stores the checkbox state in XAxis.DrawAxisTitle. The group box follows the state, so
        /// the X title fields can be edited only while the title is shown.
        /// </summary>
        private void chkDrawTitleX_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.initialized)
            {
                return;
            }

            TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.DrawAxisTitle = this.chkDrawTitleX.Checked;

            if (this.chkDrawTitleX.Checked)
            {
                this.grpX.Enabled = true;
            }
            else
            {
                this.grpX.Enabled = false;
            }
        }

        /// <summary>
        /// Same as the X handler, but works on YAxis.DrawAxisTitle and grpY.
        /// </summary>
        private void chkDrawTitleY_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.initialized)
            {
                return;
            }

            TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.DrawAxisTitle = this.chkDrawTitleY.Checked;

            if (this.chkDrawTitleY.Checked)
            {
                this.grpY.Enabled = true;
            }
            else
            {
                this.grpY.Enabled = false;
            }
        }

        /// <summary>
        /// Writes the title on each keystroke. Unlike the radio and checkbox handlers, it also
        /// skips the write while Suspended is true.
        /// </summary>
        private void txtTitleX_TextChanged(object sender, EventArgs e)
        {
            if (!this.initialized)
            {
                return;
            }

            if (this.Suspended)
            {
                return;
            }

            TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.AxisTitle = this.txtTitleX.Text;
        }

        /// <summary>
        /// Y counterpart of txtTitleX_TextChanged, writing to YAxis.AxisTitle.
        /// </summary>
        private void txtTitleY_TextChanged(object sender, EventArgs e)
        {
            if (!this.initialized)
            {
                return;
            }

            if (this.Suspended)
            {
                return;
            }

            TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.AxisTitle = this.txtTitleY.Text;
        }

        /// <summary>
        /// A radio raises CheckedChanged both when it gains and when it loses the check. The
        /// Checked test lets only the newly selected button write. For example, moving from left to
        /// center fires this handler with Checked false, which does nothing, and the center handler
        /// with Checked true, which stores Center.
        /// </summary>
        private void rdoTitleNearX_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.initialized)
            {
                return;
            }

            if (this.rdoTitleNearX.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.TitleAlignment = StringAlignment.Near;
            }
        }

        /// <summary>
        /// Stores StringAlignment.Center for the X title when this radio becomes checked.
        /// </summary>
        private void rdoTitleCenterX_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.initialized)
            {
                return;
            }

            if (this.rdoTitleCenterX.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.TitleAlignment = StringAlignment.Center;
            }
        }

        /// <summary>
        /// Stores StringAlignment.Far, which the radio labels "Align right".
        /// </summary>
        private void rdoTitleFarX_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.initialized)
            {
                return;
            }

            if (this.rdoTitleFarX.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.TitleAlignment = StringAlignment.Far;
            }
        }

        /// <summary>
        /// Stores StringAlignment.Near, which the radio labels "Align top".
        /// </summary>
        private void rdoTitleNearY_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.initialized)
            {
                return;
            }

            if (this.rdoTitleNearY.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.TitleAlignment = StringAlignment.Near;
            }
        }

        /// <summary>
        /// Stores StringAlignment.Center for the Y title when this radio becomes checked.
        /// </summary>
        private void rdoTitleCenterY_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.initialized)
            {
                return;
            }

            if (this.rdoTitleCenterY.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.TitleAlignment = StringAlignment.Center;
            }
        }

        /// <summary>
        /// Stores StringAlignment.Far, which the radio labels "Align bottom".
        /// </summary>
        private void rdoTitleFarY_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.initialized)
            {
                return;
            }

            if (this.rdoTitleFarY.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.TitleAlignment = StringAlignment.Far;
            }
        }

        /// <summary>
        /// Vertical and horizontal share panel1, so checking one clears the other. Only the button
        /// being checked writes YAxis.TitleOrientation.
        /// </summary>
        private void rdoTitleVertY_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.initialized)
            {
                return;
            }

            if (this.rdoTitleVertY.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.TitleOrientation = Orientation.Vertical;
            }
        }

        /// <summary>
        /// Stores Orientation.Horizontal when this radio becomes checked.
        /// </summary>
        private void rdoTitleHorzY_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.initialized)
            {
                return;
            }

            if (this.rdoTitleHorzY.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.TitleOrientation = Orientation.Horizontal;
            }
        }

        /// <summary>
        /// Writes the Y title again when focus leaves the box, without checking Suspended. Text
        /// typed while TextChanged was skipping writes is still stored at this point.
        /// </summary>
        private void txtTitleY_Leave(object sender, EventArgs e)
        {
            if (!this.initialized)
            {
                return;
            }

            TabPanel.MainInstance.ActiveTab.ChartConfiguration.YAxis.AxisTitle = this.txtTitleY.Text;
        }

        /// <summary>
        /// Writes the X title again when focus leaves the box, regardless of Suspended.
        /// </summary>
        private void txtTitleX_Leave(object sender, EventArgs e)
        {
            if (!this.initialized)
            {
                return;
            }

            TabPanel.MainInstance.ActiveTab.ChartConfiguration.XAxis.AxisTitle = this.txtTitleX.Text;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The contained components are released only on an explicit Dispose, when disposing is
            // true. base.Dispose then releases the control itself.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpX = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.rdoTitleFarX = new System.Windows.Forms.RadioButton();
            this.rdoTitleCenterX = new System.Windows.Forms.RadioButton();
            this.rdoTitleNearX = new System.Windows.Forms.RadioButton();
            this.txtTitleX = new PreferenceTextBox();
            this.lblHeader = new System.Windows.Forms.Label();
            this.chkDrawTitleX = new System.Windows.Forms.CheckBox();
            this.chkDrawTitleY = new System.Windows.Forms.CheckBox();
            this.grpY = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rdoTitleHorzY = new System.Windows.Forms.RadioButton();
            this.rdoTitleVertY = new System.Windows.Forms.RadioButton();
            this.rdoTitleFarY = new System.Windows.Forms.RadioButton();
            this.rdoTitleCenterY = new System.Windows.Forms.RadioButton();
            this.rdoTitleNearY = new System.Windows.Forms.RadioButton();
            this.txtTitleY = new PreferenceTextBox();
            this.grpX.SuspendLayout();
            this.grpY.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpX
            // 
            this.grpX.Controls.Add(this.label1);
            this.grpX.Controls.Add(this.rdoTitleFarX);
            this.grpX.Controls.Add(this.rdoTitleCenterX);
            this.grpX.Controls.Add(this.rdoTitleNearX);
            this.grpX.Controls.Add(this.txtTitleX);
            this.grpX.Location = new System.Drawing.Point(17, 74);
            this.grpX.Name = "grpX";
            this.grpX.Size = new System.Drawing.Size(265, 121);
            this.grpX.TabIndex = 26;
            this.grpX.TabStop = false;
            this.grpX.Text = "Axis title";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(9, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(248, 45);
            this.label1.TabIndex = 7;
            this.label1.Text = "{v} for value item, {u} for units, {m} for calculations \r\nor any combination for " +
    "combined. \r\n({vu},{vm},{vum})";
            // 
            // rdoTitleFarX
            // 
            this.rdoTitleFarX.AutoSize = true;
            this.rdoTitleFarX.Location = new System.Drawing.Point(190, 91);
            this.rdoTitleFarX.Name = "rdoTitleFarX";
            this.rdoTitleFarX.Size = new System.Drawing.Size(71, 17);
            this.rdoTitleFarX.TabIndex = 29;
            this.rdoTitleFarX.TabStop = true;
            this.rdoTitleFarX.Text = "Align right";
            this.rdoTitleFarX.UseVisualStyleBackColor = true;
            this.rdoTitleFarX.CheckedChanged += new System.EventHandler(this.rdoTitleFarX_CheckedChanged);
            // 
            // rdoTitleCenterX
            // 
            this.rdoTitleCenterX.AutoSize = true;
            this.rdoTitleCenterX.Location = new System.Drawing.Point(95, 91);
            this.rdoTitleCenterX.Name = "rdoTitleCenterX";
            this.rdoTitleCenterX.Size = new System.Drawing.Size(81, 17);
            this.rdoTitleCenterX.TabIndex = 28;
            this.rdoTitleCenterX.TabStop = true;
            this.rdoTitleCenterX.Text = "Align center";
            this.rdoTitleCenterX.UseVisualStyleBackColor = true;
            this.rdoTitleCenterX.CheckedChanged += new System.EventHandler(this.rdoTitleCenterX_CheckedChanged);
            // 
            // rdoTitleNearX
            // 
            this.rdoTitleNearX.AutoSize = true;
            this.rdoTitleNearX.Location = new System.Drawing.Point(9, 91);
            this.rdoTitleNearX.Name = "rdoTitleNearX";
            this.rdoTitleNearX.Size = new System.Drawing.Size(65, 17);
            this.rdoTitleNearX.TabIndex = 27;
            this.rdoTitleNearX.TabStop = true;
            this.rdoTitleNearX.Text = "Align left";
            this.rdoTitleNearX.UseVisualStyleBackColor = true;
            this.rdoTitleNearX.CheckedChanged += new System.EventHandler(this.rdoTitleNearX_CheckedChanged);
            // 
            // txtTitleX
            // 
            this.txtTitleX.Location = new System.Drawing.Point(9, 19);
            this.txtTitleX.Name = "txtTitleX";
            this.txtTitleX.Size = new System.Drawing.Size(245, 20);
            this.txtTitleX.TabIndex = 26;
            this.txtTitleX.TextChanged += new System.EventHandler(this.txtTitleX_TextChanged);
            this.txtTitleX.Leave += new System.EventHandler(this.txtTitleX_Leave);
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.Location = new System.Drawing.Point(13, 10);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(75, 20);
            this.lblHeader.TabIndex = 27;
            this.lblHeader.Text = "Axis titles";
            // 
            // chkDrawTitleX
            // 
            this.chkDrawTitleX.AutoSize = true;
            this.chkDrawTitleX.Location = new System.Drawing.Point(17, 51);
            this.chkDrawTitleX.Name = "chkDrawTitleX";
            this.chkDrawTitleX.Size = new System.Drawing.Size(107, 17);
            this.chkDrawTitleX.TabIndex = 28;
            this.chkDrawTitleX.Text = "Show X-axis Title";
            this.chkDrawTitleX.UseVisualStyleBackColor = true;
            this.chkDrawTitleX.CheckedChanged += new System.EventHandler(this.chkDrawTitleX_CheckedChanged);
            // 
            // chkDrawTitleY
            // 
            this.chkDrawTitleY.AutoSize = true;
            this.chkDrawTitleY.Location = new System.Drawing.Point(17, 201);
            this.chkDrawTitleY.Name = "chkDrawTitleY";
            this.chkDrawTitleY.Size = new System.Drawing.Size(107, 17);
            this.chkDrawTitleY.TabIndex = 30;
            this.chkDrawTitleY.Text = "Show Y-axis Title";
            this.chkDrawTitleY.UseVisualStyleBackColor = true;
            this.chkDrawTitleY.CheckedChanged += new System.EventHandler(this.chkDrawTitleY_CheckedChanged);
            // 
            // grpY
            // 
            this.grpY.Controls.Add(this.label2);
            this.grpY.Controls.Add(this.panel1);
            this.grpY.Controls.Add(this.rdoTitleFarY);
            this.grpY.Controls.Add(this.rdoTitleCenterY);
            this.grpY.Controls.Add(this.rdoTitleNearY);
            this.grpY.Controls.Add(this.txtTitleY);
            this.grpY.Location = new System.Drawing.Point(17, 224);
            this.grpY.Name = "grpY";
            this.grpY.Size = new System.Drawing.Size(265, 150);
            this.grpY.TabIndex = 29;
            this.grpY.TabStop = false;
            this.grpY.Text = "Axis title";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(9, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(248, 45);
            this.label2.TabIndex = 30;
            this.label2.Text = "{v} for value item, {u} for units, {m} for calculations \r\nor any combination for " +
    "combined. \r\n({vu},{vm},{vum})";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rdoTitleHorzY);
            this.panel1.Controls.Add(this.rdoTitleVertY);
            this.panel1.Location = new System.Drawing.Point(9, 113);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(247, 23);
            this.panel1.TabIndex = 5;
            // 
            // rdoTitleHorzY
            // 
            this.rdoTitleHorzY.AutoSize = true;
            this.rdoTitleHorzY.Location = new System.Drawing.Point(123, 3);
            this.rdoTitleHorzY.Name = "rdoTitleHorzY";
            this.rdoTitleHorzY.Size = new System.Drawing.Size(91, 17);
            this.rdoTitleHorzY.TabIndex = 31;
            this.rdoTitleHorzY.TabStop = true;
            this.rdoTitleHorzY.Text = "Horizontal title";
            this.rdoTitleHorzY.UseVisualStyleBackColor = true;
            this.rdoTitleHorzY.CheckedChanged += new System.EventHandler(this.rdoTitleHorzY_CheckedChanged);
            // 
            // rdoTitleVertY
            // 
            this.rdoTitleVertY.AutoSize = true;
            this.rdoTitleVertY.Location = new System.Drawing.Point(26, 3);
            this.rdoTitleVertY.Name = "rdoTitleVertY";
            this.rdoTitleVertY.Size = new System.Drawing.Size(79, 17);
            this.rdoTitleVertY.TabIndex = 30;
            this.rdoTitleVertY.TabStop = true;
            this.rdoTitleVertY.Text = "Vertical title";
            this.rdoTitleVertY.UseVisualStyleBackColor = true;
            this.rdoTitleVertY.CheckedChanged += new System.EventHandler(this.rdoTitleVertY_CheckedChanged);
            // 
            // rdoTitleFarY
            // 
            this.rdoTitleFarY.AutoSize = true;
            this.rdoTitleFarY.Location = new System.Drawing.Point(177, 90);
            this.rdoTitleFarY.Name = "rdoTitleFarY";
            this.rdoTitleFarY.Size = new System.Drawing.Size(83, 17);
            this.rdoTitleFarY.TabIndex = 29;
            this.rdoTitleFarY.TabStop = true;
            this.rdoTitleFarY.Text = "Align bottom";
            this.rdoTitleFarY.UseVisualStyleBackColor = true;
            this.rdoTitleFarY.CheckedChanged += new System.EventHandler(this.rdoTitleFarY_CheckedChanged);
            // 
            // rdoTitleCenterY
            // 
            this.rdoTitleCenterY.AutoSize = true;
            this.rdoTitleCenterY.Location = new System.Drawing.Point(86, 90);
            this.rdoTitleCenterY.Name = "rdoTitleCenterY";
            this.rdoTitleCenterY.Size = new System.Drawing.Size(81, 17);
            this.rdoTitleCenterY.TabIndex = 28;
            this.rdoTitleCenterY.TabStop = true;
            this.rdoTitleCenterY.Text = "Align center";
            this.rdoTitleCenterY.UseVisualStyleBackColor = true;
            this.rdoTitleCenterY.CheckedChanged += new System.EventHandler(this.rdoTitleCenterY_CheckedChanged);
            // 
            // rdoTitleNearY
            // 
            this.rdoTitleNearY.AutoSize = true;
            this.rdoTitleNearY.Location = new System.Drawing.Point(9, 90);
            this.rdoTitleNearY.Name = "rdoTitleNearY";
            this.rdoTitleNearY.Size = new System.Drawing.Size(66, 17);
            this.rdoTitleNearY.TabIndex = 27;
            this.rdoTitleNearY.TabStop = true;
            this.rdoTitleNearY.Text = "Align top";
            this.rdoTitleNearY.UseVisualStyleBackColor = true;
            this.rdoTitleNearY.CheckedChanged += new System.EventHandler(this.rdoTitleNearY_CheckedChanged);
            // 
            // txtTitleY
            // 
            this.txtTitleY.Location = new System.Drawing.Point(9, 19);
            this.txtTitleY.Name = "txtTitleY";
            this.txtTitleY.Size = new System.Drawing.Size(245, 20);
            this.txtTitleY.TabIndex = 26;
            this.txtTitleY.TextChanged += new System.EventHandler(this.txtTitleY_TextChanged);
            this.txtTitleY.Leave += new System.EventHandler(this.txtTitleY_Leave);
            // 
            // AxisTitlePanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.chkDrawTitleY);
            this.Controls.Add(this.grpY);
            this.Controls.Add(this.chkDrawTitleX);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.grpX);
            this.Name = "AxisTitlePanel";
            this.Size = new System.Drawing.Size(300, 377);
            this.grpX.ResumeLayout(false);
            this.grpX.PerformLayout();
            this.grpY.ResumeLayout(false);
            this.grpY.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
