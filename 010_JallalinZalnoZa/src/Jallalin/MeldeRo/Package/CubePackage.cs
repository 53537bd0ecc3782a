/*
 * Turns a received byte array into a typed message by switching on its first byte, the tag. The
 * matching class is built from the whole array, tag included, because constructors such as
 * DataPackage's read past the tag themselves. An empty array yields null, and a tag not listed
 * here is passed to the FromBytes inherited from the base CubePackage. DisconnectPackage (0x53),
 * MessagePackage (0x50) and DataPointUpdatePackage (0x3D) write the same tag they are dispatched
 * on, so their ToBytes output comes back through this method as the same type.
 */
using SevenZip.Compression.LZMA;
using Jallalin.MeldeRo.Package;
using WelleLia.CubeBrowser.Datastructure;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Feedback;
using Jallalin.ZalnoZa.Package;
using MeldeRoCore.Package;
using WelleLia.CubeBrowser.Package;

namespace Jallalin.MeldeRo.Package
{
    public class CubePackage : WelleLia.CubeBrowser.Package.CubePackage
    {
        /// <summary>
        /// Lowercase fromBytes is this class's own dispatcher; the FromBytes called at the end is a
        /// different, inherited method.
        /// </summary>
        public static WelleLia.CubeBrowser.Package.CubePackage fromBytes(byte[] input)
        {
            if (input.Length == 0)
            {
                // Returning before the tag checks keeps input[0] from throwing on an empty array.
                return null;
            }

            if (input[0] == 0x33)
            {
                return new LoginResponsePackage(input);
            }
            else if (input[0] == 0x36)
            {
                return new RegisterKeyResponsePackage(input);
            }
            else if (input[0] == 0x38)
            {
                return new PasswordChangeResponsePackage(input);
            }
            else if (input[0] == 0x39)
            {
                return new ForgotPasswordResponsePackage(input);
            }
            else if (input[0] == 0x3D)
            {
                return new DataPointUpdatePackage(input);
            }
            else if (input[0] == 0x50)
            {
                return new MessagePackage(input);
            }
            else if (input[0] == 0x52)
            {
                // This branch builds the response without passing the input on.
                return new PingResponsePackage();
            }
            else if (input[0] == 0x53)
            {
                return new DisconnectPackage(input);
            }
            else if (input[0] == 0x54)
            {
                return new ThrowOutPackage(input);
            }
            else if (input[0] == 0x5A)
            {
                return new StructurePackage(input);
            }
            else if (input[0] == 0x5F)
            {
                return new FileUpdatePackage(input);
            }
            else if (input[0] == 0x61)
            {
                return new StructureIndexPackage(input);
            }
            else if (input[0] == 0x62)
            {
                return new StructureFragmentPackage(input);
            }
            else if (input[0] == 0x63)
            {
                return new StructureFragmentValuePackage(input);
            }
            else if (input[0] == 0x67)
            {
                return new FileDeletePackage(input);
            }
            else if (input[0] == 0x69)
            {
                return new DataPackage(input);
            }
            else if (input[0] == 0x6A)
            {
                return new TableDataPackage(input);
            }
            else if (input[0] == 0x6B)
            {
                return new MoreInfoPackage(input);
            }
            else if (input[0] == 0x6C)
            {
                return new RequestErrorPackage(input);
            }
            else if (input[0] == 0x6F)
            {
                return new StructurePatternPackage(input);
            }
            else if (input[0] == 0x74)
            {
                return new StructureExtensionPackage(input);
            }
            else if (input[0] == 0x79)
            {
                return new BackupInfoPackage(input);
            }
            else if (input[0] == 0x85)
			{
				return new FileRequestResponsePackage(input);
			}
			else if (input[0] == 0x87)
			{
				return new AssetReportMappingRequestResponsePackage(input);
			}
			else if (input[0] == 0x89)
			{
				return new MissingItemsResponsePackage(input);
			}
			else if (input[0] == 0x8b)
			{
				return new FactSheetResponsePackage(input);
			}
			else if (input[0] == 0x8c)
			{
				return new FactSheetListResponsePackage(input);
			}
			else if (input[0] == 0x8d)
			{
				return new MapPortalItemResponsePackage(input);
			}
			else if (input[0] == 0x8f)
			{
				return new UniqueNameMappingIdsResponsePackage(input);
			}

			// Any tag without a branch above goes to the base class's parser.
			return CubePackage.FromBytes(input);

        }
    }
}
