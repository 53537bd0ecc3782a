/*
 * Parses a data response into a request id, a progress value, a field id and a list of cells, each
 * cell being a value with the member ids that locate it.
 */
using System;
using System.Collections.Generic;
using Jallalin.MeldeRo.Package;

namespace Jallalin.MeldeRo.Package
{
    class DataPackage : CubePackage
    {
        long requestId;
        public long RequestId
        {
            get { return requestId; }
            set { requestId = value; }
        }
        public float Progress;
        public bool Error { get; set; }
        public PackedField Data;
        public List<PackedData> Cells = new List<PackedData>();

        public DataPackage()
        {
        }

        public DataPackage(long requestId)
        {
            this.requestId = requestId;
        }

        public DataPackage(byte[] input)
        {
            // Any read error, such as running past the end, is swallowed, leaving whatever was
            // parsed up to that point.
            try
            {
                ByteReader br = new ByteReader(input);
                br.ReadByte();
                requestId = br.ReadLong();
                Progress = br.ReadFloat();
                // A negative progress marks an error reply; nothing after it is read, so Data
                // stays null and Cells stays empty.
                if (Progress < 0)
                {
                    Error = true;
                    return;
                }
                Error = false;

                Data = new PackedField(br.ReadUInt());

                while (br.CanRead)
                {
                    // Bytes before a 0x69 marker are skipped one by one.
                    if (br.ReadByte() != 0x69)
                    {
                        continue;
                    }
                    // Each 0xA0 record is an int count, that many uint member ids and a float
                    // value: 0xA0, count 2, two ids and a value give one cell with two members.
                    while (br.PeekByte() == 0xA0)
                    {
                        br.ReadByte();
                        PackedData d = new PackedData();
                        int count = br.ReadInt();
                        for (int i = 0; i < count; i++)
                        {
                            d.Members.Add(new PackedMember(br.ReadUInt()));
                        }
                        d.Value = br.ReadFloat();
                        Cells.Add(d);
                    }
                }

            }
            catch (Exception)
            {
            }
        }

        public override byte[] ToBytes()
        {
            return base.ToBytes();
        }
    }
}
