using System.Configuration;
using System.Drawing;

namespace Jallalin.ZalnoZa.Properties
{
	/// <summary>
	/// Chart preferences; BackgroundColor is the colour "reset" returns to.
	/// </summary>
	internal sealed class Chart : ApplicationSettingsBase
	{
		private static Chart defaultInstance = (Chart)Synchronized(new Chart());

		public static Chart Default => defaultInstance;

		[UserScopedSetting]
		[DefaultSettingValue("White")]
		public Color BackgroundColor
		{
			get => (Color)this["BackgroundColor"];
			set => this["BackgroundColor"] = value;
		}
	}
}
