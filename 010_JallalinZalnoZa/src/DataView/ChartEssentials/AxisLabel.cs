using System;
using Jallalin.ZalnoZa.DataView.ChartEssentials;
using static Jallalin.ZalnoZa.Datastructure.CubeStructure;
using Jallalin.ZalnoZa.Datastructure;

namespace Jallalin.ZalnoZa.DataView.ChartEssentials
{
    /// <summary>
    /// Holds the attributes of an Axis label. Labels can span several values.
    /// </summary>
    class AxisLabel
    {
        /// <summary>
        /// Index where the label starts
        /// </summary>
        public int Index { get; set; }
        /// <summary>
        /// Amount of values that are related to the label
        /// </summary>
        public int Span { get; set; }
        /// <summary>
        /// Member shown by the label.
        /// </summary>
        public MemberItem Member { get; set; }
        /// <summary>
        /// Original index of the underlying value
        /// </summary>
        public int OriginalIndex { get; set; }
        public MeasureField MeasureField { get; set; }

        /// <summary>
        /// A label built this way spans a single value; OriginalIndex stays 0 and MeasureField
        /// stays null.
        /// </summary>
        public AxisLabel(int index, MemberItem member)
        {
            Index = index;
            Member = member;
            Span = 1;
        }

        /// <summary>
        /// Span overrides the default of 1 set by the chained constructor.
        /// </summary>
        public AxisLabel(int index, int originalIndex,  MemberItem member, MeasureField measureField, int span) : this(index,member)
        {
            Span = span;
            OriginalIndex = originalIndex;
            this.MeasureField = measureField;
        }
    }
}
