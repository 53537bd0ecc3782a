/*
 * Wraps a SHA-256 digest, computed from a buffer or read from a stream, as a value whose equality
 * and hash code depend on the digest bytes. This lets it serve as a dictionary key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace WelleLia.CubeBrowser.Helpers
{
    public class HashCode : IEqualityComparer<HashCode>
    {
        private byte[] hash;

        public HashCode(byte[] buffer)
        {
            hash = SHA256.Create().ComputeHash(buffer);
        }

        public HashCode(BinaryReader br)
        {
            // Takes the next 32 bytes, the size of a SHA-256 digest; fewer are returned if the
            // stream ends early.
            hash = br.ReadBytes(32);
        }

        public override bool Equals(object obj)
        {
            HashCode p = obj as HashCode;
            return p != null && Equals(this, p);
        }

        public override int GetHashCode()
        {
            int h = 17;
            // Mixes in every digest byte, with overflow wrapping instead of throwing.
            foreach (byte b in hash) h = unchecked(h * 31 + b);
            return h;
        }

        public bool Equals(HashCode x, HashCode y)
        {
            if (x == null || y == null) return false;
            if (x.hash.Length != y.hash.Length) return false;
            return x.hash.SequenceEqual(y.hash);
        }

        public int GetHashCode(HashCode obj)
        {
            return BitConverter.ToInt32(hash, 0);
        }
    }
}
