/*
 * Parses a count-prefixed list of name and uint id pairs into Mappings.
 */
using System.Collections.Generic;
using Jallalin.MeldeRo.Package;

namespace MeldeRoCore.Package
{
	internal class UniqueNameMappingIdsResponsePackage : CubePackage
	{
		public Dictionary<string, uint> Mappings { get; set; }

		public UniqueNameMappingIdsResponsePackage(byte[] input)
		{
			var reader = new ByteReader(input);

			// With any other first byte Mappings stays null; a repeated name makes Dictionary.Add
			// throw.
			if (reader.ReadByte() == 0x8f)
			{
				var count = reader.ReadInt();
				Mappings = new Dictionary<string, uint>();
				for (var i = 0; i < count; i++)
				{
					string name = reader.ReadString();
					uint id = reader.ReadUInt();
					Mappings.Add(name, id);
				}
			}
		}
	}
}
