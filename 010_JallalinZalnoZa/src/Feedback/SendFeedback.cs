/*
 * Builds FeedbackPackage objects and sends them to the developers through
 * ClientConnection.Connection. Background reports (copied-cell counts, exceptions and hangs) are
 * built and sent silently, and any failure is swallowed so reporting never disturbs the caller.
 * The SendFeedback form has the user pick a feedback type, which unlocks both text boxes. Send is
 * enabled once both boxes hold text, and clicking it sends the package and closes the form.
 */
using System;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Package;
using Jallalin.ZalnoZa.ThreadSafety;

namespace Jallalin.ZalnoZa.Feedback
{
    /// <summary>
    /// Sends feedback on actions that the user do not want the user
    /// to take notice on. These does not disturb the user, but instead
    /// sends the information to the developers in the background
    /// </summary>
    public static class GenericFeedbackEngine
    {
        /// <summary>
        /// Sends feedback on cell copy including number of copied cells - 
        /// for statistical purposes
        /// </summary>
        public static void ReportCellsCopied( long numCells, string feedbackPackageName)
        {
            // Any exception from building or sending the package is discarded, so a statistics
            // report cannot break the copy action that triggered it.
            try
            {
                // The count travels as text in the third argument, so 1500 copied cells is sent as
                // "1500".
                FeedbackPackage fp = new FeedbackPackage(FeedbackType.CellsCopiedReport,
                    feedbackPackageName, numCells.ToString(), string.Empty, string.Empty, string.Empty);
                ClientConnection.Connection.Send(fp);
            }
            catch (Exception)
            {
                // ignored
            } 
        }
    }
    class ErrorCatcher
    {
        /// <summary>
        /// A null userDetails is sent as an empty string.
        /// </summary>
        public static void FeedBackException(Exception exp, string userDetails = null
          , bool isFatal = false)
        {
            try 
            {
                // The summary is "(Exception)" or "(FATAL Exception)" followed directly by the
                // message, with no space. For example, a fatal "Out of memory" gives "(FATAL
                // Exception)Out of memory". The full exception text goes in the body.
                FeedbackPackage fp = new FeedbackPackage(FeedbackType.BugReport,
                    "(" + ( isFatal ? "FATAL ": "" )+  "Exception)" +  exp.Message
                    , exp.ToString(), userDetails ?? "", "", "");
                ClientConnection.Connection.Send(fp);
            }
            catch {}
        }

        /// <summary>
        /// Reports a hang under the fixed summary "(Hang)", with the lock and thread details from
        /// mainStatus in the body.
        /// </summary>
        public static void FeedBackHang(MainStatus mainStatus)
        {
            try
            {
                // Each part goes on its own CRLF-separated line, and a blank line sits before the
                // "Main stack:" heading.
                string senddata = "Locker: " + mainStatus.LockerName 
                    + "\r\nLast thread: " + mainStatus.LastThread
                    + "\r\n" + mainStatus.LastStack
                    + "\r\n\r\nMain stack:\r\n" + mainStatus.MainStack;

                FeedbackPackage fp = new FeedbackPackage(FeedbackType.BugReport,
                    "(Hang)", senddata, "", "", "");
                ClientConnection.Connection.Send(fp);
            }
            catch {}
        }
    }
    public class SendFeedback : Form
    {
        public SendFeedback()
        {
            this.InitializeComponent();
        }

        private void feedbackSend_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 until the user picks an item, because the combo box's initial
            // "Select feedback type" is only its text and not a list item.
            if (this.feedbackTypeSelect.SelectedIndex < 0)
            {
                MessageBox.Show("Select a feedback type", "Select a feedback type", MessageBoxButtons.OK);
            }
            else
            {
                // Index 0 is a bug report (1), index 1 a suggestion (2).
                ClientConnection.Connection.Send(new FeedbackPackage((FeedbackType)(this.feedbackTypeSelect.SelectedIndex + 1),
                    this.feedbackDesc.Text, this.feedbackText.Text, string.Empty, string.Empty, string.Empty));
                this.Close();
            }
        }

