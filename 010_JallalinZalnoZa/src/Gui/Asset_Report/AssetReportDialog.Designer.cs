namespace Jallalin.ZalnoZa.Gui.Asset_Report
{
    partial class AssetReportDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label infoStatus;
        private System.Windows.Forms.Button actionCreate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label infoAssets;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rbOpen;
        private System.Windows.Forms.RadioButton rbDownload;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label infoPath;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox cbAll;
        private System.Windows.Forms.Label infoAll;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssetReportDialog));
            this.infoStatus = new System.Windows.Forms.Label();
            this.actionCreate = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.infoAssets = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.rbOpen = new System.Windows.Forms.RadioButton();
            this.rbDownload = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.infoPath = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.cbAll = new System.Windows.Forms.CheckBox();
            this.infoAll = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // infoStatus
            // 
            this.infoStatus.AutoSize = true;
            this.infoStatus.Location = new System.Drawing.Point(12, 466);
            this.infoStatus.Name = "infoStatus";
            this.infoStatus.Size = new System.Drawing.Size(0, 13);
            this.infoStatus.TabIndex = 0;
            // 
            // actionCreate
            // 
            this.actionCreate.Location = new System.Drawing.Point(417, 461);
            this.actionCreate.Name = "actionCreate";
            this.actionCreate.Size = new System.Drawing.Size(75, 23);
            this.actionCreate.TabIndex = 1;
            this.actionCreate.Text = "Get reports";
            this.actionCreate.UseVisualStyleBackColor = true;
            this.actionCreate.Click += new System.EventHandler(this.actionCreate_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(483, 78);
            this.label1.TabIndex = 2;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // infoAssets
            // 
            this.infoAssets.AutoSize = true;
            this.infoAssets.Location = new System.Drawing.Point(124, 70);
            this.infoAssets.Name = "infoAssets";
            this.infoAssets.Size = new System.Drawing.Size(13, 13);
            this.infoAssets.TabIndex = 0;
            this.infoAssets.Text = "0";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 70);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(92, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Reports available:";
            // 
            // rbOpen
            // 
            this.rbOpen.AutoSize = true;
            this.rbOpen.Checked = true;
            this.rbOpen.Location = new System.Drawing.Point(21, 392);
            this.rbOpen.Name = "rbOpen";
            this.rbOpen.Size = new System.Drawing.Size(86, 17);
            this.rbOpen.TabIndex = 8;
            this.rbOpen.TabStop = true;
            this.rbOpen.Text = "Open reports";
            this.rbOpen.UseVisualStyleBackColor = true;
            // 
            // rbDownload
            // 
            this.rbDownload.AutoSize = true;
            this.rbDownload.Location = new System.Drawing.Point(21, 415);
            this.rbDownload.Name = "rbDownload";
            this.rbDownload.Size = new System.Drawing.Size(114, 17);
            this.rbDownload.TabIndex = 9;
            this.rbDownload.Text = "Download to folder";
            this.rbDownload.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(43, 435);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(32, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = "Path:";
            // 
            // infoPath
            // 
            this.infoPath.AutoSize = true;
            this.infoPath.Location = new System.Drawing.Point(81, 435);
            this.infoPath.Name = "infoPath";
            this.infoPath.Size = new System.Drawing.Size(0, 13);
            this.infoPath.TabIndex = 11;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(151, 412);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 12;
            this.button1.Text = "Select folder";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // cbAll
            // 
            this.cbAll.AutoSize = true;
            this.cbAll.Checked = true;
            this.cbAll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAll.Location = new System.Drawing.Point(88, 94);
            this.cbAll.Name = "cbAll";
            this.cbAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbAll.Size = new System.Drawing.Size(15, 14);
            this.cbAll.TabIndex = 13;
            this.cbAll.UseVisualStyleBackColor = true;
            this.cbAll.CheckedChanged += new System.EventHandler(this.cbAll_CheckedChanged);
            // 
            // infoAll
            // 
            this.infoAll.AutoSize = true;
            this.infoAll.Location = new System.Drawing.Point(18, 94);
            this.infoAll.Name = "infoAll";
            this.infoAll.Size = new System.Drawing.Size(64, 13);
            this.infoAll.TabIndex = 14;
            this.infoAll.Text = "Uncheck all";
            // 
            // listView1
            // 
            this.listView1.CheckBoxes = true;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader1,
            this.columnHeader2});
            this.listView1.FullRowSelect = true;
            this.listView1.Location = new System.Drawing.Point(15, 110);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(477, 276);
            this.listView1.TabIndex = 15;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Report";
            this.columnHeader1.Width = 170;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "UCube asset";
            this.columnHeader2.Width = 170;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "";
            this.columnHeader3.Width = 23;
            // 
            // AssetReportDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(504, 496);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.infoAll);
            this.Controls.Add(this.cbAll);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.infoPath);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.rbDownload);
            this.Controls.Add(this.rbOpen);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.infoAssets);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.actionCreate);
            this.Controls.Add(this.infoStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "AssetReportDialog";
            this.Text = "Asset Reports";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
