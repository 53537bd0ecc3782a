// Stand-in for the LZMA SDK's SevenZip.Compression.LZMA.SevenZipHelper (not served as a package):
// decodes LZMA "alone" data through SharpCompress's LZMA decoder.
using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip.Compression.LZMA
{
    public static class SevenZipHelper
    {
        /// <summary>
        /// Input layout: 5 property bytes, the decoded size as an 8-byte little-endian integer
        /// (-1 when unknown, the stream then ends with an end marker), then the LZMA stream.
        /// </summary>
        public static byte[] Decompress(byte[] inputBytes)
        {
            if (inputBytes == null || inputBytes.Length < 13)
                throw new ArgumentException("LZMA data needs 5 property bytes and an 8-byte size.", nameof(inputBytes));

            var properties = new byte[5];
            Array.Copy(inputBytes, 0, properties, 0, 5);
            long outSize = BitConverter.ToInt64(inputBytes, 5);
            // An empty body: the decoder would still try to start on the encoder's closing bytes.
            if (outSize == 0)
                return new byte[0];

            using (var input = new MemoryStream(inputBytes, 13, inputBytes.Length - 13))
            using (var lzma = new LzmaStream(properties, input, inputBytes.Length - 13, outSize))
            using (var output = new MemoryStream())
            {
                lzma.CopyTo(output);
                return output.ToArray();
            }
        }
    }
}
