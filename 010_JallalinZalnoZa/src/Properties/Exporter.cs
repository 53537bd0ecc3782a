/*
 * Holds the user's PowerPoint export choices as per-user settings, read through the shared Default
 * instance. Each default string is converted to the property's type on the first read. A value set
 * here is kept for later runs only after Save is called on the instance.
 */
using System.Configuration;
using System.Drawing;
using Jallalin.ZalnoZa.Gui;

namespace Jallalin.ZalnoZa.Properties
{
	/// <summary>
	/// PowerPoint export preferences that the export dialog starts from.
	/// </summary>
	internal sealed class Exporter : ApplicationSettingsBase
	{
		/// <summary>
		/// Synchronized wraps the instance so that reads and writes from several threads are
		/// serialised.
		/// </summary>
		private static Exporter defaultInstance = (Exporter)Synchronized(new Exporter());

		public static Exporter Default => defaultInstance;

		/// <summary>
		/// The default names the Full member of ExportSizeMode.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("Full")]
		public BasicPreferences.ExportSizeMode ChartSize
		{
			get => (BasicPreferences.ExportSizeMode)this["ChartSize"];
			set => this["ChartSize"] = value;
		}

		/// <summary>
		/// The default text "800, 600" becomes a Size with width 800 and height 600.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("800, 600")]
		public Size CustomSize
		{
			get => (Size)this["CustomSize"];
			set => this["CustomSize"] = value;
		}

		[UserScopedSetting]
		[DefaultSettingValue("True")]
		public bool DrawWhiteBackground
		{
			get => (bool)this["DrawWhiteBackground"];
			set => this["DrawWhiteBackground"] = value;
		}

		[UserScopedSetting]
		[DefaultSettingValue("False")]
		public bool IgnoreAxisTitle
		{
			get => (bool)this["IgnoreAxisTitle"];
			set => this["IgnoreAxisTitle"] = value;
		}

		[UserScopedSetting]
		[DefaultSettingValue("False")]
		public bool PreviewSize
		{
			get => (bool)this["PreviewSize"];
			set => this["PreviewSize"] = value;
		}

		[UserScopedSetting]
		[DefaultSettingValue("False")]
		public bool CubeScriptToSlideNotes
		{
			get => (bool)this["CubeScriptToSlideNotes"];
			set => this["CubeScriptToSlideNotes"] = value;
		}

		[UserScopedSetting]
		[DefaultSettingValue("Bitmap")]
		public ExportFormat ExportFormat
		{
			get => (ExportFormat)this["ExportFormat"];
			set => this["ExportFormat"] = value;
		}
	}
}
