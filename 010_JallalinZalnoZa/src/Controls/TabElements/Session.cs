/*
 * Wraps one DataManager and translates between its positions (Filters, Rows, Columns, Datas) and
 * the categories the active view uses. Split categories are turned into positions by
 * PositionFromCategory, and back again by categoryFromPosition. Measures get their category from
 * the measureCategories dictionary when it has an entry, and otherwise from their place in Datas.
 * Before any measure edit, pinCategories must run so that shifting indexes cannot reassign other
 * measures. DataManager's FieldInserted, FieldRemoved and FieldMoved events are turned into the
 * session's category-level events, and MoveField passes the old category to the move handler
 * through movingFrom.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Gui.FilterPanel;

namespace Jallalin.ZalnoZa.Controls.TabElements
{
    /// <summary>
    /// The data session behind one tab: its DataManager, its name, and which field categories the
    /// active view accepts. Split categories map one to one onto the DataManager's filters, rows
    /// and columns. Measures all live in DataManager.Datas; each keeps the category it was put
    /// in, and a measure without one takes the category of its position (see
    /// GetMeasureCategoryFromIndex).
    /// </summary>
    internal class Session
    {
        /// <summary>
        /// Used when no name is given; CustomName then stays false.
        /// </summary>
        private const string DefaultName = "Default tab";

        private string name;
        /// <summary>
        /// A new session accepts plain measures and the three pivot positions until the view sets
        /// other categories.
        /// </summary>
        private MeasureFieldCategories activeMeasureFieldCategories = MeasureFieldCategories.Values;
        private SplitFieldCategories activeSplitFieldCategories = SplitFieldCategories.Filters | SplitFieldCategories.Columns | SplitFieldCategories.Rows;

        /// <summary>Categories chosen for measures, by reference (CubeField.Equals matches clones by id).</summary>
        private readonly Dictionary<MeasureField, MeasureFieldCategories> measureCategories =
            new Dictionary<MeasureField, MeasureFieldCategories>(ReferenceComparer.Instance);

        /// <summary>Category a measure leaves while MoveField runs, for the MeasureFieldMoved event.</summary>
        private MeasureFieldCategories? movingFrom;

        internal event SessionCategoriesHandler SessionCategories;
        internal event SessionNameUpdatedHandler SessionNameUpdated;
        internal event SessionClosedHandler Closed;
        internal event MeasureFieldInsertedHandler MeasureFieldInserted;
        internal event MeasureFieldRemovedHandler MeasureFieldRemoved;
        internal event MeasureFieldMovedHandler MeasureFieldMoved;
        internal event SplitFieldInsertedHandler SplitFieldInserted;
        internal event SplitFieldRemovedHandler SplitFieldRemoved;

        /// <summary>
        /// Starts the session on a new, empty DataManager.
        /// </summary>
        internal Session() : this(new DataManager())
        {
        }

        internal Session(DataManager dataManager) : this(dataManager, null)
        {
        }

        /// <summary>
        /// A name read from a file is the user's own; an empty one (how files store a default
        /// name) leaves the session on the default name.
        /// </summary>
        internal Session(DataManager dataManager, string name)
        {
            // The DataManager is set before the handlers below are attached; Close detaches the
            // same three.
            DataManager = dataManager;
            if (string.IsNullOrEmpty(name))
            {
                this.name = DefaultName;
            }
            else
            {
                this.name = name;
                CustomName = true;
            }
            // These delegates keep this session reachable from the DataManager until Close removes
            // them.
            DataManager.FieldInserted += DataManager_FieldInserted;
            DataManager.FieldRemoved += DataManager_FieldRemoved;
            DataManager.FieldMoved += DataManager_FieldMoved;
        }

        internal DataManager DataManager { get; private set; }

        /// <summary>True once the user named the tab; TabPanel resets it when it numbers tabs.</summary>
        internal bool CustomName { get; set; }

        /// <summary>
        /// Flipped by each Transpose call and copied by Clone; nothing else sets it.
        /// </summary>
        internal bool Transposed { get; private set; }

        /// <summary>Setting the name marks it as the user's own and raises SessionNameUpdated.</summary>
        internal string Name
        {
            get { return name; }
            set
            {
                // Any assignment, even of the current name, marks it custom and raises the event.
                name = value;
                CustomName = true;
                SessionNameUpdated?.Invoke(this);
            }
        }

        internal MeasureFieldCategories ActiveMeasureFieldCategories { get { return activeMeasureFieldCategories; } }

        internal SplitFieldCategories ActiveSplitFieldCategories { get { return activeSplitFieldCategories; } }

        #region Categories

        /// <summary>
        /// The single flags set in value, in declaration order.
        /// </summary>
        internal static Collection<T> GetSelectedEnumValues<T>(T value) where T : struct
        {
            // Convert.ToInt64 reads the boxed enum's numeric value, so this works for any enum T.
            var selected = new Collection<T>();
            long bits = Convert.ToInt64(value);
            foreach (T flag in Enum.GetValues(typeof(T)))
            {
                long f = Convert.ToInt64(flag);
                // A zero member is skipped, and a member counts only when all its bits are set.
                // Example: Filters|Rows lists Filters and Rows but not Columns; a member made of
                // several bits is listed too when all its bits are present.
                if (f != 0 && (bits & f) == f)
                {
                    selected.Add(flag);
                }
            }
            return selected;
        }

        internal static string GetMeasureFieldCategoryName(MeasureFieldCategories category)
        {
            switch (category)
            {
                case MeasureFieldCategories.XAxis: return "X axis";
                case MeasureFieldCategories.YAxis: return "Y axis";
                case MeasureFieldCategories.Size: return "Size";
                case MeasureFieldCategories.MapSize: return "Map values";
                case MeasureFieldCategories.GantBase: return "Gantt base";
                case MeasureFieldCategories.GantSize: return "Gantt size";
                case MeasureFieldCategories.NotUsed: return "Not used";
                // Values itself and any value not matched above, including combined flags, are
                // named "Values".
                default: return "Values";
            }
        }

        internal static string GetSplitFieldCategoryName(SplitFieldCategories category)
        {
            switch (category)
            {
                case SplitFieldCategories.Series: return "Series";
                case SplitFieldCategories.ValueAxis: return "Value axis";
                case SplitFieldCategories.Point: return "Points";
                case SplitFieldCategories.PointSplit: return "Point split";
                case SplitFieldCategories.Rows: return "Rows";
                case SplitFieldCategories.Columns: return "Columns";
                case SplitFieldCategories.Size: return "Size";
                case SplitFieldCategories.GeographicLocation: return "Geographic location";
                // Filters and any unmatched or combined value fall here.
                default: return "Filters";
            }
        }

        /// <summary>
        /// Measures keep their categories where the new set still has them; the others fall back
        /// to their position.
        /// </summary>
        internal void SetMeasureFieldCategories(MeasureFieldCategories categories)
        {
            // An unchanged set changes nothing and raises no event.
            if (categories == activeMeasureFieldCategories)
            {
                return;
            }
            activeMeasureFieldCategories = categories;
            // Iterates a copy of the keys because removing from the dictionary while enumerating
            // it would throw.
            foreach (var mf in new List<MeasureField>(measureCategories.Keys))
            {
                // A measure whose chosen category left the set loses its entry, so
                // GetCategoryFromMeasureField falls back to its position.
                if ((measureCategories[mf] & categories) == 0)
                {
                    measureCategories.Remove(mf);
                }
            }
            // Raised only after the dictionary has been pruned, so handlers read categories that
            // are already consistent.
            SessionCategories?.Invoke(this);
        }

        internal void SetSplitFieldCategories(SplitFieldCategories categories)
        {
            if (categories == activeSplitFieldCategories)
            {
                return;
            }
            activeSplitFieldCategories = categories;
            SessionCategories?.Invoke(this);
        }

        /// <summary>
        /// Filters, the column side (Columns, Series, PointSplit, GeographicLocation) and the row
        /// side (Rows, ValueAxis, Point, Size).
        /// </summary>
        internal FieldPosition PositionFromCategory(SplitFieldCategories category)
        {
            switch (category)
            {
                case SplitFieldCategories.Filters:
                    return FieldPosition.Filters;
                case SplitFieldCategories.Columns:
                case SplitFieldCategories.Series:
                case SplitFieldCategories.PointSplit:
                case SplitFieldCategories.GeographicLocation:
                    return FieldPosition.Columns;
                // Any other value, including combined flags, ends on Rows.
                default:
                    return FieldPosition.Rows;
            }
        }

        /// <summary>The active split category placed on position, or none (0).</summary>
        private SplitFieldCategories categoryFromPosition(FieldPosition position)
        {
            // With several active categories on one position (say Columns and Series), the one
            // GetSelectedEnumValues lists first is reported.
            foreach (SplitFieldCategories category in GetSelectedEnumValues(activeSplitFieldCategories))
            {
                if (PositionFromCategory(category) == position)
                {
                    return category;
                }
            }
            // 0 means no active category uses this position; the event handlers then report
            // nothing.
            return 0;
        }

        /// <summary>
        /// The category of the measure at index in Datas: one active category takes every measure;
        /// with several, each takes one measure in declaration order and the last (NotUsed where
        /// active) takes the rest.
        /// </summary>
        internal MeasureFieldCategories GetMeasureCategoryFromIndex(int index)
        {
            Collection<MeasureFieldCategories> active = GetSelectedEnumValues(activeMeasureFieldCategories);
            if (active.Count == 0)
            {
                // An empty active set still gives every measure a category.
                return MeasureFieldCategories.Values;
            }
            // The index is clamped. Example: with active categories A, B, C, index 0 gives A, 1
            // gives B, and 2 or more gives C; −1, from a field not in Datas, gives A.
            return active[Math.Max(0, Math.Min(index, active.Count - 1))];
        }

        internal MeasureFieldCategories GetCategoryFromMeasureField(MeasureField field)
        {
            MeasureFieldCategories category;
            // The null check comes first because Dictionary.TryGetValue throws on a null key.
            if (field != null && measureCategories.TryGetValue(field, out category))
            {
                return category;
            }
            // The index counts all of Datas, not just the category, and is −1 when the field is
            // not held by reference.
            return GetMeasureCategoryFromIndex(indexOf(DataManager.Datas, field));
        }

        internal MeasureField[] GetMeasureFieldsByCategory(MeasureFieldCategories category)
        {
            var fields = new List<MeasureField>();
            // Each measure's category is computed one by one, so the result follows Datas order.
            foreach (CubeField field in DataManager.Datas)
            {
                if (field is MeasureField && GetCategoryFromMeasureField((MeasureField)field) == category)
                {
                    fields.Add((MeasureField)field);
                }
            }
            return fields.ToArray();
        }

        internal SplitItem[] GetSplitFieldsByCategory(SplitFieldCategories category)
        {
            var fields = new List<SplitItem>();
            // Every bit of category must be active; an inactive category yields an empty array
            // instead of the position's fields.
            if ((activeSplitFieldCategories & category) != category)
            {
                return fields.ToArray();
            }
            // Lists the whole position, so two active categories on one position (Columns and
            // Series) return the same fields.
            foreach (CubeField field in fieldList(PositionFromCategory(category)))
            {
                // Empty placeholder items are left out here and in every split event.
                if (field is SplitItem && !field.Empty)
                {
                    fields.Add((SplitItem)field);
                }
            }
            return fields.ToArray();
        }

        internal FilterPanelFieldLocation GetFieldPostitionFromSplitItem(SplitItem field)
        {
            if (field == null)
            {
                return FilterPanelFieldLocation.Undefined;
            }
            // Matched by reference in the order Filters, Rows, Columns; a clone of a field held
            // there gives Undefined.
            if (indexOf(DataManager.Filters, field) != -1)
            {
                return FilterPanelFieldLocation.Filters;
            }
            if (indexOf(DataManager.Rows, field) != -1)
            {
                return FilterPanelFieldLocation.Rows;
            }
            if (indexOf(DataManager.Cols, field) != -1)
            {
                return FilterPanelFieldLocation.Columns;
            }
            return FilterPanelFieldLocation.Undefined;
        }

        #endregion Categories

        #region Fields

        internal CubeField AddField(SplitItem field, SplitFieldCategories category)
        {
            // Split-field edits only translate the category into a position; DataManager does the
            // rest and raises the events handled below.
            return DataManager.AddField(PositionFromCategory(category), field);
        }

        internal CubeField InsertField(SplitItem field, SplitFieldCategories category, int index)
        {
            // The index is clamped to the number of non-empty fields in the category. Example:
            // index 10 with 3 fields becomes 3, and −2 becomes 0.
            return DataManager.InsertField(PositionFromCategory(category), Math.Max(0, Math.Min(index, GetSplitFieldsByCategory(category).Length)), field);
        }

        internal void RemoveField(SplitItem field, SplitFieldCategories category)
        {
            DataManager.RemoveField(PositionFromCategory(category), field);
        }

        internal void MoveField(SplitItem field, SplitFieldCategories from, SplitFieldCategories to, int index)
        {
            DataManager.MoveField(field, PositionFromCategory(from), PositionFromCategory(to), index);
        }

        internal void AddField(MeasureField field, MeasureFieldCategories category)
        {
            // Adding means inserting after the category's last measure.
            InsertField(field, category, GetMeasureFieldsByCategory(category).Length);
        }

        internal void InsertField(MeasureField field, MeasureFieldCategories category)
        {
            // Without an index this appends, like AddField.
            AddField(field, category);
        }

        /// <summary>
        /// index counts within the category; the measure goes in front of the category's
        /// index-th measure, or after its last one.
        /// </summary>
        internal void InsertField(MeasureField field, MeasureFieldCategories category, int index)
        {
            // Must run before Datas changes; see pinCategories.
            pinCategories();
            // Cloned here, as DataManager would, so the category is kept under the instance its insert event reports.
            if (!field.FromClone) field = (MeasureField)field.Clone();
            // Computed before the insert, while the category's measures still sit at their old
            // Datas slots.
            int datasIndex = datasIndexFor(field, category, index);
            // Recorded before the insert so that DataManager_FieldInserted already reports this
            // category.
            measureCategories[field] = category;
            CubeField inserted = DataManager.InsertField(FieldPosition.Datas, datasIndex, field);
            // When DataManager stores another instance than the one passed, the entry moves to it,
            // because the dictionary compares references.
            if (inserted is MeasureField && !ReferenceEquals(inserted, field))
            {
                measureCategories.Remove(field);
                measureCategories[(MeasureField)inserted] = category;
            }
        }

        internal void RemoveField(MeasureField field, MeasureFieldCategories category)
        {
            // Categories are pinned before the removal shifts the remaining measures' indexes.
            pinCategories();
            // The field list hands in the item it shows; Datas holds a clone of it.
            if (!DataManager.Datas.Any(f => ReferenceEquals(f, field)))
                field = DataManager.Datas.FirstOrDefault(f => f is MeasureField && f.Id == field.Id) as MeasureField ?? field;
            DataManager.RemoveField(FieldPosition.Datas, field);
            // Dictionary.Remove of a missing key just returns false, so this is harmless when the
            // remove handler has already dropped the entry.
            measureCategories.Remove(field);
        }

        internal void MoveField(MeasureField field, MeasureFieldCategories from, MeasureFieldCategories to, int index)
        {
            pinCategories();
            // The slot is computed within the target category before the field's own category
            // changes.
            int datasIndex = datasIndexFor(null, to, index);
            // Set before the move so that DataManager_FieldMoved reports the target as the new
            // category.
            measureCategories[field] = to;
            // Read only by DataManager_FieldMoved; the finally clears it even when the move
            // throws, so a later move does not report a stale origin.
            movingFrom = from;
            try
            {
                DataManager.MoveField(field, FieldPosition.Datas, FieldPosition.Datas, datasIndex);
            }
            finally
            {
                movingFrom = null;
            }
        }

        /// <summary>The new measure takes the old one's category and place.</summary>
        internal void ReplaceField(MeasureField oldField, MeasureField newField)
        {
            MeasureFieldCategories category = GetCategoryFromMeasureField(oldField);
            // −1 when oldField is not held by reference; it is then clamped to the front of the
            // category.
            int index = Array.FindIndex(GetMeasureFieldsByCategory(category), f => ReferenceEquals(f, oldField));
            RemoveField(oldField, category);
            InsertField(newField, category, Math.Max(index, 0));
        }

        /// <summary>Swaps the row and column fields, keeping their order.</summary>
        internal void Transpose()
        {
            // The previous state is restored afterwards, so a caller that had already suspended
            // keeps control of refreshing.
            bool suspended = DataManager.Suspended;
            DataManager.Suspended = true;
            // Both lists are copied before any move, so rows moved into Columns are not moved back
            // by the second loop.
            var rows = nonEmpty(DataManager.Rows);
            var cols = nonEmpty(DataManager.Cols);
            foreach (CubeField field in rows)
            {
                DataManager.MoveField(field, FieldPosition.Rows, FieldPosition.Columns, -1);
            }
            foreach (CubeField field in cols)
            {
                DataManager.MoveField(field, FieldPosition.Columns, FieldPosition.Rows, -1);
            }
            Transposed = !Transposed;
            DataManager.Suspended = suspended;
            // A single refresh runs after all moves, and only when DataManager was not suspended
            // before.
            if (!suspended)
            {
                DataManager.RefreshData();
            }
        }

        #endregion Fields

        /// <summary>A session over a full copy of the data, with the same name and categories.</summary>
        internal Session Clone()
        {
            // The copy gets its own DataManager; the constructor subscribes the clone to it.
            var clone = new Session(DataManager.Clone());
            clone.name = name;
            clone.CustomName = CustomName;
            clone.Transposed = Transposed;
            clone.activeMeasureFieldCategories = activeMeasureFieldCategories;
            clone.activeSplitFieldCategories = activeSplitFieldCategories;
            // Categories are copied by matching index, up to the shorter Datas. Each measure's
            // current category, explicit or positional, is pinned on the clone.
            for (int i = 0; i < DataManager.Datas.Count && i < clone.DataManager.Datas.Count; i++)
            {
                if (DataManager.Datas[i] is MeasureField && clone.DataManager.Datas[i] is MeasureField)
                {
                    clone.measureCategories[(MeasureField)clone.DataManager.Datas[i]] = GetCategoryFromMeasureField((MeasureField)DataManager.Datas[i]);
                }
            }
            return clone;
        }

        internal void Close()
        {
            // Detaching first means this session no longer receives DataManager events from here
            // on.
            DataManager.FieldInserted -= DataManager_FieldInserted;
            DataManager.FieldRemoved -= DataManager_FieldRemoved;
            DataManager.FieldMoved -= DataManager_FieldMoved;
            DataManager.Close();
            Closed?.Invoke(this);
        }

        #region DataManager events

        private void DataManager_FieldInserted(DataManager source, FieldPosition fieldPosition, int index, CubeField field)
        {
            if (fieldPosition == FieldPosition.Datas)
            {
                var mf = field as MeasureField;
                if (mf == null) return;
                MeasureFieldCategories category = GetCategoryFromMeasureField(mf);
                // The index is the measure's place within its category, or −1 when it is not found
                // by reference.
                MeasureFieldInserted?.Invoke(this, mf, category, Array.FindIndex(GetMeasureFieldsByCategory(category), f => ReferenceEquals(f, mf)));
            }
            else
            {
                var si = field as SplitItem;
                SplitFieldCategories category = categoryFromPosition(fieldPosition);
                // Empty items, and positions with no active category, are not reported.
                if (si == null || si.Empty || category == 0) return;
                SplitFieldInserted?.Invoke(this, si, category, index);
            }
        }

        private void DataManager_FieldRemoved(DataManager source, FieldPosition fieldPosition, CubeField field)
        {
            if (fieldPosition == FieldPosition.Datas)
            {
                var mf = field as MeasureField;
                if (mf == null) return;
                MeasureFieldCategories category;
                if (!measureCategories.TryGetValue(mf, out category))
                {
                    // The measure has already left Datas, so its position is unknown; without an
                    // entry it reports the category of index 0.
                    category = GetMeasureCategoryFromIndex(0);
                }
                measureCategories.Remove(mf);
                MeasureFieldRemoved?.Invoke(this, mf, category);
            }
            else
            {
                var si = field as SplitItem;
                SplitFieldCategories category = categoryFromPosition(fieldPosition);
                if (si == null || si.Empty || category == 0) return;
                SplitFieldRemoved?.Invoke(this, si, category);
            }
        }

        /// <summary>A split field moved between positions is reported as removed and inserted.</summary>
        private void DataManager_FieldMoved(DataManager source, CubeField field, FieldPosition from, FieldPosition to, int index)
        {
            if (field is MeasureField)
            {
                var mf = (MeasureField)field;
                MeasureFieldCategories category = GetCategoryFromMeasureField(mf);
                // Outside MoveField, movingFrom is null, so from and to are both the measure's
                // current category.
                MeasureFieldMoved?.Invoke(this, mf, movingFrom ?? category, category, index);
            }
            else if (field is SplitItem)
            {
                SplitFieldCategories fromCategory = categoryFromPosition(from);
                SplitFieldCategories toCategory = categoryFromPosition(to);
                // Each side is reported only when an active category uses it. Transpose's moves
                // therefore arrive as remove-and-insert pairs.
                if (fromCategory != 0) SplitFieldRemoved?.Invoke(this, (SplitItem)field, fromCategory);
                if (toCategory != 0) SplitFieldInserted?.Invoke(this, (SplitItem)field, toCategory, index);
            }
        }

        #endregion DataManager events

        #region Helpers

        /// <summary>
        /// Fixes every measure's current category before Datas changes, so positions shifting
        /// under the change do not move other measures to another category.
        /// </summary>
        private void pinCategories()
        {
            // Example: with categories A and B active and Datas [m0, m1] unpinned, m0 is A and m1
            // is B. Inserting m2 at index 0 without pinning would make m0 and m1 both B.
            foreach (CubeField field in DataManager.Datas)
            {
                if (field is MeasureField)
                {
                    measureCategories[(MeasureField)field] = GetCategoryFromMeasureField((MeasureField)field);
                }
            }
        }

        /// <summary>The Datas slot in front of the category's index-th measure (skipping moving), or after its last.</summary>
        private int datasIndexFor(MeasureField moving, MeasureFieldCategories category, int index)
        {
            var inCategory = new List<MeasureField>(GetMeasureFieldsByCategory(category));
            inCategory.RemoveAll(f => ReferenceEquals(f, moving));
            // An empty category places the measure at the end of Datas.
            if (inCategory.Count == 0)
            {
                return DataManager.Datas.Count;
            }
            if (index >= 0 && index < inCategory.Count)
            {
                // Example: if the category's measures sit at Datas 1 and 4, index 0 gives 1, index
                // 1 gives 4, and index 2 or −1 gives 5.
                return indexOf(DataManager.Datas, inCategory[index]);
            }
            return indexOf(DataManager.Datas, inCategory[inCategory.Count - 1]) + 1;
        }

        private FieldList fieldList(FieldPosition position)
        {
            switch (position)
            {
                case FieldPosition.Filters: return DataManager.Filters;
                case FieldPosition.Columns: return DataManager.Cols;
                // Rows also serves Datas and any other position.
                default: return DataManager.Rows;
            }
        }

        /// <summary>
        /// Searches by reference, so a clone of a field in the list is not found.
        /// </summary>
        private static int indexOf(FieldList list, CubeField field)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (ReferenceEquals(list[i], field))
                {
                    return i;
                }
            }
            return -1;
        }

        private static List<CubeField> nonEmpty(FieldList list)
        {
            var fields = new List<CubeField>();
            foreach (CubeField field in list)
            {
                if (!field.Empty)
                {
                    fields.Add(field);
                }
            }
            return fields;
        }

        /// <summary>
        /// Keys the category dictionary by instance. RuntimeHelpers.GetHashCode ignores any
        /// GetHashCode override, matching ReferenceEquals.
        /// </summary>
        private sealed class ReferenceComparer : IEqualityComparer<MeasureField>
        {
            internal static readonly ReferenceComparer Instance = new ReferenceComparer();

            public bool Equals(MeasureField x, MeasureField y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(MeasureField obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }
        }

        #endregion Helpers
    }
}
