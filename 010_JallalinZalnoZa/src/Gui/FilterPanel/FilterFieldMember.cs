using System;
using System.Drawing;

using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Design.DesignLibraries;

namespace Jallalin.ZalnoZa.Gui.FilterPanel {
	/// <summary>
	/// One member row of the filter field panel, drawn onto the panel; it holds its own bounds and
	/// is not a control. Index is the member's position in the field's Members.
	/// </summary>
	class FilterFieldMember {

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
				// Negative widths are ignored and the old value is kept.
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
		}

		/// <summary>
		/// The bounds of this row.
		/// </summary>
		internal Rectangle Rectangle {
			get {
				return new Rectangle(x, y, width, height);
			}
		}
		#endregion Width, Height

		private readonly FilterFieldMemberPanel panel;

		private readonly MemberField member;
		internal MemberField Member {
			get {
				return member;
			}
		}

		private readonly int index;
		internal int Index {
			get {
				return index;
			}
		}

		bool active = false;
		internal bool Active {
			get {
				return active;
			}
			set {
				active = value;
			}
		}

		bool selected = false;
		internal bool Selected {
			get {
				return selected;
			}
			set {
				selected = value;
			}
		}

		/// <summary>
		/// False for a member the user's license hides; such a member cannot be toggled.
		/// </summary>
		internal bool LicenseValid {
			get {
				return member.LicenseState == FieldLicenseState.Show || member.LicenseState == FieldLicenseState.ShowAndExpand;
			}
		}
		#endregion Control


		#region Constructor
		internal FilterFieldMember(FilterFieldMemberPanel panel, MemberField member, int index) {
			this.panel = panel;
			this.member = member;
			this.index = index;
		}
		#endregion Constructor


		#region Paint
		/// <param name="included">True when the member is included in the filter.</param>
		internal void Paint(Graphics g, bool included) {
			if (active) {
				g.FillRectangle(new SolidBrush(Color.Wheat), x, y, width, height);
			}
			if (selected) {
				g.FillRectangle(new SolidBrush(Color.LightBlue), x, y, width, height);
			}
			// 13x13 box 4 px in: filled when the member is included, an outline when not.
			Color boxColor = Color.FromArgb(95, 140, 166);
			int boxTop = y + (height - 13) / 2;
			if (included) {
				g.FillRectangle(new SolidBrush(boxColor), x + 4, boxTop, 13, 13);
			} else {
				g.DrawRectangle(new Pen(boxColor), x + 4, boxTop, 12, 12);
			}
			Brush textBrush = LicenseValid ? (Brush)GeneralDesign.Instance.DefaultText.Brush : Brushes.DarkGray;
			g.DrawString(member.Caption, GeneralDesign.Instance.DefaultText.Font, textBrush, x + 4 + 13 + 4, y + 1);
		}
		#endregion Paint


		#region MeasureText
		//---Set the Height from the font size and the member leading
		internal void MeasureText() {
			// Every row gets the same height whatever its text; e.g. a 9pt font with leading 5
			// gives 14, plus 1 px above and below, 16.
			int textHeight = (int)Math.Ceiling(GeneralDesign.Instance.DefaultText.Font.Size + DesignLibrary.FilterPanelDesign.FieldMemberLeading);
			height = textHeight + 1 + 1;
		}
		#endregion MeasureText
	}
}
