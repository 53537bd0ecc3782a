/*
 * Outbound message that serializes to the single tag byte 0x83 and carries no fields.
 */
namespace Jallalin.MeldeRo.Package
{
	class AcceptLicensePackage : CubePackage
	{
		public AcceptLicensePackage() { }

		public override byte[] ToBytes()
		{
			ByteWriter bw = new ByteWriter();
			bw.WriteByte((byte)0x83);
			return bw.GetBytes();
		}
	}
}
