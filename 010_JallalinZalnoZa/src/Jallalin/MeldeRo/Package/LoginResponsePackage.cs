/*
 * Parses the login reply. When the login succeeded or the password has expired, it loads the rest
 * into the shared UserLicense.Instance rather than into this object. After the version and name
 * come runs of records, each run introduced by its own marker byte: 0x03, 0x04, 0x06, 0x08, 0x09,
 * 0x0b, 0x0c, then a JSON string of cube licenses. A missing run is skipped because PeekByte then
 * sees the next marker. Each loop checks only for its own marker, so the runs must arrive in this
 * order.
 */
using System;
using System.Linq;
using Jallalin.MeldeRo.Package;
using Jallalin.ZalnoZa.Datastructure.License;
using System.Text.Json;
using Jallalin.ZalnoZa.Package.Contracts;

namespace Jallalin.MeldeRo.Package
{
    internal class LoginResponsePackage : CubePackage
    {
        public AuthenticationResult Result;
        public float Version;
        public string Name;

        public LoginResponsePackage()
        {
        }

        public LoginResponsePackage(AuthenticationResult result)
        {
            this.Result = result;
        }

        public LoginResponsePackage(byte[] input)
        {
            ByteReader br = new ByteReader(input);
            br.ReadByte();
            // Any other result leaves Version, Name and the license untouched.
            Result = (AuthenticationResult)br.ReadInt();
            if (Result == AuthenticationResult.Accepted || Result == AuthenticationResult.PasswordExpired)
            {
                Version = br.ReadFloat();
                Name = br.ReadString();
                // The flag is only ever set here, never cleared.
                if (Result == AuthenticationResult.PasswordExpired) UserLicense.Instance.DidPasswordExpire = true;

                // Claim records are a marker, an int id, a string value and a type byte, all
                // discarded.
                while (br.PeekByte() == 0x03) // Ignore claims
                {
                    br.ReadByte(); // discard 0x03
                    br.ReadInt(); // discard claimId
                    br.ReadString(); // discard claimValue
                    br.ReadByte(); // discard claimType
                }

                while (br.PeekByte() == 0x04) // Load Module mapping
                {
                    br.ReadByte(); // discard 0x04
                    int moduleId = br.ReadInt();
                    string moduleName = br.ReadString();
                    // A module id that is already known keeps its first name.
                    if (!UserLicense.Instance.ModuleNames.ContainsKey(moduleId))
                    {
                        UserLicense.Instance.ModuleNames.Add(moduleId, moduleName);
                    }
                }

                while (br.PeekByte() == 0x06) // Load Folder - Module maping
                {
                    br.ReadByte(); // discard 0x06
                    uint folderId = br.ReadUInt();
                    int moduleId = br.ReadInt();

                    UserLicense.Instance.AddFolderMapping(folderId, moduleId);
                }

                while (br.PeekByte() == 0x08) // Load Asset Map, Asset Unit License
                {
                    br.ReadByte(); // discard 0x08
                    byte type = br.ReadByte();
                    uint structureId = br.ReadUInt();
                    UserLicense.Instance.AddFieldLicenseUnit(type, structureId);
                }

                // Records of a uint followed by lists of uints prefixed with 0x01 and 0x02; all of
                // it is read only to move past it.
                while (br.PeekByte() == 0x09) // Load Folder - Field Unit
                {
                    br.ReadByte();
                    br.ReadUInt();

                    while (br.PeekByte() == 0x01)
                    {
                        br.ReadByte();
                        br.ReadUInt();
                    }

                    while (br.PeekByte() == 0x02)
                    {
                        br.ReadByte();
                        br.ReadUInt();
                    }
                }

                while (br.PeekByte() == 0x0b) // Load map licenses
                {
                    br.ReadByte(); // discard 0x0b
                    UserLicense.Instance.AddMapLicense(br.ReadGuid());
                }

                // Each record gives a structure id and an access value, then included (0x01) and
                // excluded (0x02) member ids that all receive that same access.
                while (br.PeekByte() == 0x0c) // Load premission
                {
                    br.ReadByte();
                    uint structureId = br.ReadUInt();
                    int access = br.ReadInt();

                    while (br.PeekByte() == 0x01)
                    {
                        br.ReadByte();
                        UserLicense.Instance.AddIncludedMember(structureId, br.ReadUInt(), access);
                    }

                    while (br.PeekByte() == 0x02)
                    {
                        br.ReadByte();
                        UserLicense.Instance.AddExcludedMember(structureId, br.ReadUInt(), access);
                    }
                }

                // The JSON comes last; a JSON null leaves Cubes null through the ?. operator.
                var cubeLicenses = JsonSerializer.Deserialize<CubeLicensesContract>(br.ReadString());
                UserLicense.Instance.Cubes = cubeLicenses?.CubeLicenses.AsEnumerable().Select(cubeLicense => new CubeAccess
				{
					Id = cubeLicense.Id,
					Name = cubeLicense.Name,
					LicenseEnabled = cubeLicense.IsLicenseEnabled,
					TrialCube = cubeLicense.IsCubeTrial
				}).ToList();
            }
        }
    }
}
