/*
 * Blends input values by linear interpolation at InterpolationFactor, where values[i] belongs to
 * Points[i]. The constructor sets defaults: factor 80, captioned "Oil price", range 30 to 200 in
 * steps of 1. Changing the factor notifies listeners.
 */
using System.Collections.Generic;

namespace Jallalin.ZalnoZa.Datastructure
{
	internal class InterpolatedMeasureField : CalculatedMeasureField
	{
		private float interpolatedFactor = 80f;

		public string FactorCaption { get; set; }
		public float FactorMax { get; set; }
		public float FactorMin { get; set; }
		public float FactorGranularity { get; set; }
		public List<float> Points { get; private set; }
		public float InterpolationFactor
		{
			get { return interpolatedFactor; }
			set
			{
				interpolatedFactor = value;
				fireVariablesChanged();
			}
		}
		public override string Caption
		{
			get
			{
				var sb = new System.Text.StringBuilder();
				sb.Append(Name);
				sb.Append(" [");
				sb.Append(interpolatedFactor);
				sb.Append("]");
				return sb.ToString();
			}
		}

		public override string SeriesName
		{
			get { return Name;}
		}

		public InterpolatedMeasureField(string fullName, uint id) : base(fullName, id)
		{
			Points = new List<float>();
			InterpolationFactor = 80;
			FactorCaption = "Oil price";
			FactorMin = 30;
			FactorMax = 200;
			FactorGranularity = 1;
		}

		/// <summary>
		/// NaN entries are replaced with 0 in the caller's own array.
		/// </summary>
		public override float PerformCalculation(float[] values)
		{
			// "Fix values"-array
			for (int i = 0; i < values.Length; ++i)
			{
				if (float.IsNaN(values[i])) values[i] = 0f;
			}

			// Find pointindex
			int upper = 1;
			// Finds the first point above the factor, starting at index 1. With Points
			// [50,100,150], values [10,20,30] and factor 80, upper is 1, so factor = 0.6 and the
			// result is 0.6*20 + 0.4*10 = 16. A factor past the last point extrapolates along the
			// last two points.
			for(; upper < values.Length-1; ++upper)
			{
				if(Points[upper] > InterpolationFactor) break;
			}
			int lower = upper-1;
			float factor = (InterpolationFactor - Points[lower])/(Points[upper] - Points[lower]);
			return (factor * values[upper]) + ((1f-factor)*values[lower]);
		}

		internal override CubeField Clone()
		{
			InterpolatedMeasureField imf = new InterpolatedMeasureField(FullName, Id);
			cloneTo(imf);
			return imf;
		}

		protected override void cloneTo(MeasureField mf)
		{
			base.cloneTo(mf);
			((InterpolatedMeasureField) mf).Points = Points;
			((InterpolatedMeasureField) mf).InterpolationFactor = InterpolationFactor;
			((InterpolatedMeasureField) mf).FactorMax = FactorMax;
			((InterpolatedMeasureField) mf).FactorMin = FactorMin;
			((InterpolatedMeasureField) mf).FactorCaption = FactorCaption;
			((InterpolatedMeasureField) mf).FactorGranularity = FactorGranularity;
		}

		public override string ToString()
		{
			var title = Name;
			// Without units the bare Name is used; otherwise the Caption with the factor, followed
			// by the units in parentheses.
			if (!HasUnits) return title;
			title = Caption;
			title = title + " (" + UnitsName + ")";
			return title;
		}
	}
	
}
