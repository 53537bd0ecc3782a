/*
 * Inclusive range of comparable values, e.g. Range(1, 5) contains both 1 and 5 but not 6.
 */
using System;

namespace WelleLia.ArcGISMap.Helpers
{
	public struct Range<T> where T : IComparable<T>
	{
		public T Min { get; }
		public T Max { get; }

		public Range(T min, T max)
		{
			Min = min;
			Max = max;
		}

		public bool Contains(T value)
		{
			return value.CompareTo(Min) >= 0 && value.CompareTo(Max) <= 0;
		}

		/// <summary>
		/// Equality uses CompareTo on both ends, not Equals.
		/// </summary>
		public static bool operator ==(Range<T> left, Range<T> right) => left.Min.CompareTo(right.Min) == 0 && left.Max.CompareTo(right.Max) == 0;

		public static bool operator !=(Range<T> left, Range<T> right) => left.Min.CompareTo(right.Min) != 0 || left.Max.CompareTo(right.Max) != 0;
	}
}
