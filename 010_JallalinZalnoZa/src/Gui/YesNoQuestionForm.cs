/*
 * Shows a modal question whose answer is always Yes or No. The Yes and No buttons set
 * DialogResult, which closes the modal form, and OnFormClosing turns any other result into No,
 * such as the Cancel that a title-bar close gives.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Properties;

namespace Jallalin.ZalnoZa.Gui
{
    /// <summary>
    /// A question with Yes and No. ShowDialog returns DialogResult.Yes or DialogResult.No; closing
    /// from the title bar counts as No.
    /// </summary>
    public class YesNoQuestionForm : Form
    {
        private Label infoQuestion;
        private Button actionYes;
        private Button actionNo;

        public YesNoQuestionForm(string caption, string question)
        {
            InitializeComponent();
            Text = caption;
            infoQuestion.Text = question;
        }

        private void actionYes_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Yes;
        }

        private void actionNo_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.Yes)
                DialogResult = DialogResult.No;
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Enter presses Yes and Escape presses No, through the AcceptButton and CancelButton set
        /// at the end.
        /// </summary>
        private void InitializeComponent()
        {
            infoQuestion = new Label();
            actionYes = new Button();
            actionNo = new Button();
            SuspendLayout();
            // 
            // infoQuestion
            // 
            infoQuestion.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            infoQuestion.Location = new Point(12, 12);
            infoQuestion.Name = "infoQuestion";
            infoQuestion.Size = new Size(300, 60);
            infoQuestion.TabIndex = 0;
            // 
            // actionYes
            // 
            actionYes.Location = new Point(136, 80);
            actionYes.Name = "actionYes";
            actionYes.Size = new Size(85, 25);
            actionYes.TabIndex = 1;
            actionYes.Text = "Yes";
            actionYes.UseVisualStyleBackColor = true;
            actionYes.Click += actionYes_Click;
            // 
            // actionNo
            // 
            actionNo.Location = new Point(227, 80);
            actionNo.Name = "actionNo";
            actionNo.Size = new Size(85, 25);
            actionNo.TabIndex = 2;
            actionNo.Text = "No";
            actionNo.UseVisualStyleBackColor = true;
            actionNo.Click += actionNo_Click;
            // 
            // YesNoQuestionForm
            // 
            AcceptButton = actionYes;
            CancelButton = actionNo;
            ClientSize = new Size(324, 117);
            Controls.Add(infoQuestion);
            Controls.Add(actionYes);
            Controls.Add(actionNo);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = Resources.AppIcon;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "YesNoQuestionForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
