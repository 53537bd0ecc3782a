using System;

namespace Jallalin.ZalnoZa.Datastructure
{
	/// <summary>
	/// Holder class of the members as of measurefield 
	/// </summary>
	internal class MeasureInterfaceSplitField : SplitItem
	{
		public event RemoveMeasureFieldHandler RemoveMeasureField;
		public event AddMeasureFieldHandler AddMeasureField;
     	
		public MeasureInterfaceSplitField() : base("[Data Values]", 0)
		{
			MeasureInterface = true;
			FromClone = true;
			this.MemberLoadStatus = MemberLoadStatus.Loaded;
			LicenseState = Jallalin.ZalnoZa.Datastructure.License.FieldLicenseState.Show;
			this.Sorting.Type = SortingType.Manual;
		}
	 
		public override void ExcludeAll()
		{
			// Iterates backwards because the RemoveMeasureField handler may remove members from
			// this list.
			for(int i=Members.Count-1; i>=0; --i)
			{
				var member = Members[i];
				var memberField = member as MemberMeasureFieldProxy;
				if(memberField != null && RemoveMeasureField != null)
				{
					 RemoveMeasureField(memberField.MeasureField);
				}
			}
		}

		public override MemberField GetMember(uint id)
		{
			MemberField orgMember = base.GetMember(id);
			if(orgMember != null) return orgMember;
			
			// Ids not found among the members are resolved as measures in the cube structure and
			// wrapped in a new proxy each time.
			var measureField = CubeStructure.Structure.GetField(id)  as MeasureField;
			if(measureField != null) return new MemberMeasureFieldProxy(measureField);
			return null;
		}

		public override void ExcludeMember(MemberField m)
		{
			var mmf = m as MemberMeasureFieldProxy;
			if(mmf != null && RemoveMeasureField != null) RemoveMeasureField(mmf.MeasureField);
		}

		public override void IncludeMember(MemberField m)
		{
			var mmf = m as MemberMeasureFieldProxy;
			if(mmf != null && AddMeasureField != null) AddMeasureField(mmf.MeasureField);
		}

		/// <summary>
		/// Members and handlers are not carried over; the clone starts empty with its default
		/// settings.
		/// </summary>
		internal override CubeField Clone()
		{
			return new MeasureInterfaceSplitField();
		}
	}
	

	/// <summary>
	/// Link Object referring to relvant measurefield and related split
	/// </summary>
	public class MeasureLink
	{
		/// <summary>
		/// Gets or sets the measure id.
		/// </summary>
		/// <value>
		/// The measure id.
		/// </value>
		public uint MeasureId { get; set; }

		/// <summary>
		/// Gets or sets the split field id.
		/// </summary>
		/// <value>
		/// The split field id.
		/// </value>
		public uint SplitFieldId { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="MeasureLink"/> class.
		/// </summary>
		/// <param name="measureId">The measure id.</param>
		/// <param name="splitFieldId">The split field id.</param>
		public MeasureLink(uint measureId, uint splitFieldId)
		{
			MeasureId = measureId;
			SplitFieldId = splitFieldId;
		}
	}
}
