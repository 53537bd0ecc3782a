using System;
using WelleLia.CubeBrowser.Data;

namespace Jallalin.ZalnoZa.Datastructure
{
	/// <summary>
	/// Class object representing a a caption(with id) of a member , and how this member should be handled to get the result for that member 
	/// in future
	/// </summary>
	public class MemberItem : Item, IEquatable<MemberItem>, IComparable<MemberItem>, ICompositionalItem
	{
		private float sortValue;
		private float sortMinValue;
		private float sortMaxValue;
		private int sortCount;
		private float sortPercentile;

		/// <summary>
		/// Gets the member field this member item is refering to. 
		/// </summary>
		/// <value>
		/// The member field.
		/// </value>
		public MemberField MemberField { get; private set; }
		
		/// <summary>
		/// Gets the mode for compositing the value 
		/// </summary>
		/// <value>
		/// The mode.
		/// </value>
		public ItemCompositionMode CompositionMode
		{
			get
			{
				return MemberField.CompositionMode;
			}
		}

		/// <summary>
		/// Gets or sets the parent of this memeber. Used to build up branches. E.g Europe -> Germany -> Crude 
		/// </summary>
		/// <value>
		/// The parent.
		/// </value>
		public MemberItem Parent { get; set; }

		/// <summary>
		/// Represent if the member actually represent a collapes all group a total or not
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is total; otherwise, <c>false</c>.
		/// </value>
		public bool Total { get; private set; }

		/// <summary>
		/// Caption of this member is gotten from the <see cref="MemberField"/>
		/// </summary>
		/// <value>
		/// Returns 'Sum' if this istance is total, else called to get the caption from the <see cref="MemberField"/>.
		/// </value>
		public override string Caption
		{
			get
			{
				if(MemberField != null)return MemberField.Caption;
				return "Sum";
			}
		}

		/// <summary>
		/// When pointing memberitem a caption. To build the result with correct label telling what this section represent.
		/// For example I want to build a data table with multiple members on one axis. So the result can be sorted, we do some
		/// calculation. The number of products is 100.
		/// </summary>
		/// <value>
		/// The sort value.
		/// </value>
		public float SortValue
		{
			get { return sortValue; }
			set
			{
				sortValue = value;
				if(float.IsNaN(sortValue)) sortValue = 0;
			}
		}

		/// <summary>
		/// Used to do som sorting when using the RangeFilter type. The range_filter is using the value in this member to decide if
		/// this member should be filtered.
		/// </summary>
		/// <value>
		/// The sort minimum value.
		/// </value>
		public float SortMinValue
		{
			get { return sortMinValue; }
			set
			{
				sortMinValue = value;
				if(float.IsNaN(sortMinValue)) sortMinValue = 0;

			}
		}

		/// <summary>
		/// The max value that are used together with SortMinValue based on the Measurefields value structure which is separated by these to for sorting.
		/// </summary>
		/// <value>
		/// The sort maximum value.
		/// </value>
		public float SortMaxValue {
			get { return sortMaxValue; }
			set
			{
				sortMaxValue = value;
				if(float.IsNaN(sortMaxValue)) sortMaxValue = 0;
			}
		}
		/// <summary>
		/// Sorts the average.
		/// </summary>
		/// <value>
		/// The sort average.
		/// </value>
		public float SortAverage
		{
			get
			{ 
				if(sortCount == 0) return 0;
				// Sum divided by count; returns 0 when the count is 0 to avoid a division by zero.
				return sortValue / sortCount; 
			}
		}

		/// <summary>
		/// The count of actual values present in this member. When push the member on a table, this might be 50 products. The sort 
		/// count will be 50. It is used to get the average of products if needed.
		/// </summary>
		/// <value>
		/// The count.
		/// </value>
		public int SortCount
		{
			get { return sortCount; }
			set { sortCount = value; }
		}

