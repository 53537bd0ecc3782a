/*
 * Edits the chart title settings of the active tab's configuration: whether the title is drawn,
 * its text and its alignment. The constructor copies DrawTitle, Title and TitleAlignment into the
 * controls, and each control's handler then writes user changes back. The initialized flag stays
 * false while the controls are loaded, so the handlers do not write those values straight back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Gui.Controls;
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.Preferences
{
    public class TitlePanel : OptionsPanel
    {
        /// <summary>
        /// Set only at the end of the constructor; every handler returns early until then.
        /// </summary>
        private bool initialized;
        private System.ComponentModel.IContainer components;

        private Label lblHeader;
        private PreferenceTextBox txtTitle;
        private CheckBox chkDraw;
        private GroupBox grpAlign;
        private RadioButton rdoRight;
        private RadioButton rdoLeft;
        private RadioButton rdoCenter;
        private Label label1;
        private Label label2;
        public TitlePanel()
        {
            InitializeComponent();
            Suspended = true;
            chkDraw.Checked = TabPanel.MainInstance.ActiveTab.ChartConfiguration.DrawTitle;
            txtTitle.Text = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Title;
            // Title text and alignment can only be edited while the title is drawn.
            // chkDraw_CheckedChanged keeps the same rule afterwards.
            if (chkDraw.Checked)
            {
                grpAlign.Enabled = true;
                txtTitle.Enabled = true;
            }
            else
            {
                grpAlign.Enabled = false;
                txtTitle.Enabled = false;
            }
            // An alignment outside these three values leaves no alignment option checked.
            switch (TabPanel.MainInstance.ActiveTab.ChartConfiguration.TitleAlignment)
            {
                case StringAlignment.Near:
                    rdoLeft.Checked = true;
                    break;
                case StringAlignment.Center:
                    rdoCenter.Checked = true;
                    break;
                case StringAlignment.Far:
                    rdoRight.Checked = true;
                    break;
            }
            initialized = true;
            Suspended = false;
        }


        public override void ConfigurationChanged()
        {
            base.ConfigurationChanged();
            this.Suspended = true;
            this.Suspended = false;
        }


        private void chkDraw_CheckedChanged(object sender, EventArgs e)
        {
            if (!initialized)
                return;
            // Written before the controls are enabled or disabled, so the configuration follows
            // the check box at once.
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.DrawTitle = chkDraw.Checked;
            if (chkDraw.Checked)
            {
                grpAlign.Enabled = true;
                txtTitle.Enabled = true;
            }
            else
            {
                grpAlign.Enabled = false;
                txtTitle.Enabled = false;
            }
        }

        /// <summary>
        /// CheckedChanged fires on both the option being cleared and the one being set. Each radio
        /// handler writes only when its own option is checked, so one click gives one write.
        /// </summary>
        private void rdoLeft_CheckedChanged(object sender, EventArgs e)
        {
            if (!initialized)
                return;
            if (rdoLeft.Checked)
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.TitleAlignment = StringAlignment.Near;
        }

        private void rdoCenter_CheckedChanged(object sender, EventArgs e)
        {
            if (!initialized)
                return;
            if (rdoCenter.Checked)
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.TitleAlignment = StringAlignment.Center;
        }

        private void rdoRight_CheckedChanged(object sender, EventArgs e)
        {
            if (!initialized)
                return;
            if (rdoRight.Checked)
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.TitleAlignment = StringAlignment.Far;
        }

        private void txtTitle_TextChanged(object sender, EventArgs e)
        {
            if (!initialized)
                return;
            if (Suspended)
                return;
            // Writes on every text change, so each keystroke updates the configuration.
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Title = txtTitle.Text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.lblHeader = new System.Windows.Forms.Label();
            this.txtTitle = new Jallalin.ZalnoZa.Gui.Controls.PreferenceTextBox();
            this.chkDraw = new System.Windows.Forms.CheckBox();
            this.grpAlign = new System.Windows.Forms.GroupBox();
            this.rdoRight = new System.Windows.Forms.RadioButton();
            this.rdoLeft = new System.Windows.Forms.RadioButton();
            this.rdoCenter = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.grpAlign.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.Location = new System.Drawing.Point(13, 10);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(38, 20);
            this.lblHeader.TabIndex = 5;
            this.lblHeader.Text = "Title";
            // 
            // txtTitle
            // 
            this.txtTitle.Location = new System.Drawing.Point(17, 134);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(258, 20);
            this.txtTitle.TabIndex = 2;
            this.txtTitle.TextChanged += new System.EventHandler(this.txtTitle_TextChanged);
            // 
            // chkDraw
            // 
            this.chkDraw.AutoSize = true;
            this.chkDraw.Location = new System.Drawing.Point(20, 43);
            this.chkDraw.Name = "chkDraw";
            this.chkDraw.Size = new System.Drawing.Size(76, 17);
            this.chkDraw.TabIndex = 1;
            this.chkDraw.Text = "Show Title";
            this.chkDraw.UseVisualStyleBackColor = true;
            this.chkDraw.CheckedChanged += new System.EventHandler(this.chkDraw_CheckedChanged);
            // 
            // grpAlign
            // 
            this.grpAlign.Controls.Add(this.rdoRight);
            this.grpAlign.Controls.Add(this.rdoLeft);
            this.grpAlign.Controls.Add(this.rdoCenter);
            this.grpAlign.Location = new System.Drawing.Point(17, 214);
            this.grpAlign.Name = "grpAlign";
            this.grpAlign.Size = new System.Drawing.Size(258, 81);
            this.grpAlign.TabIndex = 8;
            this.grpAlign.TabStop = false;
            this.grpAlign.Text = "Alignment";
            // 
            // rdoRight
            // 
            this.rdoRight.AutoSize = true;
            this.rdoRight.Location = new System.Drawing.Point(165, 20);
            this.rdoRight.Name = "rdoRight";
            this.rdoRight.Size = new System.Drawing.Size(50, 17);
            this.rdoRight.TabIndex = 5;
            this.rdoRight.TabStop = true;
            this.rdoRight.Text = "Right";
            this.rdoRight.UseVisualStyleBackColor = true;
            this.rdoRight.CheckedChanged += new System.EventHandler(this.rdoRight_CheckedChanged);
            // 
            // rdoLeft
            // 
            this.rdoLeft.AutoSize = true;
            this.rdoLeft.Location = new System.Drawing.Point(21, 20);
            this.rdoLeft.Name = "rdoLeft";
            this.rdoLeft.Size = new System.Drawing.Size(43, 17);
            this.rdoLeft.TabIndex = 3;
            this.rdoLeft.TabStop = true;
            this.rdoLeft.Text = "Left";
            this.rdoLeft.UseVisualStyleBackColor = true;
            this.rdoLeft.CheckedChanged += new System.EventHandler(this.rdoLeft_CheckedChanged);
            // 
            // rdoCenter
            // 
            this.rdoCenter.AutoSize = true;
            this.rdoCenter.Location = new System.Drawing.Point(88, 20);
            this.rdoCenter.Name = "rdoCenter";
            this.rdoCenter.Size = new System.Drawing.Size(56, 17);
            this.rdoCenter.TabIndex = 4;
            this.rdoCenter.TabStop = true;
            this.rdoCenter.Text = "Center";
            this.rdoCenter.UseVisualStyleBackColor = true;
            this.rdoCenter.CheckedChanged += new System.EventHandler(this.rdoCenter_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 118);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Title text";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(17, 161);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(258, 39);
            this.label2.TabIndex = 10;
            this.label2.Text = "Use {x} for x-axis items,{s} for data split items,{v} for value items, {f} for fi" +
    "lter items and {u} for units";
            // 
            // TitlePanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.grpAlign);
            this.Controls.Add(this.chkDraw);
            this.Controls.Add(this.lblHeader);
            this.Name = "TitlePanel";
            this.Size = new System.Drawing.Size(302, 306);
            this.grpAlign.ResumeLayout(false);
            this.grpAlign.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
