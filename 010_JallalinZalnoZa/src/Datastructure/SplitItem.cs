/*
 * Keeps one split field's member list together with a per-member include flag that acts as a
 * filter, and reports every change through events. Assigning Members rebuilds the id-to-index
 * lookup and resets all flags to included. The include and exclude methods then flip flags, keep
 * includedMembersCount in step by hand and call CheckFilterStatus, whose FilterStatus setter
 * copies the flags into memberValid when the filter is partial. SyncronizeExcluded later compares
 * the flags against that copy. Members are read from a hashed cache file, or requested from the
 * server when that fails, and Clone copies the field with its flags, sorting and manual order.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    using Jallalin.ZalnoZa.Datastructure.License;
    using Jallalin.ZalnoZa.Exceptions;
    using Jallalin.MeldeRo.Package;
    using WelleLia.CubeBrowser.Data;
    using WelleLia.FileControl;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Windows.Forms;

    public class SplitItem : CubeField
    {
        /// <summary>
        /// Include flag per member, indexed like Members; it is resized and set to all true
        /// whenever Members is assigned.
        /// </summary>
        private bool[] memberIncluded;
        /// <summary>
        /// Copy of memberIncluded taken each time FilterStatus becomes Valid; SyncronizeExcluded
        /// compares against it.
        /// </summary>
        private bool[] memberValid;
        private FilterStatus filterStatus;
        /// <summary>
        /// Count of true entries in memberIncluded, kept up to date by each include and exclude
        /// method rather than recounted.
        /// </summary>
        private int includedMembersCount = 0;
        private MemberLoadStatus memberLoadStatus = Jallalin.ZalnoZa.Datastructure.MemberLoadStatus.Loaded;

        internal event System.Windows.Forms.MethodInvoker MemberLoadStatusChanged;

        internal event SplitFieldChangedHandler SplitFieldChanged;

        internal event FilterStatusChangeHandler FilterStatusChange;

        public bool MeasureInterface { get; set; }

        public MemberLoadStatus MemberLoadStatus
        {
            get => this.memberLoadStatus;
            // Raises MemberLoadStatusChanged on every assignment, even when the value is
            // unchanged.
            set
            {
                this.memberLoadStatus = value;
                if (MemberLoadStatusChanged != null)
                    MemberLoadStatusChanged();
            }
        }

        private CollapseMode collapseMode = CollapseMode.All;

        public WelleLia.CubeBrowser.Data.CollapseMode CollapseMode
        {
            get => this.collapseMode;
            set
            {
                // Only a real change raises CollapseModeChanged, so assigning the current mode is
                // silent.
                if (value != this.collapseMode)
                {
                    this.collapseMode = value;
                    if (SplitFieldChanged != null)
                        SplitFieldChanged(this, new SplitFieldChangedArgs(SplitFieldChangedType.CollapseModeChanged));
                }
            }
        }

        public float CollapseModePercentileFactor
        {
            get;
            set;
        }

        public byte[] Hash
        {
            get;
            set;
        }

        internal FilterStatus FilterStatus
        {
            get => this.filterStatus;
            set
            {
                this.filterStatus = value;
                // A partial filter copies the current flags into memberValid, setting the baseline
                // that SyncronizeExcluded reports new exclusions against; Off and Invalid leave
                // memberValid as it was.
                if (this.filterStatus == Jallalin.ZalnoZa.Datastructure.FilterStatus.Valid)
                {
                    for (int i = 0; i < this.memberValid.Length; i++)
                        this.memberValid[i] = this.memberIncluded[i];
                }
                // The status event is raised on every assignment, whether or not the status
                // changed.
                if (FilterStatusChange != null)
                    FilterStatusChange(this, this.filterStatus);
            }
        }

        List<MemberField> members = new List<MemberField>();
        /// <summary>
        /// Maps member Id to its position in members; if two members share an Id, the later one
        /// wins.
        /// </summary>
        Dictionary<uint, int> memberLookup = new Dictionary<uint, int>();

        public List<MemberField> Members
        {
            get => this.members;
            set
            {
                // Every assignment resets the filter: all flags become true, the count equals the
                // list size, each member's Index is rewritten to its position, and memberValid
                // starts all false.
                this.members = value;
                this.memberLookup.Clear();
                this.memberIncluded = new bool[this.members.Count];
                this.memberValid = new bool[this.members.Count];
                for (int i = 0; i < this.members.Count; i++)
                {
                    MemberField m = this.members[i];
                    this.memberLookup[m.Id] = i;
                    m.Index = i;
                    memberIncluded[i] = true;
                }
                this.includedMembersCount = this.members.Count;
            }
        }

        public List<MemberField> IncludedMembers
        {
            get
            {
                List<MemberField> list = new List<MemberField>();
                list.Capacity = includedMembersCount;
                // Positions past the end of memberIncluded count as included, which covers members
                // added to the list in place before Members is reassigned.
                for (int i = 0; i < Members.Count; i++)
                    if (i >= memberIncluded.Length || memberIncluded[i])
                        list.Add(Members[i]);
                return list;
            }
        }

        public int IncludedMembersCount => includedMembersCount;

        public List<MemberField> ExcludedMembers
        {
            get
            {
                List<MemberField> list = new List<MemberField>();
                for (int i = 0; i < this.Members.Count; i++)
                    if (!this.memberIncluded[i])
                        list.Add(this.Members[i]);
                return list;
            }
        }

        /// <summary>
        /// Builds a field named Empty with id 0 and marks it Empty.
        /// </summary>
        public SplitItem() : this("Empty", 0)
        {
            Empty = true;
        }

        /// <summary>
        /// Creates a SplitField with a given name
        /// </summary>
        /// <param name="name">The name of the field</param>
        /// <param name="id">Id of the field</param>
        public SplitItem(string name, uint id)
        {
            this.Sorting.Changed += new EventHandler(Sorting_Changed);
            this.Name = name;
            this.Id = id;
            // Width grows with the name: a six-character name gives 6*8+30 = 78, which is used
            // only if it is larger than the current Width.
            this.Width = Math.Max(name.Length * 8 + 30, this.Width);
        }

        /// <summary>
        /// Gets invoked when a property changes for the sortings
        /// </summary>
        private void Sorting_Changed(object sender, EventArgs e)
        {
            if (SplitFieldChanged != null)
                SplitFieldChanged(this, new SplitFieldChangedArgs(SplitFieldChangedType.SortingChanged));
        }
        /// <summary>
        /// Checks if the filter status has to change,
        /// to where all the members are either selected or none of them
        /// </summary>
        public void CheckFilterStatus()
        {
            // An empty member list also has a count of 0 and lands on Invalid, because this branch
            // is tested first. Example: with 10 members, 10 included gives Off, 4 gives Valid and
            // 0 gives Invalid.
            if (includedMembersCount == 0)
                FilterStatus = Jallalin.ZalnoZa.Datastructure.FilterStatus.Invalid;
            else if (includedMembersCount == members.Count)
                FilterStatus = Jallalin.ZalnoZa.Datastructure.FilterStatus.Off;
            else
                FilterStatus = Jallalin.ZalnoZa.Datastructure.FilterStatus.Valid;
        }

        /// <summary>
        /// Includes a member into the current filter
        /// </summary>
        /// <param name="m"></param>
        public virtual void IncludeMember(MemberField m)
        {
            int index = -1;
            // Looks the member up by Id, not by reference; an unknown Id throws
            // MemberNotPresentException.
            if (false == this.memberLookup.TryGetValue(m.Id, out index))
                throw new MemberNotPresentException();
            IncludeMember(index);                 
        }

        /// <summary>
        /// Passing doChecks false lets a caller change many members and call CheckFilterStatus once
        /// at the end; the change event is still raised for each member.
        /// </summary>
        public void IncludeMember(int index, bool doChecks = true)
        {
            // Indexes memberIncluded directly, so an index outside the array throws; an already
            // included member changes nothing and raises no event.
            if (!memberIncluded[index])
            {
                this.memberIncluded[index] = true;
                this.includedMembersCount++;
                //check all the members for include
                if (doChecks)
                    CheckFilterStatus();
                if (SplitFieldChanged != null)
                    this.SplitFieldChanged(this, new SplitFieldChangedArgs(SplitFieldChangedType.MemberIncluded, index));
            }
        }

        /// <summary>
        /// Exluded a member from the filter
        /// </summary>
        /// <param name="m"></param>
        public virtual void ExcludeMember(MemberField m)
        {
            // Unlike IncludeMember, this finds the member by its list position through IndexOf.
            int index = this.Members.IndexOf(m);
            if (index != -1)
                this.ExcludeMember(index);
            else
                throw new MemberNotPresentException();
        }

        public void ExcludeMember(int index, bool doChecks = true)
        {
            // Out-of-range indices and already excluded members are ignored, with no error and no
            // event.
            if (index >= 0 && index < memberIncluded.Length && this.memberIncluded[index])
            {
                this.memberIncluded[index] = false;
                includedMembersCount--;
                //check all the members for include
                if (doChecks)
                    CheckFilterStatus();
                if (SplitFieldChanged != null)
                    this.SplitFieldChanged(this, new SplitFieldChangedArgs(SplitFieldChangedType.MemberExcluded, index));
            }
        }


        [Obsolete("Should use the one with index")]
        public bool IsMemberIncluded(MemberField m)
        {
            // Throws when m is not in Members, because IndexOf then gives -1.
            return memberIncluded[Members.IndexOf(m)];
        }

        public bool IsMemberIncluded(int index)
        {
            return memberIncluded[index];
        }

        /// <summary>
        /// Includes all the members in the filter
        /// </summary>
        public void IncludeAll()
        {
            // Raises a single MemberIncluded event with no member index (-1) instead of one event
            // per member.
            for (int i = 0; i < this.Members.Count; i++)
                if (!memberIncluded[i])
                    memberIncluded[i] = true;
            includedMembersCount = Members.Count;
            this.CheckFilterStatus();
            if (SplitFieldChanged != null)
                this.SplitFieldChanged(this, new SplitFieldChangedArgs(SplitFieldChangedType.MemberIncluded));

        }

        public void IncludeOnly(Func<MemberField, bool> predicate)
        {
            // IncludedMembers is built here before ExcludeAll clears the flags, and the predicate
            // runs lazily over that saved list in the loop, so only members included on entry can
            // stay included. Example: with A, B and C included and D excluded, a predicate
            // matching B and D leaves only B included.
            IEnumerable<MemberField> excludeGroup = IncludedMembers.Where(predicate);
            ExcludeAll();
            
            foreach(MemberField m in excludeGroup)
            {
                if (!memberIncluded[m.Index])
                    memberIncluded[m.Index] = true;
                // Each match runs CheckFilterStatus again and raises its own event, so status
                // handlers see the filter pass through every intermediate count.
                includedMembersCount++;
                this.CheckFilterStatus();
                if (SplitFieldChanged != null)
                    this.SplitFieldChanged(this, new SplitFieldChangedArgs(SplitFieldChangedType.MemberIncluded, m.Index)); 
            }
        }

        /// <summary>
        /// Excludes all the members in the filter
        /// </summary>
        public virtual void ExcludeAll()
        {
            for (int i = 0; i < this.Members.Count; i++)
                if (memberIncluded[i])
                    memberIncluded[i] = false;
            // A count of zero always yields Invalid from CheckFilterStatus, even for an empty
            // member list.
            includedMembersCount = 0;
            this.CheckFilterStatus();
            if (SplitFieldChanged != null)
                this.SplitFieldChanged(this, new SplitFieldChangedArgs(SplitFieldChangedType.MemberExcluded));
        }

        /// <summary>
        /// Changes the included state for the members
        /// </summary>
        public void InvertIncluded()
        {
            // The new count is derived before the flags flip: 10 members with 3 included gives 7.
            includedMembersCount = members.Count - includedMembersCount;
            this.CheckFilterStatus();
            for (int i = 0; i < this.Members.Count; i++)
            {
                memberIncluded[i] = !memberIncluded[i];
                // One event is raised per member, typed by that member's new state.
                if (SplitFieldChanged == null)
                    continue;
                if (memberIncluded[i])
                    SplitFieldChanged(this, new SplitFieldChangedArgs(SplitFieldChangedType.MemberIncluded, i));
                else
                    SplitFieldChanged(this, new SplitFieldChangedArgs(SplitFieldChangedType.MemberExcluded, i));
            }
        }

        /// <summary>
        /// Returns the members excluded since the last Valid copy and clears their memberValid
        /// flag, so each such exclusion is reported once until the next copy.
        /// </summary>
        public List<MemberField> SyncronizeExcluded()
        {
            List<MemberField> list = new List<MemberField>();
            for (int i = 0; i < this.members.Count; i++)
            {
                if (!this.memberIncluded[i] && this.memberValid[i])
                {
                    this.memberValid[i] = false;
                    list.Add(this.members[i]);
                }
            }
            return list;
        }

        /// <summary>
        /// Copies the included members from another field with the same Id
        /// </summary>
        /// <param name="sf">The factfield to copy from</param>
        public void CopyIncludedMembers(SplitItem sf)
        {
            // The fields must share an Id; the source flags are copied position by position over
            // this field's member count, so both fields need the same member order.
            if (this.Id != sf.Id)
                throw new Exception("Cannot copy included members from a different SplitField");
            for (int i = 0; i < this.members.Count; i++)
                this.memberIncluded[i] = sf.memberIncluded[i];
            includedMembersCount = sf.includedMembersCount;
            this.CheckFilterStatus();
            if (SplitFieldChanged != null)
                this.SplitFieldChanged(this, new SplitFieldChangedArgs(SplitFieldChangedType.MemberIncluded));
        }

        public virtual MemberField GetMember(uint id)
        {
            // Id 0 yields a new Sum member that is not stored in the list; an unknown id gives
            // null.
            if (id == 0)
                return new MemberField("Sum", 0);

            int idx = 0;
            if (memberLookup.TryGetValue(id, out idx))
                return this.members[idx];
            else
                return null;
        }

        /// <summary>
        /// Makes a copy of the datafield
        /// </summary>
        /// <returns>The datafield copy</returns>
        internal override CubeField Clone()
        {
            SplitItem sf = new SplitItem(this.Name, this.Id);
            sf.Width = this.Width;
            // Members are copied and pointed at the new field before Members is set, which
            // rebuilds the lookup, the Index values and the all-true flags.
            List<MemberField> members = new List<MemberField>(this.Members.Count);
            foreach (MemberField mf in this.Members)
            {
                MemberField mfCopy = (MemberField)mf.Clone();
                mfCopy.SplitField = sf;
                members.Add(mfCopy);
            }
            sf.Members = members;
            sf.MeasureInterface = this.MeasureInterface;
            if (this.memberIncluded != null)
            {
                // The source flags then overwrite the reset ones; memberValid stays as the setter
                // left it.
                sf.memberIncluded = (bool[])this.memberIncluded.Clone();
                sf.includedMembersCount = includedMembersCount;
            }
            // A field that is itself a clone passes its manual sort on member by member; otherwise
            // the copy numbers members 0, 1, 2 and so on, each with span 1.
            if (this.FromClone)
            {
                for (int i = 0; i < this.Members.Count; i++)
                {
                    MemberField mf1 = this.Members[i];
                    MemberField mf2 = sf.Members[i];
                    mf2.ManualSort.Span = mf1.ManualSort.Span;
                    mf2.ManualSort.Value = mf1.ManualSort.Value;
                }
            }
            else
            {
                for (int i = 0; i < sf.Members.Count; i++)
                {
                    sf.Members[i].ManualSort.Value = i;
                    sf.Members[i].ManualSort.Span = 1.0f;
                }
            }
            sf.Sorting.Type = this.Sorting.Type;
            sf.Sorting.ValueFilterType = this.Sorting.ValueFilterType;
            sf.Sorting.ValueType = this.Sorting.ValueType;
            sf.Sorting.RangeMax = this.Sorting.RangeMax;
            sf.Sorting.RangeMin = this.Sorting.RangeMin;
            sf.Sorting.UseRangeMax = this.Sorting.UseRangeMax;
            sf.Sorting.UseRangeMin = this.Sorting.UseRangeMin;
            sf.Sorting.Count = this.Sorting.Count;
            sf.Sorting.PercentileFactor= this.Sorting.PercentileFactor;
            sf.CollapseModePercentileFactor = CollapseModePercentileFactor;
            sf.CollapseMode = CollapseMode;
            // Marks the copy as a clone so that cloning it again keeps its manual order, then
            // derives its filter status from the copied count.
            sf.FromClone = true;
            sf.CheckFilterStatus();
            return sf;
        }

        public CubeField Clone(FieldList originalData, FieldList newData)
        {
            SplitItem result = (SplitItem)this.Clone();
            if (this.Sorting.ValueFilterData != null)
            {
                // Finds the position of the referenced field in originalData by reference and
                // takes the field at the same position in newData, so both lists must be in the
                // same order.
                int i = 0;
                foreach (CubeField cf in originalData)
                    if (cf == this.Sorting.ValueFilterData)
                        break;
                    else
                        i++;
                result.Sorting.ValueFilterData = newData[i];
            }
            if (this.Sorting.ValueSortData != null)
            {
                int i = 0;
                foreach (CubeField cf in originalData)
                    if (cf == this.Sorting.ValueSortData)
                        break;
                    else
                        i++;
                result.Sorting.ValueSortData = newData[i];
            }
            return result;
        }


        public void LoadFromServer()
        {
            // Sends a fragment request carrying this field's Id over the shared client connection.
            ClientConnection.Connection.Send(new RequestFragmentPackage(this.Id));
        }


        public void LoadFromFile()
        {
            // The Id of the active licensed cube selects the cache file.
            int cube = Jallalin.ZalnoZa.Datastructure.License.UserLicense.Instance.ActiveCube.Id;
            try
            {
                String path = Path.Combine(FilePath.UserData, "Cache");
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
                // Cache file per cube and field id: level_<cube>_<id>.bin in UserData\Cache, where
                // StructureFragmentPackage writes it.
                byte[] data = FileExtensions.ReadAllBytes(Path.Combine(path, "level_" + cube.ToString() + "_" + Id.ToString() + ".bin"));
                // The file's SHA-256 must match Hash byte for byte; any mismatch falls back to a
                // server request.
                byte[] sha = SHA256.Create().ComputeHash(data);
                for (int i = 0; i < sha.Length; i++)
                {
                    if (sha[i] != this.Hash[i])
                    {
                        LoadFromServer();
                        return;
                    }
                }
                // Clears and adds through the list in place, then reassigns Members so the
                // lookup, the flag arrays and the member Index values are rebuilt.
                this.Members.Clear();
                BinaryReader memoryReader = new BinaryReader(new MemoryStream(data));
                // Records repeat until the stream ends: a UInt32 member id followed by a
                // length-prefixed name string in BinaryWriter format.
                while (memoryReader.BaseStream.Length > memoryReader.BaseStream.Position)
                {
                    uint id = memoryReader.ReadUInt32();
                    MemberField member = new MemberField(memoryReader.ReadString(), id);
                    member.SplitField = this;
                    Jallalin.ZalnoZa.Datastructure.License.UserLicense.Instance.SetFieldLicenseState(this, member);
                    // Members whose license state is Exclude are dropped from the list.
                    if (member.LicenseState != FieldLicenseState.Exclude)
                        this.Members.Add(member);
                }
                this.Members = this.Members;
                // Setting the status raises MemberLoadStatusChanged so listeners pick up the new
                // members.
                this.MemberLoadStatus = Jallalin.ZalnoZa.Datastructure.MemberLoadStatus.Loaded;
                memoryReader.Close();
            }
            catch
            {
                // Any failure, such as a missing file, a null Hash or a truncated record, falls
                // back to a server request.
                LoadFromServer();
            }
        }

    }
}
