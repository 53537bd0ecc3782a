/*
 * Holds a manual sort Value and Span; MemberItem.CompareTo orders members by Value under manual
 * sorting.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
	internal class ManualSort
	{
		private float value;
		private float span;
		public float Value
		{
			get { return value; }
			set { this.value = value; }
		}

		public float Span
		{
			get { return span; }
			set { span = value; }
		}
	}
}
