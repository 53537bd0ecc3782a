/*
 * Draws one vertical tab in the filter panel for a SplitItem field, showing the field's name
 * rotated, a filter-status icon and markers for collapse mode and value filtering. Mouse handlers
 * drive the TabState property, which sets all three tab image sets at once and opens or closes a
 * QuickInfo popup. The constructor subscribes to the field's events and measures the tab. After
 * that, the owner is expected to call TabLocation to place it and Close to detach the handlers.
 * Painting goes into a cached bitmap that is dropped whenever the size changes.
 */
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Design.DesignLibraries;
using Jallalin.ZalnoZa.Gui.Help;
using Jallalin.ZalnoZa.Properties;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WelleLia.CubeBrowser.Data;

namespace Jallalin.ZalnoZa.Gui.FilterPanel
{
	/// <summary>
	/// Raised with the clicked tab when it receives a left-button click.
	/// </summary>
	internal delegate void TabClickedHandler(FilterFieldTab tab);
	internal class FilterFieldTab : Control
	{
		private FilterPanelDesign design = DesignLibrary.FilterPanelDesign;
		/// <summary>
		/// Off-screen image of the last painted frame, sized to the control; null until the first
		/// paint or after a resize.
		/// </summary>
		private Bitmap buffer;

		private String visibleText = "";
		private SplitItem field;
		/// <summary>
		/// Size of visibleText measured with the vertical format, so its Height is the text's
		/// length along the tab.
		/// </summary>
		private SizeF textHeight;

		private StateImages tabTop;
		private StateImages tabMiddle;
		private StateImages tabBottom;

		private bool selected;
		private bool mouseDown;

		private QuickInfo quickInfo;

		/// <summary>
		/// Setting MouseOver with tooltips enabled opens a QuickInfo pointing just left of the
		/// tab's vertical middle; any other value closes an open one.
		/// </summary>
		private EnumImage TabState
		{
			get { return tabTop.ActiveImage; }
			set
			{
				tabTop.ActiveImage = value;
				tabMiddle.ActiveImage = value;
				tabBottom.ActiveImage = value;

				if (value == EnumImage.MouseOver && General.Default.ShowTooltip)
				{
					quickInfo = new QuickInfo((CubeField)field, this, QuickInfoType.Filter);
					quickInfo.PointAt = PointToScreen(new Point(-3, Height / 2));
				}
				else if (quickInfo != null)
				{
					quickInfo.CloseQuickHelp();
					quickInfo = null;
				}
			}
		}

		internal bool Selected
		{
			get { return selected; }
			set
			{
				// When selecting, the repaint happens only if the state actually changes; when
				// deselecting, the tab always repaints.
				selected = value;
				if (selected)
				{
					if (TabState != EnumImage.Selected)
					{
						TabState = EnumImage.Selected;
						Invalidate();
					}
				}
				else
				{
					if (TabState != EnumImage.Standard)
					{
						TabState = EnumImage.Standard;
					}
					Invalidate();
				}
			}
		}

		internal SplitItem Field
		{
			get { return field; }
			set
			{
				// Handlers move from the old field to the new one so a replaced field no longer
				// repaints this tab.
				if (field != null)
				{
					field.FilterStatusChange -= field_FilterStatusChange;
					field.SplitFieldChanged -= field_SplitFieldChanged;
				}
				field = value;
				if (field != null)
				{
					field.FilterStatusChange += field_FilterStatusChange;
					field.SplitFieldChanged += field_SplitFieldChanged;
				}
				// Only the text size is measured again here; the tab's Width and Height are
				// computed from it only in the constructor.
				updateText();
			}
		}

		internal event TabClickedHandler TabClicked;
		internal FilterFieldTab(SplitItem field)
			: base()
		{
			tabTop = design.Images.FilterTabTop.Clone();
			tabMiddle = design.Images.FilterTabMiddle.Clone();
			tabBottom = design.Images.FilterTabBottom.Clone();

			BackColor = GeneralDesign.Instance.GlobalBackColor;

			// The field is dereferenced immediately, so the constructor requires a non-null field
			// even though the Field setter accepts null.
			this.field = field;
			field.FilterStatusChange += field_FilterStatusChange;
			field.SplitFieldChanged += field_SplitFieldChanged;
			updateText();
			MeasureTab();
		}

