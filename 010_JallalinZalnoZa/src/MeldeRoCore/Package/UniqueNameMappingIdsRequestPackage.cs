/*
 * Outbound 5-byte message: tag 0x90 followed by CubeId as an int, which is 0 if never set.
 */
using System.Text;
using Jallalin.MeldeRo.Package;

namespace MeldeRoCore.Package
{
	internal class UniqueNameMappingIdsRequestPackage : CubePackage
	{
		public int CubeId { get; set; }

		public override byte[] ToBytes()
		{
			var byteWriter = new ByteWriter();
			byteWriter.WriteByte(0x90);
			byteWriter.WriteInt(CubeId);
			return byteWriter.GetBytes();
		}
	}
}
