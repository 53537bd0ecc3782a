using WelleLia.CubeBrowser;
using WelleLia.CubeBrowser.Data;

namespace Jallalin.ZalnoZa.Datastructure
{
	/// <summary>
	/// "Proxy"-class for members that are based on a measure. Only for available measures
	/// </summary>
	internal class MemberMeasureFieldProxy : MemberField
	{
		public override ItemCompositionMode CompositionMode
		{
			get
			{
				return MeasureField.Calculations.CompositionMode;
			}
		}

		public MeasureField MeasureField { get; private set; }

		/// <summary>
		/// Takes the measure's name and id, so the member id equals the measure id.
		/// </summary>
		public MemberMeasureFieldProxy(MeasureField mf) : base(mf.Name, mf.Id)
		{
			MeasureField = mf;
		}

		internal override CubeField Clone()
		{
			return new MemberMeasureFieldProxy(MeasureField){ManualSort = ManualSort};
		}

		/// <summary>
		/// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <param name="other">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(MemberField other)
		{
			var o = other as MemberMeasureFieldProxy;
			if(o == null) return false;
			// Compares CloneID, not Id, so separate clones of the same measure are distinct
			// members.
			return MeasureField.CloneID == o.MeasureField.CloneID;
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
		/// </returns>
		public override int GetHashCode()
		{
			return MeasureField.CloneID.GetHashCode();
		}

		/// <summary>
		/// Caption of measure based part of this member<see cref="MeasureField"/>
		/// </summary>
		/// <returns>
		/// Get caption from based on measure
		/// </returns>
		public override string GetTitle()
		{
			return MeasureField.GetTitle();
		}

		/// <summary>
		/// Caption of based on measure measure part of this member in a specified format <see cref="MeasureField"/>
		/// </summary>
		/// <param name="format">The format used to display the caption based on the measure</param>
		/// <returns>
		/// Get caption from based on measure
		/// </returns>
		public override string GetTitle(string format)
		{
			return MeasureField.GetTitle(format);
		}
	}
}