		private void updateText()
		{
			if (field == null)
			{
				visibleText = "Empty";
			}
			else
			{
				visibleText = field.Name;
			}
			MeasureText();
		}

		private void field_FilterStatusChange(SplitItem source, FilterStatus toStatus)
		{
			Invalidate();
		}

		/// <summary>
		/// Only a collapse-mode change affects the drawing (the green marker), so other change
		/// types are ignored.
		/// </summary>
		private void field_SplitFieldChanged(SplitItem source, SplitFieldChangedArgs args)
		{
			switch (args.Type)
			{
				case SplitFieldChangedType.CollapseModeChanged:
					Invalidate();
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Detaches from the field; the field must still be non-null here.
		/// </summary>
		internal void Close()
		{
			field.FilterStatusChange -= field_FilterStatusChange;
			field.SplitFieldChanged -= field_SplitFieldChanged;
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			TabState = EnumImage.MouseOver;
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			TabState = EnumImage.Standard;
			Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
			{
				// A selected tab keeps its Selected look and does not show a pressed state.
				if (!selected)
				{
					TabState = EnumImage.MouseDown;
					mouseDown = true;
					Invalidate();
				}
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (!selected)
			{
				TabState = EnumImage.MouseOver;
				Invalidate();
			}
			mouseDown = false;
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
			{
				if (TabClicked != null) TabClicked(this);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Dragged over label boundary..
			if (mouseDown)
			{
				// While the button is held after a press, leaving the bounds shows the Standard
				// look and moving back shows MouseDown again.
				if ((e.X < 0) || (e.X >= Width) || (e.Y < 0) || (e.Y >= Height))
				{
					if (TabState != EnumImage.Standard)
					{
						TabState = EnumImage.Standard;
						Invalidate();
					}
				}
				else if (TabState != EnumImage.MouseDown)
				{
					TabState = EnumImage.MouseDown;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Drops one character at a time and appends "..", until the measured width fits or one
		/// character is left. For example "Region" becomes "Regio..", then "Regi.." and so on, so
		/// the result may still be too long at "R..".
		/// </summary>
		private String clipSpecial(Int32 maxLabelLength, String text, Font drawFont)
		{
			Graphics g = Graphics.FromImage(new Bitmap(1, 1));
			String original = text;
			Int32 length = text.Length;

			while ((g.MeasureString(original, drawFont).Width > maxLabelLength) &&
				(length > 1))
			{
				length--;
				original = text.Substring(0, length) + "..";
			}
			return original;
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Copying the last frame, rather than clearing, keeps the background pass from
			// blanking the tab before OnPaint draws it.
			if (buffer == null)
			{
				e.Graphics.Clear(BackColor);
			}
			else
			{
				e.Graphics.DrawImageUnscaled(buffer, 0, 0);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (buffer == null)
			{
				// A zero-sized control cannot back a Bitmap, so nothing is drawn.
				if ((Width <= 0) || (Height <= 0))
				{
					return;
				}
				buffer = new Bitmap(Width, Height);
			}
			Graphics g = Graphics.FromImage(buffer);

			SolidBrush brush;
			Image icon;
			Font drawFont = design.TabFont;

			g.TextRenderingHint = GeneralDesign.Instance.DefaultTextRenderingHint;
			g.SmoothingMode = GeneralDesign.Instance.DefaultSmoothingMode;
			g.TextContrast = GeneralDesign.Instance.DefaultTextContrast;

			// A selected tab is a flat panel-colored area without tab images.
			if (selected)
			{
				g.Clear(GeneralDesign.Instance.PanelBackColor);
				brush = new SolidBrush(design.SelectedTabForegroundColor);
			}
			else
			{
				g.Clear(BackColor);
				// The middle image fills the gap between top and bottom, starting one pixel above
				// the end of the top image and running one pixel past the bottom image's start, so
				// the parts overlap.
				g.DrawImage(
						tabMiddle.Image,
						new Rectangle(
							0,
							tabTop.Image.Height - 1,
							tabMiddle.Image.Width,
							Height - tabTop.Image.Height - tabBottom.Image.Height + 2),
						0,
						0,
						tabMiddle.Image.Width,
						tabMiddle.Image.Height,
						GraphicsUnit.Pixel,
						GeneralDesign.Instance.ImageAttributesTile);
				brush = new SolidBrush(design.TabForegroundColor);
				g.DrawImage(tabTop.Image, 0, 0, tabTop.Image.Width, tabTop.Image.Height);
				g.DrawImage(
					tabBottom.Image,
					0,
					Bottom - Top - tabBottom.Image.Height,
					tabBottom.Image.Width,
					tabBottom.Image.Height);
			}

			switch (field.FilterStatus)
			{
				case FilterStatus.Off:
					icon = design.Images.FilterIconDisabled;
					break;
				case FilterStatus.Invalid:
					icon = design.Images.FilterIconInvalid;
					break;
				// Any active filter status uses a bold font, and the icon depends on how many
				// members are included: 1 gives One, 5 (or 0) gives Few, 10 or more gives Valid.
				default:
					drawFont = new Font(drawFont, FontStyle.Bold);
					if (field.IncludedMembersCount == 1)
					{
						icon = design.Images.FilterIconOne;
					}
					else if (field.IncludedMembersCount < 10)
					{
						icon = design.Images.FilterIconFew;
					}
					else
					{
						icon = design.Images.FilterIconValid;
					}
					break;
			}

			// Indicate collapse mode
			if (field.CollapseMode != CollapseMode.None)
			{
				// The circle's diameter is icon.Width + 2 * IconPadding.Left - 3; for example, a
				// 16 px icon with 3 px padding gives 19 px.
				g.FillEllipse(
					new SolidBrush(Color.FromArgb(255, 20, 200, 0)),
					1,
					1,
					icon.Width + design.IconPadding.Left * 2 - 3,
					icon.Width + design.IconPadding.Left * 2 - 3);
			}

			if (field.Sorting.ValueFilterType != ValueFilterType.None)
			{
				// An orange block behind the icon, offset one pixel left and one pixel shorter,
				// marks an active value filter.
				g.FillRectangle(
					new SolidBrush(Color.FromArgb(255, 150, 0)),
					design.IconPadding.Left - 1,
					design.IconPadding.Left,
					icon.Width,
					icon.Height - 1);
			}


			g.DrawImage(
				icon,
				design.IconPadding.Left,
				design.IconPadding.Left,
				icon.Width,
				icon.Height);

			// The space available for the name is the tab height below the top image and the top
			// text padding.
			String visibleTxt = clipSpecial(
				Height - (tabTop.Image.Height + design.TextPadding.Top),
				visibleText,
				drawFont);

			g.DrawString(
				visibleTxt,
				drawFont,
				brush,
				design.TextPadding.Left,
				tabTop.Image.Height + design.TextPadding.Top,
				GeneralDesign.Instance.StringFormatVertical);

			g.Dispose();

			e.Graphics.DrawImageUnscaled(buffer, 0, 0);
		}

		private void MeasureTab()
		{
			Width = tabTop.Image.Width;
			Height = tabTop.Image.Height + tabBottom.Image.Height + (int)Math.Ceiling(textHeight.Height) + design.TextPadding.Top + design.TextPadding.Bottom;
			// The natural height becomes the maximum height, which is the base that TabLocation
			// scales.
			MaximumSize = new Size(200, Height); // No more than 200 px wide
		}


		internal int TabLocation(int y, float heightFactor)
		{
			// With a height of 120 and a heightFactor of 0.75, the height becomes 90. The returned
			// Bottom is where the caller can place the next tab.
			Height = (int)Math.Floor(MaximumSize.Height * heightFactor);
			Location = new Point(design.PanelPadding.Left, y);
			return Bottom;
		}

		private void MeasureText()
		{
			Graphics g = Graphics.FromImage(new Bitmap(1, 1));
			textHeight = g.MeasureString(
				visibleText,
				design.TabFont,
				new Point(0, 0),
				GeneralDesign.Instance.StringFormatVertical);
			g.Dispose();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			// Invalidate old backbuffer
			if (buffer != null)
			{
				buffer.Dispose();
				buffer = null;
				Invalidate();
			}
			base.OnSizeChanged(e);
		}
	}
}
