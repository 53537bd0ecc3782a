/*
 * Shows the agreement in a read-only box with accept and decline buttons. exitOnClose decides what
 * closing means: it starts true, so declining or any other close exits the application. Only
 * Accept clears it, then closes the form, then raises LicenseAgreementAccepted.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Properties;

namespace Jallalin.ZalnoZa.Startup
{
    internal delegate void LicenseAgreementAcceptedHandler();

    /// <summary>
    /// Shows the licence agreement the server sends when it has not been accepted in its current
    /// version. Accept raises LicenseAgreementAccepted (ApplicationLoader then sends
    /// AcceptLicensePackage); declining or closing the form ends the application.
    /// </summary>
    public class LicenseAgreementForm : Form
    {
        private RichTextBox infoAgreement;
        private Button actionAccept;
        private Button actionDecline;
        private bool exitOnClose = true;

        internal event LicenseAgreementAcceptedHandler LicenseAgreementAccepted;

        /// <summary>
        /// agreement must not be null, because StartsWith is called on it directly.
        /// </summary>
        public LicenseAgreementForm(string agreement)
        {
            InitializeComponent();
            // The agreement may come as RTF or as plain text.
            if (agreement.StartsWith(@"{\rtf"))
                infoAgreement.Rtf = agreement;
            else
                infoAgreement.Text = agreement;
        }

        private void actionAccept_Click(object sender, EventArgs e)
        {
            // Cleared before Close because Close runs OnClosing, which would otherwise exit the
            // application; the event fires only after the form has closed.
            exitOnClose = false;
            Close();
            LicenseAgreementAccepted?.Invoke();
        }

        private void actionDecline_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (exitOnClose)
            {
                Application.Exit();
            }
        }

        private void InitializeComponent()
        {
            infoAgreement = new RichTextBox();
            actionAccept = new Button();
            actionDecline = new Button();
            SuspendLayout();
            // 
            // infoAgreement
            // 
            infoAgreement.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            infoAgreement.BackColor = Color.White;
            infoAgreement.Location = new Point(12, 12);
            infoAgreement.Name = "infoAgreement";
            infoAgreement.ReadOnly = true;
            infoAgreement.Size = new Size(560, 380);
            infoAgreement.TabIndex = 0;
            // 
            // actionAccept
            // 
            actionAccept.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            actionAccept.Location = new Point(386, 402);
            actionAccept.Name = "actionAccept";
            actionAccept.Size = new Size(90, 25);
            actionAccept.TabIndex = 1;
            actionAccept.Text = "I accept";
            actionAccept.UseVisualStyleBackColor = true;
            actionAccept.Click += actionAccept_Click;
            // 
            // actionDecline
            // 
            actionDecline.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            actionDecline.Location = new Point(482, 402);
            actionDecline.Name = "actionDecline";
            actionDecline.Size = new Size(90, 25);
            actionDecline.TabIndex = 2;
            actionDecline.Text = "I decline";
            actionDecline.UseVisualStyleBackColor = true;
            actionDecline.Click += actionDecline_Click;
            // 
            // LicenseAgreementForm
            // 
            ClientSize = new Size(584, 439);
            Controls.Add(infoAgreement);
            Controls.Add(actionAccept);
            Controls.Add(actionDecline);
            Icon = Resources.AppIcon;
            MinimizeBox = false;
            Name = "LicenseAgreementForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "License agreement";
            ResumeLayout(false);
        }
    }
}
