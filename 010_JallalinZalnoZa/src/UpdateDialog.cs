/*
 * Shows a fixed dialog offering an update to the version in a VersionUpdatePackage, with an RTF
 * message built in the constructor. Yes raises GoUpdate. The other button exits the application
 * when the package marks the application or structure version as UpdateRequired, and otherwise
 * raises Skip. Closing the form exits the application while ExitOnClose is true, which is the
 * default.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WelleLia.CubeBrowser.Package;
using Jallalin.ZalnoZa.Design.ImageLibraries;

namespace Jallalin.ZalnoZa {
    /// <summary>
    /// Asks the user whether a newly available version should be installed.
    /// </summary>
    public class UpdateDialog : Form {
        private VersionUpdatePackage package;
        private IContainer components;
        private Button btnYes;
        private Button btnCancel;
        private Label label4;
        private RichTextBox infoText;

        internal event SkipHandler Skip;
        internal event UpdateHandler GoUpdate;

        public bool ExitOnClose {
            get {
                return exitOnClose;
            }
            set {
                exitOnClose = value;
            }
        }

        private GeneralImages images = GeneralImages.LoadImages();
        private bool exitOnClose = true;

        internal UpdateDialog(VersionUpdatePackage package) {
            InitializeComponent();
            this.package = package;
            // Any exception while building or assigning the RTF is swallowed, leaving the text
            // loaded from resources in InitializeComponent.
            try {
                string rtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fswiss\\fcharset0 Arial;}}\r\n{\\colortbl ;\\red255\\green124\\blue0;\\red119\\green119\\blue119;}\r\n{\\*\\generator Msftedit 5.41.15.1507;}\\viewkind4\\uc1\\pard\\cf1\\b\\f0\\fs16 A new version of this application is available!\\par\r\n";
                // A required update relabels and widens the second button and adds a sentence
                // saying the update is needed to continue.
                if (package.ApplicationVersionValidation == VersionValidation.UpdateRequired || package.StructureVersionValidation == VersionValidation.UpdateRequired) {
                    btnCancel.Text = "No, close the application";
                    btnCancel.Width = 145;
                    rtf += "This update is required to continue to use the\\par\r\napplication.\\par\r\n";
                }
                rtf += "\\cf0\\b0\\par\r\n\\cf2 Would you like to update to \\b version ";
                // The version is appended as Major.Minor.Revision, for example 2.1.5.
                rtf = string.Concat(new object[] { rtf, package.Major, ".", package.Minor, ".", package.Revision });
                infoText.Rtf = rtf;
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Callers that close the dialog after Yes or Skip must clear ExitOnClose first, or the
        /// whole application exits.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e) {
            if (exitOnClose) {
                Application.Exit();
            }
        }

        private void btnYes_Click(object sender, EventArgs e) {
            if (GoUpdate != null) {
                GoUpdate();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            // Repeats the constructor's required-update test, so declining a required update ends
            // the application instead of raising Skip.
            if (package.ApplicationVersionValidation == VersionValidation.UpdateRequired || package.StructureVersionValidation == VersionValidation.UpdateRequired) {
                Application.Exit();
                return;
            }
            if (Skip != null) {
                Skip();
            }
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            // The update icon is drawn as a fixed 114-pixel square at a fixed position over the
            // background image.
            e.Graphics.DrawImage(images.UpdateIcon, 361, 134, 114, 114);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UpdateDialog));
            this.btnYes = new Button();
            this.btnCancel = new Button();
            this.label4 = new Label();
            this.infoText = new RichTextBox();
            this.SuspendLayout();
            // 
            // btnYes
            // 
            this.btnYes.Location = new Point(25, 253);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new Size(115, 22);
            this.btnYes.TabIndex = 2;
            this.btnYes.Text = "Yes, update now!";
            this.btnYes.UseVisualStyleBackColor = true;
            this.btnYes.Click += new EventHandler(this.btnYes_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(146, 253);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(126, 22);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "No, skip the update";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = Color.Transparent;
            this.label4.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = Color.FromArgb(119, 119, 119);
            this.label4.Location = new Point(22, 295);
            this.label4.Name = "label4";
            this.label4.Size = new Size(173, 14);
            this.label4.TabIndex = 11;
            this.label4.Text = "Jallalin Energy, All rights reserved";
            // 
            // infoText
            // 
            this.infoText.BackColor = Color.FromArgb(255, 243, 230);
            this.infoText.BorderStyle = BorderStyle.None;
            this.infoText.Cursor = Cursors.Arrow;
            this.infoText.Location = new Point(25, 106);
            this.infoText.Name = "infoText";
            this.infoText.ReadOnly = true;
            this.infoText.Size = new Size(268, 141);
            this.infoText.TabIndex = 12;
            this.infoText.Text = resources.GetString("infoText.Text");
            // 
            // UpdateDialog
            // 
            this.AcceptButton = this.btnYes;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.StartupBack;
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new Size(526, 318);
            this.Controls.Add(this.infoText);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnYes);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateDialog";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Jallalin Cube log in";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
