using System;
using System.Text;
using RC = Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.DataView.Helpers;

namespace Jallalin.ZalnoZa.DataView {
	/**
	 * Class that has methods for converting table data into different clipboard
	 * representations.
	 */
	internal class TableViewTextClipboardRepresentation {

		/**
		 * Clipboard representation of the table in text format.
		 * tc: table view data.
		 * data: expanded data table, indexed by coordinates
		 * returns: clipboard representation
		 */
		internal static String getClipboardRepresentation(RC.TableContent tc, Object[,] data) {
			// Dimension 0 is rows and dimension 1 is columns, so a cell is read as data[row,
			// column].
			int cols = data.GetUpperBound(1) + 1;
			int rows = data.GetUpperBound(0) + 1;

			StringBuilder sb = new StringBuilder();

			for (int i = 0; i < rows; i++) {
				for (int j = 0; j < cols; j++) {
					Object o = data[i, j];
					String s = null;
					if (o is TableViewMember) {
						TableViewMember m = (TableViewMember) o;
						if (m.Member.MemberField is RC.MemberMeasureFieldProxy) {
							s = ((RC.MemberMeasureFieldProxy) m.Member.MemberField).MeasureField.ToString();
						}
						else {
							s = m.Member.MemberField.Name;
						}
					}
					else if (o is TableViewDataCell) {
						s = ((TableViewDataCell) o).Value.ToString();
					}
					else if (o is TableViewDataHeader) {
						s = ((TableViewDataHeader) o).DisplayedValue;
					}
					else if (o is TableViewLabel) {
						s = ((TableViewLabel) o).Field.Name;
					}
					else if (o == null || o is CopyCellMergeLeft || o is CopyCellMergeUp) {
						s = null;
					}

					// The tab goes before every cell except the first, so each line has exactly
					// cols - 1 tabs and empty cells keep their column positions.
					if (j != 0) {
						sb.Append("\t");
					}

					try {
						// A "NaN" value is written as an empty cell; a tab is still added, so the
						// columns stay aligned.
						if (s == "NaN") {
							sb.Append("");
						}
						else if (s != null) {
							sb.Append(s);
						}
					}
					catch (ArgumentNullException) { }
				}
				sb.Append(Environment.NewLine);
			}

			return sb.ToString();
		}

	}
}
