/*
 * Divides the first input by the second when the second is greater than Threshold.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
	internal class PrBblMeasureField : CalculatedMeasureField
	{
		internal float Threshold { get; set; }

		public PrBblMeasureField(string fullName, uint id) : base(fullName, id)
		{

		}

		internal override CubeField Clone()
		{
			var me = new PrBblMeasureField(FullName, Id);
			cloneTo(me);
			me.Threshold = Threshold;
			return me;
		}
		
		public override float PerformCalculation(float[] values)
		{
			// Returns 0 whenever values[1] is not above Threshold, which also covers a zero
			// divisor at the default threshold of 0 and a NaN divisor.
			return values[1] > Threshold ? values[0] / values[1] : 0;
		}
	}

}
