/*
 * Appends values to a growable byte list in the order written, producing the layouts that
 * ByteReader reads back. Numbers go through BitConverter, strings are UTF-16 with a 0x03
 * terminator, and GetBytes returns a copy of everything written so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace Jallalin.MeldeRo.Package
{
    public class ByteWriter
    {
        private List<byte> byteList;
        /// <summary>
        /// The live list, not a copy; changes made through it show up in later GetBytes calls.
        /// </summary>
        public List<byte> ByteList
        {
            get { return byteList; }
        }

        public ByteWriter()
        {
            byteList = new List<byte>();
        }

        /// <summary>
        /// Writes append to the caller's list, which both sides then share.
        /// </summary>
        public ByteWriter(List<byte> byteList)
        {
            this.byteList = byteList;
        }

        public void WriteBytes(byte[] bytes)
        {
            byteList.AddRange(bytes);
        }

        public void WriteByte(byte b)
        {
            byteList.Add(b);
        }
        public void WriteByte(int no)
        {
            // Keeps only the low 8 bits: 300 becomes 44.
            byteList.Add((byte)no);
        }

        public void WriteInt(int no)
        {
            byteList.AddRange(BitConverter.GetBytes(no));
        }
        public void WriteUInt(uint no)
        {
            byteList.AddRange(BitConverter.GetBytes(no));
        }

        public void WriteLong(long no)
        {
            byteList.AddRange(BitConverter.GetBytes(no));
        }

        public void WriteFloat(float no)
        {
            byteList.AddRange(BitConverter.GetBytes(no));
        }

        public void WriteString(String str)
        {
            byteList.AddRange(Encoding.Unicode.GetBytes(str)); //Unicode each character is stored using two bytes
            byteList.Add(0x3); // This NON-Printing character " end-of-text character " will be used as a splittercharacter between different Strings.
        }

        public void WriteBool(bool value)
        {
            // One byte, 1 for true and 0 for false.
            byteList.AddRange(BitConverter.GetBytes(value));
        }

        /// <summary>
        /// Hashes the UTF-16 bytes of str with MD5 and writes the 16-byte digest as a
        /// hyphen-separated hex string of 47 characters, the same form RegisterKeyPackage uses for
        /// passwords.
        /// </summary>
        public void writeMd5(String str)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] inputBytes = Encoding.Unicode.GetBytes(str);
            byte[] hash = md5.ComputeHash(inputBytes);
            WriteString(BitConverter.ToString(hash));
        }

        public byte[] GetBytes()
        {
            return byteList.ToArray();
        }
    }
}
