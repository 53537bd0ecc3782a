namespace Jallalin.ZalnoZa.Gui.ValuationTool
{
    partial class ValuationToolAssetName
    {
        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        ///     Clean up any resources being used.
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
        ///     Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.infoName = new System.Windows.Forms.Label();
            this.inputName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // infoName
            // 
            this.infoName.AutoEllipsis = true;
            this.infoName.Location = new System.Drawing.Point(3, 6);
            this.infoName.Name = "infoName";
            this.infoName.Size = new System.Drawing.Size(320, 13);
            this.infoName.TabIndex = 0;
            this.infoName.Text = "label1";
            // 
            // inputName
            // 
            this.inputName.Location = new System.Drawing.Point(329, 3);
            this.inputName.Name = "inputName";
            this.inputName.Size = new System.Drawing.Size(220, 20);
            this.inputName.TabIndex = 1;
            this.inputName.TextChanged += new System.EventHandler(this.inputName_TextChanged);
            this.inputName.Leave += new System.EventHandler(this.inputName_Leave);
            // 
            // ValuationToolAssetName
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.inputName);
            this.Controls.Add(this.infoName);
            this.Name = "ValuationToolAssetName";
            this.Size = new System.Drawing.Size(552, 26);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label infoName;
        private System.Windows.Forms.TextBox inputName;
    }
}
