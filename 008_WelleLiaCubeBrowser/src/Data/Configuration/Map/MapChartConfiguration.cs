/*
 * Holds the serializable settings for how point charts are drawn on the map: chart type, size mode
 * and size, scale factors, palette, labels, legends, decimal digits and color behavior. Most
 * values sit behind setters that raise PropertyChanged only on an actual change. Each bool
 * "Selected" property is a radio-button view over one enum, where only true does anything.
 * Choosing pie or bar also resets the size type and size and broadcasts MapChartTypeChanged
 * through the MVVM Light messenger. The constructor sets the type and size mode, fills unset
 * numbers in Initialize, then forwards change events of the four nested configuration objects as
 * changes of their owning property.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight.Messaging;
using WelleLia.CubeBrowser.Annotations;
using WelleLia.CubeBrowser.Datastructure;

namespace WelleLia.CubeBrowser.Data.Configuration.Map
{
	[Serializable]
	public class MapChartConfiguration : INotifyPropertyChanged
	{
		#region Members

		/// <summary>
		/// Reports the pie diameter, 30, as the default symbol size.
		/// </summary>
		public int DefaultSymbolSize => DEFAULT_PIE_CHART_DIAMETER;

		private const int DEFAULT_PIE_CHART_DIAMETER = 30;
		private const int DEFAULT_COLUMN_CHART_WIDTH = 250;
		private const int DEFAULT_SYMBOL_WIDTH = 30;

		//The multiplier between the area and value(only used with EMapChartSizeType.AreaScaled)
		private const int AREA_SCALE = 100;
		
		//The multiplier between the radius and value (only used with EMapChartSizeType.RadiusScaled)
		private const int RADIUS_SCALE = 100;

		/// <summary>
		/// A per-instance default symbol path, appended directly to the application base directory;
		/// Initialize uses it when SymbolUri is empty.
		/// </summary>
		private string DEFAULT_SYMBOL_URI = $@"{AppDomain.CurrentDomain.BaseDirectory}Graphics/MapView/Default Map Symbols/well.png";


		#region Chart type Configuration

		private EMapPointChartType _chartType;

		public EMapPointChartType ChartType
		{
			get { return _chartType; }
			set
			{
				// Raises only ChartType; bindings on the Selected booleans are refreshed by those
				// booleans' own setters.
				if (value == _chartType) return;
				_chartType = value;
				OnPropertyChanged(nameof(ChartType));
			}
		}

		public bool PieChartSelected
		{
			get { return ChartType == EMapPointChartType.Pie; }
			set
			{
				// Works like a radio button: false, as sent by an unchecked button, is ignored,
				// and so is choosing pie again. The fields are written directly, bypassing their
				// setters, so the dependent notifications are raised by hand below. For example,
				// switching from bar sets the size type to Auto and Size to 30.
				if (!value || ChartType == EMapPointChartType.Pie) return;
				_chartType = EMapPointChartType.Pie;
				_sizeType = EMapChartSizeType.Auto;
				_size = DEFAULT_PIE_CHART_DIAMETER;
				
				// Sent through the default MVVM Light messenger, so registered recipients learn of
				// the change before the bound properties are raised.
				Messenger.Default.Send(new MapChartTypeChanged());

				OnPropertyChanged(nameof(ScalableChartSelected));
				OnPropertyChanged(nameof(AutoSizeSelected));
				OnPropertyChanged(nameof(FixedSizeSelected));
				OnPropertyChanged(nameof(Size));
				OnPropertyChanged(nameof(PieChartSelected));
			}
		}

		public bool BarChartSelected
		{
			get { return ChartType == EMapPointChartType.Bar; }
			set
			{
				if (!value || ChartType == EMapPointChartType.Bar) return;
				_chartType = EMapPointChartType.Bar;
				// Bar charts get a fixed size of 250, the column-width default.
				_sizeType = EMapChartSizeType.Fixed;
				_size = DEFAULT_COLUMN_CHART_WIDTH;
				Messenger.Default.Send(new MapChartTypeChanged());
				OnPropertyChanged(nameof(ScalableChartSelected));
				OnPropertyChanged(nameof(AutoSizeSelected));
				OnPropertyChanged(nameof(FixedSizeSelected));
				OnPropertyChanged(nameof(Size));
				OnPropertyChanged(nameof(BarChartSelected));
			}
		}

		private EMapBarChartSelectedScale _barChartSelectedScale;
		/// <summary>
		/// The two bar-scale booleans form their own radio pair over one enum field: only true
		/// changes it, and neither raises the other's notification.
		/// </summary>
		public bool ScaleZoomedSelected
		{
			get { return _barChartSelectedScale == EMapBarChartSelectedScale.Zoomed; }
			set
			{
				if (!value || _barChartSelectedScale == EMapBarChartSelectedScale.Zoomed) return;
				_barChartSelectedScale = EMapBarChartSelectedScale.Zoomed;
				OnPropertyChanged(nameof(ScaleZoomedSelected));
			}
		}

		public bool ScaleCommonSelected
		{
			get { return _barChartSelectedScale == EMapBarChartSelectedScale.Common; }
			set
			{
				if (!value || _barChartSelectedScale == EMapBarChartSelectedScale.Common) return;
				_barChartSelectedScale = EMapBarChartSelectedScale.Common;
				OnPropertyChanged(nameof(ScaleCommonSelected));
			}
		}


		/// <summary>
		/// Read-only. Its notification is raised only by the pie, bar and symbol setters.
		/// </summary>
		public bool ScalableChartSelected
		{
			get { return PieChartSelected || BarChartSelected; }
		}

		public bool SymbolSelected
		{
			get { return ChartType == EMapPointChartType.Symbol; }
			set
			{
				// Symbol gets a fixed size of 30. Unlike pie and bar, it announces ChartType but
				// sends no MapChartTypeChanged message.
				if (!value || ChartType == EMapPointChartType.Symbol) return;
				_chartType = EMapPointChartType.Symbol;
				_sizeType = EMapChartSizeType.Fixed;
				_size = DEFAULT_SYMBOL_WIDTH;
				OnPropertyChanged(nameof(ChartType));
				OnPropertyChanged(nameof(ScalableChartSelected));
				OnPropertyChanged(nameof(AutoSizeSelected));
				OnPropertyChanged(nameof(FixedSizeSelected));
				OnPropertyChanged(nameof(Size));
				OnPropertyChanged(nameof(SymbolSelected));
			}
		}
		
		/// <summary>
		/// Includes the full name of the symbol, with folders and extension
		/// </summary>
		private string _symbolUri;
		public string SymbolUri
		{
			get { return _symbolUri; }
			set
			{
				if (_symbolUri == value) return;
				_symbolUri = value;
				OnPropertyChanged(nameof(SymbolUri));
			}
		}

		#endregion

		#region Size type

		private EMapChartSizeType _sizeType;

		public EMapChartSizeType SizeType
		{
			get { return _sizeType; }
			set
			{
				if (_sizeType == value) return;
				_sizeType = value;
				OnPropertyChanged(nameof(SizeType));
			}
		}

		public bool AutoSizeSelected
		{
			get { return SizeType == EMapChartSizeType.Auto; }
			set
			{
				// Goes through the SizeType setter, so SizeType is announced too; the same holds
				// for the three size booleans below.
				if (!value || SizeType == EMapChartSizeType.Auto) return;
				SizeType = EMapChartSizeType.Auto;
				OnPropertyChanged(nameof(AutoSizeSelected));
			}
		}

		public bool FixedSizeSelected
		{
			get { return SizeType == EMapChartSizeType.Fixed; }
			set
			{
				if (!value || SizeType == EMapChartSizeType.Fixed) return;
				SizeType = EMapChartSizeType.Fixed;
				OnPropertyChanged(nameof(FixedSizeSelected));
			}
		}

		public bool AreaScaledSelected
		{
			get { return SizeType == EMapChartSizeType.AreaScaled; }
			set
			{
				if (!value || SizeType == EMapChartSizeType.AreaScaled) return;
				SizeType = EMapChartSizeType.AreaScaled;
				OnPropertyChanged(nameof(AreaScaledSelected));
			}
		}

		public bool RadiusScaledSelected
		{
			get { return SizeType == EMapChartSizeType.RadiusScaled; }
			set
			{
				if (!value || SizeType == EMapChartSizeType.RadiusScaled) return;
				SizeType = EMapChartSizeType.RadiusScaled;
				OnPropertyChanged(nameof(RadiusScaledSelected));
			}
		}

		/// <summary>
		/// Nullable so that an unset factor can be told apart; Initialize replaces null or
		/// near-zero with 100.
		/// </summary>
		private double? _radiusScaleFactor;

		public double? RadiusScaleFactor
		{
			get { return _radiusScaleFactor; }
			set
			{
				if (_radiusScaleFactor == value) return;
				_radiusScaleFactor = value;
				OnPropertyChanged(nameof(RadiusScaleFactor));
			}
		}

		private double? _areaScaleFactor;

		public double? AreaScaleFactor
		{
			get { return _areaScaleFactor; }
			set
			{
				if (_areaScaleFactor == value) return;
				_areaScaleFactor = value;
				OnPropertyChanged(nameof(AreaScaleFactor));
			}
		}

		/// <summary>
		/// Null until Initialize runs. The pie, bar and symbol setters overwrite it with their own
		/// defaults.
		/// </summary>
		private double? _size;

		public double? Size
		{
			get { return _size; }
			set
			{
				if (_size == value) return;
				_size = value;
				OnPropertyChanged(nameof(Size));
			}
		}

		#endregion
		#region Chart colors

		/// <summary>
		/// The nested objects are created eagerly so that SubscribeToEvents can attach to them in
		/// the constructor.
		/// </summary>
		private ColorPalette _chartPalette = new ColorPalette();

		public ColorPalette ChartPalette
		{
			get { return _chartPalette; }
			set
			{
				// Swapping the instance here or in the other nested setters does not move the
				// forwarding handler. Call UnsubscribeToEvents before and SubscribeToEvents after
				// a replacement to keep changes of the new object forwarded.
				if (value == _chartPalette) return;
				_chartPalette = value;
				OnPropertyChanged(nameof(ChartPalette));
			}
		}

		#endregion
		#region Labels
		private LabelConfiguration _labelConfig = new LabelConfiguration();

		public LabelConfiguration LabelConfig
		{
			get { return _labelConfig; }
			set
			{
				if (value == _labelConfig) return;
				_labelConfig = value;
				OnPropertyChanged(nameof(LabelConfig));
			}
		}

		public bool LabelLargestSelected
		{
			get { return LabelConfig.DisplayType == EMapLabelDisplayType.Largest; }
			set
			{
				// Only true acts, and it does not check the current value. Each true assignment
				// therefore rewrites DisplayType and raises again, while the sibling label
				// booleans are not raised here.
				if (!value) return;
				LabelConfig.DisplayType = EMapLabelDisplayType.Largest;
				OnPropertyChanged(nameof(LabelLargestSelected));
			}
		}

		public bool LabelAllSelected
		{
			get { return LabelConfig.DisplayType == EMapLabelDisplayType.All; }
			set
			{
				if (!value) return;
				LabelConfig.DisplayType = EMapLabelDisplayType.All;
				OnPropertyChanged(nameof(LabelAllSelected));
			}
		}

		public bool LabelTopSelected
		{
			get { return LabelConfig.DisplayType == EMapLabelDisplayType.TopN; }
			set
			{
				if (!value) return;
				LabelConfig.DisplayType = EMapLabelDisplayType.TopN;
				OnPropertyChanged(nameof(LabelTopSelected));
			}
		}

		public bool NoLabelSelected
		{
			get { return LabelConfig.DisplayType == EMapLabelDisplayType.None; }
			set
			{
				if (!value) return;
				LabelConfig.DisplayType = EMapLabelDisplayType.None;
				OnPropertyChanged(nameof(NoLabelSelected));
			}
		}

		#endregion
		#region Legend
		private LegendConfiguration _dataSplitLegend = new LegendConfiguration();

		public LegendConfiguration DataSplitLegend
		{
			get { return _dataSplitLegend; }
			set
			{
				if (value == _dataSplitLegend) return;
				_dataSplitLegend = value;
				OnPropertyChanged(nameof(DataSplitLegend));
			}
		}

		private LegendConfiguration _dataSizeLegend = new LegendConfiguration();

		public LegendConfiguration DataSizeLegend
		{
			get { return _dataSizeLegend; }
			set
			{
				if (value == _dataSizeLegend) return;
				_dataSizeLegend = value;
				OnPropertyChanged(nameof(DataSizeLegend));
			}
		}

		#endregion

		/// <summary>
		/// Used for tooltip of the series an whole chart
		/// </summary>
		private int _decimalDigitsToolTip;

		public int DecimalDigitsToolTip
		{
			get { return _decimalDigitsToolTip; }
			set
			{
				if (_decimalDigitsToolTip == value) return;
				_decimalDigitsToolTip = value;
				OnPropertyChanged(nameof(DecimalDigitsToolTip));
			}
		}

		/// <summary>
		/// Used for label, only in bars and pies
		/// </summary>
		private int _decimalDigitsLabel;

		public int DecimalDigitsLabel
		{
			get { return _decimalDigitsLabel; }
			set
			{
				if (_decimalDigitsLabel == value) return;
				_decimalDigitsLabel = value;
				// A change of label digits is broadcast as MapChartTypeChanged before the property
				// is announced.
				Messenger.Default.Send(new MapChartTypeChanged());
				OnPropertyChanged(nameof(DecimalDigitsLabel));
				OnPropertyChanged(nameof(DecimalDigitsLabel));
			}
		}


		private bool _displayTotalNextToName;

		public bool DisplayTotalNextToName
		{
			get { return _displayTotalNextToName; }
			set
			{
				if (value == _displayTotalNextToName) return;
				_displayTotalNextToName = value;
				// Like DecimalDigitsLabel, this setter broadcasts MapChartTypeChanged before the
				// notification.
				Messenger.Default.Send(new MapChartTypeChanged());
				OnPropertyChanged(nameof(DisplayTotalNextToName));
				OnPropertyChanged(nameof(DisplayTotalNextToName));
			}
		}
		

		#endregion


		#region Color behavior

		/// <summary>
		/// The default color behavior keeps the value item colors.
		/// </summary>
		private EMapChartColorBehavior _mapChartColorBehavior=EMapChartColorBehavior.ValueItemColor;
		public EMapChartColorBehavior MapChartColorBehavior
		{
			get { return _mapChartColorBehavior; }
			set
			{
				if (_mapChartColorBehavior == value)
					return;

				_mapChartColorBehavior = value;
				OnPropertyChanged(nameof(MapChartColorBehavior));

			}
		}

		public bool KeepValueItemColor
		{
			get { return MapChartColorBehavior== EMapChartColorBehavior.ValueItemColor; }
			set
			{
				// False is ignored. True goes through MapChartColorBehavior, which raises only
				// that property's name, not KeepValueItemColor or KeepGeographicalColor.
				if (!value)
					return;
				MapChartColorBehavior = EMapChartColorBehavior.ValueItemColor;
			}
		}	        

		public bool KeepGeographicalColor
		{
			get { return MapChartColorBehavior == EMapChartColorBehavior.GeographicalColor; }
			set
			{
				if (!value)
					return;
				MapChartColorBehavior = EMapChartColorBehavior.GeographicalColor;
			}
		}


		#endregion


		/// <summary>
		/// The default is a pie chart with automatic size.
		/// </summary>
		public MapChartConfiguration() : this(EMapPointChartType.Pie, EMapChartSizeType.Auto)
		{ }

		public MapChartConfiguration(EMapPointChartType chartType, EMapChartSizeType sizeType)
		{
			// ChartType must be set before Initialize, which picks the default Size from it. No
			// handlers are attached yet, so these setter notifications reach no one.
			ChartType = chartType;
			SizeType = sizeType;
			Initialize();
			SubscribeToEvents();
		}

		public void Initialize()
		{
			// Null or a value within 0.0001 of zero counts as unset. For example, a new pie
			// configuration gets Size 30, while any other chart type, symbol included, gets 250.
			// Values already set are kept, so repeated calls only fill gaps.
			if (Math.Abs(Size ?? 0.0) < 0.0001)
				Size = ChartType == EMapPointChartType.Pie ? DEFAULT_PIE_CHART_DIAMETER : DEFAULT_COLUMN_CHART_WIDTH;
			// The scale factors default to 100 each.
			if (Math.Abs(AreaScaleFactor ?? 0.0) < 0.0001)
				AreaScaleFactor = AREA_SCALE;
			if (Math.Abs(RadiusScaleFactor ?? 0.0) < 0.0001)
				RadiusScaleFactor = RADIUS_SCALE;

			if (String.IsNullOrEmpty(SymbolUri))
				SymbolUri = DEFAULT_SYMBOL_URI;
		}

		#region INotifyPropertyChanged implementation

		/// <summary>
		/// Subscribers are excluded from serialization, so a deserialized instance has no listeners
		/// of its own.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		[NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// The four forwarders below raise any nested change again, whatever its property name, as
		/// a change of the owning property.
		/// </summary>
		private void DataSizeLegendOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			OnPropertyChanged(nameof(this.DataSizeLegend));
		}

		private void DataSplitLegendOnPropertyChanged(object sender,
			PropertyChangedEventArgs propertyChangedEventArgs)
		{
			OnPropertyChanged(nameof(this.DataSplitLegend));
		}

		private void ChartPaletteOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			OnPropertyChanged(nameof(this.ChartPalette));
		}

		private void LabelConfigOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			OnPropertyChanged(nameof(this.LabelConfig));
		}

		/// <summary>
		/// Attaches to the nested instances present at call time. The constructor is the only
		/// caller in this class; calling this a second time would attach each handler twice and
		/// double every forwarded event.
		/// </summary>
		public void SubscribeToEvents()
		{
			LabelConfig.PropertyChanged += LabelConfigOnPropertyChanged;
			ChartPalette.PropertyChanged += ChartPaletteOnPropertyChanged;
			DataSplitLegend.PropertyChanged += DataSplitLegendOnPropertyChanged;
			DataSizeLegend.PropertyChanged += DataSizeLegendOnPropertyChanged;
		}

		/// <summary>
		/// Detaches from the current instances; removing a handler that is not attached does
		/// nothing.
		/// </summary>
		public void UnsubscribeToEvents()
		{
			LabelConfig.PropertyChanged -= LabelConfigOnPropertyChanged;
			ChartPalette.PropertyChanged -= ChartPaletteOnPropertyChanged;
			DataSplitLegend.PropertyChanged -= DataSplitLegendOnPropertyChanged;
			DataSizeLegend.PropertyChanged -= DataSizeLegendOnPropertyChanged;
		}


		#endregion
	}
	/// <summary>
	/// A messenger message with no payload: receivers learn only that chart display settings
	/// changed, not which one.
	/// </summary>
	public class MapChartTypeChanged: MessageBase
	{
		#region Constructor
		public MapChartTypeChanged(): base()
		{
		}

		#endregion
	}
}
