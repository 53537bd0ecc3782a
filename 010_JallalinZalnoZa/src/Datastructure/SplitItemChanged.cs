/*
 * Carries what changed on a split field to SplitFieldChanged handlers, plus the index of the
 * member involved when the change concerns a single member.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    using System;
    enum SplitFieldChangedType { CollapseModeChanged, SortingChanged, MemberIncluded, MemberExcluded };
    internal class SplitFieldChangedArgs
    {
        SplitFieldChangedType type;
        internal SplitFieldChangedType Type
        {
            get { return type; }
            set { type = value; }
        }
        /// <summary>
        /// Stays -1 when no single member is named, as in the bulk events raised by IncludeAll,
        /// ExcludeAll and CopyIncludedMembers.
        /// </summary>
        int memberAffectedIndex = -1;

        public int MemberAffectedIndex
        {
            get { return memberAffectedIndex; }
            set { memberAffectedIndex = value; }
        }

        public SplitFieldChangedArgs(SplitFieldChangedType type)
        {
            this.type = type;
        }
        public SplitFieldChangedArgs(SplitFieldChangedType type, int memberAffectedIndex):this(type)
        {
            this.memberAffectedIndex = memberAffectedIndex;
        }
    }
}
