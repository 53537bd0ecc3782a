using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui
{
    partial class FindControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>

        private IContainer components = null;
        private TextBox findTextBox;
        private Label counterLabel;

        private PictureBox prevPic;
        private PictureBox nextPic;
        private PictureBox closePic;
        private Label itemSelectedLabel;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.findTextBox = new TextBox();
            this.counterLabel = new Label();
            this.closePic = new PictureBox();
            this.nextPic = new PictureBox();
            this.prevPic = new PictureBox();
            this.itemSelectedLabel = new Label();
            ((ISupportInitialize)(this.closePic)).BeginInit();
            ((ISupportInitialize)(this.nextPic)).BeginInit();
            ((ISupportInitialize)(this.prevPic)).BeginInit();
            this.SuspendLayout();
            // 
            // findTextBox
            // 
            this.findTextBox.Anchor = AnchorStyles.Right;
            this.findTextBox.Location = new System.Drawing.Point(799, 3);
            this.findTextBox.Name = "findTextBox";
            this.findTextBox.Size = new System.Drawing.Size(200, 20);
            this.findTextBox.TabIndex = 0;
            this.findTextBox.TextChanged += new System.EventHandler(this.findTextBox_TextChanged);
            // 
            // counterLabel
            // 
            this.counterLabel.Anchor = AnchorStyles.Right;
            this.counterLabel.Location = new System.Drawing.Point(697, 0);
            this.counterLabel.Name = "counterLabel";
            this.counterLabel.Size = new System.Drawing.Size(96, 25);
            this.counterLabel.TabIndex = 4;
            this.counterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // closePic
            // 
            this.closePic.Anchor = AnchorStyles.Right;
            this.closePic.Image = global::Jallalin.ZalnoZa.Properties.Resources.findClose;
            this.closePic.InitialImage = null;
            this.closePic.Location = new System.Drawing.Point(1040, 3);
            this.closePic.Name = "closePic";
            this.closePic.Size = new System.Drawing.Size(20, 20);
            this.closePic.TabIndex = 7;
            this.closePic.TabStop = false;
            this.closePic.Click += new System.EventHandler(this.closePic_Click);
            this.closePic.MouseEnter += new System.EventHandler(this.closePic_MouseEnter);
            this.closePic.MouseLeave += new System.EventHandler(this.closePic_MouseLeave);
            // 
            // nextPic
            // 
            this.nextPic.Anchor = AnchorStyles.Right;
            this.nextPic.Image = global::Jallalin.ZalnoZa.Properties.Resources.findDown;
            this.nextPic.InitialImage = null;
            this.nextPic.Location = new System.Drawing.Point(1020, 3);
            this.nextPic.Name = "nextPic";
            this.nextPic.Size = new System.Drawing.Size(20, 20);
            this.nextPic.TabIndex = 6;
            this.nextPic.TabStop = false;
            this.nextPic.Click += new System.EventHandler(this.nextPic_Click);
            this.nextPic.MouseEnter += new System.EventHandler(this.nextPic_MouseEnter);
            this.nextPic.MouseLeave += new System.EventHandler(this.nextPic_MouseLeave);
            // 
            // prevPic
            // 
            this.prevPic.Anchor = AnchorStyles.Right;
            this.prevPic.Image = global::Jallalin.ZalnoZa.Properties.Resources.findUp;
            this.prevPic.InitialImage = null;
            this.prevPic.Location = new System.Drawing.Point(1000, 3);
            this.prevPic.Name = "prevPic";
            this.prevPic.Size = new System.Drawing.Size(20, 20);
            this.prevPic.TabIndex = 5;
            this.prevPic.TabStop = false;
            this.prevPic.Click += new System.EventHandler(this.pictureBox1_Click);
            this.prevPic.MouseEnter += new System.EventHandler(this.prevPic_MouseEnter);
            this.prevPic.MouseLeave += new System.EventHandler(this.prevPic_MouseLeave);
            // 
            // itemSelectedLabel
            // 
            this.itemSelectedLabel.Anchor = AnchorStyles.Right;
            this.itemSelectedLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.itemSelectedLabel.Location = new System.Drawing.Point(389, 0);
            this.itemSelectedLabel.Name = "itemSelectedLabel";
            this.itemSelectedLabel.Size = new System.Drawing.Size(300, 25);
            this.itemSelectedLabel.TabIndex = 9;
            this.itemSelectedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FindControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Controls.Add(this.itemSelectedLabel);
            this.Controls.Add(this.closePic);
            this.Controls.Add(this.nextPic);
            this.Controls.Add(this.prevPic);
            this.Controls.Add(this.counterLabel);
            this.Controls.Add(this.findTextBox);
            this.Name = "FindControl";
            this.Size = new System.Drawing.Size(1063, 27);
            ((ISupportInitialize)(this.closePic)).EndInit();
            ((ISupportInitialize)(this.nextPic)).EndInit();
            ((ISupportInitialize)(this.prevPic)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
