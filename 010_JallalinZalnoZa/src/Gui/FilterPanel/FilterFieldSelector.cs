/*
 * Holds the bounds, text and display state of one selectable entry, and paints it as a coloured
 * marker followed by its text onto a Graphics the caller supplies. Callers set the position and
 * width, call MeasureText to derive the height from the default font, then call Paint. Changing
 * the text clears the measured flag, so the next MeasureText call computes the size again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Design.DesignLibraries;
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.FilterPanel {
	class FilterFieldSelector {

		#region Control
		#region X, Y
		int x = 0;
		internal int X {
			get {
				return x;
			}
			set {
				x = value;
			}
		}

		int y = 0;
		internal int Y {
			get {
				return y;
			}
			set {
				y = value;
			}
		}
		#endregion X, Y
		#region Width, Height
		int width = 0;
		internal int Width {
			get {
				return width;
			}
			set {
				// Negative widths are ignored and the previous width is kept.
				if(value >= 0) {
					width = value;
				}
			}
		}

		int height = 0;
		internal int Height {
			get {
				return height;
			}
			private set {
				if(value >= 0) {
					height = value;
				}
			}
		}

		/// <summary>
		/// Get or set the bounds of this element.
		/// </summary>
		internal Rectangle Rectangle {
			get {
				return new Rectangle(x, y, width, height);
			}
			set {
				x      = value.X;
				y      = value.Y;
				width  = value.Width;
				height = value.Height;
			}
		}
		#endregion Width, Height

		string text = null;
		internal string Text {
			get {
				return text;
			}
			private set {
				text    = value;
				// Marks the size as out of date, so MeasureText does not return early on its next
				// call.
				measured = false;
			}
		}

		int textWidth = 0;
		int textHeight = 0;

		bool active = false;
		internal bool Active {
			get {
				return active;
			}
			set {
				active = value;
			}
		}

		/// <summary>
		/// Records whether Height matches the current text. Only MeasureText sets it and only the
		/// Text setter clears it.
		/// </summary>
		bool measured = false;


		private SelectionMode selectionMode = SelectionMode.All;
		internal SelectionMode SelectionMode {
			get {
				return selectionMode;
			}
			set {
				selectionMode = value;
			}
		}


		private bool selected = false;
		internal bool Selected {
			get {
				return selected;
			}
			set {
				selected = value;
			}
		}
		#endregion Control


		#region Constructor
        internal FilterFieldSelector(string text) {
			this.Text = text;
		}
		#endregion Constructor


		#region Paint
		internal void Paint(Graphics g) {
            if (active) {
                g.FillRectangle(new SolidBrush(Color.Wheat), x, y, width, height);
			}
            // This fill is painted after the active fill, so an entry that is both active and
            // selected shows the selected colour.
            if (Selected) {
                g.FillRectangle(new SolidBrush(Color.LightBlue), x, y, width, height);
            }
			if(SelectionMode == SelectionMode.All) {
				// 13x13 marker 6 px in; its colour tells All mode from Visible mode.
				g.FillRectangle(new SolidBrush(Color.FromArgb(95, 140, 166)), x + 6, y + 2, 13, 13);
			} else {
                g.FillRectangle(new SolidBrush(Color.FromArgb(235, 169, 74)), x + 6, y + 2, 13, 13);
			}
			string str = text;
            // The suffix is added only when painting; MeasureText measures the bare text.
            if (selectionMode == SelectionMode.Visible) {
                str += " results";
            }
            // Text starts at x + 20 (3 + 13 + 4), one pixel past the marker's right edge at x +
            // 19. With x = 10 the marker covers 16 to 28 and the text starts at 30.
            g.DrawString(str, GeneralDesign.Instance.DefaultText.Font, GeneralDesign.Instance.DefaultText.Brush, x + 3 + 13 + 4, y + 1);
		}
		#endregion Paint


		#region MeasureText
		//---Set the Width and Height depending on the text width and to the tab height
		internal void MeasureText() {
			if(measured) {
				return;
			}
			// A 1x1 bitmap supplies a Graphics for measuring without needing a control.
			Graphics g = Graphics.FromImage(new Bitmap(1, 1));
            SizeF size = g.MeasureString(this.text, GeneralDesign.Instance.DefaultText.Font);
            textWidth = (int)Math.Ceiling(size.Width);
            // The height comes from the font size plus the design leading, rounded up, not from
            // the measured text height. Font size 8.25 with leading 3 gives ceil(11.25) = 12, and
            // Height becomes 16.
            textHeight = (int)Math.Ceiling(GeneralDesign.Instance.DefaultText.Font.Size + DesignLibrary.FilterPanelDesign.FieldMemberLeading);

			Height = textHeight + 3 + 1;
			
			g.Dispose();
			
			measured = true;
		}
		#endregion MeasureText
	}
}
