using System;
using System.Collections.Generic;
using System.Threading;
using Jallalin.MeldeRo.Package;

namespace WelleLia.CubeBrowser.Package
{
    /// <summary>
    /// Asks the server for one table: the measures (Values) split by Rows and Columns, restricted by
    /// Filters. Layout after the id 0x68: long RequestId, long CubeBrowserProcessVersion ticks, byte
    /// ExcludeYear, int n + n×uint value id, then Rows, Columns and Filters, each int n + n×PackedSplitField.
    /// </summary>
    public partial class TableRequestPackage : CubePackage
    {
        private static long lastRequestId;

        public long RequestId { get; private set; }
        public DateTime CubeBrowserProcessVersion { get; set; }
        public bool ExcludeYear { get; set; }
        public List<PackedValueField> Values { get; set; } = new List<PackedValueField>();
        public List<PackedSplitField> Rows { get; set; } = new List<PackedSplitField>();
        public List<PackedSplitField> Columns { get; set; } = new List<PackedSplitField>();
        public List<PackedSplitField> Filters { get; set; } = new List<PackedSplitField>();

        public TableRequestPackage()
        {
            RequestId = Interlocked.Increment(ref lastRequestId);
        }

        public override byte[] ToBytes()
        {
            var bw = new ByteWriter();
            bw.WriteByte(0x68);
            bw.WriteLong(RequestId);
            bw.WriteLong(CubeBrowserProcessVersion.Ticks);
            bw.WriteBool(ExcludeYear);
            bw.WriteInt(Values.Count);
            foreach (var value in Values)
                bw.WriteUInt(value.Id);
            foreach (var list in new[] { Rows, Columns, Filters })
            {
                bw.WriteInt(list.Count);
                foreach (var field in list)
                {
                    bw.WriteUInt(field.Id);
                    bw.WriteBool(field.IncludeAll);
                    bw.WriteInt(field.IncludedMembers.Count);
                    foreach (var member in field.IncludedMembers)
                        bw.WriteUInt(member.Id);
                }
            }
            return bw.GetBytes();
        }
    }

    public class PackedValueField
    {
        public uint Id { get; private set; }

        public PackedValueField(uint id)
        {
            Id = id;
        }
    }

    /// <summary>
    /// With IncludeAll the listed members are the ones left out; without it they are the only ones kept.
    /// Id 0 is the measures axis.
    /// </summary>
    public class PackedSplitField
    {
        public uint Id { get; private set; }
        public bool IncludeAll { get; set; } = true;
        public List<PackedMemberField> IncludedMembers { get; } = new List<PackedMemberField>();

        public PackedSplitField(uint id)
        {
            Id = id;
        }
    }

    public class PackedMemberField
    {
        public uint Id { get; private set; }

        public PackedMemberField(uint id)
        {
            Id = id;
        }
    }
}