		/// <summary>
		/// The percentile value of member. Used when bulding result and sorting the values.
		/// </summary>
		/// <value>
		/// The sort percentile.
		/// </value>
		public float SortPercentile
		{
			get { return sortPercentile; }
			set { sortPercentile = value; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MemberItem"/> class with a total representation
		/// </summary>
		public MemberItem() 
		{
			Total = true;
			// The default constructor always builds a total with an id-0 "Sum" member field.
			MemberField = new MemberField("Sum", 0);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MemberItem"/> class. Used if a Split field is set be collapsed.
		/// </summary>
		/// <param name="cMode">The collapse mode for the split set to be collapsed</param>
		/// <param name="splitItem">The split item.</param>
		public MemberItem(CollapseMode cMode, SplitItem splitItem)
		{
			string collapsePrefix = "Sum";
			switch(cMode)
			{
				case CollapseMode.Average:
					collapsePrefix = "Average";
					break;
				case CollapseMode.Count:
					collapsePrefix = "Count";
					break;
				case CollapseMode.Max:
					collapsePrefix = "Max";
					break;
				case CollapseMode.Min:
					collapsePrefix = "Min";
					break;
				case CollapseMode.Percentile:
					// With factor 90 on split "Region", the caption is "Percentile [90] Region".
					collapsePrefix = "Percentile [" + splitItem.CollapseModePercentileFactor.ToString() + "]";
					break;
			}
			collapsePrefix = collapsePrefix + " " + splitItem.Name;
			MemberField = new MemberField(collapsePrefix, 0);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MemberItem"/> class.
		/// </summary>
		/// <param name="memberField">The member field.</param>
		public MemberItem(MemberField memberField)
		{
			// Any member with id 0 counts as a total.
			if(memberField.Id == 0) Total = true;
			MemberField = memberField;
		}

		/// <summary>
		/// Gets the member field name
		/// </summary>
		/// <returns>
		/// Member Field name
		/// </returns>
		public override string ToString()
		{
			return MemberField.Name;
		}

		/// <summary>
		/// Determines  if this object values are equal
		/// </summary>
		/// <param name="other">The other memberitem to compare with.</param>
		/// <returns>
		/// True if ids are equal
		/// </returns>
		public virtual bool Equals(MemberItem other)
		{
			// Equality compares member ids only, so two items for the same member are equal even
			// when their sort values differ.
			return MemberField.Id == other.MemberField.Id;
		}

		/// <summary>
		/// Gets the hash code.
		/// </summary>
		/// <returns>
		/// Hascode based on members hashcode
		/// </returns>
		public override int GetHashCode()
		{
			return MemberField.GetHashCode();
		}

		/// <summary>
		/// Compares the values based on the rules in this object split with the supplied value
		/// </summary>
		/// <param name="a">The member to compare with.</param>
		/// <param name="b">The other member to compare with.</param>
		/// <returns>
		/// Select i -1, 0 or 1 based on weather the object is less, equal or bigger than other object.
		/// </returns>
		private int compareValues(MemberItem a, MemberItem b)
		{
			switch(MemberField.SplitField.Sorting.ValueType)
			{
				case SortingValueType.Average:
					return a.SortAverage.CompareTo(b.SortAverage);
				case SortingValueType.Count:
					return a.SortCount.CompareTo(b.SortCount);
				case SortingValueType.Max:
					return a.SortMaxValue.CompareTo(b.SortMaxValue);
				case SortingValueType.Min:
					return a.SortMinValue.CompareTo(b.SortMinValue);
				case SortingValueType.Percentile:
					return a.SortPercentile.CompareTo(b.SortPercentile);
				default:
					return a.SortValue.CompareTo(b.SortValue);
			}
		}


		/// <summary>
		/// Compares the current instance with another object of the same type and returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
		/// </summary>
		/// <param name="other">An object to compare with this instance.</param>
		/// <returns>
		/// A value that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This instance precedes <paramref name="other"/> in the sort order. Zero This instance occurs in the same position in the sort order as <paramref name="other"/>. Greater than zero This instance follows <paramref name="other"/> in the sort order.
		/// </returns>
		public int CompareTo(MemberItem other)
		{
			// Without a split field, items are compared by SortValue ascending.
			if (MemberField.SplitField == null)
			{
				return SortValue.CompareTo(other.SortValue);
			}

			switch (MemberField.SplitField.Sorting.Type)
			{
				case SortingType.Ascending:
					return Caption.CompareTo(other.Caption);
				case SortingType.Descending:
					return other.Caption.CompareTo(Caption);
				case SortingType.AscendingValue:
					return compareValues(this, other);
				case SortingType.DescendingValue:
					return compareValues(other, this);
				case SortingType.Default:
					return MemberField.Index.CompareTo(other.MemberField.Index);
				case SortingType.DefaultDescending:
					return other.MemberField.Index.CompareTo(MemberField.Index);
				default:
					// Any sorting type not listed, such as Manual, falls back to the member's
					// ManualSort value.
					return MemberField.ManualSort.Value.CompareTo(other.MemberField.ManualSort.Value);
			}
		}
	}
}
