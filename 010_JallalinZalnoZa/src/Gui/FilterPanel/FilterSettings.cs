/*
 * Draws a small tab-shaped button from three state images and a settings icon, and keeps the
 * composed picture in an off-screen bitmap. Mouse enter, leave, press and release switch all three
 * images to a matching state and invalidate. OnPaint then redraws the buffer and copies it to the
 * screen. A left click raises the class's own Click event, which hides the inherited one. The
 * buffer is discarded on resize and made again at the new size on the next paint.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Design.DesignLibraries;
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.FilterPanel {
	/// <summary>
	/// A userdefined perspective on how to analyze the data available.
	/// </summary>
	class FilterSettings : Control {
		/// <summary>
		/// Handlers attached through a FilterSettings reference get this event, not Control.Click.
		/// It is raised with null event args, so handlers must not read e.
		/// </summary>
		new public event EventHandler Click;

		#region Design
		#region Tabs
        private Jallalin.ZalnoZa.Design.DesignLibraries.FilterPanelDesign design = Jallalin.ZalnoZa.Design.DesignLibrary.FilterPanelDesign;
		private bool mouseDown = false;
		Jallalin.ZalnoZa.Design.StateImages tabTop;
		Jallalin.ZalnoZa.Design.StateImages tabMiddle;
		Jallalin.ZalnoZa.Design.StateImages tabBottom;

		/// <summary>
		/// Reads the state from the top image only. The setter keeps all three pieces in the same
		/// state, so they paint consistently.
		/// </summary>
		private Jallalin.ZalnoZa.Design.EnumImage TabState {
			get { return tabTop.ActiveImage; }
			set {
				tabTop.ActiveImage = value;
				tabMiddle.ActiveImage = value;
				tabBottom.ActiveImage = value;
			}
		}
		#endregion Tabs



		#region Buffer
		Bitmap buffer = null;
		#endregion Buffer
		#endregion Design


		#region Constructor
		/// <summary>
		/// A userdefined perspective on how to analyze the data available.
		/// </summary>
		public FilterSettings() {
			#region Design
			#region Tabs
			tabTop    = design.Images.FilterTabTop.Clone();
			tabMiddle = design.Images.FilterTabMiddle.Clone();
			tabBottom = design.Images.FilterTabBottom.Clone();
			#endregion Tabs
			#endregion


			BackColor = GeneralDesign.Instance.GlobalBackColor;

			// Both dimensions come from the top image's width, which makes the control square.
			Width = tabTop.Image.Width;
			Height = tabTop.Image.Width;
		}
		#endregion Constructor


		#region Mouse control
		#region Mouse enter
		protected override void OnMouseEnter(EventArgs e) {
			TabState = EnumImage.MouseOver;
			Invalidate();
		}
		#endregion Mouse enter
		#region Mouse leave
		protected override void OnMouseLeave(EventArgs e) {
			TabState = EnumImage.Standard;
			Invalidate();
		}
		#endregion Mouse leave

		#region Mouse down
		protected override void OnMouseDown(MouseEventArgs e) {
			if((e.Button & MouseButtons.Left) == MouseButtons.Left) {
				TabState = EnumImage.MouseDown;
				mouseDown = true;
				Invalidate();
			}
		}
		#endregion Mouse down
		#region Mouse up
		protected override void OnMouseUp(MouseEventArgs e) {
			TabState = EnumImage.MouseOver;
			Invalidate();
			mouseDown = false;
		}
		#endregion Mouse up
		#region Mouse click
		protected override void OnMouseClick(MouseEventArgs e) {
			if((e.Button & MouseButtons.Left) == MouseButtons.Left) {
				if(Click != null) {
					Click(this, null);
				}
			}
		}
		#endregion Mouse click
		#region Mouse move
		/// <summary>
		/// While the left button is held, leaving the bounds shows the Standard image and moving
		/// inside shows the pressed image. Once the state is Standard, this handler leaves it
		/// unchanged.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e) {
			if(mouseDown) {
				//---Is the mouse over this tab?
				if((e.X >= 0) && (e.X < Width) &&
					(e.Y >= 0) && (e.Y < Height)) {
					if(TabState != EnumImage.Standard) {
						TabState = EnumImage.MouseDown;
						Invalidate();
					}
				} else {
					if(TabState != EnumImage.Standard) {
						TabState = EnumImage.Standard;
						Invalidate();
					}
				}
			}
		}
		#endregion Mouse move
		#endregion Mouse control


		#region Paint control
		/// <summary>
		/// Paint the background. Used to reduce flicker.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaintBackground(PaintEventArgs e) {
			// Repainting the last buffer here keeps the erase step from flashing the plain back
			// colour before OnPaint draws.
			if(buffer != null) {
				e.Graphics.DrawImageUnscaled(buffer, 0, 0);
			} else {
				e.Graphics.Clear(BackColor);
			}
		}


		/// <summary>
		/// Paint the control graphics.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e) {
			#region Validate buffer
			//---Create a new buffer
			if(buffer == null) {
				// A zero or negative size would make the Bitmap constructor throw, so nothing is
				// drawn until the control has an area.
				if(Width <= 0 || Height <= 0) {
					return;
				}
				buffer = new Bitmap(Width, Height);
			}
			#endregion Validate buffer


			Graphics bg = Graphics.FromImage(buffer);
			bg.TextRenderingHint = GeneralDesign.Instance.DefaultTextRenderingHint;
			bg.SmoothingMode = GeneralDesign.Instance.DefaultSmoothingMode;
			bg.TextContrast = GeneralDesign.Instance.DefaultTextContrast;
			bg.Clear(BackColor);


			#region Tab
			//---Middle
			bg.DrawImage(tabMiddle.Image,
					   new Rectangle(0, tabTop.Image.Height - 1, tabMiddle.Image.Width,
										 Height - tabTop.Image.Height - tabBottom.Image.Height + 2),
					   0, 0, tabMiddle.Image.Width, tabMiddle.Image.Height,
					   GraphicsUnit.Pixel, GeneralDesign.Instance.ImageAttributesTile);
			//---Top
			bg.DrawImage(tabTop.Image, 0, 0, tabTop.Image.Width, tabTop.Image.Height);
			// Bottom - Top equals Height. The middle piece drawn above starts one pixel inside the
			// top image and is 2 pixels taller than the gap, so it overlaps both ends. With Height
			// 40 and both end images 10 high, it spans y 9 to 30, and the bottom image drawn here
			// at 30 covers its last row.
			bg.DrawImage(tabBottom.Image, 0, Bottom - Top - tabBottom.Image.Height, tabBottom.Image.Width, tabBottom.Image.Height);
			#endregion Tab

			#region Screen
			SolidBrush brush = new SolidBrush(design.TabForegroundColor);

			Image icon = design.Images.SettingsFilter;

			// Both the x and y offsets use IconPadding.Left.
			bg.DrawImage(icon, design.IconPadding.Left, design.IconPadding.Left, icon.Width, icon.Height);
			#endregion Screen

			bg.Dispose();
			// The finished buffer is copied to the screen in one step.
			e.Graphics.DrawImageUnscaled(buffer, 0, 0);
		}
		#endregion Paint control


		#region Size
		protected override void OnSizeChanged(EventArgs e) {
			// Dropping the buffer makes OnPaint create one at the new size. When no buffer exists
			// yet, nothing is invalidated here.
			if(buffer != null) {
				buffer.Dispose();
				buffer = null;
				Invalidate();
			}

			base.OnSizeChanged(e);
		}
		#endregion Size
	}
}
