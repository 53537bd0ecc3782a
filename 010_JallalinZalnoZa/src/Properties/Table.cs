/*
 * Keeps per-user table defaults behind the shared Default instance. A new table starts with a top
 * count of 10 and with totals on, while subtotals start off.
 */
using System.Configuration;

namespace Jallalin.ZalnoZa.Properties
{
	/// <summary>
	/// Table preferences: which totals a new table shows, and the last top count chosen.
	/// </summary>
	internal sealed class Table : ApplicationSettingsBase
	{
		private static Table defaultInstance = (Table)Synchronized(new Table());

		public static Table Default => defaultInstance;

		/// <summary>
		/// The default is 10; the top count is stored as a plain int with no range check here.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("10")]
		public int LastTopCount
		{
			get => (int)this["LastTopCount"];
			set => this["LastTopCount"] = value;
		}

		[UserScopedSetting]
		[DefaultSettingValue("True")]
		public bool ShowTotalsRows
		{
			get => (bool)this["ShowTotalsRows"];
			set => this["ShowTotalsRows"] = value;
		}

		[UserScopedSetting]
		[DefaultSettingValue("True")]
		public bool ShowTotalsCols
		{
			get => (bool)this["ShowTotalsCols"];
			set => this["ShowTotalsCols"] = value;
		}

		/// <summary>
		/// Subtotals stay off for both rows and columns until the user turns them on, while grand
		/// totals start on.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("False")]
		public bool ShowSubTotalsRows
		{
			get => (bool)this["ShowSubTotalsRows"];
			set => this["ShowSubTotalsRows"] = value;
		}

		[UserScopedSetting]
		[DefaultSettingValue("False")]
		public bool ShowSubTotalsCols
		{
			get => (bool)this["ShowSubTotalsCols"];
			set => this["ShowSubTotalsCols"] = value;
		}
	}
}
