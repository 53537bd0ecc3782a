namespace Jallalin.ZalnoZa.Gui.Preferences
{
    partial class SlaveTabOptions
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.infoSlaveName = new System.Windows.Forms.Label();
            this.infoUseMasterAxis = new System.Windows.Forms.CheckBox();
            this.infoStackedOffset = new System.Windows.Forms.CheckBox();
            this.actionMoveDown = new System.Windows.Forms.Button();
            this.actionMoveUp = new System.Windows.Forms.Button();
            this.chkAlignZero = new System.Windows.Forms.CheckBox();
            this.chkAlignGrid = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // infoSlaveName
            // 
            this.infoSlaveName.AutoSize = true;
            this.infoSlaveName.Location = new System.Drawing.Point(3, 4);
            this.infoSlaveName.Name = "infoSlaveName";
            this.infoSlaveName.Size = new System.Drawing.Size(35, 13);
            this.infoSlaveName.TabIndex = 0;
            this.infoSlaveName.Text = "label1";
            // 
            // infoUseMasterAxis
            // 
            this.infoUseMasterAxis.AutoSize = true;
            this.infoUseMasterAxis.Location = new System.Drawing.Point(128, 4);
            this.infoUseMasterAxis.Name = "infoUseMasterAxis";
            this.infoUseMasterAxis.Size = new System.Drawing.Size(15, 14);
            this.infoUseMasterAxis.TabIndex = 1;
            this.infoUseMasterAxis.UseVisualStyleBackColor = true;
            this.infoUseMasterAxis.CheckedChanged += new System.EventHandler(this.infoUseMasterAxis_CheckedChanged);
            // 
            // infoStackedOffset
            // 
            this.infoStackedOffset.AutoSize = true;
            this.infoStackedOffset.Location = new System.Drawing.Point(98, 4);
            this.infoStackedOffset.Name = "infoStackedOffset";
            this.infoStackedOffset.Size = new System.Drawing.Size(15, 14);
            this.infoStackedOffset.TabIndex = 2;
            this.infoStackedOffset.UseVisualStyleBackColor = true;
            this.infoStackedOffset.CheckedChanged += new System.EventHandler(this.infoStackedOffset_CheckedChanged);
            // 
            // actionMoveDown
            // 
            this.actionMoveDown.Image = Jallalin.ZalnoZa.Properties.Resources.down_16;
            this.actionMoveDown.Location = new System.Drawing.Point(238, 3);
            this.actionMoveDown.Name = "actionMoveDown";
            this.actionMoveDown.Size = new System.Drawing.Size(16, 16);
            this.actionMoveDown.TabIndex = 4;
            this.actionMoveDown.UseVisualStyleBackColor = true;
            this.actionMoveDown.Click += new System.EventHandler(this.actionMoveDown_Click);
            // 
            // actionMoveUp
            // 
            this.actionMoveUp.Image = Jallalin.ZalnoZa.Properties.Resources.up_16;
            this.actionMoveUp.Location = new System.Drawing.Point(216, 3);
            this.actionMoveUp.Name = "actionMoveUp";
            this.actionMoveUp.Size = new System.Drawing.Size(16, 16);
            this.actionMoveUp.TabIndex = 3;
            this.actionMoveUp.UseVisualStyleBackColor = true;
            this.actionMoveUp.Click += new System.EventHandler(this.actionMoveUp_Click);
            // 
            // chkAlignZero
            // 
            this.chkAlignZero.AutoSize = true;
            this.chkAlignZero.Location = new System.Drawing.Point(158, 4);
            this.chkAlignZero.Name = "chkAlignZero";
            this.chkAlignZero.Size = new System.Drawing.Size(15, 14);
            this.chkAlignZero.TabIndex = 5;
            this.chkAlignZero.UseVisualStyleBackColor = true;
            this.chkAlignZero.CheckedChanged += new System.EventHandler(this.chkAlignZero_CheckedChanged);
            // 
            // chkAlignGrid
            // 
            this.chkAlignGrid.AutoSize = true;
            this.chkAlignGrid.Location = new System.Drawing.Point(188, 4);
            this.chkAlignGrid.Name = "chkAlignGrid";
            this.chkAlignGrid.Size = new System.Drawing.Size(15, 14);
            this.chkAlignGrid.TabIndex = 6;
            this.chkAlignGrid.UseVisualStyleBackColor = true;
            this.chkAlignGrid.CheckedChanged += new System.EventHandler(this.chkAlignGrid_CheckedChanged);
            // 
            // SlaveTabOptions
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.chkAlignGrid);
            this.Controls.Add(this.chkAlignZero);
            this.Controls.Add(this.actionMoveDown);
            this.Controls.Add(this.actionMoveUp);
            this.Controls.Add(this.infoStackedOffset);
            this.Controls.Add(this.infoUseMasterAxis);
            this.Controls.Add(this.infoSlaveName);
            this.Name = "SlaveTabOptions";
            this.Size = new System.Drawing.Size(257, 23);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label infoSlaveName;
        private System.Windows.Forms.CheckBox infoUseMasterAxis;
        private System.Windows.Forms.CheckBox infoStackedOffset;
        private System.Windows.Forms.Button actionMoveUp;
        private System.Windows.Forms.Button actionMoveDown;
        private System.Windows.Forms.CheckBox chkAlignZero;
        private System.Windows.Forms.CheckBox chkAlignGrid;
    }
}
