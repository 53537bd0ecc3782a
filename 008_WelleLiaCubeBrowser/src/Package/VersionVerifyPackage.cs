/*
 * Builds the version check request for a cube. The constructor builds a 64-byte payload once: the
 * first 32 bytes come from vs.bin in the program folder, and the next 32 are the SHA-256 of
 * Resources\cs_<id>.bin. ToBytes writes the 0x5B type byte, then 11 for a development build or 12
 * otherwise, then the payload and the cube id.
 */
using System;
using System.Security.Cryptography;
using WelleLia.CubeBrowser.Structure;
using WelleLia.FileControl;

namespace WelleLia.CubeBrowser.Package
{
    public class VersionVerifyPackage : CubePackage
    {
        private ReCube cubeAccess;
        private bool developmentVersion;
        private readonly byte[] toSend;

        public VersionVerifyPackage(ReCube cubeAccess, bool dev) : base()
        {
            this.cubeAccess = cubeAccess;
            this.developmentVersion = dev;
            var appHash = computeApplicationVersion();
            var structureHash = computeStructureVersion();
            toSend = new byte[64];
            appHash.CopyTo(toSend, 0);
            structureHash.CopyTo(toSend, 32);
        }

        public VersionVerifyPackage(ReCube reCube) : this(reCube, false)
        {
        }

        private byte[] computeStructureVersion()
        {
            // If the structure file is absent, a fixed one-byte buffer is hashed instead, so the
            // second half is still a 32-byte digest.
            var structureVersion = new byte[1];
            if (System.IO.File.Exists(FilePath.ProgramFolder + "\\Resources\\cs_" + cubeAccess.Id + ".bin"))
                structureVersion = System.IO.File.ReadAllBytes(FilePath.ProgramFolder + "\\Resources\\cs_" + cubeAccess.Id + ".bin");
            return SHA256.Create().ComputeHash(structureVersion);
        }

        private byte[] computeApplicationVersion()
        {
            if (System.IO.File.Exists(FilePath.ProgramFolder + "\\vs.bin"))
            {
                var vs = System.IO.File.ReadAllBytes(FilePath.ProgramFolder + "\\vs.bin");
                // vs.bin is used only when it is exactly 32 bytes long. Otherwise a zeroed block
                // of the same size keeps the payload layout intact.
                if (vs.Length == 32) return vs;
            }
            return new byte[32];
        }

        public override byte[] ToBytes()
        {
            var bw = new ByteWriter();
            bw.writeByte(0x5B);
            if (developmentVersion) bw.writeInt(11);
            else bw.writeInt(12);
            for (int i = 0; i < 64; i++)
            {
                bw.writeByte(toSend[i]);
            }
            bw.writeInt(cubeAccess.Id);
            return bw.GetBytes();
        }
    }
}
