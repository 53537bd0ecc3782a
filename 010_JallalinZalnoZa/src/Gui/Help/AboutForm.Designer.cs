namespace Jallalin.ZalnoZa.Gui.Help
{
    partial class AboutForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label infoGeneral;
        private System.Windows.Forms.Label cubeVersion;
        private System.Windows.Forms.Label lblCubeBrowserVersion;
        private System.Windows.Forms.Label browserVersion;
        private System.Windows.Forms.Label infoDataUpdate;
        private System.Windows.Forms.Label infoConnection;
        private System.Windows.Forms.Label lblExpireDate;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.Label infoCubeVersionLabel;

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
            this.label4 = new System.Windows.Forms.Label();
            this.infoGeneral = new System.Windows.Forms.Label();
            this.cubeVersion = new System.Windows.Forms.Label();
            this.lblCubeBrowserVersion = new System.Windows.Forms.Label();
            this.browserVersion = new System.Windows.Forms.Label();
            this.infoDataUpdate = new System.Windows.Forms.Label();
            this.infoConnection = new System.Windows.Forms.Label();
            this.lblExpireDate = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.lblUserName = new System.Windows.Forms.Label();
            this.infoCubeVersionLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.label4.Location = new System.Drawing.Point(24, 295);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(171, 14);
            this.label4.TabIndex = 12;
            this.label4.Text = "Jallalin Energy, All rights reserved";
            // 
            // infoGeneral
            // 
            this.infoGeneral.BackColor = System.Drawing.Color.Transparent;
            this.infoGeneral.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.infoGeneral.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.infoGeneral.Location = new System.Drawing.Point(25, 258);
            this.infoGeneral.Name = "infoGeneral";
            this.infoGeneral.Size = new System.Drawing.Size(456, 24);
            this.infoGeneral.TabIndex = 13;
            // 
            // cubeVersion
            // 
            this.cubeVersion.AutoSize = true;
            this.cubeVersion.BackColor = System.Drawing.Color.Transparent;
            this.cubeVersion.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.cubeVersion.Location = new System.Drawing.Point(143, 102);
            this.cubeVersion.Name = "cubeVersion";
            this.cubeVersion.Size = new System.Drawing.Size(0, 13);
            this.cubeVersion.TabIndex = 15;
            // 
            // lblCubeBrowserVersion
            // 
            this.lblCubeBrowserVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblCubeBrowserVersion.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.lblCubeBrowserVersion.Location = new System.Drawing.Point(24, 224);
            this.lblCubeBrowserVersion.Name = "lblCubeBrowserVersion";
            this.lblCubeBrowserVersion.Size = new System.Drawing.Size(145, 13);
            this.lblCubeBrowserVersion.TabIndex = 16;
            this.lblCubeBrowserVersion.Text = "Cube Browser version:";
            // 
            // browserVersion
            // 
            this.browserVersion.BackColor = System.Drawing.Color.Transparent;
            this.browserVersion.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.browserVersion.Location = new System.Drawing.Point(143, 224);
            this.browserVersion.Name = "browserVersion";
            this.browserVersion.Size = new System.Drawing.Size(107, 13);
            this.browserVersion.TabIndex = 17;
            // 
            // infoDataUpdate
            // 
            this.infoDataUpdate.AutoSize = true;
            this.infoDataUpdate.BackColor = System.Drawing.Color.Transparent;
            this.infoDataUpdate.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.infoDataUpdate.Location = new System.Drawing.Point(24, 125);
            this.infoDataUpdate.MaximumSize = new System.Drawing.Size(460, 0);
            this.infoDataUpdate.Name = "infoDataUpdate";
            this.infoDataUpdate.Size = new System.Drawing.Size(0, 13);
            this.infoDataUpdate.TabIndex = 18;
            // 
            // infoConnection
            // 
            this.infoConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.infoConnection.BackColor = System.Drawing.Color.Transparent;
            this.infoConnection.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.infoConnection.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.infoConnection.Location = new System.Drawing.Point(307, 295);
            this.infoConnection.Name = "infoConnection";
            this.infoConnection.Size = new System.Drawing.Size(207, 14);
            this.infoConnection.TabIndex = 19;
            this.infoConnection.Text = "No connection";
            this.infoConnection.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblExpireDate
            // 
            this.lblExpireDate.BackColor = System.Drawing.Color.Transparent;
            this.lblExpireDate.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.lblExpireDate.Location = new System.Drawing.Point(24, 206);
            this.lblExpireDate.Name = "lblExpireDate";
            this.lblExpireDate.Size = new System.Drawing.Size(226, 13);
            this.lblExpireDate.TabIndex = 20;
            this.lblExpireDate.Text = "License valid until 2012-01-01";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(437, 102);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(77, 13);
            this.linkLabel1.TabIndex = 21;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Release Notes";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // lblUserName
            // 
            this.lblUserName.BackColor = System.Drawing.Color.Transparent;
            this.lblUserName.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.lblUserName.Location = new System.Drawing.Point(24, 188);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(355, 18);
            this.lblUserName.TabIndex = 22;
            this.lblUserName.Text = "Username:";
            // 
            // infoCubeVersionLabel
            // 
            this.infoCubeVersionLabel.AutoSize = true;
            this.infoCubeVersionLabel.BackColor = System.Drawing.Color.Transparent;
            this.infoCubeVersionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.infoCubeVersionLabel.ForeColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.infoCubeVersionLabel.Location = new System.Drawing.Point(24, 102);
            this.infoCubeVersionLabel.Name = "infoCubeVersionLabel";
            this.infoCubeVersionLabel.Size = new System.Drawing.Size(94, 13);
            this.infoCubeVersionLabel.TabIndex = 14;
            this.infoCubeVersionLabel.Text = "UCube version:";
            // 
            // AboutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::Jallalin.ZalnoZa.Properties.Resources.StartupBack;
            this.ClientSize = new System.Drawing.Size(526, 318);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.lblExpireDate);
            this.Controls.Add(this.browserVersion);
            this.Controls.Add(this.lblCubeBrowserVersion);
            this.Controls.Add(this.infoConnection);
            this.Controls.Add(this.infoDataUpdate);
            this.Controls.Add(this.cubeVersion);
            this.Controls.Add(this.infoCubeVersionLabel);
            this.Controls.Add(this.infoGeneral);
            this.Controls.Add(this.label4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.Text = "About";
            this.Load += new System.EventHandler(this.AboutForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
