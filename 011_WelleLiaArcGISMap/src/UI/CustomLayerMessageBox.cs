/*
 * Shows a modal warning that a named layer is no longer available. It reports the pressed button
 * through the static Result: OK for Browse source, Abort for Remove layer and Ignore for Ok. Show
 * builds a new form in the static MsgBox, puts the layer name into the message, adds the warning
 * icon and blocks in ShowDialog until a handler closes it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelleLia.ArcGISMap.UI
{
    public class CustomLayerMessageBox : Form
    {
        public static DialogResult Result = DialogResult.Ignore;
        public static CustomLayerMessageBox MsgBox;

        private IContainer components;
        private Button btnBrowseSource;
        private Button btnRemoveLayer;
        private Button btnOk;
        private TableLayoutPanel tableLayoutPanel1;
        private PictureBox pictureBoxWarning;
        private Label lblWarning;

        public static DialogResult Show(string layerName)
        {
            MsgBox = new CustomLayerMessageBox
            {
                lblWarning = { Text = "<" + layerName + "> layer is no longer available.Please assign new location" }
            };
            // The 48-pixel system warning icon is turned into a bitmap through its handle so the
            // PictureBox can show it.
            MsgBox.pictureBoxWarning.Image = Bitmap.FromHicon(new Icon(SystemIcons.Warning, new Size(48, 48)).Handle);
            MsgBox.FormBorderStyle = FormBorderStyle.FixedSingle;
            MsgBox.ShowDialog();
            // Result is static and is not reset here, so it holds the last button's value, Ignore
            // before any click.
            return Result;
        }

        public CustomLayerMessageBox()
        {
            InitializeComponent();
        }

        private void btnBrowseLayer_Click(object sender, EventArgs e)
        {
            Result = DialogResult.OK;
            Close();
        }

        private void btnRemoveLayer_Click(object sender, EventArgs e)
        {
            Result = DialogResult.Abort;
            Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Result = DialogResult.Ignore;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnBrowseSource = new Button();
            this.btnRemoveLayer = new Button();
            this.btnOk = new Button();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.pictureBoxWarning = new PictureBox();
            this.lblWarning = new Label();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)this.pictureBoxWarning).BeginInit();
            this.SuspendLayout();
            // 
            // btnBrowseSource
            // 
            this.btnBrowseSource.Location = new Point(9, 64);
            this.btnBrowseSource.Name = "btnBrowseSource";
            this.btnBrowseSource.Size = new Size(90, 23);
            this.btnBrowseSource.TabIndex = 0;
            this.btnBrowseSource.Text = "Browse source";
            this.btnBrowseSource.UseVisualStyleBackColor = true;
            this.btnBrowseSource.Click += new EventHandler(this.btnBrowseLayer_Click);
            // 
            // btnRemoveLayer
            // 
            this.btnRemoveLayer.Location = new Point(102, 64);
            this.btnRemoveLayer.Name = "btnRemoveLayer";
            this.btnRemoveLayer.Size = new Size(90, 23);
            this.btnRemoveLayer.TabIndex = 1;
            this.btnRemoveLayer.Text = "Remove layer";
            this.btnRemoveLayer.UseVisualStyleBackColor = true;
            this.btnRemoveLayer.Click += new EventHandler(this.btnRemoveLayer_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(195, 64);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(90, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 45F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 230F));
            this.tableLayoutPanel1.Controls.Add(this.pictureBoxWarning, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblWarning, 1, 0);
            this.tableLayoutPanel1.Location = new Point(9, 13);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new Size(275, 45);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // pictureBoxWarning
            // 
            this.pictureBoxWarning.Dock = DockStyle.Fill;
            this.pictureBoxWarning.Location = new Point(3, 3);
            this.pictureBoxWarning.Name = "pictureBoxWarning";
            this.pictureBoxWarning.Size = new Size(39, 39);
            this.pictureBoxWarning.TabIndex = 0;
            this.pictureBoxWarning.TabStop = false;
            // 
            // lblWarning
            // 
            this.lblWarning.Anchor = AnchorStyles.Left;
            this.lblWarning.AutoSize = true;
            this.lblWarning.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblWarning.Location = new Point(48, 15);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new Size(53, 15);
            this.lblWarning.TabIndex = 1;
            this.lblWarning.Text = "Warning";
            // 
            // CustomLayerMessageBox
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(296, 91);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnRemoveLayer);
            this.Controls.Add(this.btnBrowseSource);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new Size(312, 130);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(312, 130);
            this.Name = "CustomLayerMessageBox";
            this.Text = "Warning";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)this.pictureBoxWarning).EndInit();
            this.ResumeLayout(false);
        }
    }
}
