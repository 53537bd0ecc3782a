/*
 * Property bag of export options (format, drawing size, background and title flags, slide-notes
 * flag, nested map settings) with no logic or defaults of its own.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui
{
	internal class ExportSettings
	{
		public ExportFormat ExportFormat { get; set; }

		public Size DrawSize { get; set; }

		public bool DrawTransparentBackground { get; set; }

		public bool CopySpecialWhiteBackground { get; set; }

		public bool IgnoreTitles { get; set; }

		public bool CubeScriptToSlideNotes { get; set; }

		public MapExportSettings MapExportSettings { get; set; }
	}
}
