using System.Configuration;

namespace Jallalin.ZalnoZa.Properties
{
	/// <summary>
	/// Program-wide settings. NeedSettingsUpgrade starts true, so the first start of a new version
	/// copies the stored user settings of the previous one (Program.upgradeApplicationSettingsIfNecessary).
	/// CoreApiURL is the web API address; CubeBrowser.exe.config ships it pointing at this machine.
	/// </summary>
	internal sealed class Settings : ApplicationSettingsBase
	{
		private static Settings defaultInstance = (Settings)Synchronized(new Settings());

		public static Settings Default => defaultInstance;

		[UserScopedSetting]
		[DefaultSettingValue("True")]
		public bool NeedSettingsUpgrade
		{
			get => (bool)this["NeedSettingsUpgrade"];
			set => this["NeedSettingsUpgrade"] = value;
		}

		[ApplicationScopedSetting]
		[DefaultSettingValue("http://127.0.0.1:5080/")]
		public string CoreApiURL => (string)this["CoreApiURL"];
	}
}
