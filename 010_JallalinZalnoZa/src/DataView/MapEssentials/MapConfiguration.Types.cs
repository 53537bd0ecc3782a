/*
 * Gathers small types used around map configuration: zoom control modes, layer kinds, label
 * drawing choices and named map colour schemes. It also declares callbacks for zoom changes and
 * for configuration changes tagged with a change kind.
 */
using System.Drawing.Drawing2D;
using NLog;
using Jallalin.ZalnoZa.DataView.ChartTypes;

namespace Jallalin.ZalnoZa.DataView.MapEssentials
{
	internal enum ZoomControlState
	{
		Pan,
		Zoom,
		Select
	}

	public enum MapLayerType
	{
		Standard,
		Defined,
		DefinedLine
	}

	/// <summary>
	/// Explicit values 0 to 3 keep each member's integer fixed even if the members are reordered.
	/// </summary>
	public enum LabelDrawType
	{
		None = 0,
		Largest = 1,
		All = 2,
		Top = 3
	}

	internal delegate void ZoomHandler(float zoom);

	public enum MapConfigurationChangedType
	{
		Smaller,
		PaletteChange,
		MapPaletteChange,
		MapLayerChange,
		Legend
	}

	internal delegate void MapConfigurationChangedHandler(MapConfigurationChangedType type);

	public enum MapColor
	{
		Green,
		Grey,
		Beige,
		CountryColors,
		UserDefined,
		WorldThematic
	}
}
