using System.Configuration;

namespace Jallalin.ZalnoZa.Properties
{
	/// <summary>
	/// The user's general preferences: start-up, update, filter and field list behaviour.
	/// </summary>
	internal sealed class General : ApplicationSettingsBase
	{
		private static General defaultInstance = (General)Synchronized(new General());

		public static General Default => defaultInstance;

		/// <summary>
		/// When true, the data split field is hidden while a single measure is shown.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("True")]
		public bool AutoHideDataValues
		{
			get => (bool)this["AutoHideDataValues"];
			set => this["AutoHideDataValues"] = value;
		}

		/// <summary>
		/// Restores the tabs of the last session (UserData\Last\&lt;user&gt;_&lt;cube&gt;_2.rep) at start.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("False")]
		public bool ContinueFromLast
		{
			get => (bool)this["ContinueFromLast"];
			set => this["ContinueFromLast"] = value;
		}

		/// <summary>
		/// Years outside DefaultYearRangeStart..DefaultYearRangeEnd are excluded when Year is added.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("1990")]
		public int DefaultYearRangeStart
		{
			get => (int)this["DefaultYearRangeStart"];
			set => this["DefaultYearRangeStart"] = value;
		}

		[UserScopedSetting]
		[DefaultSettingValue("2050")]
		public int DefaultYearRangeEnd
		{
			get => (int)this["DefaultYearRangeEnd"];
			set => this["DefaultYearRangeEnd"] = value;
		}

		[UserScopedSetting]
		[DefaultSettingValue("False")]
		public bool EPVMidYearDiscountingEnabled
		{
			get => (bool)this["EPVMidYearDiscountingEnabled"];
			set => this["EPVMidYearDiscountingEnabled"] = value;
		}

		/// <summary>
		/// Version of the newest system message the user chose not to see again.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("0.0.0.0")]
		public string LastShownMessageVersion
		{
			get => (string)this["LastShownMessageVersion"];
			set => this["LastShownMessageVersion"] = value;
		}

		[UserScopedSetting]
		[DefaultSettingValue("False")]
		public bool LogTimingToFile
		{
			get => (bool)this["LogTimingToFile"];
			set => this["LogTimingToFile"] = value;
		}

		[UserScopedSetting]
		[DefaultSettingValue("False")]
		public bool ManualUpdate
		{
			get => (bool)this["ManualUpdate"];
			set => this["ManualUpdate"] = value;
		}

		/// <summary>
		/// When false, the optional files offered at start are downloaded without asking.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("True")]
		public bool ShowDownloadWindowAtStartup
		{
			get => (bool)this["ShowDownloadWindowAtStartup"];
			set => this["ShowDownloadWindowAtStartup"] = value;
		}

		[UserScopedSetting]
		[DefaultSettingValue("True")]
		public bool ShowFilterClearWarning
		{
			get => (bool)this["ShowFilterClearWarning"];
			set => this["ShowFilterClearWarning"] = value;
		}

		[UserScopedSetting]
		[DefaultSettingValue("True")]
		public bool ShowFilterPasteSumary
		{
			get => (bool)this["ShowFilterPasteSumary"];
			set => this["ShowFilterPasteSumary"] = value;
		}

		[UserScopedSetting]
		[DefaultSettingValue("True")]
		public bool ShowTooltip
		{
			get => (bool)this["ShowTooltip"];
			set => this["ShowTooltip"] = value;
		}

		[UserScopedSetting]
		[DefaultSettingValue("False")]
		public bool UseAdvancedUnits
		{
			get => (bool)this["UseAdvancedUnits"];
			set => this["UseAdvancedUnits"] = value;
		}
	}
}
