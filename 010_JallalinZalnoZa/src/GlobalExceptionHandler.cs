using System;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Properties;

namespace Jallalin.ZalnoZa
{
    /// <summary>
    /// Shown for an exception nothing else caught (Program.CurrentDomain_UnhandledException, after
    /// the report has been sent). The user may look at the details; closing the form ends the
    /// application, because the process cannot go on after an unhandled exception.
    /// </summary>
    public class GlobalExceptionHandler : Form
    {
        private Label infoMessage;
        private TextBox infoDetails;
        private Button actionClose;

        public GlobalExceptionHandler(Exception exception)
        {
            InitializeComponent();
            // The short message comes first, and the full exception text goes in the read-only
            // details box.
            infoMessage.Text = "An unexpected error occurred and the application has to close.\r\n" +
                               "A report has been sent.\r\n\r\n" + exception.Message;
            infoDetails.Text = exception.ToString();
        }

        private void actionClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Exiting from OnClosed ends the application however the form is closed, whether by
            // the button, the title bar or Alt+F4.
            Application.Exit();
        }

        private void InitializeComponent()
        {
            infoMessage = new Label();
            infoDetails = new TextBox();
            actionClose = new Button();
            SuspendLayout();
            // 
            // infoMessage
            // 
            infoMessage.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            infoMessage.Location = new Point(12, 12);
            infoMessage.Name = "infoMessage";
            infoMessage.Size = new Size(460, 70);
            infoMessage.TabIndex = 0;
            // 
            // infoDetails
            // 
            infoDetails.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            infoDetails.Location = new Point(12, 85);
            infoDetails.Multiline = true;
            infoDetails.Name = "infoDetails";
            infoDetails.ReadOnly = true;
            infoDetails.ScrollBars = ScrollBars.Both;
            infoDetails.Size = new Size(460, 200);
            infoDetails.TabIndex = 1;
            infoDetails.WordWrap = false;
            // 
            // actionClose
            // 
            actionClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            actionClose.Location = new Point(372, 295);
            actionClose.Name = "actionClose";
            actionClose.Size = new Size(100, 25);
            actionClose.TabIndex = 2;
            actionClose.Text = "Close";
            actionClose.UseVisualStyleBackColor = true;
            actionClose.Click += actionClose_Click;
            // 
            // GlobalExceptionHandler
            // 
            AcceptButton = actionClose;
            ClientSize = new Size(484, 332);
            Controls.Add(infoMessage);
            Controls.Add(infoDetails);
            Controls.Add(actionClose);
            Icon = Resources.AppIcon;
            Name = "GlobalExceptionHandler";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Error";
            TopMost = true;
            ResumeLayout(false);
        }
    }
}