        private void feedbackTypeSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both text boxes start disabled in InitializeComponent and are enabled on the first
            // selection. Nothing here disables them again.
            this.feedbackDesc.Enabled = true;
            this.feedbackText.Enabled = true;
            if (this.feedbackTypeSelect.SelectedIndex == 0)
            {
                this.infoInstructions.Text = "Make sure that you are reporting a bug and not a missing feature" + '\n' + "Describe the bug in a way that makes it possible forus to" + '\n' + "reproduce and understand it.";
                this.infoDescription.Text = "Detailed description of the bug.  Describe how to reproduce the bug step by step.";
            }
            if (this.feedbackTypeSelect.SelectedIndex == 1)
            {
                this.infoInstructions.Text = "Make sure you are not reporting a bug." + '\n' + "Try to be as clear as possible about the feature you want.";
                this.infoDescription.Text = "Detailed description of the feature you would like to see in the application.";
            }
        }

        private void feedbackDesc_TextChanged(object sender, EventArgs e)
        {
            // Both TextChanged handlers run the same check, so whichever box is filled last
            // enables Send. This check only ever turns the button on.
            if (this.feedbackText.Text != "" && this.feedbackDesc.Text != "")
            {
                this.feedbackSend.Enabled = true;
            }
        }

        private void feedbackText_TextChanged(object sender, EventArgs e)
        {
            if (this.feedbackText.Text != "" && this.feedbackDesc.Text != "") {
                this.feedbackSend.Enabled = true;
            }
        }

        private void SendFeedback_Load(object sender, EventArgs e)
        {
            // Sets the window icon when the form loads rather than in InitializeComponent.
            Icon = Properties.Resources.AppIcon;
        }

        /// <summary>
        /// Disposes the designer component container when disposing is true, then lets the base
        /// Form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places the controls and wires their event handlers. Send and both text boxes
        /// start disabled, and the two combo items give SelectedIndex 0 for a bug and 1 for a
        /// suggestion.
        /// </summary>
        private void InitializeComponent()
        {
            this.feedbackText = new System.Windows.Forms.TextBox();
            this.feedbackSend = new System.Windows.Forms.Button();
            this.feedbackTypeSelect = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.infoDescription = new System.Windows.Forms.Label();
            this.infoHeader = new System.Windows.Forms.Label();
            this.feedbackDesc = new System.Windows.Forms.TextBox();
            this.infoInstructions = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // feedbackText
            // 
            this.feedbackText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.feedbackText.Enabled = false;
            this.feedbackText.Location = new System.Drawing.Point(12, 178);
            this.feedbackText.Multiline = true;
            this.feedbackText.Name = "feedbackText";
            this.feedbackText.Size = new System.Drawing.Size(430, 214);
            this.feedbackText.TabIndex = 0;
            this.feedbackText.TextChanged += new System.EventHandler(this.feedbackText_TextChanged);
            // 
            // feedbackSend
            // 
            this.feedbackSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.feedbackSend.Enabled = false;
            this.feedbackSend.Location = new System.Drawing.Point(345, 399);
            this.feedbackSend.Name = "feedbackSend";
            this.feedbackSend.Size = new System.Drawing.Size(97, 22);
            this.feedbackSend.TabIndex = 1;
            this.feedbackSend.Text = "Send";
            this.feedbackSend.UseVisualStyleBackColor = true;
            this.feedbackSend.Click += new System.EventHandler(this.feedbackSend_Click);
            // 
            // feedbackTypeSelect
            // 
            this.feedbackTypeSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.feedbackTypeSelect.FormattingEnabled = true;
            this.feedbackTypeSelect.Items.AddRange(new object[] {
            "Report bug",
            "Submit application suggestion"});
            this.feedbackTypeSelect.Location = new System.Drawing.Point(99, 12);
            this.feedbackTypeSelect.Name = "feedbackTypeSelect";
            this.feedbackTypeSelect.Size = new System.Drawing.Size(343, 21);
            this.feedbackTypeSelect.TabIndex = 2;
            this.feedbackTypeSelect.Text = "Select feedback type";
            this.feedbackTypeSelect.SelectedIndexChanged += new System.EventHandler(this.feedbackTypeSelect_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Feedback type";
            // 
            // infoDescription
            // 
            this.infoDescription.AutoSize = true;
            this.infoDescription.Location = new System.Drawing.Point(12, 162);
            this.infoDescription.Name = "infoDescription";
            this.infoDescription.Size = new System.Drawing.Size(100, 13);
            this.infoDescription.TabIndex = 4;
            this.infoDescription.Text = "Detailed description";
            // 
            // infoHeader
            // 
            this.infoHeader.AutoSize = true;
            this.infoHeader.Location = new System.Drawing.Point(12, 116);
            this.infoHeader.Name = "infoHeader";
            this.infoHeader.Size = new System.Drawing.Size(86, 13);
            this.infoHeader.TabIndex = 5;
            this.infoHeader.Text = "Short description";
            // 
            // feedbackDesc
            // 
            this.feedbackDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.feedbackDesc.Enabled = false;
            this.feedbackDesc.Location = new System.Drawing.Point(12, 132);
            this.feedbackDesc.Name = "feedbackDesc";
            this.feedbackDesc.Size = new System.Drawing.Size(430, 20);
            this.feedbackDesc.TabIndex = 6;
            this.feedbackDesc.TextChanged += new System.EventHandler(this.feedbackDesc_TextChanged);
            // 
            // infoInstructions
            // 
            this.infoInstructions.AutoSize = true;
            this.infoInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.infoInstructions.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.infoInstructions.Location = new System.Drawing.Point(12, 55);
            this.infoInstructions.Name = "infoInstructions";
            this.infoInstructions.Size = new System.Drawing.Size(127, 13);
            this.infoInstructions.TabIndex = 7;
            this.infoInstructions.Text = "Select feedback type first";
            // 
            // SendFeedback
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(454, 433);
            this.Controls.Add(this.infoInstructions);
            this.Controls.Add(this.feedbackDesc);
            this.Controls.Add(this.infoHeader);
            this.Controls.Add(this.infoDescription);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.feedbackTypeSelect);
            this.Controls.Add(this.feedbackSend);
            this.Controls.Add(this.feedbackText);
            this.Name = "SendFeedback";
            this.Text = "Send Feedback";
            this.Load += new System.EventHandler(this.SendFeedback_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;

        private TextBox feedbackText;

        private Button feedbackSend;

        private ComboBox feedbackTypeSelect;

        private Label label1;

        private Label infoDescription;

        private Label infoHeader;

        private TextBox feedbackDesc;
        private Label infoInstructions;
    }
}
