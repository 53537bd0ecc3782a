/*
 * Nested enums choosing the copy source and export layout, plus a boolean callback delegate and a
 * float progress delegate for the exporter form.
 */
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui
{
	public partial class ExcelExporter : Form
	{
		public enum CopySource
		{
			AllTable,
			CopySelection,
			SpecificCoord
		}

		public delegate bool EnumChildCallback(int hwnd, ref int lParam);

		public enum ExportMethod
		{
			CubeBrowserFormat,
			FlatFormat,
			PivotableFormat
		}

		private delegate void Progresser(float progress);
	}
}
