/*
 * Outbound 9-byte message: tag 0x63, the uint id, then the constant int 2.
 */
namespace Jallalin.MeldeRo.Package
{
	class RequestFragmentPackage : CubePackage
	{
		private uint id;

		public RequestFragmentPackage(uint id)
		{
			this.id = id;
		}

		public override byte[] ToBytes()
		{
			ByteWriter byteWriter = new ByteWriter();
			byteWriter.WriteByte(0x63);
			byteWriter.WriteUInt(id);
			byteWriter.WriteInt(2);
			return byteWriter.GetBytes();
		}
	}
}
