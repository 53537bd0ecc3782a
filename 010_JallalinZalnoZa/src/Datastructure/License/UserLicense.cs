/*
 * Holds the signed-in user's license state as a singleton that is created on first access. The
 * state covers identity values read from the JWT claims, module names, field and member license
 * rules, licensed map layers and the cubes the user can open. Loading code fills it through the
 * Add methods. The two SetFieldLicenseState overloads then apply the stored rules to cube fields
 * and members for ActiveCube, which must be set first. Dispose drops the singleton, so the next
 * access to Instance starts from an empty license.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Linq;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using WelleLia.CoreApiClient.Models;
using WelleLia.CubeBrowser.Package;

namespace Jallalin.ZalnoZa.Datastructure.License
{
    /// <summary>
    /// One member-level rule: ControlId is the field id and AffectId the member id, as
    /// AddIncludedMember and AddExcludedMember pass them. A CubeId of 0 makes the rule apply to
    /// every cube.
    /// </summary>
    public class LicenseMember
    {
        public uint ControlId { get; set; }
        public uint AffectId { get; set; }
        public int CubeId { get; set; }

        public LicenseMember(uint controlId, uint affectId, int cubeId)
        {
            ControlId = controlId;
            AffectId = affectId;
            CubeId = cubeId;
        }
    }

    /// <summary>
    /// One cube the user may open. ToString returns Caption, which appends " (Trial access)" to the
    /// name of a trial cube.
    /// </summary>
    class CubeAccess
    {
        public string Name { get; set; }
        public string Caption => TrialCube ? Name + " (Trial access)" : Name;
        public int Id { get; set; }
        public bool LicenseEnabled { get; set; }
        public DateTime LastUpdated { get; set; }
        public bool TrialCube { get; set; }
        /// <summary>
        /// Shared by all instances. Set replaces the reference, and Get returns that same list
        /// object rather than a copy.
        /// </summary>
        private static List<int> _cubeCompatibility = new List<int>();

        public static void SetCubeCompatibility(List<int> pCubeCompatibility)
        {
            lock (_cubeCompatibility)
            {
                _cubeCompatibility = pCubeCompatibility;
            }
        }

        public static List<int> GetCubeCompatibility()
        {
            lock (_cubeCompatibility)
            {
                return _cubeCompatibility;
            }
        }

        public override string ToString()
        {
            return Caption;
        }
    }

    /// <summary>
    /// License entry for one field id. Each constructor leaves the other value at its default, so a
    /// unit made by AddFolderMapping starts in Hide and one made by AddFieldLicenseUnit has
    /// ModuleID 0.
    /// </summary>
    public class FieldLicenseUnit
    {
        uint id = 0;
        public uint Id
        {
            get => id;
            set => id = value;
        }

        FieldLicenseState state = FieldLicenseState.Hide;

        internal FieldLicenseState State
        {
            get => state;
            set => state = value;
        }

        internal int ModuleID { get; set; }

        public FieldLicenseUnit(uint id, FieldLicenseState state)
        {
            this.id = id;
            this.state = state;
        }

        public FieldLicenseUnit(uint id, int moduleID)
        {
            this.id = id;
            ModuleID = moduleID;
        }
    }

    public class UserLicense
    {
        private static UserLicense _instance;
        public static UserLicense Instance => _instance ?? (_instance = new UserLicense());
        public int DaysLeftPassExpiration { get; set; }

        public DateTime ExpireDate { get; set; }

        public bool DidPasswordExpire { get; set; }

        internal CubeAccess ActiveCube { get; set; }
        private readonly SortedList<uint, FieldLicenseUnit> _fieldLicenses = new SortedList<uint, FieldLicenseUnit>();

        readonly List<LicenseMember> _includedMembers = new List<LicenseMember>();
        readonly List<LicenseMember> _excludedMembers = new List<LicenseMember>();

        internal List<CubeAccess> Cubes { get; set; }

        public string Password { get; set; }
        private string _username;

        public string Username
        {
            set => _username = value;
            // A name that was set explicitly wins. When the name is null or empty, the
            // preferred_username claim is used, and the result is null without a token.
            get => string.IsNullOrEmpty(_username) ? AuthToken?.Claims.FirstOrDefault(x => x.Type == "preferred_username")?.Value : _username;
        }

        public string FirstLastName => AuthToken?.Claims.FirstOrDefault(x => x.Type == "name")?.Value;

        public bool ShowTopCount { get; set; }
        public bool Map => MeasureField.Latitude != null && MeasureField.Longitude != null;
        /// <summary>
        /// These flags test the values of ModuleNames, so their results change as modules are
        /// added. Internal also turns on LargeCopy and TableLooper.
        /// </summary>
        public bool Internal => ModuleNames.Values.Contains("REInternal") || ModuleNames.Values.Contains("Internal");
        public bool LargeCopy => Internal || ModuleNames.Values.Contains("Copyright");
        public bool TableLooper => Internal || ModuleNames.Values.Contains("TableLooper");
        public int CellsToCopy { get; set; }

        public int VersionStatus { get; private set; }

        public SortedList<uint, FieldLicenseUnit> FieldLicenses => _fieldLicenses;

        public SortedList<int, string> ModuleNames { get; }

        readonly Dictionary<Guid, bool> _licensedMaps = new Dictionary<Guid, bool>();

        public string VersionText => Application.ProductVersion is var productVersion && new Version(productVersion) is var version ? $"{version.Major}.{version.Minor}.{version.Build}" : null;

        public VersionUpdatePackage UpdatePackage { get; set; }
        public List<SystemMessage> RecentSystemMessages { get; set; }

        public JwtSecurityToken AuthToken { get; set; }
        public string RefreshToken { get; set; }
        public string IdentityToken { get; set; }

        private int _userId = -1;
        /// <summary>
        /// Read from the re_id claim on first use and then cached. With no token or no claim,
        /// Convert.ToInt32 gets null and returns 0, which is cached too, so a token set later is
        /// not read.
        /// </summary>
        public int UserId => _userId == -1
            ? _userId = Convert.ToInt32(AuthToken?.Claims.FirstOrDefault(x => x.Type == "re_id")?.Value)
            : _userId;

        public IList<GenericViewModelInt32> UserProducts => _userProducts ?? (_userProducts = CoreApiServiceConsumer.Instance.GetUserProducts());
        private IList<GenericViewModelInt32> _userProducts;

        private string _reUserIdMd5Hash = string.Empty;
        public string REUserIdMd5Hash
        {
            get
            {
                // Returns the cached text once it has been computed, and stays empty while UserId
                // is -1.
                if (!_reUserIdMd5Hash.Equals(string.Empty) || UserId == -1)
                {
                    return _reUserIdMd5Hash;
                }

                var cryptoServiceProvider = new MD5CryptoServiceProvider();

                // The id is wrapped in R and E and encoded as UTF-16 before hashing; for id 42 the
                // input is "R42E".
                var unicode = Encoding.Unicode.GetBytes($"R{UserId}E");

                var result = cryptoServiceProvider.ComputeHash(unicode);

                // BitConverter.ToString yields uppercase hex pairs joined by hyphens: 47
                // characters for a 16-byte digest.
                _reUserIdMd5Hash = BitConverter.ToString(result);

                return _reUserIdMd5Hash;
            }
        }

        public string Company => AuthToken?.Claims.FirstOrDefault(x => x.Type == "company")?.Value;

        #region method members

        public bool CheckMapLayerLicense(Guid layerGuid)
        {
            return _licensedMaps.ContainsKey(layerGuid);
        }

        public void SetFieldLicenseState(CubeField field)
        {
            // With licensing off for the active cube, every field is shown, and the field named
            // "Custom Members" is also expanded. Fields with no entry in the enabled case keep
            // their current state.
            if (!ActiveCube.LicenseEnabled)
            {
                field.LicenseState = field.Name == "Custom Members"
                    ? FieldLicenseState.ShowAndExpand
                    : FieldLicenseState.Show;
                return;
            }

            if (_fieldLicenses.ContainsKey(field.Id))
            {
                field.LicenseState = _fieldLicenses[field.Id].State;
                field.ModuleID = _fieldLicenses[field.Id].ModuleID;
            }
        }

        public void SetFieldLicenseState(SplitItem parent, MemberField member)
        {
            // Rules match on the parent field id and on either cube 0 or the active cube's id.
            var includeLicenses = _includedMembers.FindAll(m => m.ControlId == parent.Id && (m.CubeId == 0 || m.CubeId == ActiveCube.Id));
            var excludedLicenses = _excludedMembers.FindAll(m => m.ControlId == parent.Id && (m.CubeId == 0 || m.CubeId == ActiveCube.Id));
            // Include rules take precedence over exclude rules. With include rules for members 7
            // and 9, member 7 is shown and member 8 is hidden. Exclude rules are used only when no
            // include rule matches; they hide the listed members and show the rest.
            if (includeLicenses.Count > 0)
            {
                member.LicenseState = includeLicenses.Any(m => m.AffectId == member.Id)
                    ? FieldLicenseState.Show
                    : FieldLicenseState.Hide;
            }
            else if (excludedLicenses.Count > 0)
            {
                member.LicenseState = excludedLicenses.Any(m => m.AffectId == member.Id)
                    ? FieldLicenseState.Hide
                    : FieldLicenseState.Show;
            }
            else
            {
                member.LicenseState = FieldLicenseState.Show;
            }
        }

        public void AddFieldLicenseUnit(byte state, uint affectId)
        {
            // Adds a new unit, or updates the State of the existing one and leaves its ModuleID
            // unchanged.
            if (!_fieldLicenses.ContainsKey(affectId))
            {
                _fieldLicenses.Add(affectId, new FieldLicenseUnit(affectId, (FieldLicenseState)state));
            }
            else
            {
                _fieldLicenses[affectId].State = (FieldLicenseState)state;
            }
        }

        public void AddFolderMapping(uint affectId, int moduleID)
        {
            // Same add-or-update as AddFieldLicenseUnit, but for the module id; an existing unit
            // keeps its State.
            if (!_fieldLicenses.ContainsKey(affectId))
            {
                _fieldLicenses.Add(affectId, new FieldLicenseUnit(affectId, moduleID));
            }
            else
            {
                _fieldLicenses[affectId].ModuleID = moduleID;
            }
        }

        public void AddIncludedMember(uint fieldId, uint memberId, int cubeId)
        {
            // Duplicate rules are kept, but they do not change the outcome, because the lookup
            // only asks whether any matching rule exists.
            _includedMembers.Add(new LicenseMember(fieldId, memberId, cubeId));
        }

         public void AddExcludedMember(uint fieldId, uint memberId, int cubeId)
         {
             _excludedMembers.Add(new LicenseMember(fieldId, memberId, cubeId));
         }

         internal void AddMapLicense(Guid guid)
         {
             _licensedMaps[guid] = true;
         }

         public void Dispose()
         {
             // Only clears the singleton reference; code that still holds this object keeps using
             // it.
             _instance = null;
         }

        public UserLicense()
        {
            DidPasswordExpire = false;
            // Defaults to 2. It becomes 1 when dev.bin is in the startup folder and 0 when exp.bin
            // is; exp.bin is checked last, so it wins if both files exist.
            VersionStatus = 2;
            Cubes = new List<CubeAccess>();
            ModuleNames = new SortedList<int, string>();

            if (File.Exists(Path.Combine(Application.StartupPath, "dev.bin"))) VersionStatus = 1;
            if (File.Exists(Path.Combine(Application.StartupPath, "exp.bin"))) VersionStatus = 0;
        }

        public bool HasAccess(int productId)
        {
            // A null product list gives false through "is true", and products without an Id are
            // ignored.
            return UserProducts?.Where(x => x.Id.HasValue).Select(x => x.Id.Value).Contains(productId) is true;
        }

        #endregion
    }
}
