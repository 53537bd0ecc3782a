namespace WelleLia.CubeBrowser.Package
{
    /// <summary>
    /// Base of every message exchanged with the data server. The first byte of a message is its
    /// type tag; a package that is sent writes its tag and body in ToBytes.
    /// </summary>
    public class CubePackage
    {
        /// <summary>
        /// Tag of the server's reply to a version check (VersionUpdatePackage).
        /// </summary>
        public const byte VersionUpdateTag = 0x5C;

        public virtual byte[] ToBytes()
        {
            return new byte[0];
        }

        /// <summary>
        /// Builds the packages this library reads; any other tag gives null.
        /// </summary>
        public static CubePackage FromBytes(byte[] input)
        {
            if (input == null || input.Length == 0)
                return null;

            if (input[0] == VersionUpdateTag)
                return new VersionUpdatePackage(input);

            return null;
        }
    }
}
