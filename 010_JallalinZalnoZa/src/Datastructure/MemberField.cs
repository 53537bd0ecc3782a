using System;
using System.Collections.Generic;
using WelleLia.CubeBrowser.Data;

namespace Jallalin.ZalnoZa.Datastructure
{
    /// <summary>
    /// Denotes a dimensional field, that is, a rows- or columns field
    /// </summary>
    public class MemberField : CubeField, IEquatable<MemberField>
    {
        internal ManualSort ManualSort { get { return manualSort; } set { manualSort = value; } }

        public SplitItem SplitField { get; set; }

        /// <summary>
        /// gets the index in cube's (not selected) row[0] object item index
        /// </summary>
        public int Index { get; set; }

        public virtual ItemCompositionMode CompositionMode => ItemCompositionMode.ItemOnly;

        /// <summary>
        /// Public mutable list; Clone does not copy it.
        /// </summary>
        public List<MemberField> SubMembers = new List<MemberField>();
        private ManualSort manualSort = new ManualSort();

        public MemberField(uint id)
        {
            LicenseState = License.FieldLicenseState.Show;
            Id = id;
        }

        public MemberField(string name, uint id)
        {
            LicenseState = License.FieldLicenseState.Show;
            Name = name;
            Id = id;
        }

        /// <summary>
        /// Does nothing. Expansion is handled by FlowItems / parent Items.
        /// </summary>
        [Obsolete]
        public void Expand()
        {
        }

        /// <summary>
        /// Does nothing. Expansion is handled by FlowItems / parent Items.
        /// </summary>
        [Obsolete]
        public void Collapse()
        {
        }

        internal override CubeField Clone()
        {
            // The clone shares the source's ManualSort instance, so sort changes on one affect
            // both; SubMembers is not carried over.
            return new MemberField(Name, Id) { manualSort = manualSort, SplitField = SplitField, Index = Index };
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Equality is by Id alone, so fields with different names but the same Id count as equal.
        /// This matches GetHashCode.
        /// </summary>
        public virtual bool Equals(MemberField other)
        {
            // If parameter is null, return false.
            if (Object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Optimization for a common success case.
            if (Object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Return true if the fields match.
            return Id == other.Id;
        }

        public override int GetHashCode()
        {
            // The unsigned Id is cast to int, so ids above int.MaxValue wrap to negative hash
            // codes. Equal ids still hash equally.
            return (int)this.Id;
        }
    }
}
