/*
 * Saves and loads analysis tabs, and projects made of several tabs, as binary files. Each tab is
 * written as a hand-built byte buffer for its row, column, measure and filter fields (GetTabBuffer
 * with WriteSplitField and WriteMeasureField). Length-prefixed BinaryFormatter blobs for the chart
 * and map configurations follow, then a block of changed series settings. Loading runs the same
 * path backwards: OpenFile dispatches by extension to OpenTab or OpenProject, which check the
 * version byte and cube id; ReadTabFromStream rebuilds the configurations and ReadTabFromBuffer
 * rebuilds a DataManager against the current cube structure, honouring version gates back to 100.
 * Items the cube lacks are reported as ItemDescriptor entries instead of failing the load, and
 * fields outside the user's field licences are removed afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jallalin.ZalnoZa.DataView.ChartTypes;
using Jallalin.ZalnoZa.DataView.ChartEssentials;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Gui.TabElements;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Jallalin.ZalnoZa.Controls.TabElements;
using Jallalin.ZalnoZa.Exceptions;
using WelleLia.CubeBrowser.Data.Configuration;
using Jallalin.MeldeRo.Package;
using Jallalin.ZalnoZa.DataView.Helpers;

using Jallalin.ZalnoZa.Properties;
using System.Windows.Forms;
using WelleLia.CubeBrowser.Data;
using Jallalin.ZalnoZa.Package;

namespace Jallalin.ZalnoZa.IO
{

    /// <summary>
    /// Every read routine must consume exactly the bytes its matching writer produced, in the same
    /// order; the buffer has no per-field tags beyond a few marker bytes, so one missed value
    /// shifts every later field.
    /// </summary>
    internal class FileHandler
    {
        /// <summary>
        /// Written first in each saved tab and in each project entry. OpenTab accepts 104 through
        /// 121 and OpenProject only peeks for bytes 100 through 121, so raising this value also
        /// needs those literal bounds raised and a matching version gate added in the readers.
        /// </summary>
        private const byte VERSION = 121;        

        /// <summary>
        /// Layout: marker 150, field id, optional 151 plus conversion name, clone GUID as text,
        /// then the calculation settings. ReadMeasureField reads them back in this exact order and
        /// gates each group on the file version, so a new setting must be appended at the end under
        /// a new version.
        /// </summary>
        private static void WriteMeasureField(ByteWriter bw, MeasureField s)
        {
            // ReadTabFromBuffer takes 150 as the start of a plain measure; calculated-measure
            // payloads also begin with it, and their reader discards it before calling
            // ReadMeasureField.
            bw.WriteByte(150);
            bw.WriteUInt(s.Id);

            #region Units

            // The 151 block is optional because the reader peeks for 151 before reading a
            // conversion name; a measure without units or without an active conversion simply
            // omits it.
            if (s.HasUnits && s.ActiveConversion != null)
            {
                bw.WriteByte(151);
                bw.WriteString(s.ActiveConversion.Name);
            }

            #endregion

            bw.WriteString(s.CloneID.ToString());
            // Stored as one byte; files from before version 113 held a bool here, which the reader
            // still converts.
            bw.WriteByte((byte)s.Calculations.HandleBlanksMode);

            bw.WriteInt((int)s.Calculations.CalculationType);
            bw.WriteInt((int)s.Calculations.NormalChartType);
            bw.WriteInt(s.Calculations.NormalChartTypePointIndex);
            bw.WriteInt(s.Calculations.SlidingAverageCount);
            bw.WriteBool(s.Calculations.SplitMultilevelExtraChartTypes);
            bw.WriteBool(s.Calculations.UseSlidingAverage);
            bw.WriteInt((int)s.Calculations.CompositionMode);
            bw.WriteBool(s.Calculations.RemoveLeadingTrailingBlanks);
            bw.WriteBool(s.Calculations.ResetOnBlanks);
            bw.WriteBool(s.Calculations.MultilevelMode);
            bw.WriteBool(s.Calculations.BlankAsZero);
            bw.WriteBool(s.Calculations.DisplayAsLogarithms);
            // Narrowed to a 32-bit float, so the base comes back with float precision.
            bw.WriteFloat((float)s.Calculations.LogBase);
            bw.WriteInt((int)s.Calculations.SlidingAverageType);
            bw.WriteInt((int)s.Calculations.EdgePointsType);
        }

        /// <summary>
        /// Writes marker 160, a subtype byte, an int length and the subtype's own bytes. The length
        /// prefix lets the reader slice the payload into its own ByteReader, so reading one payload
        /// cannot run into the next record.
        /// </summary>
        private static void WriteCalculatedMeasureFieldLocal(ByteWriter bw, CalculatedMeasureField cmf)
        {
            bw.WriteByte(160);

            // The payload is built in a separate writer because its length has to be known before
            // it is written.
            ByteWriter innerBw = new ByteWriter();
            byte id = 0;

            if (cmf is CustomCalculatedMeasureField)
            {
                var customCalculatedMeasureField = cmf as CustomCalculatedMeasureField;

                // Custom measures are stored as their own serialized bytes with an inner length,
                // not through WriteMeasureField.
                id = 164;

                byte[] data = customCalculatedMeasureField.GetBytes();
                innerBw.WriteInt(data.Length);
                innerBw.WriteBytes(data);
            }
            else if (cmf is InterpolatedMeasureField)
            {
                id = 161;
                // This inner record starts with marker 150, which the reader drops with a single
                // ReadByte before parsing the measure.
                WriteMeasureField(innerBw, cmf);
                innerBw.WriteFloat(((InterpolatedMeasureField)cmf).InterpolationFactor);
            }
            else if (cmf is EpvMeasureField)
            {
                id = 162;
                WriteMeasureField(innerBw, cmf);
                // Converted to float here and back to decimal on load, so the rate round-trips
                // with float precision only.
                innerBw.WriteFloat((float)((EpvMeasureField)cmf).DiscountRate);

                // Marker 165 flags an interpolated first input measure and is followed by its
                // factor; the reader peeks for 165 right after the discount rate.
                if (((EpvMeasureField)cmf).Measures[0] is InterpolatedMeasureField)
                {
                    innerBw.WriteByte(165);
                    innerBw.WriteFloat(((InterpolatedMeasureField)((EpvMeasureField)cmf).Measures[0]).InterpolationFactor);
                }
            }
            else if (cmf is PrBblMeasureField)
            {
                id = 163;
                WriteMeasureField(innerBw, cmf);
                innerBw.WriteFloat(((PrBblMeasureField)cmf).Threshold);
            }

            // An id of 0 means none of the subtypes above matched; then no subtype byte, length or
            // payload follows the 160 marker.
            if (id != 0)
            {
                byte[] d = innerBw.GetBytes();
                bw.WriteByte(id);
                bw.WriteInt(d.Length);
                bw.WriteBytes(d);
            }
        }

        /// <summary>
        /// Writes one row, column or filter field: marker 150 and the id, then (except for the
        /// measure split field) sorting and value-filter settings, member inclusion, manual order
        /// and collapse mode. Measures used by value sorting and filtering are stored as indexes
        /// into manager.Datas, which the reader resolves after all measures are read.
        /// </summary>
        private static void WriteSplitField(ByteWriter bw, DataManager manager, SplitItem s)
        {
            // Fields without a positive id are skipped, except the measure split field; the reader
            // maps id 0 to the manager's data split field.
            if (s.Id <= 0 && !(s is MeasureInterfaceSplitField)) return;

            bw.WriteByte(150);
            bw.WriteUInt(s.Id);

            // The measure split field carries no sorting block, matching the reader, which reads
            // that block only when itemId > 0.
            if (!(s is MeasureInterfaceSplitField))
            {
                bw.WriteInt((int)s.Sorting.Type);
                // Only the two value-based sorts store a measure index, value type and percentile
                // factor, and the reader reads these three only for the same two types.
                if (s.Sorting.Type == SortingType.AscendingValue || s.Sorting.Type == SortingType.DescendingValue)
                {
                    // The measure is found by reference; when none matches, index 0 is written.
                    int index = 0;
                    for (int i = 0; i < manager.Datas.Count; i++)
                    {
                        if (manager.Datas[i] == s.Sorting.ValueSortData)
                        {
                            index = i;
                            break;
                        }
                    }
                    bw.WriteInt(index);
                    bw.WriteInt((int)s.Sorting.ValueType);
                    bw.WriteFloat(s.Sorting.PercentileFactor);
                }

                bw.WriteInt((int)s.Sorting.ValueFilterType);
                // Top filters store a measure index and a count; Range filters store an index and
                // both optional bounds.
                if (s.Sorting.ValueFilterType == ValueFilterType.Top)
                {
                    int index = 0;
                    for (int i = 0; i < manager.Datas.Count; i++)
                    {
                        if (manager.Datas[i] == s.Sorting.ValueFilterData)
                        {
                            index = i;
                            break;
                        }
                    }
                    bw.WriteInt(index);
                    bw.WriteInt(s.Sorting.Count);
                }
                else if (s.Sorting.ValueFilterType == ValueFilterType.Range)
                {
                    // Here the measure is matched by Id rather than by reference.
                    for (int i = 0; i < manager.Datas.Count; i++)
                    {
                        if (manager.Datas[i].Id == s.Sorting.ValueFilterData.Id)
                        {
                            bw.WriteInt(i);
                            break;
                        }
                    }
                    bw.WriteBool(s.Sorting.UseRangeMin);
                    bw.WriteFloat(s.Sorting.RangeMin);
                    bw.WriteBool(s.Sorting.UseRangeMax);
                    bw.WriteFloat(s.Sorting.RangeMax);
                }
            }

            // Membership is written only when some member is excluded, as whichever list is
            // shorter. Example: 10 members with 3 included gives 3 < 5, so three 155 include
            // records; with 7 included, 7 < 5 fails and three 156 exclude records are written.
            // With all included nothing is written and the reader keeps the clone's members as
            // they were.
            if (s.IncludedMembersCount != s.Members.Count)
            {
                if (s.IncludedMembersCount < s.Members.Count / 2)
                {
                    foreach (MemberField m in s.IncludedMembers)
                    {
                        bw.WriteByte(155);
                        bw.WriteUInt(m.Id);
                    }
                }
                else
                {
                    foreach (MemberField m in s.ExcludedMembers)
                    {
                        bw.WriteByte(156);
                        bw.WriteUInt(m.Id);
                    }
                }
            }

            if (s.Sorting.Type == SortingType.Manual)
            {
                foreach (MemberField m in s.Members)
                {
                    bw.WriteByte(157);
                    // Members standing for custom calculated measures are written with id 0; the
                    // reader reads their sort value but does not apply it.
                    if ((m is MemberMeasureFieldProxy) && (m as MemberMeasureFieldProxy).MeasureField is CustomCalculatedMeasureField)
                        bw.WriteUInt(0);
                    else
                        bw.WriteUInt(m.Id);

                    // The value only needs to keep the order, since the reader renumbers members
                    // 0..n-1 after sorting by it.
                    bw.WriteFloat((float)m.ManualSort.Value);
                }
            }
            // Always written; the reader takes the mode from version 111 and the factor from
            // version 115.
            bw.WriteInt((int)s.CollapseMode);
            bw.WriteFloat(s.CollapseModePercentileFactor);
        }

        /// <summary>
        /// Builds the tab's field layout buffer: header 100 with a long size slot, three total
        /// flags, then sections 101 rows, 102 columns, 103 measures and 104 filters, each a run of
        /// field records. A section appears only when its list has content, and the reader keeps
        /// reading section bytes until the buffer ends.
        /// </summary>
        private static byte[] GetTabBuffer(TabBase tab)
        {
            DataManager manager = tab.Manager;
            ByteWriter bw = new ByteWriter();

            bw.WriteByte(100); //Begin config
            // Written as 0 and skipped on read.
            bw.WriteLong(0); //Config data size

            // The reader reads the two following bytes only when this first flag is non-zero, so
            // the three must stay together.
            bw.WriteByte(1); //ShowTotalRow
            bw.WriteByte(0); //ShowTotalRowSummary
            bw.WriteByte(0); //Total Header

            // A row list whose first entry is Empty counts as having no rows and gets no section.
            if (manager.Rows.Count > 0 && !manager.Rows[0].Empty)
            {
                bw.WriteByte(101);
                foreach (SplitItem s in manager.Rows) WriteSplitField(bw, manager, s);
            }

            if (manager.Cols.Count > 0 && !manager.Cols[0].Empty)
            {
                bw.WriteByte(102);
                foreach (SplitItem s in manager.Cols) WriteSplitField(bw, manager, s);
            }

            // The order here defines the indexes WriteSplitField stores for value sorts and
            // filters; the reader rebuilds the same order in savedDatas.
            if (manager.Datas.Count > 0)
            {
                bw.WriteByte(103);
                foreach (MeasureField s in manager.Datas)
                {
                    if (s is CalculatedMeasureField)
                    {
                        WriteCalculatedMeasureFieldLocal(bw, s as CalculatedMeasureField);
                    }
                    else
                    {
                        WriteMeasureField(bw, s);
                    }
                }
            }
            if (manager.Filters.Count > 0)
            {
                bw.WriteByte(104);
                foreach (SplitItem s in manager.Filters) WriteSplitField(bw, manager, s);
            }

            return bw.GetBytes();
        }

        /// <summary>
        /// Orders members by ManualSort.Value ascending for List.Sort; nulls go after all non-null
        /// members and identical references compare equal. Example: values 3, 1, 2 sort to 1, 2, 3.
        /// </summary>
        private static int CompareMemberManualSort(MemberField x, MemberField y)
        {
            if (x == y) return 0;
            if (x == null) return 1;
            if (y == null) return -1;
            else
            {
                if (x.ManualSort.Value == y.ManualSort.Value)
                {
                    return 0;
                }
                else if (x.ManualSort.Value < y.ManualSort.Value)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
        }

        /// <summary>
        /// Reads a measure record after its 150 marker: id, optional 151 unit, then each settings
        /// group only if fileVersion reaches the version that added it. When the cube structure
        /// lacks the id, every value is still read so the stream stays aligned, a "ValueItem"
        /// descriptor is recorded, and null is returned.
        /// </summary>
        private static MeasureField ReadMeasureField(ByteReader br, DataManager manager, byte fileVersion, bool addField, List<ItemDescriptor> tabErrorWrapper)
        {
            uint measureFieldItemId = br.ReadUInt();
            // The structure's field is cloned, so the settings applied below change only this
            // tab's copy.
            MeasureField mf = Jallalin.ZalnoZa.Datastructure.CubeStructure.Structure.GetField(measureFieldItemId) as MeasureField;

            if (mf == null)
            {
                tabErrorWrapper.Add(new ItemDescriptor { ItemId = measureFieldItemId, ItemType = "ValueItem" });
            }
            else
            {
                mf = (MeasureField)mf.Clone();
                // The clone joins the manager's measures before its settings are applied from the
                // remaining bytes.
                if (addField) manager.AddField(FieldPosition.Datas, mf);
            }

            if (br.PeekByte() == 151) //unit
            {
                br.ReadByte();
                string convName = br.ReadString();
                // The active conversion is matched by the stored name.
                if (mf != null) mf.ActiveConversion = mf.GetConversionByName(convName);
            }

            if (fileVersion >= 105)
            {
                string cloneID = br.ReadString();
                // Parsed with the Guid constructor from the text WriteMeasureField stored.
                if (mf != null) mf.CloneID = new Guid(cloneID);
            }

            if (fileVersion >= 108)
            {
                // Files from 108 to 112 hold a bool here: true becomes Zero, false becomes
                // Default.
                if (fileVersion < 113)
                {
                    //Support for old settings
                    //Method for calculating blanks in measuree is changed(In old format it was a boolean value)
                    bool showBlankAsZero = br.ReadBool();
                    if (mf != null) mf.Calculations.HandleBlanksMode = (showBlankAsZero ? HandleBlanksModeType.Zero : HandleBlanksModeType.Default);
                }
                else
                {
                    HandleBlanksModeType handleBlanksModeType = (HandleBlanksModeType)br.ReadByte();
                    if (mf != null) mf.Calculations.HandleBlanksMode = handleBlanksModeType;
                }

                MeasureFieldCalculationType calcType = (MeasureFieldCalculationType)br.ReadInt();
                if (mf != null) mf.Calculations.CalculationType = calcType;

                MeasureFieldNormalizeType norType = (MeasureFieldNormalizeType)br.ReadInt();
                if (mf != null) mf.Calculations.NormalChartType = norType;

                // The first int is the point index for the normal chart type; the same local then
                // receives the sliding average count.
                int slidingPointCount = br.ReadInt();
                if (mf != null) mf.Calculations.NormalChartTypePointIndex = slidingPointCount;

                slidingPointCount = br.ReadInt();
                if (mf != null) mf.Calculations.SlidingAverageCount = slidingPointCount;

                bool splitsPeriods = br.ReadBool();
                if (mf != null) mf.Calculations.SplitMultilevelExtraChartTypes = splitsPeriods;

                bool slidingAverage = br.ReadBool();
                if (mf != null) mf.Calculations.UseSlidingAverage = slidingAverage;
            }

            if (fileVersion >= 109)
            {
                ItemCompositionMode compMode = (ItemCompositionMode)br.ReadInt();
                if (mf != null) mf.Calculations.CompositionMode = compMode;
            }

            if (fileVersion >= 112)
            {
                bool removeLeadingTrailingBlanks = br.ReadBool();
                if (mf != null) mf.Calculations.RemoveLeadingTrailingBlanks = removeLeadingTrailingBlanks;

                // The same local is reused; this second bool is ResetOnBlanks.
                removeLeadingTrailingBlanks = br.ReadBool();
                if (mf != null) mf.Calculations.ResetOnBlanks = removeLeadingTrailingBlanks;
            }

            if (fileVersion >= 117)
            {
                bool multilevelMode = br.ReadBool();
                if (mf != null) mf.Calculations.MultilevelMode = multilevelMode;
            }

            if (fileVersion >= 118)
            {
                bool blanksAsZero = br.ReadBool();
                if (mf != null) mf.Calculations.BlankAsZero = blanksAsZero;
            }

            if (fileVersion >= 119)
            {
                bool displayAsLogarithm = br.ReadBool();
                if (mf != null) mf.Calculations.DisplayAsLogarithms = displayAsLogarithm;
            }

            if (fileVersion >= 120)
            {
                float logBase = br.ReadFloat();
                if (mf != null) mf.Calculations.LogBase = logBase;
            }

            // Version 121 added two ints, each cast to its enum.
            if (fileVersion >= 121)
            {
                int extraTypes = br.ReadInt();
                if (mf != null) mf.Calculations.SlidingAverageType = (SlidingAverageType)extraTypes;

                extraTypes = br.ReadInt();
                if (mf != null) mf.Calculations.EdgePointsType = (SlidingAverageEdgePointsType)extraTypes;
            }

            return mf;
        }

        /// <summary>
        /// Rebuilds a DataManager from a GetTabBuffer payload. Split fields are cloned from the
        /// cube structure and added as their section is read; measures are collected in savedDatas
        /// in file order, nulls included for unknown ids. Value-sort and value-filter references
        /// are resolved by index only after the whole buffer is read, because filters come after
        /// measures in the buffer. Missing fields and members become descriptors; with licensing
        /// on, unlicensed fields are removed at the end.
        /// </summary>
        private static DataManager ReadTabFromBuffer(byte[] input, FieldList rows, byte fileVersion, List<ItemDescriptor> tabErrorWrapper)
        {
            // rows is handed to the manager; the open routines pass the master tab's rows for
            // slave tabs and null otherwise.
            DataManager manager = new DataManager(false, null, null, null, rows);
            ByteReader br = new ByteReader(input);

            SortedList<uint, FieldLicenseUnit> fieldLicences = UserLicense.Instance.FieldLicenses;
            bool useLicense = UserLicense.Instance.ActiveCube.LicenseEnabled;
            // Each split field maps to the savedDatas index of the measure it sorts or filters by.
            Dictionary<SplitItem, int> valueSortMeasures = new Dictionary<SplitItem, int>();
            Dictionary<SplitItem, int> valueFilterMeasures = new Dictionary<SplitItem, int>();
            List<MeasureField> savedDatas = new List<MeasureField>();

            // The prior Suspended state is kept and restored once all fields and settings are
            // loaded.
            bool refresh = manager.Suspended;
            manager.Suspended = true;

            // Each list is emptied from its end so removals don't shift entries still to be
            // visited.
            for (int i = manager.Filters.Count - 1; i >= 0; i--) manager.RemoveField(FieldPosition.Filters, manager.Filters[i]);
            for (int i = manager.Rows.Count - 1; i >= 0; i--) manager.RemoveField(FieldPosition.Rows, manager.Rows[i]);
            for (int i = manager.Cols.Count - 1; i >= 0; i--) manager.RemoveField(FieldPosition.Columns, manager.Cols[i]);
            for (int i = manager.Datas.Count - 1; i >= 0; i--) manager.RemoveField(FieldPosition.Datas, manager.Datas[i]);

            br.ReadByte(); //100
            br.ReadLong(); //data length
            // Mirrors GetTabBuffer's three flag bytes: the other two are present only when this
            // first one is non-zero.
            byte showTotalRow = br.ReadByte();
            if (showTotalRow > 0)
            {
                br.ReadByte(); // showTotalRowSummary
                br.ReadByte(); // showTotalHeader
            }



            while (br.CanRead)
            {
                byte fieldType = br.ReadByte();
                // Rows, columns and filters share one record format; only the target position
                // differs.
                if (fieldType == 101 || fieldType == 102 || fieldType == 104) //rows, columns or filters
                {
                    while (br.PeekByte() == 150)
                    {
                        br.ReadByte(); //150 (Field marker)
                        uint itemId = br.ReadUInt();

                        SplitItem s = null;

                        // Id 0 stands for the manager's own data split field, not a cube field.
                        if (itemId == 0)
                        {
                            s = manager.DataSplitField;
                        }
                        else
                        {
                            // Cloned so that inclusion and sorting changes affect only this tab.
                            s = (SplitItem)Jallalin.ZalnoZa.Datastructure.CubeStructure.Structure.GetField(itemId);

                            if (s == null)
                            {
                                tabErrorWrapper.Add(new ItemDescriptor { ItemId = itemId, ItemType = "SplitItem" });
                            }

                            if (s != null) s = (SplitItem)s.Clone();
                        }

                        // Even with s null, the rest of the record is still read below so the
                        // stream stays aligned.
                        if (s != null)
                        {
                            if (fieldType == 101) manager.AddField(FieldPosition.Rows, s, true);
                            else if (fieldType == 102) manager.AddField(FieldPosition.Columns, s, true);
                            else if (fieldType == 104) manager.AddField(FieldPosition.Filters, s, true);
                        }

                        // Stays Default when no sorting block is read, so for the data split field
                        // the manual-order step below depends on itemId == 0 alone.
                        SortingType st = SortingType.Default;
                        // Sorting data exists only from version 103 on and never for the data
                        // split field.
                        if (fileVersion > 102 && itemId > 0)
                        {
                            st = (SortingType)br.ReadInt();
                            if (s != null) s.Sorting.Type = st;

                            if (st == SortingType.AscendingValue || st == SortingType.DescendingValue)
                            {
                                int measureIndex = br.ReadInt();
                                // The value type was added after version 113 and the percentile
                                // factor after 115.
                                if (fileVersion > 113)
                                {
                                    var valueType = (SortingValueType)br.ReadInt();
                                    if (s != null) s.Sorting.ValueType = valueType;
                                    if (fileVersion > 115)
                                    {
                                        float percentileFactor = br.ReadFloat();
                                        if (s != null) s.Sorting.PercentileFactor = percentileFactor;
                                    }
                                }
                                // Turned into a measure reference after the loop, once savedDatas
                                // is complete.
                                if (s != null) valueSortMeasures.Add(s, measureIndex);
                            }


                            // filter mode
                            var valueFilterType = (ValueFilterType)br.ReadInt();
                            if (s != null) s.Sorting.ValueFilterType = valueFilterType;
                            if (valueFilterType == ValueFilterType.Top)
                            {
                                int measureIndex = br.ReadInt();
                                int count = br.ReadInt();
                                if (s != null)
                                {
                                    valueFilterMeasures.Add(s, measureIndex);
                                    s.Sorting.Count = count;
                                }
                            }
                            else if (valueFilterType == ValueFilterType.Range)
                            {
                                int measureIndex = br.ReadInt();
                                bool useRangeMin = br.ReadBool();
                                float rangeMin = br.ReadFloat();
                                bool useRangeMax = br.ReadBool();
                                float rangeMax = br.ReadFloat();
                                if (s != null)
                                {
                                    valueFilterMeasures.Add(s, measureIndex);
                                    s.Sorting.UseRangeMin = useRangeMin;
                                    s.Sorting.RangeMin = rangeMin;
                                    s.Sorting.UseRangeMax = useRangeMax;
                                    s.Sorting.RangeMax = rangeMax;
                                }
                            }
                        }

                        // A run of 155 records means only the listed members are included, so all
                        // members are excluded first. With a 156 run instead, the listed members
                        // are excluded from the clone's starting state.
                        if (s != null && br.PeekByte() == 155) s.ExcludeAll();
                        while (br.PeekByte() == 155)
                        {
                            br.ReadByte(); //155 (IncludeMemberMarker)
                            uint memberId = br.ReadUInt();

                            if (s != null)
                            {
                                try
                                {
                                    // A member the cube lacks raises MemberNotPresentException; it
                                    // is reported as a "MemberItem" under its field's name and
                                    // loading goes on.
                                    s.IncludeMember(new MemberField(memberId));
                                }
                                catch (MemberNotPresentException)
                                {
                                    ItemDescriptor exceptionDescriptor = new ItemDescriptor
                                    {
                                        ItemId = memberId,
                                        ItemType = "MemberItem",
                                        ParentItemName = s == null ? string.Empty : s.Name
                                    };

                                    tabErrorWrapper.Add(exceptionDescriptor);
                                }
                            }
                            else
                            {
                                // When the field itself is missing, each member record is reported
                                // as that field's "SplitItem" instead.
                                ItemDescriptor exceptionDescriptor = new ItemDescriptor
                                {
                                    ItemId = itemId,
                                    ItemType = "SplitItem",
                                    ParentItemName = s == null ? string.Empty : s.Name
                                };

                                tabErrorWrapper.Add(exceptionDescriptor);
                            }
                        }

                        while (br.PeekByte() == 156)
                        {
                            br.ReadByte(); //156 (ExcldueMemberMarker)
                            uint memberId = br.ReadUInt();

                            if (s != null)
                            {
                                try
                                {
                                    s.ExcludeMember(new MemberField(memberId));
                                }
                                catch (MemberNotPresentException)
                                {
                                    ItemDescriptor exceptionDescriptor = new ItemDescriptor
                                    {
                                        ItemId = memberId,
                                        ItemType = "MemberItem",
                                        ParentItemName = s == null ? string.Empty : s.Name
                                    };

                                    tabErrorWrapper.Add(exceptionDescriptor);
                                }
                            }
                            else
                            {
                                ItemDescriptor exceptionDescriptor = new ItemDescriptor
                                {
                                    ItemId = itemId,
                                    ItemType = "SplitItem"
                                };

                                tabErrorWrapper.Add(exceptionDescriptor);
                            }
                        }

                        if (fileVersion > 102)
                        {
                            // Manual order records follow when the sort is Manual; the data split
                            // field may carry them as well.
                            if (st == SortingType.Manual || itemId == 0)
                            {
                                while (br.PeekByte() == 157)
                                {
                                    br.ReadByte(); //157 (AutomaticOrderMarker)
                                    uint memberId = br.ReadUInt();

                                    float manualSort = br.ReadFloat();
                                    // Id 0 marks a custom calculated measure member; its value is
                                    // read but not applied.
                                    if (s != null && memberId != 0)
                                    {
                                        MemberField member = s.GetMember(memberId);
                                        if (member != null) member.ManualSort.Value = manualSort;
                                    }
                                }

                                // After the saved values are applied, all members are sorted by
                                // them and renumbered, so gaps and fractions disappear. Example:
                                // saved 2.5, 0.5 and 7 become 1, 0 and 2, each with span 1.
                                // Members without a saved record sort by the value they already
                                // held.
                                if (s != null)
                                {
                                    List<MemberField> membersWithManualSort = new List<MemberField>(s.Members);
                                    membersWithManualSort.Sort(CompareMemberManualSort);
                                    for (int i = 0; i < membersWithManualSort.Count; i++)
                                    {
                                        membersWithManualSort[i].ManualSort.Value = i;
                                        membersWithManualSort[i].ManualSort.Span = 1;
                                    }
                                }
                            }
                        }

                        // Collapse mode exists from version 111, its percentile factor from 115.
                        if (fileVersion >= 111)
                        {
                            var collapseMode = (CollapseMode)br.ReadInt();
                            if (s != null)
                            {
                                s.CollapseMode = collapseMode;
                            }

                            if (fileVersion >= 115)
                            {
                                float collapseModePercentileFactor = br.ReadFloat();
                                if (s != null) s.CollapseModePercentileFactor = collapseModePercentileFactor;
                            }
                        }
                    }
                }
                else if (fieldType == 103) //data
                    while (br.PeekByte() == 150 || br.PeekByte() == 160)
                    {
                        // 150 starts a plain measure; 160 starts a calculated measure with a
                        // subtype byte and a length-prefixed payload.
                        byte type = br.ReadByte(); //150 (Data item marker)
                        // Added even when null, so savedDatas indexes line up with the writer's
                        // Datas indexes.
                        if (type == 150) savedDatas.Add(ReadMeasureField(br, manager, fileVersion, true, tabErrorWrapper));
                        else if (type == 160)
                        {
                            byte type2 = br.ReadByte();
                            int length = br.ReadInt();
                            // The payload gets its own reader, so subtype parsing cannot run into
                            // the next record.
                            ByteReader cbr = new ByteReader(br.ReadBytes(length));
                            if (type2 == 161)
                            {
                                // Drops the 150 marker that WriteMeasureField put at the start of
                                // the payload.
                                cbr.ReadByte();
                                // A null result passes through the cast and is still added,
                                // keeping the indexes aligned.
                                InterpolatedMeasureField mf = (InterpolatedMeasureField)ReadMeasureField(cbr, manager, fileVersion, true, tabErrorWrapper);
                                savedDatas.Add(mf);
                                float factor = cbr.ReadFloat();
                                if (mf != null) mf.InterpolationFactor = factor;
                            }
                            else if (type2 == 162)
                            {
                                cbr.ReadByte();
                                EpvMeasureField mf = (EpvMeasureField)ReadMeasureField(cbr, manager, fileVersion, true, tabErrorWrapper);
                                savedDatas.Add(mf);
                                decimal discount = (decimal)cbr.ReadFloat();
                                if (mf != null) mf.DiscountRate = discount;

                                if (cbr.PeekByte() == 165)
                                {
                                    cbr.ReadByte();

                                    float interpolationFactor = cbr.ReadFloat();

                                    // Applied to the first input measure, mirroring the 165 block
                                    // in WriteCalculatedMeasureFieldLocal.
                                    if (mf != null) (mf.Measures[0] as InterpolatedMeasureField).InterpolationFactor = interpolationFactor;
                                }
                            }
                            else if (type2 == 163)
                            {
                                cbr.ReadByte();
                                PrBblMeasureField mf = (PrBblMeasureField)ReadMeasureField(cbr, manager, fileVersion, true, tabErrorWrapper);
                                savedDatas.Add(mf);
                                float threshold = cbr.ReadFloat();
                                if (mf != null) mf.Threshold = threshold;
                            }
                            else if (type2 == 164)
                            {
                                //Custom

                                int len1 = cbr.ReadInt();
                                byte[] arr = cbr.ReadBytes(len1);

                                CustomCalculatedMeasureField ccmf = CustomCalculatedMeasureField.FromBytes(arr);
                                // The structure's matching custom item is preferred; when there is
                                // none, the copy from the file is added with its licence state set
                                // to Show.
                                CustomCalculatedMeasureField ccmf2 = CubeStructure.GetCustomItem(ccmf);

                                if (ccmf2 == null)
                                {
                                    ccmf.LicenseState = FieldLicenseState.Show;
                                    savedDatas.Add((MeasureField)manager.AddField(FieldPosition.Datas, ccmf));
                                }
                                else
                                {
                                    savedDatas.Add((MeasureField)manager.AddField(FieldPosition.Datas, ccmf2));
                                }
                            }
                        }
                    }
            }

            // Entries whose measure failed to load are null: a value sort then keeps its current
            // reference, while a value filter is switched off.
            foreach (KeyValuePair<SplitItem, int> kp in valueSortMeasures)
                if (savedDatas[kp.Value] != null) kp.Key.Sorting.ValueSortData = savedDatas[kp.Value];
            foreach (KeyValuePair<SplitItem, int> kp in valueFilterMeasures)
                if (savedDatas[kp.Value] != null) kp.Key.Sorting.ValueFilterData = savedDatas[kp.Value];
                else kp.Key.Sorting.ValueFilterType = ValueFilterType.None;

            manager.Suspended = refresh;

            // The non-short-circuit | makes all four lists get pruned even after one reports a
            // removal, and the message box appears once if any did.
            if (useLicense && (RemoveNotAccessibleItems(fieldLicences, manager, manager.Filters, FieldPosition.Filters) |
                              RemoveNotAccessibleItems(fieldLicences, manager, manager.Cols, FieldPosition.Columns) |
                              RemoveNotAccessibleItems(fieldLicences, manager, manager.Rows, FieldPosition.Rows) |
                              RemoveNotAccessibleItems(fieldLicences, manager, manager.Datas, FieldPosition.Datas)))
                MessageBox.Show("File contains data that you do not have access to. Items have been removed from query");

            return manager;
        }

        //return true if items were removed
        private static bool RemoveNotAccessibleItems(SortedList<uint, FieldLicenseUnit> fieldLicences, DataManager manager, FieldList fieldList, FieldPosition position)
        {
            // Removals are collected first, since removing from fieldList while enumerating it
            // would break the enumeration.
            List<CubeField> removeFieldList = new List<CubeField>();
            foreach (CubeField field in fieldList)
            {
                // All(...) over the keys is true exactly when no licence entry has this id.
                if (field.Id != 0 && fieldLicences.All(x => x.Key != field.Id))
                {
                    //field is not accessable
                    CalculatedMeasureField calcField = field as CalculatedMeasureField;
                    if (calcField != null)
                    {
                        //there might be some combyter items that is not accessable. 
                        foreach (MeasureField dependentMeasure in calcField.DependantMeasures)
                        {
                            if (dependentMeasure.Id != 0 && fieldLicences.All(x => x.Key != dependentMeasure.Id))
                            {
                                removeFieldList.Add(calcField);
                                break;
                            }
                        }
                    }
                    else
                    {
                        removeFieldList.Add(field);
                    }
                }
            }
            foreach (CubeField field in removeFieldList)
            {
                manager.RemoveField(position, field);
            }
            return removeFieldList.Count > 0;
        }

        /// <summary>
        /// Writes one tab as four parts: int length plus the GetTabBuffer bytes, int length plus
        /// BinaryFormatter bytes for the chart configuration, the same for the map configuration,
        /// then the series settings block. ReadTabFromStream reads them in this order.
        /// </summary>
        private static void WriteTabToStream(BinaryWriter bw, TabBase tab)
        {
            byte[] buffer = GetTabBuffer(tab);
            bw.Write(buffer.Length);
            bw.Write(buffer);

            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();

            formatter.Serialize(ms, tab.ChartConfiguration);
            bw.Write((int)ms.Length);
            bw.Write(ms.ToArray());

            ms = new MemoryStream();
            formatter.Serialize(ms, tab.MapConfiguration);
            bw.Write((int)ms.Length);
            bw.Write(ms.ToArray());

            // Only entries marked IsChanged are saved. Each entry is its id count, the uint ids,
            // marker scale, marker type and line type; a missing marker is written as scale 10 and
            // type 0, a missing line type as 1.
            ByteWriter bwSeriesSettings = new ByteWriter();
            int changedSeriesSettingsCount = 0;
            foreach (var item in tab.ChartConfiguration.SeriesSettingsDictNew)
            {
                if (!item.Value.IsChanged) continue;
                changedSeriesSettingsCount += 1;
                bwSeriesSettings.WriteInt(item.Key.Array.Length);
                foreach (var element in item.Key.Array)
                {
                    bwSeriesSettings.WriteUInt(element);
                }
                if (item.Value.SeriesBrushLine.LineMarker != null)
                {
                    bwSeriesSettings.WriteFloat(item.Value.SeriesBrushLine.LineMarker.MarkerScale);
                    bwSeriesSettings.WriteInt((int)item.Value.SeriesBrushLine.LineMarker.Type);
                }
                else
                {
                    bwSeriesSettings.WriteFloat(10f);
                    bwSeriesSettings.WriteInt(0);
                }
                if (item.Value.SeriesBrushLine.LineType != null)
                {
                    bwSeriesSettings.WriteInt((int)item.Value.SeriesBrushLine.LineType.Type);
                }
                else
                {
                    bwSeriesSettings.WriteInt(1);
                }
            }
            // Byte length first, entry count second, then the bytes; the reader reads them in this
            // order for version 110 and later.
            bw.Write(bwSeriesSettings.ByteList.Count);
            bw.Write(changedSeriesSettingsCount);
            bw.Write(bwSeriesSettings.ByteList.ToArray());
        }

        public static Tab GetActiveTab()
        {
            // The active tab is used when it is a Tab; otherwise the panel's active master tab is
            // used.
            return TabPanel.MainInstance.ActiveTab as Tab ?? TabPanel.MainInstance.ActiveMasterTab;
        }

        public static void SaveTab(Stream stream)
        {
            SaveTab(stream, GetActiveTab());
        }

        /// <summary>
        /// Tab file layout: version byte, name (empty unless the session has a custom name), cube
        /// id, tab count including the master, the master tab, its ActiveView as Int32, then each
        /// slave. OpenTab expects ActiveView right after the master tab for versions 106 and later.
        /// </summary>
        public static void SaveTab(Stream stream, Tab tab)
        {
            BinaryWriter bw = new BinaryWriter(stream);

            bw.Write(VERSION);
            bw.Write(tab.Session.CustomName ? tab.Session.Name : string.Empty);
            bw.Write(UserLicense.Instance.ActiveCube.Id);
            bw.Write(tab.SlaveTabs.Count + 1); //Tab count
            WriteTabToStream(bw, tab);
            bw.Write((Int32)tab.ActiveView);

            foreach (TabSlave t in tab.SlaveTabs)
            {
                WriteTabToStream(bw, t);
            }

            // Closing the writer also closes the passed stream.
            bw.Close();
        }

        /// <summary>
        /// Reads one tab written by WriteTabToStream and wraps its manager in a Tab when master is
        /// true, otherwise in a TabSlave. The layout buffer comes first in the stream but is parsed
        /// last, after the chart, map and series settings that follow it. Descriptors for missing
        /// items get the tab's session name before joining errorWrapper.
        /// </summary>
        private static TabBase ReadTabFromStream(BinaryReader br, bool master, string name, byte version,
                                                FieldList masterRows, int slaveCount, List<ItemDescriptor> errorWrapper)
        {
            // The binder limits which types the chart and map blobs may contain.
            BinaryFormatter formatter = new BinaryFormatter { Binder = new ConfigurationBinder() };
            int len = br.ReadInt32();
            byte[] buffer = br.ReadBytes(len);   

            ChartConfiguration config;
            MapConfiguration mapConfig = null;
            len = br.ReadInt32();
            using (MemoryStream ms = new MemoryStream(br.ReadBytes(len)))
            {
                config = (ChartConfiguration)formatter.Deserialize(ms);

                // A palette that is not initialized after loading is replaced with a new
                // ColorPalette.
                if (!config.Palette.IsInitialized) config.Palette = new ColorPalette();
                config.CreateHandles();
                config.RefreshCustomBitmaps();
            }

            // Any failure reading or deserializing the map blob, or a blob of another type, falls
            // back to a new MapConfiguration.
            try
            {
                len = br.ReadInt32();
                using (MemoryStream ms = new MemoryStream(br.ReadBytes(len)))
                {
                    object returnObject = formatter.Deserialize(ms);
                    if (returnObject is MapConfiguration)
                    {
                        mapConfig = returnObject as MapConfiguration;
                        mapConfig.Initialize();
                        mapConfig.SubscribeToEvents();
                        if (mapConfig.CustomLayersConfiguration == null) mapConfig.CustomLayersConfiguration = new WelleLia.CubeBrowser.Data.Configuration.CustomLayers.CustomLayersConfiguration();
                    }
                    else
                    {
                        mapConfig = new MapConfiguration();
                    }
                }
            }
            catch
            {
                mapConfig = new MapConfiguration();
            }

            // Series settings were added in version 110; earlier tabs carry none.
            if (version >= 110)
            {
                len = br.ReadInt32();
                int itemsCount = br.ReadInt32();
                ByteReader bwSeriesItemsSettings = new ByteReader(br.ReadBytes(len));
                for (int i = 0; i < itemsCount; ++i)
                {
                    int idsCount = bwSeriesItemsSettings.ReadInt();
                    uint[] ids = new uint[idsCount];
                    for (int j = 0; j < idsCount; ++j)
                    {
                        ids[j] = bwSeriesItemsSettings.ReadUInt();
                    }
                    // Each entry gets fresh brush, marker and line objects, filled from the three
                    // stored values.
                    SeriesSettings newSettings = new SeriesSettings();
                    newSettings.SeriesBrushLine = new Jallalin.ZalnoZa.DataView.Drawing.SeriesBrushLine();
                    newSettings.SeriesBrushLine.LineMarker = new Jallalin.ZalnoZa.DataView.Drawing.LineMarker();
                    newSettings.SeriesBrushLine.LineType = new Jallalin.ZalnoZa.DataView.Drawing.LineType();
                    newSettings.SeriesBrushLine.LineMarker.MarkerScale = bwSeriesItemsSettings.ReadFloat();
                    newSettings.SeriesBrushLine.LineMarker.Type = (Jallalin.ZalnoZa.DataView.Drawing.LineMarkerType)bwSeriesItemsSettings.ReadInt();
                    newSettings.SeriesBrushLine.LineType.Type = (Jallalin.ZalnoZa.DataView.Drawing.LineTypeType)bwSeriesItemsSettings.ReadInt();
                    config.SeriesSettingsDictNew.Add(new Jallalin.ZalnoZa.DataView.Drawing.UintArray(ids), newSettings);
                }
            }

            List<ItemDescriptor> tabErrorWrapper = new List<ItemDescriptor>();

            // masterRows is null for the master and the master's rows for slaves.
            DataManager manager = ReadTabFromBuffer(buffer, masterRows, version,tabErrorWrapper);

            if (manager == null) return null;

            TabBase tab;

            // slaveCount is the number of slaves already read for this master.
            if (master)
                tab = new Tab(new Session(manager, name), config, mapConfig);
            else
                tab = new TabSlave(new Session(manager, name), config, mapConfig, null, slaveCount);
            foreach (var item in tabErrorWrapper)
            {
                item.ParentTabName = tab.Session.Name;
            }

            errorWrapper.AddRange(tabErrorWrapper);

            // Categories come from the deserialized chart, which the tab has taken over by this
            // point.
            tab.Session.SetMeasureFieldCategories(tab.ChartConfiguration.Chart.MeasureFieldCategories);
            tab.Session.SetSplitFieldCategories(tab.ChartConfiguration.Chart.SplitFieldCategories);

            // With AutoHideDataValues on and exactly one measure, the data split field is put on
            // columns.
            if (General.Default.AutoHideDataValues && tab.Manager.Datas.Count == 1)
                tab.Manager.AddField(FieldPosition.Columns, tab.Manager.DataSplitField);

            return tab;
        }

        /// <summary>
        /// Picks the loader by extension, compared case-insensitively: .red and .ret are single tab
        /// files, .rep a project, anything else throws InvalidFileFormatException. Returns
        /// descriptors for items that could not be restored.
        /// </summary>
        public static List<ItemDescriptor> OpenFile(string filepath, bool replace)
        {
            FileInfo fi = new FileInfo(filepath);

            List<ItemDescriptor> returnDescriptors;

            bool tab = fi.Extension.ToLowerInvariant() == ".red";

            if (fi.Extension.ToLowerInvariant() == ".red" || fi.Extension.ToLowerInvariant() == ".ret")
            {
                // Snapshot of the tabs open before loading, so replace closes only those.
                List<Tab> tabs = new List<Tab>(TabPanel.MainInstance.Tabs);

                // OpenTab closes its reader, and with it this FileStream, when it finishes without
                // throwing.
                returnDescriptors = OpenTab(new FileStream(filepath, FileMode.Open, FileAccess.Read), tab);

                if (replace) foreach (Tab t in tabs)
                    {
                        TabPanel.MainInstance.CloseTab(t);
                    }

            }
            else if (fi.Extension.ToLowerInvariant() == ".rep")
            {
                returnDescriptors = OpenProject(new FileStream(filepath, FileMode.Open, FileAccess.Read), replace);
            }
            else
                throw new InvalidFileFormatException(fi.Name);

            return returnDescriptors;
        }

        /// <summary>
        /// Returns the first field named exactly "Year", searching columns, then rows, then
        /// filters; null when none matches.
        /// </summary>
        private static CubeField findYearCubeField(DataManager dataManager)
        {
            foreach (CubeField cubeField in dataManager.Cols)
            {
                if (cubeField.Name == "Year") return cubeField;
            }
            foreach (CubeField cubeField in dataManager.Rows)
            {
                if (cubeField.Name == "Year") return cubeField;
            }
            foreach (CubeField cubeField in dataManager.Filters)
            {
                if (cubeField.Name == "Year") return cubeField;
            }
            return null;
        }



        /// <summary>
        /// Excludes all members, then includes those whose name parses as an int within the
        /// configured start and end years, both inclusive. Example: with a range of 2010 to 2015,
        /// members "2009", "2012" and "Total" leave only "2012" included. When no member qualifies,
        /// all stay excluded.
        /// </summary>
        private static void ForceYearToDefaultRange(SplitItem yearSplitItem)
        {
            yearSplitItem.ExcludeAll();
            for (int i = 0; i < yearSplitItem.Members.Count; i++)
            {
                int yearValue = 0;
                int min = General.Default.DefaultYearRangeStart;
                int max = General.Default.DefaultYearRangeEnd;

                if (int.TryParse(yearSplitItem.Members[i].Name, out yearValue) &&
                    yearValue >= min && yearValue <= max)
                {
                    yearSplitItem.IncludeMember(i, true);
                }
            }
        }

        /// <summary>
        /// Loads one tab file and adds it. Versions below 104 use older layouts and create a
        /// session through SessionManager; 104 to 121 read a master and its slaves through
        /// ReadTabFromStream and add the master to the tab panel; anything newer throws
        /// FileHandlerException.
        /// </summary>
        private static List<ItemDescriptor> OpenTab(Stream stream, bool defaultInclusion)
        {
            BinaryReader br = new BinaryReader(stream);

            List<ItemDescriptor> tabErrorWrapper = new List<ItemDescriptor>();

            // The first byte picks the layout; GetTabInfo reads the same header.
            byte version = br.ReadByte();

            if (version < 104)
            {
                byte[] manager = null;
                ChartConfiguration chartConfiguration = null;
                MapConfiguration mapConfiguration = null;
                string name = "";

                if (version == 100)
                {
                    // Version 100 has no header or length: the rest after the version byte is the
                    // layout buffer, sized from BaseStream.Length minus one, so the stream must
                    // start at position 0.
                    manager = br.ReadBytes((int)(br.BaseStream.Length - 1)); //-1 = version byte
                }
                else if (version == 101)
                {
                    name = br.ReadString();
                    int len = br.ReadInt32();
                    manager = br.ReadBytes(len);

                    len = br.ReadInt32();
                    BinaryFormatter formatter = new BinaryFormatter { Binder = new ConfigurationBinder() };
                    MemoryStream ms = new MemoryStream(br.ReadBytes(len));
                    chartConfiguration = (ChartConfiguration)formatter.Deserialize(ms);

                    chartConfiguration.CreateHandles();

                    len = br.ReadInt32();
                    ms = new MemoryStream(br.ReadBytes(len));
                    object mapObject = formatter.Deserialize(ms);
                    if (mapObject is MapConfiguration)
                        mapConfiguration = (MapConfiguration)mapObject;
                }
                else if (version == 102 || version == 103)
                {
                    name = br.ReadString();
                    int cubeId = br.ReadInt32();

                    #region Cube compatibility
                    // Versions 102 and 103 accept a different cube only when both ids are 1 or 45.
                    if (cubeId != UserLicense.Instance.ActiveCube.Id)
                    {
                        if ((!(cubeId == 1 || cubeId == 45)) || (!(UserLicense.Instance.ActiveCube.Id == 1 || UserLicense.Instance.ActiveCube.Id == 45)))
                        {
                            throw new FileHandlerException("Could not load the tab. The tab is for another Cube.");
                        }
                    }
                    #endregion
                    int len = br.ReadInt32();
                    manager = br.ReadBytes(len);

                    len = br.ReadInt32();
                    BinaryFormatter formatter = new BinaryFormatter { Binder = new ConfigurationBinder() };
                    MemoryStream ms = new MemoryStream(br.ReadBytes(len));

                    chartConfiguration = (ChartConfiguration)formatter.Deserialize(ms);

                    chartConfiguration.CreateHandles();

                    len = br.ReadInt32();
                    ms = new MemoryStream(br.ReadBytes(len));
                    object mapObject = formatter.Deserialize(ms);
                    if (mapObject is MapConfiguration)
                        mapConfiguration = (MapConfiguration)mapObject;
                }
                // Custom bitmaps are refreshed only when a chart configuration was read; version
                // 100 files have none.
                if (chartConfiguration != null)
                {
                    chartConfiguration.RefreshCustomBitmaps();

                }


                List<ItemDescriptor> oldTabErrorWrapper = new List<ItemDescriptor>();
                // Null rows lets the manager use its own rows list.
                DataManager dm = ReadTabFromBuffer(manager, null, version, oldTabErrorWrapper);

                if (dm != null)
                {
                    // If either configuration is present, the overload taking both is used, and
                    // the other may be null.
                    if (chartConfiguration != null || mapConfiguration != null)
                    {
                        SessionManager.Instance.InsertSession(new Session(dm, name), chartConfiguration, mapConfiguration);
                    }
                    else
                    {
                        SessionManager.Instance.InsertSession(new Session(dm, name));
                    }

                    // Data is refreshed once with the manager unsuspended, then the previous state
                    // is restored.
                    bool refresh = dm.Suspended;
                    dm.Suspended = false;
                    dm.RefreshData();
                    dm.Suspended = refresh;
                }
                else
                {
                    throw new System.Exception();
                }
            }
            else if (version >= 104 && version <= 121)
            {
                string name = "";


                name = br.ReadString();
                int cubeId = br.ReadInt32();
                #region Cube compatibility

                // Newer files accept a different cube only when its id is in the compatibility
                // list.
                if (cubeId != UserLicense.Instance.ActiveCube.Id)
                {
                    if (!Jallalin.ZalnoZa.Datastructure.License.CubeAccess.GetCubeCompatibility().Contains(cubeId))
                    {
                        throw new Jallalin.ZalnoZa.Exceptions.FileHandlerException("Could not load the tab. The tab is for another Cube.");
                    }
                }

                #endregion
                // Despite the name, this count includes the master tab, which is written first.
                int slaveCount = br.ReadInt32();

                Tab t = null;
                FieldList sharedRows = null;
                int addedSlaves = 0;
                for (int i = 0; i < slaveCount; i++)
                {
                    // Only the first tab is the master and gets the saved name; later ones receive
                    // the master's rows and the number of slaves already attached.
                    TabBase b = ReadTabFromStream(br, i == 0, i == 0 ? name : "", version, sharedRows, addedSlaves,tabErrorWrapper);
                    if (b is Tab)
                    {
                        if (version >= 106)
                        {
                            // ActiveView follows the master's data in version 106 and later,
                            // before the first slave.
                            b.ActiveView = (Jallalin.ZalnoZa.Gui.TabElements.ViewType)br.ReadInt32();
                        }
                        t = (Tab)b;
                        sharedRows = t.Manager.Rows;
                    }
                    else
                    {
                        ((TabSlave)b).Parent = t;
                        // Each slave is attached to the master read before it.
                        t.SlaveTabs.Add((TabSlave)b);
                        addedSlaves++;

                    }
                }

                // A file that produced no master tab, or one without a manager, ends the load with
                // an exception.
                if (t != null && t.Manager != null)
                {                    
                    TabPanel.MainInstance.AddTab(t);
                }
                else
                {
                    throw new System.Exception();
                }
            }
            else
            {
                throw new FileHandlerException("File format is newer than is supported by this version");
            }
            br.Close();
            return tabErrorWrapper;
        }

        /// <summary>
        /// Reads only the header of a tab file into fav: the name from version 101 on and the cube
        /// id from 102 on. CubeID stays -1 for older files, and Name is null for version 100.
        /// </summary>
        public static void GetTabInfo(Favorite fav)
        {
            BinaryReader br = new BinaryReader(new FileStream(fav.Path, FileMode.Open, FileAccess.Read));
            try
            {
                fav.CubeID = -1;
                int version = br.ReadByte();
                if (version == 100)
                {
                    fav.Name = null;
                }
                else if (version == 101)
                {
                    fav.Name = br.ReadString();
                }
                else if (version >= 102)
                {
                    fav.Name = br.ReadString();
                    fav.CubeID = br.ReadInt32();
                }
            }
            finally
            {
                // Closes the reader and the file even when a read fails.
                br.Close();
            }

        }

        /// <summary>
        /// A project is tab records back to back, one per open master tab, each laid out like a
        /// SaveTab file but named "Default tab" when no custom name is set. No count precedes them;
        /// OpenProject reads records while the next byte is a known version.
        /// </summary>
        public static void SaveProject(Stream stream)
        {
            BinaryWriter bw = new BinaryWriter(stream);

            for (int i = 0; i < TabPanel.MainInstance.Tabs.Count; i++)
            {
                Tab t = TabPanel.MainInstance.Tabs[i];
                byte vers = VERSION;
                bw.Write(vers);
                if (t.Session.CustomName)
                {
                    bw.Write(t.Session.Name);
                }
                else
                {
                    bw.Write("Default tab");
                }
                bw.Write(UserLicense.Instance.ActiveCube.Id);
                // The count includes the master, as in SaveTab.
                bw.Write(t.SlaveTabs.Count + 1);
                WriteTabToStream(bw, t);

                bw.Write((Int32)t.ActiveView);

                foreach (TabSlave s in t.SlaveTabs)
                {
                    WriteTabToStream(bw, s);
                }
            }
            bw.Close();
        }

        public static void SaveCustomLayers(Stream stream)
        {
        }

        /// <summary>
        /// Loads every tab record of a project stream. Records below 104 become sessions through
        /// SessionManager; newer ones rebuild a master with its slaves and add it to the panel.
        /// Descriptors from all tabs go into one list. With replace, the first tab becomes active
        /// and the previously open tabs are closed if the panel gained tabs.
        /// </summary>
        private static List<ItemDescriptor> OpenProject(Stream stream, bool replace)
        {
            List<Tab> tabs = new List<Tab>(TabPanel.MainInstance.Tabs);
            BinaryReader br = new BinaryReader(stream);

            List<ItemDescriptor> list = new List<ItemDescriptor>();

            // The loop ends at end of stream, where PeekChar returns -1, or at any byte outside
            // 100–121. Values up to 121 decode as single-byte characters, so PeekChar sees the raw
            // version byte.
            while (br.PeekChar() >= 100 && br.PeekChar() <= 121)
            {
                byte version = br.ReadByte();
                if (version < 104)
                {
                    byte[] manager = null;
                    ChartConfiguration chartConfiguration = null;
                    MapConfiguration mapConfiguration = null;
                    string name = "";

                    if (version == 100)
                    {
                        // Unlike a version 100 tab file, a version 100 project record has a length
                        // before its layout buffer.
                        int managerBufferLen = br.ReadInt32();
                        manager = br.ReadBytes(managerBufferLen);
                    }
                    else if (version == 101)
                    {
                        name = br.ReadString();
                        int len = br.ReadInt32();
                        manager = br.ReadBytes(len);

                        len = br.ReadInt32();
                        BinaryFormatter formatter = new BinaryFormatter { Binder = new ConfigurationBinder() };
                        MemoryStream ms = new MemoryStream(br.ReadBytes(len));
                        chartConfiguration = (ChartConfiguration)formatter.Deserialize(ms);

                        chartConfiguration.CreateHandles();

                        len = br.ReadInt32();
                        ms = new MemoryStream(br.ReadBytes(len));
                        object mapObject = formatter.Deserialize(ms);
                        if (mapObject is MapConfiguration)
                            mapConfiguration = (MapConfiguration)mapObject;
                    }
                    else if (version >= 102)
                    {
                        name = br.ReadString();
                        int cubeId = br.ReadInt32();
                        #region Cube compatibility
                        // Same rule as old tab files: a different cube is accepted only when both
                        // ids are 1 or 45.
                        if (cubeId != UserLicense.Instance.ActiveCube.Id)
                        {
                            if ((!(cubeId == 1 || cubeId == 45)) || (!(UserLicense.Instance.ActiveCube.Id == 1 || UserLicense.Instance.ActiveCube.Id == 45)))
                            {
                                throw new FileHandlerException("Could not load the project. The project is for another Cube.");
                            }
                        }
                        #endregion
                        int len = br.ReadInt32();
                        manager = br.ReadBytes(len);

                        len = br.ReadInt32();
                        BinaryFormatter formatter = new BinaryFormatter { Binder = new ConfigurationBinder() };
                        MemoryStream ms = new MemoryStream(br.ReadBytes(len));

                        chartConfiguration = (ChartConfiguration)formatter.Deserialize(ms);

                        chartConfiguration.CreateHandles();

                        len = br.ReadInt32();
                        ms = new MemoryStream(br.ReadBytes(len));
                        object mapObject = formatter.Deserialize(ms);
                        if (mapObject is MapConfiguration)
                            mapConfiguration = (MapConfiguration)mapObject;
                    }
                    if (chartConfiguration != null)
                    {
                        chartConfiguration.RefreshCustomBitmaps();
                    }

                    // Descriptors from these older records join the same list as all other
                    // records.
                    DataManager dm = ReadTabFromBuffer(manager, null, version, list);

                    if (dm != null)
                    {
                        if (chartConfiguration != null || mapConfiguration != null)
                        {
                            SessionManager.Instance.InsertSession(new Session(dm, name), chartConfiguration, mapConfiguration);
                        }
                        else
                        {
                            SessionManager.Instance.InsertSession(new Session(dm, name));
                        }
                    }
                    else
                    {
                        throw new System.Exception();
                    }
                }
                else
                {
                    string name = br.ReadString();
                    int cubeId = br.ReadInt32();
                    #region Cube compatibility
                    if (cubeId != UserLicense.Instance.ActiveCube.Id)
                    {
                        if (!Jallalin.ZalnoZa.Datastructure.License.CubeAccess.GetCubeCompatibility().Contains(cubeId))
                        {
                            throw new Jallalin.ZalnoZa.Exceptions.FileHandlerException("Could not load the tab. The tab is for another Cube.");
                        }
                    }
                    #endregion
                    int tabCount = br.ReadInt32();
                    Tab t = null;
                    FieldList sharedRows = null;
                    int addedSlaves = 0;
                    for (int i = 0; i < tabCount; i++)
                    {
                        TabBase b = ReadTabFromStream(br, i == 0, i == 0 ? name : "", version, sharedRows, addedSlaves, list);
                        // A null tab is skipped; a slave read with no master yet is not attached
                        // but still counts toward the slave index.
                        if (b != null)
                        {
                            if (b is Tab)
                            {
                                if (version >= 106)
                                {
                                    b.ActiveView = (Jallalin.ZalnoZa.Gui.TabElements.ViewType)br.ReadInt32();
                                }
                                t = (Tab)b;
                                sharedRows = t.Manager.Rows;
                            }
                            else
                            {
                                ((TabSlave)b).Parent = t;

                                if (t != null) t.SlaveTabs.Add((TabSlave)b);
                                addedSlaves++;
                            }
                        }
                    }
                    if (t != null)
                    {
                        if (t.Manager != null)
                        {
                            TabPanel.MainInstance.AddTab(t, true);
                        }
                        else
                        {
                            throw new System.Exception();
                        }
                    }

                }
            }
            br.Close();

            if (replace)
            {
                TabPanel.MainInstance.ActiveTab = TabPanel.MainInstance.Tabs[0];
                // Old tabs are closed only when the panel gained tabs. Example: 3 open tabs and a
                // project adding 2 gives 5 - 3 = 2 > 0, so the 3 old ones close; a project that
                // added nothing leaves them open.
                if (TabPanel.MainInstance.Tabs.Count - tabs.Count > 0)
                {
                    foreach (Tab tab in tabs)
                    {
                        TabPanel.MainInstance.CloseTab(tab);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Binds only the types a saved chart or map configuration holds; any other type in a
        /// tab or project file throws SerializationException.
        /// </summary>
        private sealed class ConfigurationBinder : SerializationBinder
        {
            /// <summary>
            /// Resolves "typeName, assemblyName" with Type.GetType set not to throw, then refuses a
            /// type that is not found or that IsAllowed rejects by throwing SerializationException,
            /// which stops the deserialization.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowed(type))
                {
                    throw new SerializationException("Unexpected type in tab file: " + typeName);
                }
                return type;
            }

            /// <summary>
            /// Arrays are judged by element type and generics by their definition plus every type
            /// argument, recursively. Other types pass when they come from the assemblies of
            /// ChartConfiguration or MapConfiguration, or are primitives, enums, string, Guid or
            /// the listed System.Drawing types. Example: List&lt;Color&gt; passes, while
            /// Dictionary&lt;string, Bitmap&gt; fails on Bitmap.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }
                if (type.IsGenericType)
                {
                    Type definition = type.GetGenericTypeDefinition();
                    // A System.Collections.Generic type defined outside the assembly that holds
                    // object fails this check.
                    bool definitionAllowed = definition == typeof(Nullable<>)
                        || definition == typeof(System.ComponentModel.BindingList<>)
                        || (definition.Namespace == "System.Collections.Generic" && definition.Assembly == typeof(object).Assembly);
                    return definitionAllowed && type.GetGenericArguments().All(IsAllowed);
                }
                return type.Assembly == typeof(ChartConfiguration).Assembly
                    || type.Assembly == typeof(MapConfiguration).Assembly
                    || type.IsPrimitive
                    || type.IsEnum
                    || type == typeof(string)
                    || type == typeof(Guid)
                    || type == typeof(System.Drawing.Color)
                    || type == typeof(System.Drawing.Font)
                    || type == typeof(System.Drawing.Point)
                    || type == typeof(System.Drawing.PointF)
                    || type == typeof(System.Drawing.Size);
            }
        }
    }
}
