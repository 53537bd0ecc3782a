using System.Windows.Forms;
namespace Jallalin.ZalnoZa.Gui.Asset_Report
{
    partial class AssetReportAssetControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.infoReport = new System.Windows.Forms.Label();
            this.infoAsset = new System.Windows.Forms.Label();
            this.cbInclude = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // infoReport
            // 
            this.infoReport.AutoSize = true;
            this.infoReport.Location = new System.Drawing.Point(3, 6);
            this.infoReport.Name = "infoReport";
            this.infoReport.Size = new System.Drawing.Size(35, 13);
            this.infoReport.TabIndex = 0;
            this.infoReport.Text = "label1";
            // 
            // infoAsset
            // 
            this.infoAsset.AutoSize = true;
            this.infoAsset.Location = new System.Drawing.Point(154, 6);
            this.infoAsset.Name = "infoAsset";
            this.infoAsset.Size = new System.Drawing.Size(35, 13);
            this.infoAsset.TabIndex = 1;
            this.infoAsset.Text = "label2";
            // 
            // cbInclude
            // 
            this.cbInclude.AutoSize = true;
            this.cbInclude.Location = new System.Drawing.Point(434, 6);
            this.cbInclude.Name = "cbInclude";
            this.cbInclude.Size = new System.Drawing.Size(15, 14);
            this.cbInclude.TabIndex = 2;
            this.cbInclude.UseVisualStyleBackColor = true;
            // 
            // AssetReportAssetControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbInclude);
            this.Controls.Add(this.infoAsset);
            this.Controls.Add(this.infoReport);
            this.Name = "AssetReportAssetControl";
            this.Size = new System.Drawing.Size(452, 26);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label infoReport;
        private System.Windows.Forms.Label infoAsset;
        private CheckBox cbInclude;
    }
}
