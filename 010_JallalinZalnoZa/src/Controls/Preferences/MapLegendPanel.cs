/*
 * A preferences panel that shows and edits the map-legend settings of the active tab's map
 * configuration. The constructor copies the stored values into the controls, and each control's
 * event handler writes its new value straight back to
 * TabPanel.MainInstance.ActiveTab.MapConfiguration. The "Show legend" checkbox decides whether the
 * other legend controls are enabled. A custom legend position is kept as X and Y percentages from
 * 0 to 100, which the small preview panel turns into pixels when painting and back into
 * percentages when clicked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Controls.TabElements;
using Jallalin.ZalnoZa.DataView.ChartEssentials;
using Jallalin.ZalnoZa.DataView.MapEssentials;
using Jallalin.ZalnoZa.Gui.Controls;

namespace Jallalin.ZalnoZa.Controls.Preferences
{
	public class MapLegendPanel : UserControl
	{
		private IContainer components;

		private Label lblHeader;

		private CheckBox chkDraw;

		private GroupBox grpSize;

		private Label patternSizeLabel;

		/// <summary>
		/// The slider holds twice the pattern size: its range of 2 to 8 stands for sizes 1 to 4 in
		/// steps of 0.5.
		/// </summary>
		private TrackBar patternSize;

		private CheckBox invertedSorting;

		private CheckBox clipText;

		private CheckBox showTop;

		private CheckBox chkTop;

		private NumericUpDown spinnerTop;

		private GroupBox grpAlign;

		private Label label4;

		private Label label5;

		private Label label3;

		private NumericUpDown spinnerRows;

		private NumericUpDown spinnerColumns;

		private Label label2;

		private Label label1;

		private RadioButton rdoCustom;

		/// <summary>
		/// Preview area for the custom position: clicking it picks the point, and painting marks
		/// the stored point.
		/// </summary>
		private Panel panel1;

		private RadioButton rdoRight;

		private RadioButton rdoLeft;

		private RadioButton rdoBottom;

		private RadioButton rdoTop;

		private CheckBox chkBackground;

		private PreferenceTextBox tbPosY;

		private PreferenceTextBox tbPosX;

		/// <summary>
		/// Handlers are already wired by InitializeComponent, so setting a control's value here
		/// raises its event whenever the value changes. That handler then writes the same value
		/// back to the configuration.
		/// </summary>
		public MapLegendPanel()
		{
			InitializeComponent();
			// Checking this box raises chkDraw_CheckedChanged, because its starting value is
			// false. That handler is what loads the custom alignment, the X/Y position, the rows,
			// the columns and the background flag into the controls.
			chkDraw.Checked = TabPanel.MainInstance.ActiveTab.MapConfiguration.DrawLegend;
			switch (TabPanel.MainInstance.ActiveTab.MapConfiguration.Legend.LegendAlignment)
			{
			case LegendAlignment.Top:
				rdoTop.Checked = true;
				break;
			case LegendAlignment.Right:
				rdoRight.Checked = true;
				break;
			case LegendAlignment.Bottom:
				rdoBottom.Checked = true;
				break;
			case LegendAlignment.Left:
				rdoLeft.Checked = true;
				break;
			}
			// Halving the stored size gives the slider value, truncated: 1.5 becomes 3 and 1.75
			// also becomes 3. TrackBar rejects values outside 2 to 8, so the stored size must lie
			// between 1 and 4.
			patternSize.Value = (int)((double)TabPanel.MainInstance.ActiveTab.MapConfiguration.Legend.PatternSize / 0.5);
			patternSizeLabel.Text = ((double)patternSize.Value * 0.5).ToString();
			invertedSorting.Checked = TabPanel.MainInstance.ActiveTab.MapConfiguration.Legend.Inverted;
			clipText.Checked = TabPanel.MainInstance.ActiveTab.MapConfiguration.Legend.ClipText;
			chkTop.Checked = TabPanel.MainInstance.ActiveTab.MapConfiguration.Legend.TopSort;
			// NumericUpDown rejects values outside its range, so TopCount must be at least 1 (the
			// minimum set at design time).
			spinnerTop.Value = TabPanel.MainInstance.ActiveTab.MapConfiguration.Legend.TopCount;
			// The dependent controls follow the draw flag, and the top-count spinner is live only
			// while "Show top" is also checked.
			if (chkDraw.Checked)
			{
				invertedSorting.Enabled = true;
				grpAlign.Enabled = true;
				grpSize.Enabled = true;
				clipText.Enabled = true;
				chkTop.Enabled = true;
				if (chkTop.Checked)
				{
					spinnerTop.Enabled = true;
				}
				else
				{
					spinnerTop.Enabled = false;
				}
				chkBackground.Enabled = true;
				return;
			}
			invertedSorting.Enabled = false;
			grpAlign.Enabled = false;
			grpSize.Enabled = false;
			clipText.Enabled = false;
			chkTop.Enabled = false;
			spinnerTop.Enabled = false;
			chkBackground.Enabled = false;
		}

		/// <summary>
		/// Enables or disables the dependent controls in the same way as the constructor. When the
		/// box is turned on, it also refreshes the alignment and custom-layout controls from the
		/// configuration.
		/// </summary>
		private void chkDraw_CheckedChanged(object sender, EventArgs e)
		{
			TabPanel.MainInstance.ActiveTab.MapConfiguration.DrawLegend = chkDraw.Checked;
			if (chkDraw.Checked)
			{
				invertedSorting.Enabled = true;
				grpAlign.Enabled = true;
				grpSize.Enabled = true;
				clipText.Enabled = true;
				chkTop.Enabled = true;
				if (chkTop.Checked)
				{
					spinnerTop.Enabled = true;
				}
				else
				{
					spinnerTop.Enabled = false;
				}
				chkBackground.Enabled = true;
				switch (TabPanel.MainInstance.ActiveTab.MapConfiguration.Legend.LegendAlignment)
				{
				case LegendAlignment.Custom:
					rdoCustom.Checked = true;
					break;
				case LegendAlignment.Bottom:
					rdoBottom.Checked = true;
					break;
				}
				// Setting these boxes raises their TextChanged handlers, which parse and clamp the
				// value and store it again through setCustomPoint.
				tbPosX.Text = TabPanel.MainInstance.ActiveTab.MapConfiguration.LegendPoint.X.ToString();
				tbPosY.Text = TabPanel.MainInstance.ActiveTab.MapConfiguration.LegendPoint.Y.ToString();
				spinnerRows.Value = TabPanel.MainInstance.ActiveTab.MapConfiguration.LegendCustomRows;
				spinnerColumns.Value = TabPanel.MainInstance.ActiveTab.MapConfiguration.LegendCustomColumns;
				chkBackground.Checked = TabPanel.MainInstance.ActiveTab.MapConfiguration.LegendBackground;
				return;
			}
			invertedSorting.Enabled = false;
			grpAlign.Enabled = false;
			grpSize.Enabled = false;
			clipText.Enabled = false;
			chkTop.Enabled = false;
			spinnerTop.Enabled = false;
			chkBackground.Enabled = false;
		}

		/// <summary>
		/// Unchecking a radio button also raises CheckedChanged, so only the button that became
		/// checked writes the alignment.
		/// </summary>
		private void rdoTop_CheckedChanged(object sender, EventArgs e)
		{
			if (rdoTop.Checked)
			{
				TabPanel.MainInstance.ActiveTab.MapConfiguration.Legend.LegendAlignment = LegendAlignment.Top;
			}
		}

		private void rdoRight_CheckedChanged(object sender, EventArgs e)
		{
			if (rdoRight.Checked)
			{
				TabPanel.MainInstance.ActiveTab.MapConfiguration.Legend.LegendAlignment = LegendAlignment.Right;
			}
		}

		private void rdoBottom_CheckedChanged(object sender, EventArgs e)
		{
			if (rdoBottom.Checked)
			{
				TabPanel.MainInstance.ActiveTab.MapConfiguration.Legend.LegendAlignment = LegendAlignment.Bottom;
			}
		}

		private void rdoLeft_CheckedChanged(object sender, EventArgs e)
		{
			if (rdoLeft.Checked)
			{
				TabPanel.MainInstance.ActiveTab.MapConfiguration.Legend.LegendAlignment = LegendAlignment.Left;
			}
		}

		private void patternSize_Scroll(object sender, EventArgs e)
		{
			patternSizeLabel.Text = ((double)patternSize.Value * 0.5).ToString();
			TabPanel.MainInstance.ActiveTab.MapConfiguration.Legend.PatternSize = (float)patternSize.Value * 0.5f;
		}

		private void invertedSorting_CheckedChanged(object sender, EventArgs e)
		{
			TabPanel.MainInstance.ActiveTab.MapConfiguration.Legend.Inverted = invertedSorting.Checked;
		}

		private void clipText_CheckedChanged(object sender, EventArgs e)
		{
			TabPanel.MainInstance.ActiveTab.MapConfiguration.Legend.ClipText = clipText.Checked;
		}

		private void chkTop_CheckedChanged(object sender, EventArgs e)
		{
			TabPanel.MainInstance.ActiveTab.MapConfiguration.Legend.TopSort = chkTop.Checked;
			if (chkTop.Checked)
			{
				spinnerTop.Enabled = true;
			}
			else
			{
				spinnerTop.Enabled = false;
			}
		}

		private void spinnerTop_ValueChanged(object sender, EventArgs e)
		{
			TabPanel.MainInstance.ActiveTab.MapConfiguration.Legend.TopCount = (int)spinnerTop.Value;
		}

		/// <summary>
		/// Stores the percentage point, echoes both coordinates into the text boxes, and repaints
		/// the preview so the marker moves.
		/// </summary>
		private void setCustomPoint(int x, int y)
		{
			TabPanel.MainInstance.ActiveTab.MapConfiguration.LegendPoint = new Point(x, y);
			tbPosX.Text = x.ToString();
			tbPosY.Text = y.ToString();
			panel1.Invalidate();
		}

		/// <summary>
		/// The repaint runs on uncheck too, so the preview is cleared to gray when another
		/// alignment is chosen.
		/// </summary>
		private void rdoCustom_CheckedChanged(object sender, EventArgs e)
		{
			if (rdoCustom.Checked)
			{
				TabPanel.MainInstance.ActiveTab.MapConfiguration.Legend.LegendAlignment = LegendAlignment.Custom;
			}
			panel1.Invalidate();
		}

		private void tbPosX_TextChanged(object sender, EventArgs e)
		{
			MapConfiguration mapConfiguration = TabPanel.MainInstance.ActiveTab.MapConfiguration;
			int num = mapConfiguration.LegendPoint.X;
			// TryParse sets num to 0 when the text fails to parse, so empty or non-numeric text
			// gives 0. The result is then clamped: "150" becomes 100 and "-5" becomes 0.
			int.TryParse(tbPosX.Text, out num);
			if (num > 100)
			{
				num = 100;
			}
			else if (num < 0)
			{
				num = 0;
			}
			setCustomPoint(num, mapConfiguration.LegendPoint.Y);
		}

		private void tbPosY_TextChanged(object sender, EventArgs e)
		{
			MapConfiguration mapConfiguration = TabPanel.MainInstance.ActiveTab.MapConfiguration;
			int num = mapConfiguration.LegendPoint.Y;
			int.TryParse(tbPosY.Text, out num);
			if (num > 100)
			{
				num = 100;
			}
			else if (num < 0)
			{
				num = 0;
			}
			setCustomPoint(mapConfiguration.LegendPoint.X, num);
		}

		private void spinnerRows_ValueChanged(object sender, EventArgs e)
		{
			TabPanel.MainInstance.ActiveTab.MapConfiguration.LegendCustomRows = (int)spinnerRows.Value;
		}

		private void spinnerColumns_ValueChanged(object sender, EventArgs e)
		{
			TabPanel.MainInstance.ActiveTab.MapConfiguration.LegendCustomColumns = (int)spinnerColumns.Value;
		}

		/// <summary>
		/// A click selects Custom alignment first, through rdoCustom's handler, and then stores the
		/// point.
		/// </summary>
		private void panel1_MouseClick(object sender, MouseEventArgs e)
		{
			if (TabPanel.MainInstance.ActiveTab.MapConfiguration.Legend.LegendAlignment != LegendAlignment.Custom)
			{
				rdoCustom.Checked = true;
			}
			// Pixels become percentages of the panel size. On a 118×52 panel, a click at (59, 13)
			// gives (50, 25).
			int num = (int)Math.Round((float)e.X / (float)panel1.Width * 100f);
			int num2 = (int)Math.Round((float)e.Y / (float)panel1.Height * 100f);
			setCustomPoint(num, num2);
		}

		private void panel1_Paint(object sender, PaintEventArgs e)
		{
			MapConfiguration mapConfiguration = TabPanel.MainInstance.ActiveTab.MapConfiguration;
			if (mapConfiguration.Legend.LegendAlignment == LegendAlignment.Custom)
			{
				Pen pen = new Pen(Brushes.Red, 1f);
				// Turns the percentages back into pixels. At 50% X on a 118-pixel panel the marker
				// lands at x = 59.
				Point point = new Point((int)Math.Round(((float)mapConfiguration.LegendPoint.X / 100f * (float)panel1.Width)), (int)Math.Round(((float)mapConfiguration.LegendPoint.Y / 100f * (float)panel1.Height)));
				// Two 4-pixel red lines drawn right and down from the point form a corner marker.
				e.Graphics.DrawLine(pen, point.X, point.Y, point.X + 4, point.Y);
				e.Graphics.DrawLine(pen, point.X, point.Y, point.X, point.Y + 4);
			}
			else
			{
				// Clears to the panel's own gray background, leaving no marker when the alignment
				// is not Custom.
				e.Graphics.Clear(Color.FromArgb(224, 224, 224));
			}
		}

		private void chkBackground_CheckedChanged(object sender, EventArgs e)
		{
			TabPanel.MainInstance.ActiveTab.MapConfiguration.LegendBackground = chkBackground.Checked;
		}

		/// <summary>
		/// Releases the designer's component container, if one exists, before the base control is
		/// disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and lays out the controls and wires every event handler. It must run before the
		/// constructor reads or sets any control. The design-time limits set here (slider 2 to 8,
		/// top count at least 1, rows and columns starting at 0) bound what the handlers can store.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblHeader = new System.Windows.Forms.Label();
			this.chkDraw = new System.Windows.Forms.CheckBox();
			this.grpSize = new System.Windows.Forms.GroupBox();
			this.patternSizeLabel = new System.Windows.Forms.Label();
			this.patternSize = new System.Windows.Forms.TrackBar();
			this.invertedSorting = new System.Windows.Forms.CheckBox();
			this.clipText = new System.Windows.Forms.CheckBox();
			this.chkTop = new System.Windows.Forms.CheckBox();
			this.spinnerTop = new System.Windows.Forms.NumericUpDown();
			this.grpAlign = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.spinnerRows = new System.Windows.Forms.NumericUpDown();
			this.spinnerColumns = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.tbPosY = new Jallalin.ZalnoZa.Gui.Controls.PreferenceTextBox();
			this.tbPosX = new Jallalin.ZalnoZa.Gui.Controls.PreferenceTextBox();
			this.rdoCustom = new System.Windows.Forms.RadioButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.rdoRight = new System.Windows.Forms.RadioButton();
			this.rdoLeft = new System.Windows.Forms.RadioButton();
			this.rdoBottom = new System.Windows.Forms.RadioButton();
			this.rdoTop = new System.Windows.Forms.RadioButton();
			this.chkBackground = new System.Windows.Forms.CheckBox();
			this.grpSize.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.patternSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinnerTop)).BeginInit();
			this.grpAlign.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinnerRows)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinnerColumns)).BeginInit();
			base.SuspendLayout();
			this.lblHeader.AutoSize = true;
			this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lblHeader.Location = new System.Drawing.Point(13, 10);
			this.lblHeader.Name = "lblHeader";
			this.lblHeader.Size = new System.Drawing.Size(63, 20);
			this.lblHeader.TabIndex = 5;
			this.lblHeader.Text = "Legend";
			this.chkDraw.AutoSize = true;
			this.chkDraw.Location = new System.Drawing.Point(17, 45);
			this.chkDraw.Name = "chkDraw";
			this.chkDraw.Size = new System.Drawing.Size(88, 17);
			this.chkDraw.TabIndex = 1;
			this.chkDraw.Text = "Show legend";
			this.chkDraw.UseVisualStyleBackColor = true;
			this.chkDraw.CheckedChanged += new System.EventHandler(chkDraw_CheckedChanged);
			this.grpSize.Controls.Add(this.patternSizeLabel);
			this.grpSize.Controls.Add(this.patternSize);
			this.grpSize.Location = new System.Drawing.Point(17, 162);
			this.grpSize.Name = "grpSize";
			this.grpSize.Size = new System.Drawing.Size(266, 49);
			this.grpSize.TabIndex = 8;
			this.grpSize.TabStop = false;
			this.grpSize.Text = "Pattern size";
			this.patternSizeLabel.AutoSize = true;
			this.patternSizeLabel.Location = new System.Drawing.Point(12, 24);
			this.patternSizeLabel.Name = "patternSizeLabel";
			this.patternSizeLabel.Size = new System.Drawing.Size(13, 13);
			this.patternSizeLabel.TabIndex = 9;
			this.patternSizeLabel.Text = "1";
			this.patternSize.AutoSize = false;
			this.patternSize.LargeChange = 1;
			this.patternSize.Location = new System.Drawing.Point(31, 19);
			this.patternSize.Maximum = 8;
			this.patternSize.Minimum = 2;
			this.patternSize.Name = "patternSize";
			this.patternSize.Size = new System.Drawing.Size(225, 24);
			this.patternSize.TabIndex = 0;
			this.patternSize.TickStyle = System.Windows.Forms.TickStyle.None;
			this.patternSize.Value = 2;
			this.patternSize.Scroll += new System.EventHandler(patternSize_Scroll);
			this.invertedSorting.AutoSize = true;
			this.invertedSorting.Location = new System.Drawing.Point(17, 68);
			this.invertedSorting.Name = "invertedSorting";
			this.invertedSorting.Size = new System.Drawing.Size(80, 17);
			this.invertedSorting.TabIndex = 9;
			this.invertedSorting.Text = "Invert order";
			this.invertedSorting.UseVisualStyleBackColor = true;
			this.invertedSorting.CheckedChanged += new System.EventHandler(invertedSorting_CheckedChanged);
			this.clipText.AutoSize = true;
			this.clipText.Location = new System.Drawing.Point(17, 91);
			this.clipText.Name = "clipText";
			this.clipText.Size = new System.Drawing.Size(63, 17);
			this.clipText.TabIndex = 10;
			this.clipText.Text = "Clip text";
			this.clipText.UseVisualStyleBackColor = true;
			this.clipText.CheckedChanged += new System.EventHandler(clipText_CheckedChanged);
			this.chkTop.AutoSize = true;
			this.chkTop.Location = new System.Drawing.Point(17, 114);
			this.chkTop.Name = "chkTop";
			this.chkTop.Size = new System.Drawing.Size(71, 17);
			this.chkTop.TabIndex = 11;
			this.chkTop.Text = "Show top";
			this.chkTop.UseVisualStyleBackColor = true;
			this.chkTop.CheckedChanged += new System.EventHandler(chkTop_CheckedChanged);
			this.spinnerTop.Enabled = false;
			this.spinnerTop.Location = new System.Drawing.Point(103, 113);
			this.spinnerTop.Minimum = new decimal(new int[4]
			{
				1,
				0,
				0,
				0
			});
			this.spinnerTop.Name = "spinnerTop";
			this.spinnerTop.Size = new System.Drawing.Size(47, 20);
			this.spinnerTop.TabIndex = 12;
			this.spinnerTop.Value = new decimal(new int[4]
			{
				10,
				0,
				0,
				0
			});
			this.spinnerTop.ValueChanged += new System.EventHandler(spinnerTop_ValueChanged);
			this.grpAlign.Controls.Add(this.label4);
			this.grpAlign.Controls.Add(this.label5);
			this.grpAlign.Controls.Add(this.label3);
			this.grpAlign.Controls.Add(this.spinnerRows);
			this.grpAlign.Controls.Add(this.spinnerColumns);
			this.grpAlign.Controls.Add(this.label2);
			this.grpAlign.Controls.Add(this.label1);
			this.grpAlign.Controls.Add(this.tbPosY);
			this.grpAlign.Controls.Add(this.tbPosX);
			this.grpAlign.Controls.Add(this.rdoCustom);
			this.grpAlign.Controls.Add(this.panel1);
			this.grpAlign.Controls.Add(this.rdoRight);
			this.grpAlign.Controls.Add(this.rdoLeft);
			this.grpAlign.Controls.Add(this.rdoBottom);
			this.grpAlign.Controls.Add(this.rdoTop);
			this.grpAlign.Location = new System.Drawing.Point(17, 217);
			this.grpAlign.Name = "grpAlign";
			this.grpAlign.Size = new System.Drawing.Size(266, 265);
			this.grpAlign.TabIndex = 13;
			this.grpAlign.TabStop = false;
			this.grpAlign.Text = "Alignment";
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(18, 225);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(181, 13);
			this.label4.TabIndex = 18;
			this.label4.Text = "For rows and columns 0 is automatic.";
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(120, 197);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(47, 13);
			this.label5.TabIndex = 17;
			this.label5.Text = "Columns";
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(18, 197);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(34, 13);
			this.label3.TabIndex = 16;
			this.label3.Text = "Rows";
			this.spinnerRows.Location = new System.Drawing.Point(59, 195);
			this.spinnerRows.Name = "spinnerRows";
			this.spinnerRows.Size = new System.Drawing.Size(45, 20);
			this.spinnerRows.TabIndex = 15;
			this.spinnerRows.ValueChanged += new System.EventHandler(spinnerRows_ValueChanged);
			this.spinnerColumns.Location = new System.Drawing.Point(173, 195);
			this.spinnerColumns.Name = "spinnerColumns";
			this.spinnerColumns.Size = new System.Drawing.Size(45, 20);
			this.spinnerColumns.TabIndex = 14;
			this.spinnerColumns.Value = new decimal(new int[4]
			{
				1,
				0,
				0,
				0
			});
			this.spinnerColumns.ValueChanged += new System.EventHandler(spinnerColumns_ValueChanged);
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(120, 172);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(14, 13);
			this.label2.TabIndex = 13;
			this.label2.Text = "Y";
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(18, 172);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(14, 13);
			this.label1.TabIndex = 12;
			this.label1.Text = "X";
			this.tbPosY.Location = new System.Drawing.Point(173, 169);
			this.tbPosY.Name = "tbPosY";
			this.tbPosY.Size = new System.Drawing.Size(45, 20);
			this.tbPosY.TabIndex = 11;
			this.tbPosY.TextChanged += new System.EventHandler(tbPosY_TextChanged);
			this.tbPosX.Location = new System.Drawing.Point(59, 169);
			this.tbPosX.Name = "tbPosX";
			this.tbPosX.Size = new System.Drawing.Size(45, 20);
			this.tbPosX.TabIndex = 10;
			this.tbPosX.TextChanged += new System.EventHandler(tbPosX_TextChanged);
			this.rdoCustom.AutoSize = true;
			this.rdoCustom.Location = new System.Drawing.Point(15, 146);
			this.rdoCustom.Name = "rdoCustom";
			this.rdoCustom.Size = new System.Drawing.Size(60, 17);
			this.rdoCustom.TabIndex = 9;
			this.rdoCustom.TabStop = true;
			this.rdoCustom.Text = "Custom";
			this.rdoCustom.UseVisualStyleBackColor = true;
			this.rdoCustom.CheckedChanged += new System.EventHandler(rdoCustom_CheckedChanged);
			this.panel1.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.panel1.Location = new System.Drawing.Point(72, 49);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(118, 52);
			this.panel1.TabIndex = 8;
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(panel1_Paint);
			this.panel1.MouseClick += new System.Windows.Forms.MouseEventHandler(panel1_MouseClick);
			this.rdoRight.AutoSize = true;
			this.rdoRight.Location = new System.Drawing.Point(206, 64);
			this.rdoRight.Name = "rdoRight";
			this.rdoRight.Size = new System.Drawing.Size(50, 17);
			this.rdoRight.TabIndex = 5;
			this.rdoRight.TabStop = true;
			this.rdoRight.Text = "Right";
			this.rdoRight.UseVisualStyleBackColor = true;
			this.rdoRight.CheckedChanged += new System.EventHandler(rdoRight_CheckedChanged);
			this.rdoLeft.AutoSize = true;
			this.rdoLeft.Location = new System.Drawing.Point(15, 64);
			this.rdoLeft.Name = "rdoLeft";
			this.rdoLeft.Size = new System.Drawing.Size(43, 17);
			this.rdoLeft.TabIndex = 7;
			this.rdoLeft.TabStop = true;
			this.rdoLeft.Text = "Left";
			this.rdoLeft.UseVisualStyleBackColor = true;
			this.rdoLeft.CheckedChanged += new System.EventHandler(rdoLeft_CheckedChanged);
			this.rdoBottom.AutoSize = true;
			this.rdoBottom.Location = new System.Drawing.Point(106, 113);
			this.rdoBottom.Name = "rdoBottom";
			this.rdoBottom.Size = new System.Drawing.Size(58, 17);
			this.rdoBottom.TabIndex = 6;
			this.rdoBottom.TabStop = true;
			this.rdoBottom.Text = "Bottom";
			this.rdoBottom.UseVisualStyleBackColor = true;
			this.rdoBottom.CheckedChanged += new System.EventHandler(rdoBottom_CheckedChanged);
			this.rdoTop.AutoSize = true;
			this.rdoTop.Location = new System.Drawing.Point(106, 19);
			this.rdoTop.Name = "rdoTop";
			this.rdoTop.Size = new System.Drawing.Size(44, 17);
			this.rdoTop.TabIndex = 4;
			this.rdoTop.TabStop = true;
			this.rdoTop.Text = "Top";
			this.rdoTop.UseVisualStyleBackColor = true;
			this.rdoTop.CheckedChanged += new System.EventHandler(rdoTop_CheckedChanged);
			this.chkBackground.AutoSize = true;
			this.chkBackground.Location = new System.Drawing.Point(17, 139);
			this.chkBackground.Name = "chkBackground";
			this.chkBackground.Size = new System.Drawing.Size(114, 17);
			this.chkBackground.TabIndex = 14;
			this.chkBackground.Text = "White background";
			this.chkBackground.UseVisualStyleBackColor = true;
			this.chkBackground.CheckedChanged += new System.EventHandler(chkBackground_CheckedChanged);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			base.Controls.Add(this.chkBackground);
			base.Controls.Add(this.grpAlign);
			base.Controls.Add(this.spinnerTop);
			base.Controls.Add(this.chkTop);
			base.Controls.Add(this.clipText);
			base.Controls.Add(this.invertedSorting);
			base.Controls.Add(this.grpSize);
			base.Controls.Add(this.chkDraw);
			base.Controls.Add(this.lblHeader);
			base.Name = "MapLegendPanel";
			base.Size = new System.Drawing.Size(302, 494);
			this.grpSize.ResumeLayout(false);
			this.grpSize.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.patternSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinnerTop)).EndInit();
			this.grpAlign.ResumeLayout(false);
			this.grpAlign.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.spinnerRows)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinnerColumns)).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
