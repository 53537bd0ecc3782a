/*
 * Topmost message dialog showing a caption and read-only multiline text, with either an OK button
 * or a Yes/No pair and an optional "do not show again" check box. Constructors chain from designer
 * setup, to caption and text, to button and check box visibility, then to the exit-on-close flag.
 * Button handlers store a MessageFormResult in Result and close the form, while the check box
 * copies its state into ResultDontShowNextTime each time it changes. Callers read both properties
 * after the form closes.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Jallalin.ZalnoZa.Properties;

namespace Jallalin.ZalnoZa.Gui
{
	public class MessageForm : Form
	{
		/// <summary>
		/// When true, closing this dialog ends the whole application through Application.Exit in
		/// OnClosed.
		/// </summary>
		bool exitOnClose = false;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;
		private Button actionOk;
		private TextBox infoMessage;
		private CheckBox checkNotShowAgain;
		private Button actionYes;
		private Button actionNo;

		public MessageFormResult Result { get; set; }
		public bool ResultDontShowNextTime { get; set; }
		internal MessageForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		public MessageForm(String caption, String message) : this()
		{
			this.Text = caption;
			this.infoMessage.Text = message;
		}
		/// <summary>
		/// Every button is hidden first, so a buttons value other than Ok or YesNo leaves the
		/// dialog with no button at all.
		/// </summary>
		public MessageForm(String caption, String message, bool notShowAgain, MessageFormButtons buttons) : this(caption, message)
		{
			if (notShowAgain)
			{
				checkNotShowAgain.Visible = true;
			}

			actionYes.Visible = false;
			actionNo.Visible = false;
			actionOk.Visible = false;

			switch (buttons)
			{
				case MessageFormButtons.Ok:
					actionOk.Visible = true;
					break;
				case MessageFormButtons.YesNo:
					actionYes.Visible = true;
					actionNo.Visible = true;
					break;
			}
		}

		/// <summary>
		/// Passes false for notShowAgain, so this overload never shows the check box.
		/// </summary>
		public MessageForm(String caption, String message, MessageFormButtons buttons, bool exitOnClose) : this(caption, message, false, buttons)
		{
			this.exitOnClose = exitOnClose;
		}
		/// <summary>
		/// Keeps the designer's button layout: OK visible, Yes and No hidden.
		/// </summary>
		public MessageForm(String caption, String message, bool exitOnClose) : this(caption, message)
		{
			this.exitOnClose = exitOnClose;
		}

		private void checkNotShowAgain_CheckedChanged(object sender, EventArgs e)
		{
			ResultDontShowNextTime = checkNotShowAgain.Checked;
		}

		private void actionOk_Click(object sender, EventArgs e)
		{
			Result = MessageFormResult.Ok;
			Close();
		}

		private void actionYes_Click(object sender, EventArgs e)
		{
			Result = MessageFormResult.Yes;
			Close();
		}

		private void actionNo_Click(object sender, EventArgs e)
		{
			Result = MessageFormResult.No;
			Close();
		}

		protected override void OnClosed(EventArgs e)
		{
			if (exitOnClose)
			{
				Application.Exit();
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.actionOk = new System.Windows.Forms.Button();
			this.infoMessage = new System.Windows.Forms.TextBox();
			this.checkNotShowAgain = new System.Windows.Forms.CheckBox();
			this.actionYes = new System.Windows.Forms.Button();
			this.actionNo = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// actionOk
			// 
			this.actionOk.Location = new System.Drawing.Point(131, 126);
			this.actionOk.Name = "actionOk";
			this.actionOk.Size = new System.Drawing.Size(99, 28);
			this.actionOk.TabIndex = 1;
			this.actionOk.Text = "OK";
			this.actionOk.UseVisualStyleBackColor = true;
			this.actionOk.Click += new System.EventHandler(this.actionOk_Click);
			// 
			// infoMessage
			// 
			this.infoMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.infoMessage.Location = new System.Drawing.Point(12, 12);
			this.infoMessage.Multiline = true;
			this.infoMessage.Name = "infoMessage";
			this.infoMessage.ReadOnly = true;
			this.infoMessage.Size = new System.Drawing.Size(321, 85);
			this.infoMessage.TabIndex = 10;
			// 
			// checkNotShowAgain
			// 
			this.checkNotShowAgain.AutoSize = true;
			this.checkNotShowAgain.Location = new System.Drawing.Point(24, 103);
			this.checkNotShowAgain.Name = "checkNotShowAgain";
			this.checkNotShowAgain.Size = new System.Drawing.Size(134, 17);
			this.checkNotShowAgain.TabIndex = 4;
			this.checkNotShowAgain.Text = "Do not show this again";
			this.checkNotShowAgain.UseVisualStyleBackColor = true;
			this.checkNotShowAgain.Visible = false;
			this.checkNotShowAgain.CheckedChanged += new System.EventHandler(this.checkNotShowAgain_CheckedChanged);
			// 
			// actionYes
			// 
			this.actionYes.Location = new System.Drawing.Point(71, 126);
			this.actionYes.Name = "actionYes";
			this.actionYes.Size = new System.Drawing.Size(99, 28);
			this.actionYes.TabIndex = 2;
			this.actionYes.Text = "Yes";
			this.actionYes.UseVisualStyleBackColor = true;
			this.actionYes.Visible = false;
			this.actionYes.Click += new System.EventHandler(this.actionYes_Click);
			// 
			// actionNo
			// 
			this.actionNo.Location = new System.Drawing.Point(189, 126);
			this.actionNo.Name = "actionNo";
			this.actionNo.Size = new System.Drawing.Size(99, 28);
			this.actionNo.TabIndex = 3;
			this.actionNo.Text = "No";
			this.actionNo.UseVisualStyleBackColor = true;
			this.actionNo.Visible = false;
			this.actionNo.Click += new System.EventHandler(this.actionNo_Click);
			// 
			// MessageForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(345, 177);
			this.Controls.Add(this.actionNo);
			this.Controls.Add(this.actionYes);
			this.Controls.Add(this.checkNotShowAgain);
			this.Controls.Add(this.infoMessage);
			this.Controls.Add(this.actionOk);
			this.Name = "MessageForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Message";
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
