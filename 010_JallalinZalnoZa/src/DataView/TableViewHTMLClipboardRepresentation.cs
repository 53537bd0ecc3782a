/*
 * Builds the HTML clipboard format for a table: a spreadsheet-styled HTML page whose rows come
 * from the expanded cell array, preceded by a text header of byte offsets into that page. The page
 * head and the table's opening tag are built first and the rows between the fragment markers
 * second. The offsets come last because they depend on the UTF-8 byte lengths of both parts.
 */
using System;
using System.Text;
using System.IO;

using RC = Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.DataView.Helpers;
using System.Web;

namespace Jallalin.ZalnoZa.DataView {
	/// <summary>
	/// Class that has methods for converting table data into different clipboard
	/// representations.
	/// </summary>
	internal class TableViewHTMLClipboardRepresentation {

		/// <summary>
		/// Clipboard representation of the table. Data can be put on the
		/// system clipboard.
		/// </summary>
		/// <param name="tc">Table view data</param>
		/// <param name="data">Expanded data table indexed by coordinates</param>
		/// <returns>Clipboard representation</returns>
		internal static MemoryStream getClipboardRepresentation(RC.TableContent tc, object[,] data) {
			// Rows and columns are counted as upper bound plus one, so the array is read from
			// index 0.
			int cols = data.GetUpperBound(1) + 1;
			int rows = data.GetUpperBound(0) + 1;

			StringBuilder headerSb = new StringBuilder();
			// The table width is 60pt per column, e.g. 4 columns give 240pt; the opening table tag
			// stays outside the fragment markers.
			headerSb.Append("<html xmlns:o='urn:schemas-microsoft-com:office:office'\r\n" +
"xmlns:x='urn:schemas-microsoft-com:office:excel'\r\n" +
"xmlns='http://www.w3.org/TR/REC-html40'>\r\n" +
"\r\n" +
"<head>\r\n" +
"<meta http-equiv=Content-Type content='text/html; charset=utf-8'>\r\n" +
"<meta name=ProgId content=Excel.Sheet>\r\n" +
"<meta name=Generator content='Microsoft Excel 12'>\r\n" +
"<style>\r\n" +
"<!--table\r\n" +
"	{mso-displayed-decimal-separator:'\\.';\r\n" +
"	mso-displayed-thousand-separator:'\\,';}\r\n" +
"@page\r\n" +
"	{margin:.75in .7in .75in .7in;\r\n" +
"	mso-header-margin:.3in;\r\n" +
"	mso-footer-margin:.3in;}\r\n" +
"tr\r\n" +
"	{mso-height-source:auto;}\r\n" +
"col\r\n" +
"	{mso-width-source:auto;}\r\n" +
"br\r\n" +
"	{mso-data-placement:same-cell;}\r\n" +
"td\r\n" +
"	{padding-top:1px;\r\n" +
"	padding-right:1px;\r\n" +
"	padding-left:1px;\r\n" +
"	mso-ignore:padding;\r\n" +
"	color:black;\r\n" +
"	font-size:11.0pt;\r\n" +
"	font-weight:400;\r\n" +
"	font-style:normal;\r\n" +
"	text-decoration:none;\r\n" +
"	font-family:Calibri, sans-serif;\r\n" +
"	mso-font-charset:0;\r\n" +
"	mso-number-format:General;\r\n" +
"	text-align:general;\r\n" +
"	vertical-align:bottom;\r\n" +
"	border:none;\r\n" +
"	mso-background-source:auto;\r\n" +
"	mso-pattern:auto;\r\n" +
"	mso-protection:locked visible;\r\n" +
"	white-space:nowrap;\r\n" +
"	mso-rotate:0;}\r\n" +
".xl68\r\n" +
"	{color:black;}\r\n" +
".xl69\r\n" +
"	{color:black;\r\n" +
"	mso-protection:unlocked visible;}\r\n" +
"-->\r\n" +
"</style>\r\n" +
"</head>\r\n" +
"\r\n" +
"<body link=blue vlink=purple>\r\n" +
"\r\n" +
"<table border=1 cellpadding=0 cellspacing=0 style='border-collapse:\r\n" +
" collapse;width:" + (cols * 60).ToString() + "pt'>");

			StringBuilder contentSb = new StringBuilder();
			contentSb.Append("<!--StartFragment-->");

			for (int i = 0; i < rows; i++) {
				contentSb.Append("<tr height=20 style='height:15.0pt'>");
				for (int j = 0; j < cols; j++) {
					Object o = data[i, j];
					String s = null;
					int colSpan = 1;
					int rowSpan = 1;

					if (o is TableViewMember) {
						TableViewMember m = (TableViewMember)o;
						if (m.Member.MemberField is RC.MemberMeasureFieldProxy) {
							s = ((RC.MemberMeasureFieldProxy)m.Member.MemberField).MeasureField.ToString();
						}
						else {
							s = m.Member.MemberField.Name;
						}

						// Only members get spans: colSpan counts the merge-left placeholders
						// directly to the right and rowSpan the merge-up placeholders directly
						// below, each stopping at the first other cell.
						for (int col = j + 1; col < cols; col++) {
							if (data[i, col] is CopyCellMergeLeft) {
								colSpan++;
							}
							else {
								break;
							}
						}
						for (int row = i + 1; row < rows; row++) {
							if (data[row, j] is CopyCellMergeUp) {
								rowSpan++;
							}
							else {
								break;
							}
						}
					}
					else if (o is TableViewDataCell) {
						s = ((TableViewDataCell)o).Value.ToString();
					}
					else if (o is TableViewDataHeader) {
						s = ((TableViewDataHeader)o).DisplayedValue;
					}
					else if (o is TableViewLabel) {
						s = ((TableViewLabel)o).Field.Name;
					}
					else if (o == null) {
						s = "";
					}
					else if (o is CopyCellMergeLeft || o is CopyCellMergeUp) {
						s = null;
					}

					String span = "";
					if (colSpan > 1) {
						span = "colspan=" + colSpan;
					}
					if (rowSpan > 1) {
						span += " rowspan=" + rowSpan;
					}

					try {
						// A NaN value becomes an empty td without span attributes; other text is
						// HTML-encoded so characters such as < and & show as text.
						if (s == "NaN") {
							contentSb.Append("<td width=248 class=xl69 style='height:15.0pt'></td>" + Environment.NewLine);
						}
						else if (s != null) {
							contentSb.Append("<td width=248 class=xl69 style='height:15.0pt' " + span + ">" + HttpUtility.HtmlEncode(s) + "</td>" + Environment.NewLine);
						}
					}
					catch (ArgumentNullException) { }
				}

				contentSb.Append("</tr>");
			}

			contentSb.Append("<!--EndFragment-->\r\n</table>\r\n\r\n</body>\r\n\r\n</html>");

			// These offsets are only used to measure the byte length of the header block. It has
			// the same shape as finalHeader and every number has ten digits, so the length matches.
			String headerString = "Version:1.0" + Environment.NewLine +
"StartHTML:0000000182" + Environment.NewLine +
"EndHTML:0000003076" + Environment.NewLine +
"StartFragment:0000001739" + Environment.NewLine +
"EndFragment:0000003024" + Environment.NewLine;

			// Lengths are counted in UTF-8 bytes, the encoding of the returned stream, so the
			// offsets hold for non-ASCII text.
			int headerBlockLength = Encoding.UTF8.GetBytes(headerString).Length;
			int htmlSegmentLength = Encoding.UTF8.GetBytes(headerSb.ToString()).Length;
			int contextSegmentLength = Encoding.UTF8.GetBytes(contentSb.ToString()).Length;

			String finalHeader = "Version:1.0" + Environment.NewLine;
			// StartHTML is where the page begins, right after this header.
			finalHeader += "StartHTML:" + headerBlockLength.ToString("0000000000") + Environment.NewLine;
			// EndHTML is the offset of the payload's last byte: total length less one.
			finalHeader += "EndHTML:" + (headerBlockLength + htmlSegmentLength + contextSegmentLength - 1).ToString("0000000000") + Environment.NewLine;
			// StartFragment points at the start of the rows part, which begins with the
			// StartFragment marker.
			finalHeader += "StartFragment:" + (headerBlockLength + htmlSegmentLength).ToString("0000000000") + Environment.NewLine;
			// The 50 taken off at the end is the byte length of the closing text from
			// "<!--EndFragment-->" to "</html>", which places EndFragment at the start of that text.
			finalHeader += "EndFragment:" + (headerBlockLength + htmlSegmentLength + contextSegmentLength - 50).ToString("0000000000") + Environment.NewLine;

			// Header, page head and rows are joined in the order the offsets assume.
			return new MemoryStream(Encoding.UTF8.GetBytes(finalHeader + headerSb.ToString() + contentSb.ToString()));
		}

	}
}
