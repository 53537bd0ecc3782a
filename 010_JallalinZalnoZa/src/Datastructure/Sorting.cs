using System;

namespace Jallalin.ZalnoZa.Datastructure
{
	/// <summary>
	/// Class object representing how to sort a member
	/// </summary>
	internal class Sorting
	{
		public event EventHandler Changed;

		private SortingType type;
		
		/// <summary>
		/// Gets or sets the type of the sorting.
		/// </summary>
		/// <value>
		/// The type.
		/// </value>
		internal SortingType Type
		{
			get
			{
				// Value sorting without a ValueSortData field is reported as Default; the stored
				// type is kept and comes back once data is set.
				if(type == SortingType.AscendingValue || type == SortingType.DescendingValue)
				{
					if(valueSortData == null) return SortingType.Default;
				}
				return type;
			}
			set
			{
				type = value;
				// Changed is raised on every assignment, even when the value is unchanged.
				if(Changed != null) Changed(this, null);
			}
		}

		private SortingValueType valueType;
		
		/// <summary>
		/// A value description of the above types, as a command string value
		/// </summary>
		/// <value>
		/// The type of the value.
		/// </value>
		public SortingValueType ValueType
		{
			get { return valueType; }
			set { valueType = value; }
		}

		
		public string SortValueType
		{
			// Name of the current ValueType enum value, for example "Average".
			get { return System.Enum.GetName(ValueType.GetType(), ValueType);}
		}

		private CubeField valueSortData;

		/// <summary>
		/// If selecting ordering with valuefunctiontype and selected, the CubeField used for sorting is set here
		/// </summary>
		/// <value>
		/// The value sort data.
		/// </value>
		internal CubeField ValueSortData
		{
			get { return valueSortData; }
			set { valueSortData = value; }
		}

		private ValueFilterType valueFilterType;
		
		/// <summary>
		/// If filtering via value is used, this is the type of filter
		/// </summary>
		/// <value>
		/// The type of the value filter.
		/// </value>
		internal ValueFilterType ValueFilterType
		{
			get { return valueFilterType; }
			set
			{
				valueFilterType = value;
				if (Changed != null) Changed(this, null);
			}
		}
		
		/// <summary>
		/// Sets the type of the value filter.
		/// </summary>
		/// <param name="type">The type.</param>
		public void SetValueFilterType(ValueFilterType type)
		{
			// Unlike the ValueFilterType setter, this does not raise Changed.
			valueFilterType = type;
		}

		private CubeField valueFilterData;

		/// <summary>
		/// If filtering via value it is necessary to declare the datafield used
		/// </summary>
		/// <value>
		/// The value filter data.
		/// </value>
		internal CubeField ValueFilterData
		{
			get { return valueFilterData; }
			set { valueFilterData = value; }
		}

		private int count;

		/// <summary>
		/// Describes how many members to show if type is Count
		/// </summary>
		/// <value>
		/// The count.
		/// </value>
		public int Count
		{
			get { return count; }
			set { count = value; }
		}

		private float rangeMin;

		/// <summary>
		/// Describes min value to be shown if type is Range
		/// </summary>
		/// <value>
		/// The range minimum.
		/// </value>
		public float RangeMin
		{
			get { return rangeMin; }
			set { rangeMin = value; }
		}

		/// <summary>
		/// Default upper bound of the range filter; it applies only when UseRangeMax is set.
		/// </summary>
		private float rangeMax = 50000;

		/// <summary>
		/// Describes max value to be shown if type is Range
		/// </summary>
		/// <value>
		/// The range maximum.
		/// </value>
		public float RangeMax
		{
			get { return rangeMax; }
			set { rangeMax = value; }
		}

		private bool useRangeMax;

		public bool UseRangeMax
		{
			get { return useRangeMax; }
			set { useRangeMax = value; }
		}

		private bool useRangeMin;

		public bool UseRangeMin
		{
			get { return useRangeMin; }
			set { useRangeMin = value; }
		}

		private float percentileFactor;

		public float PercentileFactor
		{
			get { return percentileFactor; }
			set { percentileFactor = value; }
		}
	}
}
