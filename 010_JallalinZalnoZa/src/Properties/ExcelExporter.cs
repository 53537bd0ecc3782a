using System.Configuration;

namespace Jallalin.ZalnoZa.Properties
{
	/// <summary>
	/// Settings group of the Excel export; only upgraded with the others at start.
	/// </summary>
	internal sealed class ExcelExporter : ApplicationSettingsBase
	{
		private static ExcelExporter defaultInstance = (ExcelExporter)Synchronized(new ExcelExporter());

		public static ExcelExporter Default => defaultInstance;
	}
}
