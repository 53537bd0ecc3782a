using Jallalin.MeldeRo.Package;

namespace WelleLia.CubeBrowser.Package
{
    /// <summary>
    /// The server could not answer a table request. Layout after the id 0x6C: long RequestId, str message.
    /// </summary>
    public class RequestErrorPackage : CubePackage
    {
        public long RequestId { get; private set; }

        public RequestErrorPackage(byte[] input)
        {
            var br = new ByteReader(input);
            br.ReadByte();
            RequestId = br.ReadLong();
        }
    }
}
