using WelleLia.CubeBrowser.Data;

namespace Jallalin.ZalnoZa.Datastructure
{
	/// <summary>
	/// Class object containing setting for calculated result
	/// </summary>
	public class MeasureFieldCalculations
	{
		/// <summary>
		/// Every setter below fires Change only when the value actually differs, so assigning the
		/// same value does not trigger a recalculation.
		/// </summary>
		private SlidingAverageEdgePointsType _edgePointsType = SlidingAverageEdgePointsType.Exclude;
		private SlidingAverageType _slidingAverageType;
		private bool _blankAsZero;
		private MeasureFieldCalculationType _calculationType;
		private ItemCompositionMode _compositionMode;
		private bool _displayAsLogarithms;
		private HandleBlanksModeType _handleBlanksMode;
		private bool _multilevel;
		private MeasureFieldNormalizeType _normalChartType;
		private int _normalChartTypePointIndex;
		private bool _removeLeadingTrailingBlanks;
		private bool _resetOnBlanks;
		private bool _splitMultilevelExtraChartTypes = true;
		private bool _useSlidingAverage;
		private double _logBase = 10;

		/// <summary>
		/// Gets or sets the type of calculation which will be done on column for example AVerage, MaxDecline, Avg Yoy ect
		/// </summary>
		/// <value>
		/// The calculation type.
		/// </value>
		public MeasureFieldCalculationType CalculationType
		{
			get { return _calculationType; }
			set
			{
				if (value == _calculationType) return;
				_calculationType = value;
				FireChange();
			}
		}

		/// <summary>
		/// Telling if sliding average should be usedor not. 
		/// </summary>
		/// <value>
		/// <c>true</c> if [use sliding average]; otherwise, <c>false</c>.
		/// </value>
		public bool UseSlidingAverage
		{
			get { return _useSlidingAverage; }
			set
			{
				if (value == _useSlidingAverage) return;
				_useSlidingAverage = value;
				FireChange();
			}
		}

		/// <summary>
		/// If useslidi it how many points are used for calculation
		/// </summary>
		/// <value>
		/// The sliding average count.
		/// </value>
		public int SlidingAverageCount
		{
			// If no data is present, use previous doc version 23.2 as default
			get
			{
				// A stored 0 is treated as unset and replaced by 5. As a result, a count of 0 can
				// never be kept.
				if (_slidingAverageCount == 0)
					_slidingAverageCount = 5; // Old default value
				return _slidingAverageCount;
			}
			set
			{
				if (value == _slidingAverageCount) return;
				_slidingAverageCount = value;
				FireChange();
			}
		}
		/// <summary>
		/// Sets the type of the sliding average. Based on an array of yearly values the following types are used: 
		/// Default = First value is 'dummy' and not interpolated in any way, Use edge points = First value is calculated by simply using the average available data points (in the 'dummy' case you would average all data points, but use the year 1 value twice, in this case value 1 would get 2 weights), After edge = The first and last value uses it's own value only (that is 'dummy' value 1)  
		/// </summary>
		/// <value>
		/// The type of the sliding average.
		/// </value>
		public SlidingAverageType SlidingAverageType
		{
			get { return _slidingAverageType; }
			set
			{
				if (value == _slidingAverageType) return;
				_slidingAverageType = value;
				FireChange();
			}
		}

		public SlidingAverageEdgePointsType EdgePointsType
		{
			get { return _edgePointsType; }
			set
			{
				if (value == _edgePointsType) return;
				_edgePointsType = value;
				FireChange();
			}
		}

		/// <summary>
		/// Gets or sets the type of the normal chart.Checking for normalized values to use f.eks stacked chart.
		/// </summary>
		/// <value>
		/// The type of the normal chart.
		/// </value>
		public MeasureFieldNormalizeType NormalChartType
		{
			get { return _normalChartType; }
			set
			{
				if (value == _normalChartType) return;
				_normalChartType = value;
				FireChange();
			}
		}

