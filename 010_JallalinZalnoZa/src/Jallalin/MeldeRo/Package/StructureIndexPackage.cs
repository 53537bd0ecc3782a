/*
 * Parses a reply made of the tag, a cube id, a cell count, expiry ticks, a length-prefixed byte
 * buffer and a count-prefixed list of int cube ids.
 */
using System;
using System.Collections.Generic;
using Jallalin.MeldeRo.Package;

namespace Jallalin.MeldeRo.Package
{
    class StructureIndexPackage : CubePackage
    {
        public int CubeID { get; set; }
        public int CellsToCopy { get; set; }
        public DateTime ExpireDate { get; set; }
        public byte[] IndexBuffer { get; set; }
        public List<int> CompatibleCubeIds { get; set; }

        public StructureIndexPackage(byte[] input)
        {
            ByteReader br = new ByteReader(input);
            
            br.ReadByte();//Header
            CubeID = br.ReadInt();
            CellsToCopy = br.ReadInt();
            ExpireDate = new DateTime(br.ReadLong());
            // The int length says how many raw bytes follow: a length of 3 takes the next three
            // bytes as IndexBuffer.
            int indexBufferLength = br.ReadInt();
            IndexBuffer = br.ReadBytes(indexBufferLength);

            CompatibleCubeIds = new List<int>();
            int noOfCubeIds = br.ReadInt();
            for (int i = 0; i < noOfCubeIds; i++)
            {
                CompatibleCubeIds.Add(br.ReadInt());
            }

        }
    }
}
