/*
 * Outbound message with a license key, a username and a password, written as three terminated
 * strings after the tag 0x35.
 */
using System;
using System.Text;
using Jallalin.MeldeRo.Package;
using System.Security.Cryptography;

namespace Jallalin.MeldeRo.Package
{
    internal class RegisterKeyPackage : CubePackage
    {
        private string licenseKey;
        private string username;
        private string password;

        public RegisterKeyPackage(string licenseKey, string username, string password)
        {
            
            this.licenseKey = licenseKey;
            // At construction the password is replaced by the MD5 of its UTF-16 bytes, formatted
            // as hyphenated hex like ByteWriter.writeMd5, so only the hash is kept and sent.
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] inputBytes = System.Text.Encoding.Unicode.GetBytes(password);
            byte[] hash = md5.ComputeHash(inputBytes);
            this.password = BitConverter.ToString(hash);
            this.username = username;
        }

        public override byte[] ToBytes()
        {
            ByteWriter bw = new ByteWriter();
            bw.WriteByte(0x35);
            bw.WriteString(licenseKey);
            bw.WriteString(username);
            bw.WriteString(password);
            return bw.GetBytes();
        }
    }
}
