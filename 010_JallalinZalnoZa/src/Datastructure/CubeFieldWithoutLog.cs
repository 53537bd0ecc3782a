/*
 * Defines the base type for cube fields and an observable, lock-guarded list of them. A
 * CubeField's identity is its Id, plus CloneID for measure fields. Its display name can be
 * redirected to a wrapped measure or a units group. FieldList wraps a List<CubeField> and
 * subscribes to events of split items and measure fields as they are added. Those events, and its
 * own inserts and removals, become FieldListChanged notifications with a type and a detail.
 * Changes that affect the data drive a shared Validation state, which is counted down across
 * subscribers. DelayUpdates must precede ApplyUpdates so that OriginalFieldChanged is raised at
 * most once per batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

using WelleLia.CubeBrowser.Data;

namespace Jallalin.ZalnoZa.Datastructure {
    internal class DataChangedArgs {
        private DataChangedType type;
        internal DataChangedType Type { get => type;
            set {
                type = value;
            }
        }

        public DataChangedArgs(DataChangedType type) {
            Type = type;
        }
    }
    /// <summary>
    /// Abstract base for every field. The list, title, equality and batching logic below depends
    /// only on Id, the stored name and the two update flags.
    /// </summary>
    public abstract class CubeField : IEquatable<CubeField> {
        #region Internal
        internal abstract CubeField Clone();
        protected CubeField() { }
        private bool fromClone = false;
        /// <summary>
        /// Paired with ChangesMade: ApplyUpdates reads ChangesMade and then clears both flags.
        /// </summary>
        internal bool SuspendChanges { get; set; }
        internal bool ChangesMade { get; set; }

        /// <summary>
        /// Default width of 10. Hierarchy widens it from its name length but never narrows it below
        /// this.
        /// </summary>
        private int width = 10;
        private Sorting sorting = new Sorting();
        #endregion
        #region extension for excel
        /// <summary>
        /// Defaults to Hide until a value is assigned through LicenseState.
        /// </summary>
        private Jallalin.ZalnoZa.Datastructure.License.FieldLicenseState licenseState = Jallalin.ZalnoZa.Datastructure.License.FieldLicenseState.Hide;
        internal License.FieldLicenseState LicenseState { get => licenseState;
            set {
                licenseState = value;
            }
        }
        internal int ModuleID { get; set; }
        #endregion
        /// <summary>
        /// Name of field in OLAP database - allways unique
        /// </summary>
        private uint id;
        /// <summary>
        /// Visible name of field - NOT unique!!!
        /// </summary>
        private String name;
        /// <summary>
        /// Determine if this CubeField and all its relatives is empty and have no
        /// legal values
        /// </summary>
        private bool empty;

        internal virtual event OriginalFieldChangedHandler OriginalFieldChanged;
        internal Sorting Sorting { get => sorting; }
        public bool FromClone { get => fromClone;
            set {
                fromClone = value;
            }
        }
        /// <summary>
        /// A MemberMeasureFieldProxy shows the caption of the measure it wraps; every other field
        /// shows its stored name unless a subclass overrides this.
        /// </summary>
        public virtual String Caption {
            get {
                if (this is MemberMeasureFieldProxy) {
                    return (this as MemberMeasureFieldProxy).MeasureField.Caption;
                } else {
                    return name;
                }
            }
        }
        public virtual String SeriesName {
            get {
                return name;
            }
        }

        /// <summary>
        /// A measure field with units reports the units group's name, so all its unit variants
        /// answer to one name. The setter still writes this field's own name, which the getter then
        /// skips in that case.
        /// </summary>
        public String Name {
            get {
                if (this is MeasureField mf && mf.HasUnits) {
                    return mf.UnitsGroup_BigParent.Name;
                }
                return name;
            }
            set {
                name = value;
            }
        }

        public bool Empty {
            get { return empty; }
            set { empty = value; }
        }

        public int Width {
            get => width;
            set {
                width = value;
            }
        }

        public uint Id {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// The parameterless overload passes an empty format. The base versions ignore format and
        /// addAfter and return the stored name, bypassing the units redirection in Name.
        /// </summary>
        public virtual string GetTitle() {
            return GetTitle("");
        }

        public virtual string GetTitle(string format) {
            return name;
        }

        public virtual string GetTitle(string format, string addAfter) {
            return name;
        }

        /// <summary>
        /// Passes this field as the argument and does nothing when there are no subscribers.
        /// </summary>
        internal void FireOriginalFieldChanged() {
            if (OriginalFieldChanged != null) { 
                OriginalFieldChanged.Invoke(this);
            }
        }

        /// <summary>
        /// Opens a batch. Call ApplyUpdates afterwards to close it.
        /// </summary>
        internal virtual void DelayUpdates() {
            SuspendChanges = true;
        }

        /// <summary>
        /// Raises OriginalFieldChanged once only if ChangesMade was set during the batch, then
        /// resets it. SuspendChanges is cleared either way.
        /// </summary>
        internal virtual void ApplyUpdates() {
            if (ChangesMade) {
                FireOriginalFieldChanged();
                ChangesMade = false;
            }
            SuspendChanges = false;
        }

        #region Equality

        /// <summary>
        /// When either Id is nonzero, equal Ids decide equality, and a MeasureField argument must
        /// also match CloneID. Example: Ids 5 and 5 on non-measure fields give true, while Ids 0
        /// and 3 give false. When both Ids are zero, only two split items can be equal, and only if
        /// their MeasureInterface values compare equal with ==.
        /// </summary>
        public override bool Equals(object obj) {
            if (obj is CubeField other) {
                if (Id > UInt32.MinValue || other.Id > UInt32.MinValue) {
                    if (other.Id == Id) {
                        if (other is MeasureField mo) {
                            return ((MeasureField)this).CloneID == mo.CloneID;
                        }
                        return true;
                    }
                } else if (other is SplitItem os && this is SplitItem ts) {
                    return os.MeasureInterface == ts.MeasureInterface;
                }
            }
            return false;
        }

        public override string ToString() {
            return name;
        }

        #endregion
        #region IEquatable<CubeField> Members

        /// <summary>
        /// Compares Ids only, ignoring CloneID and the split item rule.
        /// List&lt;CubeField&gt;.IndexOf and Contains use this overload through
        /// EqualityComparer&lt;T&gt;.Default, so two measure clones with the same Id are treated as
        /// the same entry there.
        /// </summary>
        public bool Equals(CubeField other) {
            return Id == other.Id;
        }

        #endregion
    }

    public delegate void FieldListChangedHandler(object source, FieldListChangedArgs args);
   
    /// <summary>
    /// Ordered field collection. Mutations go through Add, Insert, RemoveAt, Remove and Clear,
    /// which take the write lock, attach or detach event handlers, notify subscribers and
    /// invalidate the data.
    /// </summary>
    public class FieldList : IList<CubeField> {
        #region Events
        public event FieldListChangedHandler OnFieldListChanged;
        public event EventHandler ValidationChanged;
        #endregion

        #region Locker
        /// <summary>
        /// The write lock guards mutations of fields, and the empty-placeholder check takes a read
        /// lock. Done releases whichever lock is held.
        /// </summary>
        private ThreadSafety.ReadWriteResourceLock locker = new ThreadSafety.ReadWriteResourceLock("FieldList Locker");
        private ThreadSafety.ReadWriteResourceLock Locker { get { return locker; } }
        #endregion

        private FieldListDataValidation validation;
        /// <summary>
        /// Pending assignments away from Invalid that must pass before a non-Invalid state is
        /// stored. The Validation setter arms it.
        /// </summary>
        private int validCounter = 0;
        private List<CubeField> fields = new List<CubeField>();
        public FieldList() {
            
        }

        #region Validation
        /// <summary>
        /// Overloads without an explicit type raise Major. Overloads without an index or field send
        /// index 0, and overloads without a field also send a null field.
        /// </summary>
        private void fireOnFieldListChanged(FieldListChangedDetail detail) {
            fireOnFieldListChanged(FieldListChangedType.Major, detail);
        }

        private void fireOnFieldListChanged(FieldListChangedType type, FieldListChangedDetail detail) {
            if (OnFieldListChanged != null) {
                OnFieldListChanged(this, new FieldListChangedArgs(type, detail));
            }
        }

        private void fireOnFieldListChanged(FieldListChangedType type, FieldListChangedDetail detail, CubeField field) {
            fireOnFieldListChanged(type, detail, 0, field);
        }

        private void fireOnFieldListChanged(FieldListChangedType type, FieldListChangedDetail detail, int index, CubeField field) {
            if (OnFieldListChanged != null) {
               
                OnFieldListChanged(this, new FieldListChangedArgs(type, detail, index, field));
            }
        }

        /// <summary>
        /// Leaving Invalid is counted down: once the list is Invalid, validCounter holds the number
        /// of OnFieldListChanged subscribers (the managers sharing the list), and each assignment
        /// of another state uses up one count. That state is stored and raised only when the count
        /// is not above zero. Example: with 1 subscriber, the next Valid is stored; with 3, the
        /// first two Valid assignments only count down.
        /// </summary>
        internal FieldListDataValidation Validation {
            get {
                return validation;
            }
            set {
                // Assigning the current state is ignored completely and does not count down.
                if (validation != value) {
                    if (value != FieldListDataValidation.Invalid) {
                        validCounter--;
                    }
                    if (validCounter > 0) return;
                    // Clamps back to zero because the counter goes below zero when it was never
                    // armed. Example: counter 0 and Valid assigned gives -1, which is not above 0,
                    // so it resets to 0 and Valid is stored.
                    validCounter = 0;
                    
                    validation = value;
                    if (ValidationChanged != null) { 
                        // Listeners receive null event arguments.
                        ValidationChanged(this, null);
                    }
                    // The counter is armed only after listeners have seen the change, so the
                    // assignments of other states that follow are counted down.
                    if (validation == FieldListDataValidation.Invalid && OnFieldListChanged != null) {
                        validCounter = OnFieldListChanged.GetInvocationList().Length;
                    }
                    // A change of state also raises a Major change, so the managers revalidate.
                    fireOnFieldListChanged(FieldListChangedDetail.None);
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Searches depth-first in list order and returns the first match. Nested hierarchies are
        /// searched into but never matched by their own names, and both names are trimmed before
        /// comparing.
        /// </summary>
        private static CubeField FindFieldInHierarchy(String name, Hierarchy hi) {
            foreach (CubeField item in hi.SubFields) {
                if (item is Hierarchy ci) {
                    CubeField found = FindFieldInHierarchy(name, ci);
                    if (found != null) return found;
                } else {
                    if (item.Name.Trim() == name.Trim()) {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Top-level non-hierarchy fields are compared exactly without trimming, while fields
        /// inside hierarchies are compared trimmed. Example: a top-level "Sales " is not found by
        /// "Sales", but the same name inside a hierarchy is. A DummyUnitsMeasureField match
        /// resolves to the measure field of its active units, and null means nothing matched.
        /// </summary>
        public CubeField GetFieldByName(String name) {
            foreach (CubeField ci in this) {
                // If hierachy, look for subfields
                if (ci is Hierarchy hierarchy) {
                    CubeField fieldInHierarchy = FindFieldInHierarchy(name, hierarchy);
                    if (fieldInHierarchy != null) {
                        return fieldInHierarchy is DummyUnitsMeasureField fu ? fu.UnitsGroup_BigParent.ActiveUnits.MeasureField : fieldInHierarchy;
                    }
                } else if (ci.Name == name) {
                    return ci is DummyUnitsMeasureField d ? d.UnitsGroup_BigParent.ActiveUnits.MeasureField : ci;
                }
            }
            return null;
        }

        public void ClearAllFilters() {
            foreach (CubeField fld in fields) {
                // Calls IncludeAll on each split item; other field kinds are left alone.
                if (fld is SplitItem) {
                    (fld as SplitItem).IncludeAll();
                }
            }
        }

        // Synchronize Excluded Lists
        public void SyncronizeExcluded() {
            // Walks the list by index and forwards the call to each split item.
            for (int i = 0; i < fields.Count; i++) {
                var field = fields[i] as SplitItem;
                if (field != null) {
                    field.SyncronizeExcluded();
                }
            }
        }

        #endregion

        #region FieldList event handling

        /// <summary>
        /// Runs under the write lock, so OnFieldListChanged handlers execute while the lock is
        /// held. Only non-empty split items are subscribed, and measure fields get both the
        /// conversion and the calculation handler.
        /// </summary>
        private void evalAdded(CubeField field, int index) {
            if (field is SplitItem item && !item.Empty) {
                item.SplitFieldChanged += new SplitFieldChangedHandler(FieldList_SplitFieldChanged);
            }

            if (field is MeasureField) {
                ((MeasureField)field).ActiveConversionChanged += new EventHandler(ActiveConversionChanged_MeasureField);
                ((MeasureField)field).CalculationOptionsChange += new CalculationOptionsChangeHandler(FieldList_CalculationOptionsChange);

            }
            fireOnFieldListChanged(FieldListChangedType.FieldsChanged, FieldListChangedDetail.Inserted, index, field);

        }

        /// <summary>
        /// Calculation option changes notify without touching Validation.
        /// </summary>
        private void FieldList_CalculationOptionsChange() {
            fireOnFieldListChanged(FieldListChangedType.Calculation, FieldListChangedDetail.None);
        }

        /// <summary>
        /// Invalidates and then raises Major. When the state actually changes, the setter has
        /// already raised Major, so subscribers may see two notifications.
        /// </summary>
        private void ActiveConversionChanged_MeasureField(object sender, EventArgs e) {
            Validation = FieldListDataValidation.Invalid;
            fireOnFieldListChanged(FieldListChangedDetail.None);
        }

        /// <summary>
        /// Detaches with new delegate instances, which match the added ones because delegates
        /// compare by target and method. The Removed notification carries index 0, not the removed
        /// position.
        /// </summary>
        private void evalRemoved(CubeField field) {
            if (field is SplitItem) {
                ((SplitItem)field).SplitFieldChanged -= new SplitFieldChangedHandler(FieldList_SplitFieldChanged);
            }
            if (field is MeasureField) {
                ((MeasureField)field).ActiveConversionChanged -= new EventHandler(ActiveConversionChanged_MeasureField);
                ((MeasureField)field).CalculationOptionsChange -= new CalculationOptionsChangeHandler(FieldList_CalculationOptionsChange);

            }
            fireOnFieldListChanged(FieldListChangedType.FieldsChanged, FieldListChangedDetail.Removed, field);
        }

        #endregion

        #region SplitItem event handling

        /// <summary>
        /// Sorting and collapse changes map to Sorting and Calculation notifications and leave
        /// Validation alone. Member exclusion or inclusion moves Validation only when the current
        /// state is lower in enum order, so these paths never lower it. Every path that gets past
        /// the first two checks ends in a Major notification.
        /// </summary>
        private void FieldList_SplitFieldChanged(SplitItem source, SplitFieldChangedArgs args) {
            if (args.Type == SplitFieldChangedType.SortingChanged) {
                fireOnFieldListChanged(FieldListChangedType.Sorting, FieldListChangedDetail.None);
                return;
            } 
            // else
            if (args.Type == SplitFieldChangedType.CollapseModeChanged) {
                fireOnFieldListChanged(FieldListChangedType.Calculation, FieldListChangedDetail.None);
                return;
            } 
            // else
            if (args.Type == SplitFieldChangedType.MemberExcluded) {
                if (Validation < FieldListDataValidation.MembersExcluded) {
                    Validation = FieldListDataValidation.MembersExcluded;
                }
            } else if (args.Type == SplitFieldChangedType.MemberIncluded) {
                if (Validation < FieldListDataValidation.MembersIncluded) {
                    Validation = FieldListDataValidation.MembersIncluded;
                }
            }
            fireOnFieldListChanged(FieldListChangedDetail.None);

        }
        #endregion

        #region IList<CubeField> Members

        /// <summary>
        /// Matches by Id through the IEquatable overload.
        /// </summary>
        public int IndexOf(CubeField field) {
            return fields.IndexOf(field);
        }

        /// <summary>
        /// An empty split item is dropped when the list already holds exactly one empty split item,
        /// so there is at most one empty placeholder. That check tests whether fields[0] is a split item.
        /// </summary>
        public void Insert(int index, CubeField field) {
            if (field is SplitItem si && si.Empty) {
                // The read lock is released before the write lock is taken, so the placeholder
                // check and the insertion are separate steps.
                Locker.WaitToRead();
                if (fields.Count == 1 && fields[0] is SplitItem first && first.Empty) {
                    Locker.Done();
                    return;
                }
                Locker.Done();
            }
            Locker.WaitToWrite();
            // An index outside 0..Count appends instead. Example: -1 or Count+5 becomes Count.
            if (index < 0 || index > fields.Count) {
                index = fields.Count;
            }
            fields.Insert(index, field);
            evalAdded(field, index);
            
            Locker.Done();

            // Invalidation happens after Done, so ValidationChanged and Major handlers run without
            // the lock. Adding an empty placeholder leaves Validation unchanged.
            if (!(field is SplitItem) || !((SplitItem)field).Empty) {
                Validation = FieldListDataValidation.Invalid;
            }
        }

        /// <summary>
        /// An out-of-range index is ignored without notifying or invalidating.
        /// </summary>
        public void RemoveAt(int index) { 
            Locker.WaitToWrite();
            if (index < 0 || index >= fields.Count) {
                Locker.Done();
                return;
            }
            CubeField field = fields[index];
            fields.RemoveAt(index);
            evalRemoved(field);
            Locker.Done();

            if (!(field is SplitItem) || !((SplitItem)field).Empty) {
                Validation = FieldListDataValidation.Invalid;
            }
        }

        /// <summary>
        /// The getter returns null outside 0..Count-1 instead of throwing. The setter writes
        /// straight to the list, with no lock, no handler subscription, no notification, no
        /// invalidation and no range check beyond the list's own.
        /// </summary>
        public CubeField this[int index] {
            get {
                if (index >= Count || index < 0) {
                    return null;
                }
                else {
                    return fields[index];
                }
            }
            set {
                fields[index] = value;
            }
        }

        #endregion

        #region ICollection<CubeField> Members

        /// <summary>
        /// Behaves like Insert at the end, including the single-empty-placeholder check and the
        /// reported index Count-1.
        /// </summary>
        public void Add(CubeField field) {
            if (field is SplitItem && ((SplitItem)field).Empty) {
                Locker.WaitToRead();
                if (fields.Count == 1 && fields[0] is SplitItem first && first.Empty) {
                    Locker.Done();
                    return;
                }
                Locker.Done();
            }
            Locker.WaitToWrite();
            fields.Add(field);
            evalAdded(field, fields.Count - 1);

            Locker.Done();

            if (!(field is SplitItem) || !((SplitItem)field).Empty) {
                Validation = FieldListDataValidation.Invalid;
            }
        }

        /// <summary>
        /// Raises Removed for each field and then sets Invalid even for an empty list. All of this
        /// happens under the write lock, so handlers run while it is held.
        /// </summary>
        public void Clear() {
            Locker.WaitToWrite();
            foreach (CubeField field in fields) {
                evalRemoved(field);
            }
            fields.Clear();
            Validation = FieldListDataValidation.Invalid;
            Locker.Done();
        }

        public bool Contains(CubeField field) {
            return fields.Contains(field);
        }

        public void CopyTo(CubeField[] array, int arrayIndex) {
            throw new Exception("The method or operation is not implemented.");
        }

        public int Count {
            get { return fields.Count; }
        }

        public bool IsReadOnly {
            get { return false; }
        }

        /// <summary>
        /// Matches by reference, because == on CubeField is not overloaded here, and removes the
        /// first occurrence only. Detaching, notification and invalidation run even if the field
        /// was not in the list, and the result is true in every case.
        /// </summary>
        public bool Remove(CubeField field) {
            Locker.WaitToWrite();
            for (int i = 0; i < fields.Count; i++) {
                if (fields[i] == field) {
                    fields.RemoveAt(i);
                    break;
                }
            }
            Locker.Done();
            evalRemoved(field);
            if (!(field is SplitItem) || !((SplitItem)field).Empty) {
                Validation = FieldListDataValidation.Invalid;
            }
            return true;
        }

        /// <summary>
        /// Scans from the end and returns the mode of the last split item whose mode is not None.
        /// Example: modes None, X, None give X, and a list with no split items gives None.
        /// </summary>
        public CollapseMode HasCollapse() {
            for (int i = fields.Count - 1; i >= 0; i--) {
                if (fields[i] is SplitItem) {
                    SplitItem field = fields[i] as SplitItem;
                    if (field.CollapseMode != CollapseMode.None) {
                        return field.CollapseMode;
                    }
                }
            }
            return CollapseMode.None;
        }

        #endregion

        #region IEnumerable<CubeField> Members

        /// <summary>
        /// foreach over a FieldList binds to this public enumerator. As with any List&lt;T&gt;
        /// enumerator, changing the list during enumeration throws InvalidOperationException.
        /// </summary>
        public IEnumerator<CubeField> GetEnumerator() {
            return fields.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }

    /// <summary>
    /// Major covers validation and general changes, FieldsChanged covers inserts and removals, and
    /// Calculation covers collapse and calculation option changes. The code here never raises
    /// Undefined.
    /// </summary>
    public enum FieldListChangedType {
        Undefined,
        Major,
        FieldsChanged,
        Sorting,
        Calculation
    }

    // FieldListChangedDetail stands in FieldListChangedDetail.cs (with Moved).

    public class FieldListChangedArgs{
        public FieldListChangedType Type { get; set; }
        public FieldListChangedDetail Detail { get; set; }
        public int Index { get; set; }
        public CubeField Field { get; set; }
        /// <summary>
        /// The short form leaves Index at 0 and Field null.
        /// </summary>
        public FieldListChangedArgs(FieldListChangedType type, FieldListChangedDetail detail) : this(type, detail, 0, null) { }
        public FieldListChangedArgs(FieldListChangedType type, FieldListChangedDetail detail, int index, CubeField field) {
            Type = type;
            Detail = detail;
            Index = index;
            Field = field;
        }
    }
}
