/*
 * Collects a pixel width and height, plus a white-background flag, and hands them to the
 * ICopySpeciable's CopySpecial. While Preview is ticked, each edit to the size boxes switches the
 * target to fixed sizing, capped at 2000 per side, and has its parent, cast to TabPanel, recompute
 * the chart and map view areas. Unticking Preview or closing the dialog returns the target to full
 * sizing. The last accepted size is kept in static fields, so the next dialog opens with it. The
 * handlers use parent, so they depend on the internal constructor having set it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.DataView;
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui;

public class CopySpecialDialog : Form
{
	/// <summary>
	/// Static, so the last copied size outlives this dialog and seeds the boxes of the next one.
	/// </summary>
	private static int lastWidth = 600;

	private static int lastHeight = 400;

	private ICopySpeciable parent;

	private IContainer components;

	private Button actionCopy;

	private Label label1;

	private Label label2;

	private TextBox inputWidth;

	private TextBox inputHeight;

	private CheckBox preview;
	private CheckBox chkWhiteBackground;

	public CopySpecialDialog()
	{
		InitializeComponent();
	}

	internal CopySpecialDialog(ICopySpeciable parent)
		: this()
	{
		this.parent = parent;
		// Replaces the designer's default 600 and 400 text with the remembered size.
		inputWidth.Text = lastWidth.ToString();
		inputHeight.Text = lastHeight.ToString();
		chkWhiteBackground.Checked = true;
	}

	private void actionCopy_Click(object sender, EventArgs e)
	{
		bool hasError = false;
		var width = 0;
		var height = 0;
		// Non-numeric text or a value below 50 turns the box pink and blocks the copy; for example
		// "49" or "abc" fail and "50" passes.
		if (!int.TryParse(inputWidth.Text, out width) || width < 50)
		{
			inputWidth.BackColor = Color.Pink;
			hasError = true;
		}
		if (!int.TryParse(inputHeight.Text, out height) || height < 50)
		{
			inputHeight.BackColor = Color.Pink;
			hasError = true;
		}
		if (!hasError)
		{
			parent.CopySpecial(width, height, chkWhiteBackground.Checked);
			// The size is remembered only after a copy request, so rejected input leaves the
			// earlier values in place.
			lastWidth = width;
			lastHeight = height;
			Close();
		}
	}

	private void updateParentSize()
	{
		bool hasError = false;
		var width = 0;
		var height = 0;
		if (!int.TryParse(inputWidth.Text, out width) || width < 50)
		{
			inputWidth.BackColor = Color.Pink;
			hasError = true;
		}
		if (!int.TryParse(inputHeight.Text, out height) || height < 50)
		{
			inputHeight.BackColor = Color.Pink;
			hasError = true;
		}
		// Valid input clears any pink highlight before the target is resized.
		if (!hasError)
		{
			inputWidth.BackColor = Color.White;
			inputHeight.BackColor = Color.White;
			parent.SizeMode = DataViewSizeMode.Fixed;
			// Only the preview is capped; a width of 2500 previews at 2000, while a copy still
			// passes 2500.
			if (width < 2000)
			{
				parent.Width = width;
			}
			else
			{
				parent.Width = 2000;
			}
			if (height < 2000)
			{
				parent.Height = height;
			}
			else
			{
				parent.Height = 2000;
			}
			((TabPanel)parent.Parent).setViewAreaBounds(ViewType.Chart);
			((TabPanel)parent.Parent).setViewAreaBounds(ViewType.Map);
		}
	}

	private void preview_CheckedChanged(object sender, EventArgs e)
	{
		if (preview.Checked)
		{
			updateParentSize();
			return;
		}
		// Unticking restores full sizing and lays out the chart and map areas again, as closing
		// does.
		parent.SizeMode = DataViewSizeMode.Full;
		((TabPanel)parent.Parent).setViewAreaBounds(ViewType.Chart);
		((TabPanel)parent.Parent).setViewAreaBounds(ViewType.Map);
	}

	private void inputWidth_TextChanged(object sender, EventArgs e)
	{
		// Text edits resize the target only while Preview is ticked.
		if (preview.Checked)
		{
			updateParentSize();
		}
	}

	private void inputHeight_TextChanged(object sender, EventArgs e)
	{
		if (preview.Checked)
		{
			updateParentSize();
		}
	}

	protected override void OnClosing(CancelEventArgs e)
	{
		base.OnClosing(e);
		// Runs on every close, including the one after a successful copy, so a previewed fixed
		// size does not remain on the view.
		parent.SizeMode = DataViewSizeMode.Full;
		((TabPanel)parent.Parent).setViewAreaBounds(ViewType.Chart);
		((TabPanel)parent.Parent).setViewAreaBounds(ViewType.Map);
	}

	private void chkWhiteBackground_CheckedChanged(object sender, EventArgs e)
	{
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		actionCopy = new Button();
		label1 = new Label();
		label2 = new Label();
		inputWidth = new TextBox();
		inputHeight = new TextBox();
		preview = new CheckBox();
		chkWhiteBackground = new CheckBox();
		SuspendLayout();
		actionCopy.Location = new Point(106, 128);
		actionCopy.Name = "actionCopy";
		actionCopy.Size = new Size(113, 25);
		actionCopy.TabIndex = 3;
		actionCopy.Text = "Copy to clipboard";
		actionCopy.UseVisualStyleBackColor = true;
		actionCopy.Click += actionCopy_Click;
		label1.AutoSize = true;
		label1.Location = new Point(29, 24);
		label1.Name = "label1";
		label1.Size = new Size(35, 13);
		label1.TabIndex = 1;
		label1.Text = "Width";
		label2.AutoSize = true;
		label2.Location = new Point(29, 50);
		label2.Name = "label2";
		label2.Size = new Size(38, 13);
		label2.TabIndex = 2;
		label2.Text = "Height";
		inputWidth.Location = new Point(106, 21);
		inputWidth.Name = "inputWidth";
		inputWidth.Size = new Size(80, 20);
		inputWidth.TabIndex = 1;
		inputWidth.Text = "600";
		inputWidth.TextAlign = HorizontalAlignment.Right;
		inputWidth.TextChanged += inputWidth_TextChanged;
		inputHeight.Location = new Point(106, 47);
		inputHeight.Name = "inputHeight";
		inputHeight.Size = new Size(80, 20);
		inputHeight.TabIndex = 2;
		inputHeight.Text = "400";
		inputHeight.TextAlign = HorizontalAlignment.Right;
		inputHeight.TextChanged += inputHeight_TextChanged;
		preview.AutoSize = true;
		preview.Location = new Point(106, 73);
		preview.Name = "preview";
		preview.Size = new Size(64, 17);
		preview.TabIndex = 4;
		preview.Text = "Preview";
		preview.UseVisualStyleBackColor = true;
		preview.CheckedChanged += preview_CheckedChanged;
		chkWhiteBackground.AutoSize = true;
		chkWhiteBackground.Location = new Point(106, 96);
		chkWhiteBackground.Name = "chkWhiteBackground";
		chkWhiteBackground.Size = new Size(133, 17);
		chkWhiteBackground.TabIndex = 5;
		chkWhiteBackground.Text = "Use white background";
		chkWhiteBackground.UseVisualStyleBackColor = true;
		chkWhiteBackground.CheckedChanged += chkWhiteBackground_CheckedChanged;
		AcceptButton = actionCopy;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(243, 165);
		Controls.Add(chkWhiteBackground);
		Controls.Add(preview);
		Controls.Add(inputHeight);
		Controls.Add(inputWidth);
		Controls.Add(label2);
		Controls.Add(label1);
        Controls.Add(actionCopy);
		FormBorderStyle = FormBorderStyle.FixedToolWindow;
		Name = "CopySpecialDialog";
		SizeGripStyle = SizeGripStyle.Hide;
		StartPosition = FormStartPosition.CenterScreen;
		Text = "CopySpecial";
		ResumeLayout(false);
		PerformLayout();
	}
}
