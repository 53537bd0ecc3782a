/*
 * Edits a ColorPalette in place: the constructor copies the palette's settings into check boxes,
 * radio buttons, color swatches, a text box and two track bars, and each event handler writes one
 * control's change straight back to the palette. The read-only _initialized flag is set only at
 * the end of the constructor, so handlers ignore the events raised while the constructor fills the
 * controls. The three swatch click handlers also set the mono color fill type, and the mono color
 * radio button reuses them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using WelleLia.CubeBrowser.Datastructure;

namespace Jallalin.ZalnoZa.Gui.Preferences.Map
{
	public class ColorPanel : OptionsPanel
	{

		#region Fields

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label lblHeader;

		private System.Windows.Forms.CheckBox chkShowText;

		private System.Windows.Forms.GroupBox grpPosition;

		private System.Windows.Forms.RadioButton rdoMonoColor;

		private System.Windows.Forms.RadioButton rdoPattern;

		private System.Windows.Forms.RadioButton rdoColorSpread;

		private System.Windows.Forms.TrackBar trackSaturation;

		private System.Windows.Forms.GroupBox groupBox1;

		private System.Windows.Forms.PictureBox colorGreen;

		private System.Windows.Forms.PictureBox colorBlue;

		private System.Windows.Forms.PictureBox colorOrange;

		private System.Windows.Forms.RadioButton rdoCustomColors;

		private System.Windows.Forms.PictureBox customMonoColor;

		/// <summary>
		/// The palette passed to the constructor; the handlers change this instance directly, not a
		/// copy held by the panel.
		/// </summary>
		private readonly ColorPalette _palette;

		/// <summary>
		/// Stays false until the last steps of the constructor, so handlers that test it skip the
		/// events fired while controls are being filled.
		/// </summary>
		private readonly bool _initialized;

		/// <summary>
		/// Set by MouseDown on either track bar and cleared by the MouseUp that writes the value,
		/// so a drag updates the palette once, on release; both track bars share this flag.
		/// </summary>
		private bool _tsMouseDown = false;

		private System.Windows.Forms.CheckBox chkTransparentFill;

		private System.Windows.Forms.CheckBox chkDrawBorder;

		private Jallalin.ZalnoZa.Gui.Controls.PreferenceTextBox inputSalt;

		private System.Windows.Forms.ColorDialog mapUserDefinedColorDialog;

		private System.Windows.Forms.GroupBox groupTransparent;

		private System.Windows.Forms.TrackBar tbTransparentValue;

		private System.Windows.Forms.RadioButton rdoBlackWhite;

		#endregion


		#region Constructors
		public ColorPanel(ColorPalette palette)
		{

			InitializeComponent();
			// Suspended stays true while controls are filled; the salt handlers test it as well as
			// _initialized.
			Suspended = true;

			_palette = palette;
			chkShowText.Checked = palette.DrawText;
			grpPosition.Visible = true;
			// The black and white option is hidden, yet it is still checked below when the
			// palette's fill type is BlackWhite.
			rdoBlackWhite.Visible = false;

			chkTransparentFill.Checked = palette.TransparentFill;
			// A fraction from 0 to 1 becomes a position from 0 to 100, e.g. 0.35 rounds to 35; a
			// value outside that range makes the TrackBar setter throw.
			tbTransparentValue.Value = (int)Math.Round(palette.TransparentValue * 100);
			groupTransparent.Enabled = palette.TransparentFill;

			chkDrawBorder.Checked = palette.DrawBorder;
			trackSaturation.Value = (int)Math.Round(palette.Saturation * 100);

			// All swatches start unframed so the switch below marks at most one with a 3D border
			// as the selected mono color.
			colorBlue.BorderStyle = BorderStyle.None;
			colorGreen.BorderStyle = BorderStyle.None;
			colorOrange.BorderStyle = BorderStyle.None;

			switch (palette.FillType)
			{
				case FillType.Pattern: rdoPattern.Checked = true;
					break;
				case FillType.MonoColor: rdoMonoColor.Checked = true;
					break;
				case FillType.ColorSpread: rdoColorSpread.Checked = true;
					break;

				case FillType.CustomColors: rdoCustomColors.Checked = true;
					break;
				case FillType.BlackWhite: rdoBlackWhite.Checked = true;
					break;
			}
			switch (palette.MonoColor)
			{
				case MonoColor.Blue:
					colorBlue.BorderStyle = BorderStyle.Fixed3D;
					break;
				case MonoColor.Green:
					colorGreen.BorderStyle = BorderStyle.Fixed3D;
					break;
				case MonoColor.Orange:
					colorOrange.BorderStyle = BorderStyle.Fixed3D;
					break;
			}

			// setup salt box
			inputSalt.Text = palette.Salt;

			_initialized = true;
			Suspended = false;
		}
		#endregion

		private void chkShowText_CheckedChanged(object sender, EventArgs e)
		{

			if (!_initialized)
			{
				return;
			}
			_palette.DrawText = ((CheckBox)sender).Checked;
		}

		private void rdoPattern_CheckedChanged(object sender, EventArgs e)
		{
			if (!_initialized)
			{
				return;
			}
			// Within one group box, CheckedChanged fires on both the button losing the check and
			// the one gaining it; only the one gaining it updates the fill type.
			if (rdoPattern.Checked)
			{
				_palette.FillType = FillType.Pattern;
			}
		}

		private void rdoMonoColor_CheckedChanged(object sender, EventArgs e)
		{
			if (!_initialized)
			{
				return;
			}
			// Reapplies the palette's current mono color through its swatch handler, which also
			// sets FillType to MonoColor; if MonoColor is none of Blue, Green or Orange, nothing
			// is written.
			if (rdoMonoColor.Checked)
			{
				switch (_palette.MonoColor)
				{
					case MonoColor.Blue:
						colorBlue_Click(sender, e);
						break;
					case MonoColor.Green:
						colorGreen_Click(sender, e);
						break;
					case MonoColor.Orange:
						colorOrange_Click(sender, e);
						break;
				}
			}
		}

		private void rdoColorSpread_CheckedChanged(object sender, EventArgs e)
		{
			if (!_initialized)
			{
				return;
			}
			if (rdoColorSpread.Checked)
			{
				_palette.FillType = FillType.ColorSpread;
			}
		}

		private void rdoCustomColors_CheckedChanged(object sender, EventArgs e)
		{
			if (!_initialized)
			{
				return;
			}
			if (rdoCustomColors.Checked)
			{
				_palette.FillType = FillType.CustomColors;
			}
		}

		private void rdoBlackWhite_CheckedChanged(object sender, EventArgs e)
		{
			if (!_initialized)
			{
				return;
			}
			if (rdoBlackWhite.Checked)
			{
				_palette.FillType = FillType.BlackWhite;
			}
		}

		#region Controls events

		private void trackSaturation_KeyUp(object sender, KeyEventArgs e)
		{
			if (!_initialized)
			{
				return;
			}
			// The position divided by 100 gives the fraction, e.g. 70 gives 0.7; key changes are
			// written on key release.
			_palette.Saturation = ((TrackBar)sender).Value / 100f;
		}

		private void trackSaturation_MouseUp(object sender, MouseEventArgs e)
		{
			if (_tsMouseDown)
			{
				_tsMouseDown = false;
				_palette.Saturation = ((TrackBar)sender).Value / 100f;
			}
		}

		private void trackSaturation_MouseDown(object sender, MouseEventArgs e)
		{
			_tsMouseDown = true;
		}

		private void colorBlue_Click(object sender, EventArgs e)
		{
			if (!_initialized)
			{
				return;
			}
			// The radio handler is detached while checking it; otherwise it would first run the
			// swatch handler for the palette's previous mono color.
			rdoMonoColor.CheckedChanged -= rdoMonoColor_CheckedChanged;
			rdoMonoColor.Checked = true;
			rdoMonoColor.CheckedChanged += rdoMonoColor_CheckedChanged;

			colorBlue.BorderStyle = BorderStyle.Fixed3D;
			colorGreen.BorderStyle = BorderStyle.None;
			colorOrange.BorderStyle = BorderStyle.None;
			_palette.StartSuspendChange();
			_palette.MonoColor = MonoColor.Blue;
			_palette.FillType = FillType.MonoColor;
			_palette.EndSuspendChange();
		}

		private void colorGreen_Click(object sender, EventArgs e)
		{
			if (!_initialized)
			{
				return;
			}
			rdoMonoColor.CheckedChanged -= rdoMonoColor_CheckedChanged;
			rdoMonoColor.Checked = true;
			rdoMonoColor.CheckedChanged += rdoMonoColor_CheckedChanged;

			colorBlue.BorderStyle = BorderStyle.None;
			colorGreen.BorderStyle = BorderStyle.Fixed3D;
			colorOrange.BorderStyle = BorderStyle.None;

			_palette.StartSuspendChange();
			_palette.MonoColor = MonoColor.Green;
			_palette.FillType = FillType.MonoColor;
			_palette.EndSuspendChange();
		}

		private void colorOrange_Click(object sender, EventArgs e)
		{
			if (!_initialized)
			{
				return;
			}
			rdoMonoColor.CheckedChanged -= rdoMonoColor_CheckedChanged;
			rdoMonoColor.Checked = true;
			rdoMonoColor.CheckedChanged += rdoMonoColor_CheckedChanged;
			
			colorBlue.BorderStyle = BorderStyle.None;
			colorGreen.BorderStyle = BorderStyle.None;
			colorOrange.BorderStyle = BorderStyle.Fixed3D;

			_palette.StartSuspendChange();
			_palette.MonoColor = MonoColor.Orange;
			_palette.FillType = FillType.MonoColor;
			_palette.EndSuspendChange();
		}

		private void customMonoColor_Click(object sender, EventArgs e)
		{
			if (!_initialized)
			{
				return;
			}

			ColorDialog ud = new ColorDialog();
			if (ud.ShowDialog(this) == DialogResult.OK)
			{
				customMonoColor.BackColor = ud.Color;
			}
		}

		private void chkTransparentFill_CheckedChanged(object sender, EventArgs e)
		{
			if (!_initialized) return;
			_palette.TransparentFill = chkTransparentFill.Checked;
			// The transparency grade group is enabled only while transparent fill is on, the same
			// rule the constructor applies.
			groupTransparent.Enabled = _palette.TransparentFill;
		}

		private void chkDrawBorder_CheckedChanged(object sender, EventArgs e)
		{
			if (!_initialized) return;
			_palette.DrawBorder = chkDrawBorder.Checked;
		}

		private void inputSalt_Leave(object sender, EventArgs e)
		{
			// The salt is saved when focus leaves the box or on Return; other keystrokes change
			// only the box.
			if (!_initialized || Suspended)
			{
				return;
			}
			_palette.Salt = inputSalt.Text;
		}

		private void inputSalt_KeyDown(object sender, KeyEventArgs e)
		{
			if (!_initialized || Suspended)
			{
				return;
			}
			if (e.KeyCode == Keys.Return)
			{
				_palette.Salt = inputSalt.Text;
			}
		}

		private void tbTransparentValue_MouseUp(object sender, MouseEventArgs e)
		{
			if (_tsMouseDown)
			{
				_tsMouseDown = false;
				// Same mapping as saturation: position 25 stores 0.25.
				_palette.TransparentValue = ((TrackBar)sender).Value / 100f;
			}
		}

		private void tbTransparentValue_MouseDown(object sender, MouseEventArgs e)
		{
			_tsMouseDown = true;
		}

		private void tbTransparentValue_KeyUp(object sender, KeyEventArgs e)
		{
			if (!_initialized)
			{
				return;
			}
			_palette.TransparentValue = ((TrackBar)sender).Value / 100f;
		}
		#endregion


		#region Dispose & Designer code

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls, puts the swatches, radio buttons and salt box in the Color type
		/// group and each track bar in its own group, sets both track bars' Maximum to 100 and
		/// wires every handler above.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblHeader = new System.Windows.Forms.Label();
			this.chkShowText = new System.Windows.Forms.CheckBox();
			this.grpPosition = new System.Windows.Forms.GroupBox();
			this.rdoBlackWhite = new System.Windows.Forms.RadioButton();
			this.inputSalt = new Jallalin.ZalnoZa.Gui.Controls.PreferenceTextBox();
			this.customMonoColor = new System.Windows.Forms.PictureBox();
			this.rdoCustomColors = new System.Windows.Forms.RadioButton();
			this.colorOrange = new System.Windows.Forms.PictureBox();
			this.colorGreen = new System.Windows.Forms.PictureBox();
			this.colorBlue = new System.Windows.Forms.PictureBox();
			this.rdoColorSpread = new System.Windows.Forms.RadioButton();
			this.rdoMonoColor = new System.Windows.Forms.RadioButton();
			this.rdoPattern = new System.Windows.Forms.RadioButton();
			this.trackSaturation = new System.Windows.Forms.TrackBar();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.chkTransparentFill = new System.Windows.Forms.CheckBox();
			this.chkDrawBorder = new System.Windows.Forms.CheckBox();
			this.mapUserDefinedColorDialog = new System.Windows.Forms.ColorDialog();
			this.groupTransparent = new System.Windows.Forms.GroupBox();
			this.tbTransparentValue = new System.Windows.Forms.TrackBar();
			this.grpPosition.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.customMonoColor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorOrange)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorGreen)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorBlue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackSaturation)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupTransparent.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbTransparentValue)).BeginInit();
			this.SuspendLayout();
			// 
			// lblHeader
			// 
			this.lblHeader.AutoSize = true;
			this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lblHeader.Location = new System.Drawing.Point(13, 10);
			this.lblHeader.Name = "lblHeader";
			this.lblHeader.Size = new System.Drawing.Size(101, 20);
			this.lblHeader.TabIndex = 5;
			this.lblHeader.Text = "Chart palette";
			// 
			// chkShowText
			// 
			this.chkShowText.AutoSize = true;
			this.chkShowText.Location = new System.Drawing.Point(17, 46);
			this.chkShowText.Name = "chkShowText";
			this.chkShowText.Size = new System.Drawing.Size(73, 17);
			this.chkShowText.TabIndex = 10;
			this.chkShowText.Text = "Show text";
			this.chkShowText.UseVisualStyleBackColor = true;
			this.chkShowText.CheckedChanged += new System.EventHandler(this.chkShowText_CheckedChanged);
			// 
			// grpPosition
			// 
			this.grpPosition.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.grpPosition.Controls.Add(this.rdoBlackWhite);
			this.grpPosition.Controls.Add(this.inputSalt);
			this.grpPosition.Controls.Add(this.customMonoColor);
			this.grpPosition.Controls.Add(this.rdoCustomColors);
			this.grpPosition.Controls.Add(this.colorOrange);
			this.grpPosition.Controls.Add(this.colorGreen);
			this.grpPosition.Controls.Add(this.colorBlue);
			this.grpPosition.Controls.Add(this.rdoColorSpread);
			this.grpPosition.Controls.Add(this.rdoMonoColor);
			this.grpPosition.Controls.Add(this.rdoPattern);
			this.grpPosition.Location = new System.Drawing.Point(15, 123);
			this.grpPosition.Name = "grpPosition";
			this.grpPosition.Size = new System.Drawing.Size(267, 199);
			this.grpPosition.TabIndex = 19;
			this.grpPosition.TabStop = false;
			this.grpPosition.Text = "Color type";
			// 
			// rdoBlackWhite
			// 
			this.rdoBlackWhite.AutoSize = true;
			this.rdoBlackWhite.Location = new System.Drawing.Point(14, 175);
			this.rdoBlackWhite.Name = "rdoBlackWhite";
			this.rdoBlackWhite.Size = new System.Drawing.Size(136, 17);
			this.rdoBlackWhite.TabIndex = 11;
			this.rdoBlackWhite.TabStop = true;
			this.rdoBlackWhite.Text = "Black and white palette";
			this.rdoBlackWhite.UseVisualStyleBackColor = true;
			this.rdoBlackWhite.CheckedChanged += new System.EventHandler(this.rdoBlackWhite_CheckedChanged);
			// 
			// inputSalt
			// 
			this.inputSalt.Location = new System.Drawing.Point(33, 124);
			this.inputSalt.Name = "inputSalt";
			this.inputSalt.Size = new System.Drawing.Size(129, 20);
			this.inputSalt.TabIndex = 10;
			this.inputSalt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.inputSalt_KeyDown);
			this.inputSalt.Leave += new System.EventHandler(this.inputSalt_Leave);
			// 
			// customMonoColor
			// 
			this.customMonoColor.BackColor = System.Drawing.Color.White;
			this.customMonoColor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.customMonoColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.customMonoColor.Cursor = System.Windows.Forms.Cursors.AppStarting;
			this.customMonoColor.Enabled = false;
			this.customMonoColor.Location = new System.Drawing.Point(138, 69);
			this.customMonoColor.Name = "customMonoColor";
			this.customMonoColor.Size = new System.Drawing.Size(24, 24);
			this.customMonoColor.TabIndex = 9;
			this.customMonoColor.TabStop = false;
			this.customMonoColor.Visible = false;
			this.customMonoColor.Click += new System.EventHandler(this.customMonoColor_Click);
			// 
			// rdoCustomColors
			// 
			this.rdoCustomColors.AutoSize = true;
			this.rdoCustomColors.Location = new System.Drawing.Point(14, 152);
			this.rdoCustomColors.Name = "rdoCustomColors";
			this.rdoCustomColors.Size = new System.Drawing.Size(95, 17);
			this.rdoCustomColors.TabIndex = 8;
			this.rdoCustomColors.TabStop = true;
			this.rdoCustomColors.Text = "Custom palette";
			this.rdoCustomColors.UseVisualStyleBackColor = true;
			this.rdoCustomColors.CheckedChanged += new System.EventHandler(this.rdoCustomColors_CheckedChanged);
			// 
			// colorOrange
			// 
			this.colorOrange.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(180)))), ((int)(((byte)(110)))));
			this.colorOrange.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.colorOrange.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.colorOrange.Location = new System.Drawing.Point(104, 69);
			this.colorOrange.Name = "colorOrange";
			this.colorOrange.Size = new System.Drawing.Size(24, 24);
			this.colorOrange.TabIndex = 7;
			this.colorOrange.TabStop = false;
			this.colorOrange.Click += new System.EventHandler(this.colorOrange_Click);
			// 
			// colorGreen
			// 
			this.colorGreen.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(230)))), ((int)(((byte)(170)))));
			this.colorGreen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.colorGreen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.colorGreen.Location = new System.Drawing.Point(71, 69);
			this.colorGreen.Name = "colorGreen";
			this.colorGreen.Size = new System.Drawing.Size(24, 24);
			this.colorGreen.TabIndex = 6;
			this.colorGreen.TabStop = false;
			this.colorGreen.Click += new System.EventHandler(this.colorGreen_Click);
			// 
			// colorBlue
			// 
			this.colorBlue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(170)))), ((int)(((byte)(255)))));
			this.colorBlue.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.colorBlue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.colorBlue.Location = new System.Drawing.Point(37, 69);
			this.colorBlue.Name = "colorBlue";
			this.colorBlue.Size = new System.Drawing.Size(24, 24);
			this.colorBlue.TabIndex = 5;
			this.colorBlue.TabStop = false;
			this.colorBlue.Click += new System.EventHandler(this.colorBlue_Click);
			// 
			// rdoColorSpread
			// 
			this.rdoColorSpread.AutoSize = true;
			this.rdoColorSpread.Location = new System.Drawing.Point(15, 101);
			this.rdoColorSpread.Name = "rdoColorSpread";
			this.rdoColorSpread.Size = new System.Drawing.Size(102, 17);
			this.rdoColorSpread.TabIndex = 4;
			this.rdoColorSpread.TabStop = true;
			this.rdoColorSpread.Text = "Full color spread";
			this.rdoColorSpread.UseVisualStyleBackColor = true;
			this.rdoColorSpread.CheckedChanged += new System.EventHandler(this.rdoColorSpread_CheckedChanged);
			// 
			// rdoMonoColor
			// 
			this.rdoMonoColor.AutoSize = true;
			this.rdoMonoColor.Location = new System.Drawing.Point(15, 46);
			this.rdoMonoColor.Name = "rdoMonoColor";
			this.rdoMonoColor.Size = new System.Drawing.Size(113, 17);
			this.rdoMonoColor.TabIndex = 3;
			this.rdoMonoColor.TabStop = true;
			this.rdoMonoColor.Text = "Mono color palette";
			this.rdoMonoColor.UseVisualStyleBackColor = true;
			this.rdoMonoColor.CheckedChanged += new System.EventHandler(this.rdoMonoColor_CheckedChanged);
			// 
			// rdoPattern
			// 
			this.rdoPattern.AutoSize = true;
			this.rdoPattern.Location = new System.Drawing.Point(15, 23);
			this.rdoPattern.Name = "rdoPattern";
			this.rdoPattern.Size = new System.Drawing.Size(94, 17);
			this.rdoPattern.TabIndex = 2;
			this.rdoPattern.TabStop = true;
			this.rdoPattern.Text = "Default palette";
			this.rdoPattern.UseVisualStyleBackColor = true;
			this.rdoPattern.CheckedChanged += new System.EventHandler(this.rdoPattern_CheckedChanged);
			// 
			// trackSaturation
			// 
			this.trackSaturation.Location = new System.Drawing.Point(15, 26);
			this.trackSaturation.Maximum = 100;
			this.trackSaturation.Name = "trackSaturation";
			this.trackSaturation.Size = new System.Drawing.Size(234, 45);
			this.trackSaturation.TabIndex = 20;
			this.trackSaturation.TickFrequency = 10;
			this.trackSaturation.Value = 100;
			this.trackSaturation.KeyUp += new System.Windows.Forms.KeyEventHandler(this.trackSaturation_KeyUp);
			this.trackSaturation.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trackSaturation_MouseDown);
			this.trackSaturation.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trackSaturation_MouseUp);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.trackSaturation);
			this.groupBox1.Location = new System.Drawing.Point(17, 328);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(265, 81);
			this.groupBox1.TabIndex = 21;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Color saturation";
			// 
			// chkTransparentFill
			// 
			this.chkTransparentFill.AutoSize = true;
			this.chkTransparentFill.Location = new System.Drawing.Point(17, 69);
			this.chkTransparentFill.Name = "chkTransparentFill";
			this.chkTransparentFill.Size = new System.Drawing.Size(95, 17);
			this.chkTransparentFill.TabIndex = 22;
			this.chkTransparentFill.Text = "Transparent fill";
			this.chkTransparentFill.UseVisualStyleBackColor = true;
			this.chkTransparentFill.CheckedChanged += new System.EventHandler(this.chkTransparentFill_CheckedChanged);
			// 
			// chkDrawBorder
			// 
			this.chkDrawBorder.AutoSize = true;
			this.chkDrawBorder.Location = new System.Drawing.Point(17, 92);
			this.chkDrawBorder.Name = "chkDrawBorder";
			this.chkDrawBorder.Size = new System.Drawing.Size(84, 17);
			this.chkDrawBorder.TabIndex = 23;
			this.chkDrawBorder.Text = "Draw border";
			this.chkDrawBorder.UseVisualStyleBackColor = true;
			this.chkDrawBorder.CheckedChanged += new System.EventHandler(this.chkDrawBorder_CheckedChanged);
			// 
			// groupTransparent
			// 
			this.groupTransparent.Controls.Add(this.tbTransparentValue);
			this.groupTransparent.Location = new System.Drawing.Point(17, 415);
			this.groupTransparent.Name = "groupTransparent";
			this.groupTransparent.Size = new System.Drawing.Size(265, 81);
			this.groupTransparent.TabIndex = 22;
			this.groupTransparent.TabStop = false;
			this.groupTransparent.Text = "Transparent Grade";
			// 
			// tbTransparentValue
			// 
			this.tbTransparentValue.Location = new System.Drawing.Point(15, 26);
			this.tbTransparentValue.Maximum = 100;
			this.tbTransparentValue.Name = "tbTransparentValue";
			this.tbTransparentValue.Size = new System.Drawing.Size(234, 45);
			this.tbTransparentValue.TabIndex = 20;
			this.tbTransparentValue.TickFrequency = 10;
			this.tbTransparentValue.Value = 1;
			this.tbTransparentValue.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbTransparentValue_KeyUp);
			this.tbTransparentValue.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tbTransparentValue_MouseDown);
			this.tbTransparentValue.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tbTransparentValue_MouseUp);
			// 
			// ColorPanel
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.groupTransparent);
			this.Controls.Add(this.chkDrawBorder);
			this.Controls.Add(this.chkTransparentFill);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.chkShowText);
			this.Controls.Add(this.lblHeader);
			this.Controls.Add(this.grpPosition);
			this.Name = "ColorPanel";
			this.Size = new System.Drawing.Size(302, 499);
			this.grpPosition.ResumeLayout(false);
			this.grpPosition.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.customMonoColor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorOrange)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorGreen)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorBlue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackSaturation)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupTransparent.ResumeLayout(false);
			this.groupTransparent.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.tbTransparentValue)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
