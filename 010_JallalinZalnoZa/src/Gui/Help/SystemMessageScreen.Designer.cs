namespace Jallalin.ZalnoZa.Gui.Help
{
    partial class SystemMessageScreen
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RichTextBox rtMessageContent;
        private System.Windows.Forms.CheckBox cbStopThisMessage;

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
            this.rtMessageContent = new System.Windows.Forms.RichTextBox();
            this.cbStopThisMessage = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // rtMessageContent
            // 
            this.rtMessageContent.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtMessageContent.Location = new System.Drawing.Point(2, 2);
            this.rtMessageContent.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.rtMessageContent.Name = "rtMessageContent";
            this.rtMessageContent.Size = new System.Drawing.Size(608, 299);
            this.rtMessageContent.TabIndex = 0;
            this.rtMessageContent.Text = "";
            // 
            // cbStopThisMessage
            // 
            this.cbStopThisMessage.AutoSize = true;
            this.cbStopThisMessage.Location = new System.Drawing.Point(2, 307);
            this.cbStopThisMessage.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cbStopThisMessage.Name = "cbStopThisMessage";
            this.cbStopThisMessage.Size = new System.Drawing.Size(229, 17);
            this.cbStopThisMessage.TabIndex = 1;
            this.cbStopThisMessage.Text = "Do not show this message again on startup";
            this.cbStopThisMessage.UseVisualStyleBackColor = true;
            this.cbStopThisMessage.CheckedChanged += new System.EventHandler(this.cbStopThisMessage_CheckedChanged);
            // 
            // SystemMessageScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbStopThisMessage);
            this.Controls.Add(this.rtMessageContent);
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.Name = "SystemMessageScreen";
            this.Size = new System.Drawing.Size(612, 327);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
