/*
 * Plain holders for DataPackage results: PackedData is one cell value with its member ids, and
 * PackedField adds subfield and member lists to PackedObject's id and name.
 */
using System;
using System.Collections.Generic;

namespace Jallalin.MeldeRo.Package
{
    class PackedData
    {
        public float Value;
        public List<PackedMember> Members = new List<PackedMember>();
    }

    class PackedField : PackedObject
    {
        public List<PackedField> SubFields = new List<PackedField>();
        public List<PackedMember> Members = new List<PackedMember>();
        public PackedField(uint id)
        {
            Id = id;
        }
        public PackedField(String name, uint id)
        {
            Name = name;
            Id = id;
        }
    }
}
