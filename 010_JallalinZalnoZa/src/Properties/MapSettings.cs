/*
 * Stores the map defaults a user has chosen as per-user settings behind the shared Default
 * instance. Most entries are plain flags and numbers converted from their default strings. Layers
 * is a dictionary stored in binary form, and it is created on the first read when none is stored
 * yet.
 */
using System;
using System.Collections.Generic;
using System.Configuration;

namespace Jallalin.ZalnoZa.Properties
{
	/// <summary>
	/// Map preferences that every new map configuration starts from (MapConfiguration.GetDefaultSettings).
	/// ColorPallette and ColorMonoColor hold the FillType and MonoColor values as numbers;
	/// ColorSaturation is a percentage.
	/// </summary>
	internal sealed class MapSettings : ApplicationSettingsBase
	{
		private static MapSettings defaultInstance = (MapSettings)Synchronized(new MapSettings());

		public static MapSettings Default => defaultInstance;

		[UserScopedSetting]
		[DefaultSettingValue("True")]
		public bool DrawCubeVersion
		{
			get => (bool)this["DrawCubeVersion"];
			set => this["DrawCubeVersion"] = value;
		}

		[UserScopedSetting]
		[DefaultSettingValue("True")]
		public bool DrawDateStamp
		{
			get => (bool)this["DrawDateStamp"];
			set => this["DrawDateStamp"] = value;
		}

		[UserScopedSetting]
		[DefaultSettingValue("True")]
		public bool DrawLicenseName
		{
			get => (bool)this["DrawLicenseName"];
			set => this["DrawLicenseName"] = value;
		}

		/// <summary>
		/// The default 0 is the FillType whose numeric value is 0.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int ColorPallette
		{
			get => (int)this["ColorPallette"];
			set => this["ColorPallette"] = value;
		}

		[UserScopedSetting]
		[DefaultSettingValue("False")]
		public bool ColorShowText
		{
			get => (bool)this["ColorShowText"];
			set => this["ColorShowText"] = value;
		}

		/// <summary>
		/// 100 means full saturation; a value of 50 would ask for half.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("100")]
		public int ColorSaturation
		{
			get => (int)this["ColorSaturation"];
			set => this["ColorSaturation"] = value;
		}

		[UserScopedSetting]
		[DefaultSettingValue("0")]
		public int ColorMonoColor
		{
			get => (int)this["ColorMonoColor"];
			set => this["ColorMonoColor"] = value;
		}

		[UserScopedSetting]
		[DefaultSettingValue("True")]
		public bool LegendDraw
		{
			get => (bool)this["LegendDraw"];
			set => this["LegendDraw"] = value;
		}

		[UserScopedSetting]
		[DefaultSettingValue("False")]
		public bool LegendInvert
		{
			get => (bool)this["LegendInvert"];
			set => this["LegendInvert"] = value;
		}

		[UserScopedSetting]
		[DefaultSettingValue("True")]
		public bool LegendClip
		{
			get => (bool)this["LegendClip"];
			set => this["LegendClip"] = value;
		}

		/// <summary>
		/// Default visibility per map layer id. Starts empty: every layer keeps its own default.
		/// </summary>
		[UserScopedSetting]
		[SettingsSerializeAs(SettingsSerializeAs.Binary)]
		public Dictionary<Guid, bool> Layers
		{
			get
			{
				var layers = (Dictionary<Guid, bool>)this["Layers"];
				// This setting has no default value, so its stored entry starts as null.
				if (layers == null)
				{
					layers = new Dictionary<Guid, bool>();
					// Storing the new dictionary back makes later reads return the same object, so
					// entries added to it stay in the setting instead of in a discarded copy.
					this["Layers"] = layers;
				}
				return layers;
			}
			// Assigning null is allowed; the next read replaces it with a new empty dictionary.
			set => this["Layers"] = value;
		}
	}
}
