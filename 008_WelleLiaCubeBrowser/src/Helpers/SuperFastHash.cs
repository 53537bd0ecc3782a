/*
 * Computes a 32-bit non-cryptographic hash of a byte array. It seeds the hash with the length and
 * mixes four bytes per round as two 16-bit halves. It then folds in the one to three trailing
 * bytes and finishes with shifts and adds that spread the bits.
 */
using System;

namespace WelleLia.CubeBrowser.Helpers
{
    public class SuperFastHash
    {
        public uint Hash(byte[] dataToHash)
        {
            int length = dataToHash.Length;
            // An empty array returns 0 without any mixing.
            if (length == 0) return 0;
            UInt32 hash = Convert.ToUInt32(length);
            // For 11 bytes, 11 >> 2 = 2 full rounds and 11 & 3 = 3 leftover bytes.
            Int32 remainingBytes = length & 3;
            Int32 numberOfLoops = length >> 2;

            int currentIndex = 0;
            while (numberOfLoops > 0)
            {
                // All uint arithmetic here wraps on overflow.
                hash += BitConverter.ToUInt16(dataToHash, currentIndex);
                var tmp = ((uint)BitConverter.ToUInt16(dataToHash, currentIndex + 2) << 11) ^ hash;
                hash = (hash << 16) ^ tmp;
                hash += hash >> 11;
                currentIndex += 4;
                numberOfLoops--;
            }

            switch (remainingBytes)
            {
                case 3:
                    hash += BitConverter.ToUInt16(dataToHash, currentIndex);
                    hash ^= (hash << 16);
                    hash ^= ((UInt32)dataToHash[currentIndex + 2] << 18);
                    hash += (hash >> 11);
                    break;
                case 2:
                    hash += BitConverter.ToUInt16(dataToHash, currentIndex);
                    hash ^= hash << 11;
                    hash += hash >> 17;
                    break;
                case 1:
                    hash += (dataToHash[currentIndex]);
                    hash ^= hash << 10;
                    hash += hash >> 1;
                    break;
            }

            hash ^= hash << 3;
            hash += hash >> 5;
            hash ^= hash << 4;
            hash += hash >> 17;
            hash ^= hash << 25;
            hash += hash >> 6;

            return hash;
        }
    }
}
