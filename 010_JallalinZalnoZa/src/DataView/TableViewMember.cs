using System.Collections.Generic;
using Jallalin.ZalnoZa.Datastructure;

namespace Jallalin.ZalnoZa.DataView
{
    /// <summary>
    /// A row or column header of the table: one member of a split field on one level. It covers
    /// SpanAlong leaf positions from Index, and SpanAcross levels from Level. A leaf row member
    /// holds the data cells of its row.
    /// </summary>
    internal class TableViewMember : TableViewCell
    {
        internal enum TableViewMemberType
        {
            Column,
            Row
        }

        public TableViewMember(int index, int level, int spanAlong, int spanAcross, MemberItem member)
        {
            Index = index;
            Level = level;
            SpanAlong = spanAlong;
            SpanAcross = spanAcross;
            Member = member;
        }

        public int Index { get; set; }
        public int Level { get; set; }
        public int SpanAlong { get; set; }
        public int SpanAcross { get; set; }
        public MemberItem Member { get; }
        public TableViewMemberType Type { get; set; }
        public bool PartOfTotal { get; set; }

        /// <summary>The data cells of a leaf row, one per leaf column.</summary>
        public List<TableViewDataCell> Cells { get; } = new List<TableViewDataCell>();

        /// <summary>Width of a column the member heads: the field's width, at least 60 pixels.</summary>
        public int Width => Member?.MemberField == null ? 60 : System.Math.Max(60, Member.MemberField.Width);

        /// <summary>The text the table shows: the measure's name for a measure member, else the member's name.</summary>
        public string Text
        {
            get
            {
                var proxy = Member.MemberField as MemberMeasureFieldProxy;
                return proxy != null ? proxy.MeasureField.ToString() : Member.MemberField.Name;
            }
        }

        public override string ToolTipText => Text;
    }
}