		/// <summary>
		/// Gets or sets the index of the normal chart type point.
		/// </summary>
		/// <value>
		/// The index of the normal chart type point.
		/// </value>
		public int NormalChartTypePointIndex
		{
			get { return _normalChartTypePointIndex; }
			set
			{
				if (value == _normalChartTypePointIndex) return;
				_normalChartTypePointIndex = value;
				FireChange();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to [split multilevel extra chart types] over the chart axis(false) or left and right axis(true).
		/// </summary>
		/// <value>
		///   <c>true</c> if [split multilevel extra chart types]; otherwise, <c>false</c>.
		/// </value>
		public bool SplitMultilevelExtraChartTypes
		{
			get { return _splitMultilevelExtraChartTypes; }
			set
			{
				if (value == _splitMultilevelExtraChartTypes) return;
				_splitMultilevelExtraChartTypes = value;
				FireChange();
			}
		}

		/// <summary>
		/// Gets or sets the mode of Handling blanks. 
		/// </summary>
		/// <value>
		/// The handle blanks mode.f.eks Use An array of fixed interpolation points to have data in chart apearing
		/// </value>
		public HandleBlanksModeType HandleBlanksMode
		{
			get { return _handleBlanksMode; }
			set
			{
				if (value == _handleBlanksMode) return;
				_handleBlanksMode = value;
				FireChange();
			}
		}
	
		/// <summary>
		/// My telling to use multilevel or not. F.eks  Chart times -> Bar would be multilevel, Bar -> Chart times would be non multilevel
		/// </summary>
		/// <value>
		///   <c>true</c> if [multilevel mode]; otherwise, <c>false</c>.
		/// </value>
		public bool MultilevelMode
		{
			get { return _multilevel; }
			set
			{
				if (value == _multilevel) return;
				_multilevel = value;
				FireChange();
			}
		}
	
		/// <summary>
		/// Telling if breakup is done as zero or other interpolation is accepted 
		/// </summary>
		/// <value>
		///   <c>true</c> if [blank as zero]; otherwise, <c>false</c>.
		/// </value>
		public bool BlankAsZero
		{
			get { return _blankAsZero; }
			set
			{
				if (value == _blankAsZero) return;
				_blankAsZero = value;
				FireChange();
			}
		}

		/// <summary>
		/// Mode on how to build the result for this measarefield
		/// </summary>
		/// <value>
		/// The composition mode.
		/// </value>
		public ItemCompositionMode CompositionMode
		{
			get { return _compositionMode; }
			set
			{
				if (value == _compositionMode) return;
				_compositionMode = value;
				FireChange();
			}
		}

		/// <summary>
		/// Telling whether Removing LeadingTrailingBlanks
		/// </summary>
		/// <value>
		///   <c>true</c> if [remove leading trailing blanks]; otherwise, <c>false</c>.
		/// </value>
		public bool RemoveLeadingTrailingBlanks
		{
			get { return _removeLeadingTrailingBlanks; }
			set
			{
				if (value == _removeLeadingTrailingBlanks) return;
				_removeLeadingTrailingBlanks = value;
				FireChange();
			}
		}

		/// <summary>
		/// Telling to reset on blangs
		/// </summary>
		/// <value>
		///   <c>true</c> if [reset on blanks]; otherwise, <c>false</c>.
		/// </value>
		public bool ResetOnBlanks
		{
			get { return _resetOnBlanks; }
			set
			{
				if (value == _resetOnBlanks) return;
				_resetOnBlanks = value;
				FireChange();
			}
		}

		/// <summary>
		/// Telling Js how much steps to use for log
		/// </summary>
		public double LogBase
		{
			get { return _logBase; }
			set
			{
				// Exact double comparison; any different base fires Change.
				if (value == _logBase) return;
				_logBase = value;
				FireChange();
			}
		}

		/// <summary>
		/// Telling if data shouldbe displayed as log . 
		/// </summary>
		/// <value>
		/// <c>true</c> if [display as logarithms]; otherwise, <c>false</c>.
		/// </value>
		public bool DisplayAsLogarithms
		{
			get { return _displayAsLogarithms; }
			set
			{
				if (value == _displayAsLogarithms) return;
				_displayAsLogarithms = value;
				FireChange();
			}
		}


		/// <summary>
		/// Occurs when changed in some way
		/// </summary>
		public event CalculationOptionsChangeHandler Change;

		/// <summary>
		/// Fires the change. Tells the client to recalculate the affected result in table. Also telling js what has been changed.
		/// </summary>
		public void FireChange()
		{
			// The handler is copied first so that an unsubscribe between the null check and the
			// call cannot cause a null call.
			var handler = Change;
			if(handler != null) handler();
		}

		/// <summary>
		/// Clones this instance to avoid reference to other objecs
		/// </summary>
		/// <returns></returns>
		public MeasureFieldCalculations Clone()
		{
			// Setting properties on the new instance fires its Change, which has no subscribers
			// yet.
			var mfc = new MeasureFieldCalculations();
			mfc.BlankAsZero = BlankAsZero;
			mfc.CalculationType = CalculationType;
			mfc.NormalChartType = NormalChartType;
			mfc.NormalChartTypePointIndex = NormalChartTypePointIndex;
			mfc.SlidingAverageCount = SlidingAverageCount;
			mfc.SplitMultilevelExtraChartTypes = SplitMultilevelExtraChartTypes;
			mfc.UseSlidingAverage = UseSlidingAverage;
			mfc.CompositionMode = CompositionMode;
			mfc.RemoveLeadingTrailingBlanks = RemoveLeadingTrailingBlanks;
			mfc.ResetOnBlanks = ResetOnBlanks;
			mfc.HandleBlanksMode = HandleBlanksMode;
			mfc.MultilevelMode = MultilevelMode;
			mfc.DisplayAsLogarithms = DisplayAsLogarithms;
			mfc.SlidingAverageType = SlidingAverageType;
			mfc.EdgePointsType = EdgePointsType;
			mfc.LogBase = LogBase;
			return mfc;
		}

		/// <summary>
		/// Starts at 5, matching the getter's fallback for 0.
		/// </summary>
		private int _slidingAverageCount = 5;
	}
}
