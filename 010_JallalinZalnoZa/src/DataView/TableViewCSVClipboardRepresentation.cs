using System;
using System.Globalization;
using System.IO;
using System.Text;
using RC = Jallalin.ZalnoZa.Datastructure;

namespace Jallalin.ZalnoZa.DataView {
	/// <summary>
	/// Class that has methods for converting table data into different clipboard representations.
	/// </summary>
	internal class TableViewCSVClipboardRepresentation {

		/// <summary>
		/// Clipboard representation of the table
		/// </summary>
		/// <param name="tc">Table view data</param>
		/// <param name="data">Expanded data table indexed by coordinates</param>
		/// <returns>Clipboard representation</returns>
		internal static MemoryStream getClipboardRepresentation(RC.TableContent tc, object[,] data) {
			// Dimension 0 is rows and dimension 1 is columns, as in the text form; a worksheet's
			// values (the exporter's) count from 1.
			int firstCol = data.GetLowerBound(1);
			// The delimiter is the "List separator" of the region settings, as the exporter's CSV
			// format tells the user.
			string separator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;

			StringBuilder sb = new StringBuilder();

			for (int i = data.GetLowerBound(0); i <= data.GetUpperBound(0); i++) {
				for (int j = firstCol; j <= data.GetUpperBound(1); j++) {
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
						// Numbers are written with a '.' decimal separator whatever the culture,
						// so the separator cannot clash with the delimiter.
						s = ((TableViewDataCell) o).Value.ToString(CultureInfo.InvariantCulture);
					}
					else if (o is TableViewDataHeader) {
						s = ((TableViewDataHeader) o).DisplayedValue;
					}
					else if (o is TableViewLabel) {
						s = ((TableViewLabel) o).Field.Name;
					}
					else if (o is IConvertible) {
						// A worksheet's texts and numbers.
						s = Convert.ToString(o, CultureInfo.InvariantCulture);
					}

					if (j != firstCol) {
						sb.Append(separator);
					}

					// A "NaN" value is an empty field; merged places are empty fields too.
					if (s != null && s != "NaN") {
						sb.Append(quote(s, separator));
					}
				}
				sb.Append(Environment.NewLine);
			}

			return new MemoryStream(Encoding.UTF8.GetBytes(sb.ToString()));
		}

		/// <summary>
		/// A field holding the delimiter, a quote or a line break is put in quotes, with its quotes
		/// doubled.
		/// </summary>
		private static string quote(string s, string separator) {
			if (s.Contains(separator) || s.Contains("\"") || s.Contains("\n") || s.Contains("\r")) {
				return "\"" + s.Replace("\"", "\"\"") + "\"";
			}
			return s;
		}
	}
}
