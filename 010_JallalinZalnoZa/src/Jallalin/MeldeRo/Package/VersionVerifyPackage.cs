/*
 * Builds a 64-byte fingerprint sent with the cube access id. The first 32 bytes come from vs.bin
 * when it holds exactly 32 bytes, otherwise zeros; the last 32 are a SHA-256 hash of the active
 * cube's cached structure file. ToBytes then writes a type byte, a version number, those 64 bytes,
 * the id and a trailing flag byte.
 */
using Jallalin.ZalnoZa.Datastructure.License;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace Jallalin.MeldeRo.Package{
  class VersionVerifyPackage : CubePackage {
    CubeAccess cubeAccess;
    byte[] toSend;

    public VersionVerifyPackage(CubeAccess cubeAccess) {
      this.cubeAccess = cubeAccess;

      var appVS = computeApplicationVersion();
      var strVS = computeStructureVersion();

      this.toSend = new byte[64];
      appVS.CopyTo(this.toSend, 0);
      strVS.CopyTo(this.toSend, 32);
    }

    private byte[] computeStructureVersion() {
      byte[] sa = new byte[1];

      // A missing cache file leaves a one-byte array to hash, so the digest always has 32 bytes.
      if (File.Exists(Application.StartupPath + "\\Resources\\cs_" + UserLicense.Instance.ActiveCube.Id.ToString() + ".bin")) {
        sa = File.ReadAllBytes(Application.StartupPath + "\\Resources\\cs_" + UserLicense.Instance.ActiveCube.Id.ToString() + ".bin");
      } 
      return SHA256.Create().ComputeHash(sa);
    }

    private byte[] computeApplicationVersion() {
      if(System.IO.File.Exists(Application.StartupPath + "\\vs.bin")) {
        var res = System.IO.File.ReadAllBytes(Application.StartupPath + "\\vs.bin");
        // Any other length falls back to zeros, keeping the copy into the first 32 bytes in range.
        if (res.Length == 32)
          return res;
      }

      return new byte[32];
    }

    public override byte[] ToBytes() {
      ByteWriter bw = new ByteWriter();
      bw.WriteByte(91);
      // E.g. VersionStatus 2 is sent as 12.
      bw.WriteInt(10 + UserLicense.Instance.VersionStatus); //version package, starts at 10
      for (int i = 0; i < 64; i++) {
        bw.WriteByte(this.toSend[i]);
      }
      
      bw.WriteInt(this.cubeAccess.Id);
      bw.WriteByte(1); //1 - connected from CC, old clients do not check this byte, so no harm done
      return bw.GetBytes();
    }
  }
}
