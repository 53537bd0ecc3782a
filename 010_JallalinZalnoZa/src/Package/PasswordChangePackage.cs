/*
 * Builds a password-change request once, in the constructor: a fixed leading byte, then the old
 * and new passwords, each written through writeMd5. ToBytes returns that stored array.
 */
using Jallalin.MeldeRo.Package;
using System;

namespace Jallalin.ZalnoZa.Package
{
    internal class PasswordChangePackage : CubePackage
    {
        private byte[] data;

        public PasswordChangePackage(String oldPassword, String newPassword)
        {
            ByteWriter dw = new ByteWriter();
            dw.WriteByte(55);
            dw.writeMd5(oldPassword);
            dw.writeMd5(newPassword);
            data = dw.GetBytes();
        }

        public override byte[] ToBytes()
        {
            return data;
        }
    }
}
