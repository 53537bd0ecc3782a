/*
 * A borderless dialog that asks whether to download pending templates. The caller reads the public
 * SyncTemplates field after the form closes. The constructor builds the controls in code, stacks
 * them under the designer's text label and sizes the form to fit them. The templates checkbox
 * updates SyncTemplates. Escape clears SyncTemplates and closes, while Enter or a press on
 * Continue closes and keeps it. The "don't show again" box writes the inverse of its state to the
 * startup setting at once.
 */
using Jallalin.ZalnoZa.Properties;
using System;
using System.Drawing;
using System.Windows.Forms;


namespace Jallalin.ZalnoZa.Startup
{
    public class FilesSyncOptionalForm : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label textLabel;
        /// <summary>
        /// Starts true. With zero templates the checkbox is left unchecked and disabled before its
        /// handler is attached, so this value stays true.
        /// </summary>
        public bool SyncTemplates = true;

        public FilesSyncOptionalForm(int templatesToSync, int templatesBytes)
        {
            InitializeComponent();
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            // KeyPreview lets the form's KeyDown see Enter and Escape even when a child control
            // has focus.
            KeyPreview = true;
            ShowInTaskbar = false;


            int padding = 10;
            // This is the first row under the label. With the designer's 26×201 label it gives y
            // 46 and an initial width of 241.
            int yPosition = textLabel.Height + (padding * 2);
            int width = textLabel.Width + padding * 4;

            #region templates checkbox

            CheckBox templatesCheckBox = new CheckBox();
            templatesCheckBox.Name = "templatesCheckBox";
            // For example, 1 and 2048 give "1 template (2048 bytes)", and 3 gives "3 templates
            // (…)".
            templatesCheckBox.Text = templatesToSync.ToString() + " template" + (templatesToSync == 1 ? "" : "s") + " (" +
                                     templatesBytes.ToString() + " bytes)";
            templatesCheckBox.Checked = (templatesToSync > 0) ? true : false;
            templatesCheckBox.Enabled = (templatesToSync > 0) ? true : false;
            templatesCheckBox.Size = templatesCheckBox.PreferredSize;
            templatesCheckBox.BackColor = Color.Transparent;
            templatesCheckBox.Location = new Point(padding, yPosition);
            templatesCheckBox.CheckedChanged += new EventHandler(CheckBox_CheckedChanged);
            Controls.Add(templatesCheckBox);
            yPosition += templatesCheckBox.Height;

            // The form is widened only if the checkbox text plus margins is wider than the label's
            // width.
            width = Math.Max(width, templatesCheckBox.Width + padding * 4);
            Width = width;

            #endregion


            #region continue button

            Button continueButton = new Button();
            continueButton.Text = "Continue";
            // The button is right-aligned with 10 pixels of margin. A default 75-pixel button on a
            // 241-wide form lands at x 156.
            continueButton.Location = new Point(Width - padding - continueButton.Width, yPosition);
            // The button closes on mouse press rather than on Click.
            continueButton.MouseDown += new MouseEventHandler(continueButton_MouseDown);
            Controls.Add(continueButton);

            #endregion


            #region not show again option

            CheckBox notShowAgainOptionCheckBox = new CheckBox();
            notShowAgainOptionCheckBox.Name = "notShowAgainOptionCheckBox";
            notShowAgainOptionCheckBox.Text = "Don't show me again";
            notShowAgainOptionCheckBox.Checked = false;
            notShowAgainOptionCheckBox.Enabled = true;
            notShowAgainOptionCheckBox.Size = notShowAgainOptionCheckBox.PreferredSize;
            notShowAgainOptionCheckBox.BackColor = Color.Transparent;
            // The checkbox shares the button's row and is centred vertically against it.
            notShowAgainOptionCheckBox.Location = new Point(padding, yPosition + (continueButton.Height - notShowAgainOptionCheckBox.Height) / 2);
            notShowAgainOptionCheckBox.CheckedChanged += new EventHandler(notShowAgainOptionCheckBox_CheckedChanged);
            Controls.Add(notShowAgainOptionCheckBox);

            #endregion

            
            // The final height is the last row plus 10 pixels of bottom padding. Because the form
            // has no border, Height equals the visible area.
            yPosition += continueButton.Height + padding;

            Height = yPosition;
        }


        #region Events handling

        private void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The sender's name is checked so that only the templates box updates SyncTemplates.
            if (((CheckBox)sender).Name == "templatesCheckBox")
            {
                SyncTemplates = ((CheckBox)sender).Checked;
            }
        }

        private void continueButton_MouseDown(object sender, MouseEventArgs e)
        {
            Close();
        }

        private void notShowAgainOptionCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The setting is written as soon as the box changes, even if the dialog is later
            // dismissed with Escape.
            General.Default.ShowDownloadWindowAtStartup = !((CheckBox)sender).Checked;
        }

        private void FilesSyncOptionalForm_KeyDown(object sender, KeyEventArgs e)
        {
            var keyPressed = e.KeyData;
            // KeyData includes modifier keys, so Shift+Enter or Shift+Escape matches neither case.
            switch (keyPressed)
            {
                case Keys.Return:
                    {
                        Close();
                        return;
                    }

                case Keys.Escape:
                    {
                        // Escape means skip the download, whatever the checkbox shows.
                        SyncTemplates = false;
                        Close();
                        return;
                    }
            }
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            textLabel = new Label();
            SuspendLayout();
            // 
            // textLabel
            // 
            textLabel.AutoSize = true;
            textLabel.BackColor = Color.Transparent;
            textLabel.Location = new Point(12, 9);
            textLabel.Name = "textLabel";
            textLabel.Size = new Size(201, 26);
            textLabel.TabIndex = 0;
            textLabel.Text = "These files are available for download.\r\nSelect which you want to download now:\r\n";
            // 
            // FilesSyncOptionalForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackgroundImage = Resources.SystemFilesSyncBackground;
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new Size(284, 175);
            Controls.Add(textLabel);
            DoubleBuffered = true;
            Name = "FilesSyncOptionalForm";
            Text = "FilesSyncOptionalForm";
            TransparencyKey = Color.White;
            KeyDown += FilesSyncOptionalForm_KeyDown;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
