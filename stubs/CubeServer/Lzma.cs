// Stand-in for the data server's LZMA packing: the LZMA-SDK "alone" layout the client's SevenZipHelper
// reads (5 property bytes, int64 uncompressed size, then the stream), encoded with SharpCompress.
using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace CubeServer
{
    internal static class Lzma
    {
        public static byte[] Compress(byte[] data)
        {
            var body = new MemoryStream();
            byte[] properties;
            using (var encoder = new LzmaStream(new LzmaEncoderProperties(), false, body))
            {
                encoder.Write(data, 0, data.Length);
                properties = encoder.Properties;
            }
            var result = new MemoryStream();
            result.Write(properties, 0, properties.Length);
            result.Write(BitConverter.GetBytes((long)data.Length), 0, 8);
            var bytes = body.ToArray();
            result.Write(bytes, 0, bytes.Length);
            return result.ToArray();
        }
    }
}
