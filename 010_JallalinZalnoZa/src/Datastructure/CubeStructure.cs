/*
 * Builds and holds the client-side tree of cube measures and split fields from binary packages
 * received over the client connection, and manages user-defined calculated measures. LoadStructure
 * creates the single static instance, which subscribes to incoming packages, and then requests the
 * cube. The index package builds the content (measure) and structure (field) hierarchies,
 * registers levels and values by id and raises IndexChanged. A later extension package adds
 * derived measures into folders of the content tree and merges that tree into Measures, so it
 * depends on the index having been read first. Fragment packages fill data into fields already
 * registered by id, and pattern packages replace the tables GetPatternInfo reads. Custom
 * calculated items live in a hierarchy at the top of Measures and are saved to and loaded from a
 * file per user and cube.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Datastructure.UnitsSystem;
using Jallalin.ZalnoZa.Gui;
using Jallalin.ZalnoZa.Gui.Controls;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Gui.ToolPanelElements;
using Jallalin.ZalnoZa.Package;
using Jallalin.MeldeRo.Package;
using WelleLia.CubeBrowser.Package;
using WelleLia.FileControl;
using WelleLia.CubeBrowser.Datastructure;
using WelleLia.CubeBrowser.Helpers;

namespace Jallalin.ZalnoZa.Datastructure {
    internal class CubeStructure {

        #region Events
        /// <summary>
        /// Static, so subscribers receive progress from whichever instance is current; raised only
        /// through fireProgress.
        /// </summary>
        public static event ProgressHandler Progress;

        /// <summary>
        /// Raised at the end of UpdateIndex and again after extensions are processed, so listeners
        /// may be called twice per load.
        /// </summary>
        public event CubeStructureEventHandler IndexChanged;
        #endregion

        #region Properties
        /// <summary>
        /// After UpdateIndex this holds only the custom items hierarchy; updateStructureExtension
        /// later inserts the content tree's entries ahead of it.
        /// </summary>
        public FieldList Measures {
            get { return measures; }
        }

        /// <summary>
        /// Top-level entries of the structure section of the index, unwrapped from a single "root"
        /// hierarchy when present.
        /// </summary>
        public FieldList Fields {
            get { return fields; }
        }

        public bool IsLoaded {
            get;
            set;
        }

        /// <summary>
        /// Set at the end of updateStructureExtension even when some or all extension records
        /// failed to parse.
        /// </summary>
        public bool ExtensionsIsLoaded {
            get;
            set;
        }

        #endregion

        #region Fields
        private FieldList measures = new FieldList();
        private FieldList fields = new FieldList();
        /// <summary>
        /// Id lookup for index levels, index values and extension measures; hierarchies are not
        /// registered. Assignment by indexer means a repeated id replaces the earlier entry, and
        /// UpdateIndex does not clear it.
        /// </summary>
        private readonly Dictionary<uint, CubeField> allFields = new Dictionary<uint, CubeField>();
        /// <summary>
        /// Root of the content section; extension measures are placed into its folders by FolderID
        /// via drillHierarchy.
        /// </summary>
        private Hierarchy measuresHierarchy;
        /// <summary>
        /// Replaced as a whole by UpdatePatterns; searched by GetPatternFromDictionary for ordinary
        /// member names.
        /// </summary>
        private Dictionary<string, PatternInfo> Patterns = new Dictionary<string, PatternInfo>();
        /// <summary>
        /// Searched with the two-letter suffix of member names shaped like "Name, XY".
        /// </summary>
        private Dictionary<string, PatternInfo> CountryCodePatterns = new Dictionary<string, PatternInfo>();
        /// <summary>
        /// Filled by extension type 0x80; cleanMeasures puts these into the tree in place of the
        /// measures whose units group points at them.
        /// </summary>
        private readonly List<DummyUnitsMeasureField> dummyUnits = new List<DummyUnitsMeasureField>();
        #endregion

        #region Ctors
        /// <summary>
        /// Only reachable through LoadStructure or LoadDummyStructure. With no connection the
        /// instance never receives packages, which is how the dummy structure is used.
        /// </summary>
        private CubeStructure() {
            if (ClientConnection.Connection != null) {
                ClientConnection.Connection.PackageReceived += Connection_OnReceive;
            }
        }
        #endregion

        #region Event handling
        /// <summary>
        /// Dispatches on the runtime package type; any other package type is ignored.
        /// </summary>
        private void Connection_OnReceive(WelleLia.CubeBrowser.Package.CubePackage package) {
            if (package is StructureFragmentPackage) {
                var frag = (StructureFragmentPackage)package;
                UpdateFragment(frag);
            } else if (package is StructureFragmentValuePackage) {
                var frag = (StructureFragmentValuePackage)package;
                UpdateFragment(frag);
            } else if (package is StructureIndexPackage) {
                var frag = (StructureIndexPackage)package;
                UpdateIndex(frag);
            } else if (package is StructureExtensionPackage) {
                var frag = (StructureExtensionPackage)package;
                updateStructureExtension(frag.Extensions);
            } else if (package is StructurePatternPackage) {
                var frag = (StructurePatternPackage)package;
                UpdatePatterns(frag);
            }
        }

        /// <summary>
        /// Swaps in the package's dictionaries rather than merging, so earlier patterns are
        /// dropped.
        /// </summary>
        private void UpdatePatterns(StructurePatternPackage patternPack) {
            Patterns = patternPack.Patterns;
            CountryCodePatterns = patternPack.CountryCodePatterns;
        }
        #endregion

        #region Structures loader
        /// <summary>
        /// Level record: uint32 id, a length-prefixed BinaryReader string, then a 32-byte hash. The
        /// license state is set before LoadFromFile runs.
        /// </summary>
        private SplitItem readIndexLevel(BinaryReader br) {
            var id = br.ReadUInt32();
            var name = br.ReadString();
            var hash = br.ReadBytes(32);

            var ret = new SplitItem(name, id);
            ret.Hash = hash;

            UserLicense.Instance.SetFieldLicenseState(ret);
            ret.LoadFromFile();

            return ret;
        }

        /// <summary>
        /// Value record with the same layout as a level: id, full name, 32-byte hash.
        /// </summary>
        private MeasureField readIndexValue(BinaryReader br) {
            var id = br.ReadUInt32();
            var fullName = br.ReadString();
            var hash = br.ReadBytes(32);

            var ret = new MeasureField(fullName, id);
            ret.Hash = hash;

            UserLicense.Instance.SetFieldLicenseState(ret);
            ret.LoadFromFile();

            return ret;
        }

        /// <summary>
        /// Recursive reader. After id and name, a 0x15 byte opens a child list in which each child
        /// is tagged 0x01 (nested hierarchy), 0x02 (level) or 0x03 (value); any other tag ends the
        /// list and must be 0x16 or an exception is thrown. If the byte after the name is not 0x15,
        /// no further bytes are read for this hierarchy and it has no children. Levels and values
        /// are registered in allFields; nested hierarchies are not.
        /// </summary>
        private Hierarchy readIndexHierarchy(BinaryReader br) {
            var id = br.ReadUInt32();
            var name = br.ReadString();
            var ret = new Hierarchy(name, id);

            if (br.ReadByte() == 0x15) {
                byte b;
                while (true) {
                    b = br.ReadByte();
                    if (b == 0x01) {
                        var tmp = readIndexHierarchy(br);
                        // A visible child makes its parent visible, so visibility propagates
                        // upward through the recursion.
                        if (tmp.LicenseState == FieldLicenseState.Show)
                            ret.LicenseState = FieldLicenseState.Show;

                        ret.SubFields.Add(tmp);
                    } else if (b == 0x02) {
                        var tmp = readIndexLevel(br);
                        if (tmp.LicenseState == FieldLicenseState.Show)
                            ret.LicenseState = FieldLicenseState.Show;

                        ret.SubFields.Add(tmp);
                        allFields[tmp.Id] = tmp;
                    } else if (b == 0x03) {
                        var tmp = readIndexValue(br);
                        if (tmp.LicenseState == FieldLicenseState.Show)
                            ret.LicenseState = FieldLicenseState.Show;

                        ret.SubFields.Add(tmp);
                        allFields[tmp.Id] = tmp;
                    } else
                        break;

                }
                // Any hierarchy that had a child list and closed it correctly ends up visible
                // regardless of its children.
                if (b == 0x16) {
                    ret.LicenseState = FieldLicenseState.Show;
                } else {
                    throw new Exception("Unknown structureIndex package");
                }
            }
            return ret;
        }

        /// <summary>
        /// Payload: uint id, name, factor caption, then factor, max, min and granularity floats,
        /// then an int folder id where -1 means none. An optional 0x64 section lists source
        /// measures, each prefixed 0x96 and resolved by id through the static Structure; an
        /// optional 0x66 section lists floats for Points, each also prefixed 0x96. Source measures
        /// must already be registered by the index or an earlier record.
        /// </summary>
        private void readExtensionInterpolated(byte[] buffer) {
            var br = new ByteReader(buffer);
            var id = br.ReadUInt();
            var newMeasure = new InterpolatedMeasureField(br.ReadString(), id);
            UserLicense.Instance.SetFieldLicenseState(newMeasure);
            newMeasure.FactorCaption = br.ReadString();
            newMeasure.InterpolationFactor = br.ReadFloat();
            newMeasure.FactorMax = br.ReadFloat();
            newMeasure.FactorMin = br.ReadFloat();
            newMeasure.FactorGranularity = br.ReadFloat();
            var i = br.ReadInt();
            newMeasure.FolderID = i == -1 ? null : (int?)i;

            if (br.PeekByte() == 0x64) {
                br.ReadByte();
                while (br.PeekByte() == 0x96) {
                    br.ReadByte();
                    var mf = (MeasureField)Structure.GetField(br.ReadUInt());
                    if (mf == null)
                        throw new Exception("Could not find ValueField");
                    newMeasure.Measures.Add(mf);
                }
            }
            if (br.PeekByte() == 0x66) {
                br.ReadByte();
                while (br.PeekByte() == 0x96) {
                    br.ReadByte();
                    newMeasure.Points.Add(br.ReadFloat());
                }
            }
            // With no folder id, or an id that drillHierarchy cannot find, the measure goes to the
            // top-level Measures list. For example, an int of -1 gives a null FolderID, and the
            // measure is added to measures.
            var list = measures;
            if (newMeasure.FolderID != null) {
                var drillH = drillHierarchy(measuresHierarchy, newMeasure.FolderID.Value);
                if (drillH != null) {
                    // Only an interpolated measure promotes its folder to visible; the present
                    // value readers below leave folder visibility alone.
                    if (drillH.LicenseState != FieldLicenseState.Show && newMeasure.LicenseState == FieldLicenseState.Show) {
                        drillH.LicenseState = FieldLicenseState.Show;
                    }
                    list = drillH.SubFields;
                }
            }

            list.Add(newMeasure);
            allFields[newMeasure.Id] = newMeasure;
        }

        /// <summary>
        /// Payload: uint id, name, int folder id (-1 for none), then a float discount rate stored
        /// as decimal. Each 0x96-prefixed id in the 0x64 section is cloned and added, and
        /// PvMeasureField ends up as the last one listed.
        /// </summary>
        private void readExtensionPresentValue(byte[] buffer) {
            var br = new ByteReader(buffer);
            var id = br.ReadUInt();
            var newMeasure = new EpvMeasureField(br.ReadString(), id);
            UserLicense.Instance.SetFieldLicenseState(newMeasure);
            var i = br.ReadInt();
            newMeasure.FolderID = i == -1 ? null : (int?)i;

            newMeasure.DiscountRate = (decimal)br.ReadFloat();

            if (br.PeekByte() == 0x64) {
                br.ReadByte();
                while (br.PeekByte() == 0x96) {
                    br.ReadByte();
                    var mf = (MeasureField)Structure.GetField(br.ReadUInt()).Clone();
                    if (mf == null)
                        throw new Exception("Could not find valuefield");

                    newMeasure.Measures.Add(mf);

                    newMeasure.PvMeasureField = mf;
                }
            }

            var list = measures;
            if (newMeasure.FolderID != null) {
                var drillH = drillHierarchy(measuresHierarchy, newMeasure.FolderID.Value);
                if (drillH != null) {
                    list = drillH.SubFields;
                }
            }

            list.Add(newMeasure);
            allFields[newMeasure.Id] = newMeasure;
        }

        /// <summary>
        /// All scalar fields are read first: id, name, folder id, id of the sum measure, discount
        /// rate. The sum measure is resolved only after this measure has been registered, and if it
        /// is not a MeasureField, SumMeasureField stays unset.
        /// </summary>
        private void readExtensionPresentValueFutureSum(byte[] buffer) {
            var br = new ByteReader(buffer);
            var id = br.ReadUInt();
            var name = br.ReadString();
            var i = br.ReadInt();
            var sumId = br.ReadUInt();
            var discountRate = br.ReadFloat();
            var newMeasure = new EpvMeasureField(name, id);
            UserLicense.Instance.SetFieldLicenseState(newMeasure);
            newMeasure.FolderID = i == -1 ? null : (int?)i;

            newMeasure.DiscountRate = (decimal)discountRate;

            if (br.PeekByte() == 0x64) {
                br.ReadByte();
                while (br.PeekByte() == 0x96) {
                    br.ReadByte();

                    var mf = (MeasureField)Structure.GetField(br.ReadUInt());
                    if (mf == null)
                        throw new Exception("Could not find valuefield");
                    // The clone keeps later changes off the shared indexed measure; a clone with
                    // an active conversion gets a fresh "CalcSys" conversion with factor 1.
                    mf = (MeasureField)mf.Clone();
                    if (mf.ActiveConversion != null) {
                        mf.ActiveConversion = new Conversion("CalcSys", "csys", 1f, false, null);
                    }
                    newMeasure.Measures.Add(mf);
                    newMeasure.PvMeasureField = mf;
                }
            }

            var list = measures;
            if (newMeasure.FolderID != null) {
                var drillH = drillHierarchy(measuresHierarchy, newMeasure.FolderID.Value);
                if (drillH != null) {
                    list = drillH.SubFields;
                }
            }

            list.Add(newMeasure);
            allFields[newMeasure.Id] = newMeasure;

            var sf = GetField(sumId) as MeasureField;
            if (sf != null)
                newMeasure.SumMeasureField = (MeasureField)sf.Clone();
        }

        /// <summary>
        /// Only id and name are read. The field starts hidden and stays out of the tree until
        /// cleanMeasures places it.
        /// </summary>
        private void readExtensionDummyUnits(byte[] buffer) {
            var br = new ByteReader(buffer);
            var id = br.ReadUInt();
            var name = br.ReadString();
            var newMeasure = new DummyUnitsMeasureField(name, id);
            newMeasure.LicenseState = FieldLicenseState.Hide;
            dummyUnits.Add(newMeasure);
        }

        /// <summary>
        /// Depth-first search over nested hierarchies, returning the first match in child order or
        /// null. Non-hierarchy children are never compared, even when their Id equals folderID.
        /// </summary>
        private Hierarchy drillHierarchy(Hierarchy h, int folderID) {
            if (h.Id == folderID) {
                return h;
            }

            Hierarchy temp = null;
            foreach (var field in h.SubFields) {
                if (field is Hierarchy) {
                    temp = drillHierarchy((Hierarchy)field, folderID);
                    if (temp != null) {
                        break;
                    }
                }
            }
            return temp;
        }

        /// <summary>
        /// The stream is a series of records: type byte, int length, then that many payload bytes.
        /// Each payload gets its own ByteReader, so a failing record is swallowed and the next one
        /// is still read from the correct offset. Unknown types are skipped. A truncated outer
        /// stream ends the loop, and the cleanup and merge below still run. measuresHierarchy must
        /// already have been set by UpdateIndex.
        /// </summary>
        private void updateStructureExtension(byte[] bytes) {
            try {
                var br = new ByteReader(bytes);
                while (br.CanRead) {
                    var type = br.ReadByte();
                    var len = br.ReadInt();
                    var buffer = br.ReadBytes(len);
                    try {
                        switch (type) {
                            case 0x7b:
                                readExtensionInterpolated(buffer);
                                break;
                            case 0x7e:
                                readExtensionPresentValue(buffer);
                                break;
                            case 0x7f:
                                readExtensionPresentValueFutureSum(buffer);
                                break;
                            case 0x80:
                                readExtensionDummyUnits(buffer);
                                break;
                        }
                    } catch { }
                }
            } catch { }
            // Runs before the merge so dummy units replace their measures before the tree's
            // entries are copied into Measures.
            cleanMeasures(measuresHierarchy);
            // Inserting at Count minus the original count keeps the new items in order ahead of
            // the existing entries. With one existing entry and items A, B, C, the inserts go to
            // positions 0, 1 and 2, giving [A, B, C, custom].
            var measureCount = measures.Count;
            // Same "root" unwrapping as UpdateIndex applies to Fields.
            if (measuresHierarchy.SubFields.Count == 1 && measuresHierarchy.SubFields[0] is Hierarchy && measuresHierarchy.SubFields[0].Caption == "root") {
                foreach (var item in ((Hierarchy)measuresHierarchy.SubFields[0]).SubFields) {
                    measures.Insert(measures.Count - measureCount, item);
                }
            } else {
                foreach (var item in measuresHierarchy.SubFields) {
                    measures.Insert(measures.Count - measureCount, item);
                }
            }

            ExtensionsIsLoaded = true;
            if (IndexChanged != null)
                IndexChanged();
        }
        #endregion

        #region Update Structure
        /// <summary>
        /// Applies the license and compatibility data first, then reads the index buffer. Each of
        /// the two sections, content then structure, is preceded by one byte that is skipped
        /// without being checked.
        /// </summary>
        public void UpdateIndex(StructureIndexPackage indexPackage) {

            UserLicense.Instance.CellsToCopy = indexPackage.CellsToCopy;
            UserLicense.Instance.ExpireDate = indexPackage.ExpireDate;

            CubeAccess.SetCubeCompatibility(indexPackage.CompatibleCubeIds);

            var br = new BinaryReader(new MemoryStream(indexPackage.IndexBuffer));

            // Content
            br.ReadByte();
            measuresHierarchy = readIndexHierarchy(br);

            // Structure
            br.ReadByte();
            var h = readIndexHierarchy(br);

            // Measures is reset to just the custom items hierarchy; the content tree is merged in
            // only when extensions arrive.
            measures.Clear();
            var customMeasures = new Hierarchy("My custom calculated items", 0);
            customMeasures.LicenseState = FieldLicenseState.Show;
            measures.Add(customMeasures);

            fields.Clear();
            // If the structure tree's only child, or its first child when the second is "Custom
            // Members", is a hierarchy captioned "root", that root's children become the fields
            // and "Custom Members" is left out. In every other case all children are added
            // directly.
            if (h.SubFields.Count == 1 || (h.SubFields.Count == 2 && h.SubFields[1].Caption == "Custom Members")) {
                if (h.SubFields[0] is Hierarchy && h.SubFields[0].Caption == "root") {
                    foreach (var item in ((Hierarchy)h.SubFields[0]).SubFields) {
                        fields.Add(item);
                    }
                    IsLoaded = true;
                    if (IndexChanged != null)
                        IndexChanged();
                    return;
                }
            }
            {
                foreach (var item in h.SubFields) {
                    fields.Add(item);
                }
            }
            IsLoaded = true;
            if (IndexChanged != null)
                IndexChanged();
        }
        /// <summary>
        /// Data for an unregistered id, or for an id registered to a non-measure field, is dropped.
        /// </summary>
        public void UpdateFragment(StructureFragmentValuePackage fragPack) {
            // Find the split
            if (allFields.ContainsKey(fragPack.ValueId)) {
                var field = allFields[fragPack.ValueId];
                if (field is MeasureField)
                    fragPack.LoadInto((MeasureField)field);
            }
        }
        /// <summary>
        /// Same as the value overload, but keyed by LevelId and loaded only into SplitItem entries.
        /// </summary>
        public void UpdateFragment(StructureFragmentPackage fragPack) {
            // Find the split
            if (allFields.ContainsKey(fragPack.LevelId)) {
                var field = allFields[fragPack.LevelId];
                if (field is SplitItem)
                    fragPack.LoadInto((SplitItem)field);
            }
        }
        #endregion

        #region Extension help functions
        /// <summary>
        /// Walks the tree recursively. A measure with units that is not itself a dummy unit is
        /// removed when a dummy unit's Id equals its units group's top parent measure id, and the
        /// dummy unit is inserted into the freed slot the first time only. Later measures of the
        /// same group are just removed. For [A, B, C] with B matched at i=1, RemoveAt leaves i=0,
        /// Insert at ++i gives [A, U, C] with i=1, and the loop continues at C.
        /// </summary>
        private void cleanMeasures(Hierarchy m) {
            for (int i = 0; i < m.SubFields.Count; i++) {
                var field = m.SubFields[i];
                if (field is MeasureField) {
                    var seriesField = (MeasureField)field;
                    if (seriesField.HasUnits == true && !(seriesField is DummyUnitsMeasureField)) {
                        if (!seriesField.HasUnits && Jallalin.ZalnoZa.Datastructure.UnitsSystem.UnitsSystem.IsAUnit(seriesField)) {
                            m.SubFields.RemoveAt(i--);
                        } else {
                            var unit = dummyUnits.Find(du => du.Id == seriesField.UnitsGroup_BigParent.MeasureFieldId);
                            if (unit != null) {
                                m.SubFields.RemoveAt(i--);
                                // A dummy unit that is not yet visible takes the state of the
                                // measure it replaces.
                                if (unit.LicenseState != FieldLicenseState.Show) {
                                    unit.LicenseState = seriesField.LicenseState;
                                }
                                if (!unit.AlreadyInHierarchy) {
                                    unit.AlreadyInHierarchy = true;
                                    m.SubFields.Insert(++i, unit);
                                }
                            }
                        }
                    }
                } else if (field is Hierarchy) {
                    cleanMeasures((Hierarchy)field);
                }
            }     
        }

        private static void fireProgress(int progress, string text) {
            if (Progress != null)
                Progress(progress, text);
        }
        #endregion

        #region Static CubeStructure

        #region Properties
        /// <summary>
        /// Each call to LoadStructure or LoadDummyStructure replaces this instance; the static
        /// helpers below all work on the current one.
        /// </summary>
        public static CubeStructure Structure {
            get;
            private set;
        }
        #endregion

        #region Functions
        /// <summary>
        /// Returns null for an unknown id.
        /// </summary>
        public CubeField GetField(uint id) {
            if (allFields.ContainsKey(id)) {
                return allFields[id];
            }
            return null;
        }

        /// <summary>
        /// Case-insensitive match on SeriesName. FirstOrDefault on the dictionary yields a default
        /// pair, so no match returns null; with several matches, dictionary enumeration order
        /// decides which one is returned.
        /// </summary>
        public CubeField GetField(string name) {
            return allFields.FirstOrDefault(x => x.Value.SeriesName.ToLower() == name.ToLower()).Value;
        }

        /// <summary>
        /// Returns the literal text "Not found" rather than null for an unknown id.
        /// </summary>
        public string GetCaptionForId(uint id) {
            if (allFields.ContainsKey(id)) {
                return allFields[id].Name;
            }
            return "Not found";
        }

        /// <summary>
        /// Lookup order: user-defined patterns by exact name, then the country-code table for names
        /// whose last comma is fourth from the end, then the general table. For "Name, XY" the
        /// comma sits at Length-4, so "XY" is looked up with split name "CountryCode" when the
        /// member has a split field, or "ValueItem" otherwise. The result is cloned and renamed to
        /// the full member name.
        /// </summary>
        public PatternInfo GetPatternInfo(MemberField member) {
            var memberName = member.Name;
            if (CustomBitmaps.UserDefinedPatterns.ContainsKey(memberName)) {
                return CustomBitmaps.UserDefinedPatterns[memberName];
            }

            if (memberName.Length > 3 && memberName.LastIndexOf(",", System.StringComparison.Ordinal) == memberName.Length - 4) {
                var pattern = GetPatternFromDictionary(CountryCodePatterns, memberName.Substring(memberName.Length - 2), member.SplitField != null ? "CountryCode" : "ValueItem").Clone();
                pattern.Name = memberName;
                return pattern;
            }
            return GetPatternFromDictionary(Patterns, member.Name, member.SplitField != null ? member.SplitField.Name : "ValueItem");
        }

        /// <summary>
        /// Tries "name (index)" and recurses with index+1 while a top-level child of the hierarchy
        /// already has that name. If "Sales (2)" exists, the call with index 2 returns "Sales (3)".
        /// </summary>
        private static string getRenameName(string name, int index, Hierarchy hierarchy) {
            var newName = name + " (" + index + ")";
            foreach (CubeField field in hierarchy.SubFields) {
                if (field.Name == newName) {
                    return getRenameName(name, index + 1, hierarchy);
                }
            }
            return newName;
        }

        /// <summary>
        /// Looks for a same-name item in the custom hierarchy. When creatingNew, OK marks the old
        /// item for replacement and Cancel returns null. Otherwise a dialog offers OK to replace,
        /// Yes to rename starting from " (2)", Ignore to reuse the existing field, with any other
        /// result returning null. The loop does not stop at the first match, so each same-named
        /// item prompts.
        /// </summary>
        public static CustomCalculatedMeasureField CreateCustomCalculatedItem(string command, string fullName, uint id, object unit, List<MeasureField> list, bool creatingNew, bool considerBlankAsZero) {
            var customRootHierarchy = GetCustomCalculatedItemsHierarchy();
            CustomCalculatedMeasureField field = null;
            var reusedExisting = false;
            CubeField fieldToRemove = null;
            if (customRootHierarchy != null) {
                foreach (var xField in customRootHierarchy.SubFields) {
                    if (xField is CustomCalculatedMeasureField && xField.Name == fullName) {
                        if (creatingNew) {
                            var dr = MessageBox.Show("Do you want to overwrite the item stored in \"My Custom Items\"?", "Item with same name exists", MessageBoxButtons.OKCancel);
                            switch (dr) {
                                case DialogResult.OK:
                                    fieldToRemove = xField;
                                    break;
                                case DialogResult.Cancel:
                                    return null;
                            }
                        } else {
                            var dialog = new CustomCalculatedItemCreateForm();
                            switch (dialog.ShowDialog()) {
                                case DialogResult.OK:
                                    fieldToRemove = xField;
                                    break;
                                case DialogResult.Yes:
                                    fullName = getRenameName(fullName, 2, customRootHierarchy);
                                    break;
                                case DialogResult.Ignore:
                                    field = (CustomCalculatedMeasureField)xField;
                                    reusedExisting = true;
                                    break;
                                default:
                                    return null;
                            }
                        }
                    }
                }
                // The replaced item is removed from the hierarchy and from the data fields of
                // every tab and slave tab; i-- compensates for the shift after each removal.
                if (fieldToRemove != null) {
                    customRootHierarchy.SubFields.Remove(fieldToRemove);
                    foreach (Tab tab in TabPanel.MainInstance.Tabs) {
                        for (int i = 0; i < tab.Manager.Datas.Count; i++) {
                            if (tab.Manager.Datas[i].Id == fieldToRemove.Id) {
                                tab.Manager.RemoveField(FieldPosition.Datas, tab.Manager.Datas[i]);
                                i--;
                            }
                        }
                        if (tab.SlaveTabs.Count > 0) {
                            foreach (TabSlave tabSlave in tab.SlaveTabs) {
                                for (int i = 0; i < tabSlave.Manager.Datas.Count; i++) {
                                    if (tabSlave.Manager.Datas[i].Id == fieldToRemove.Id) {
                                        tabSlave.Manager.RemoveField(FieldPosition.Datas, tabSlave.Manager.Datas[i]);
                                        i--;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // A reused field keeps its own command and measures, but the units below are still
            // reapplied to it.
            if (field == null) {
                field = new CustomCalculatedMeasureField(command, fullName, id, considerBlankAsZero);
                field.LicenseState = FieldLicenseState.Show;
                field.Measures.AddRange(list);
            }
            // A conversion item builds a new units group named after the field, holding a cloned
            // unit tied to this field's id. Any other value contributes only its ToString text as
            // the units name.
            if (unit is ConversionComboBoxItem) {
                var conv = ((ConversionComboBoxItem)unit).Conversion;
                var uGroup = new UnitsGroup(field.FullName, true, false);
                var uu = conv.Units.Clone(uGroup);
                uu.MeasureFieldId = field.Id;
                uGroup.Units.Add(uu);

                field.SetUnits(uGroup, uu, conv);
                field.OriginalUnitsName = conv.Name;
                field.SystemConversion = conv;

            } else {
                field.UnitsName = unit.ToString();
                field.OriginalUnitsName = null;
            }

            // New items go into the active tab's session under measure category 0; a replacement
            // is swapped in place of the removed field.
            if (creatingNew) {
                TabPanel.MainInstance.ActiveTab.Session.InsertField(field, TabPanel.MainInstance.ActiveTab.Session.GetMeasureCategoryFromIndex(0));
            } else if (fieldToRemove != null) {
                TabPanel.MainInstance.ActiveTab.Session.ReplaceField((MeasureField)fieldToRemove, field);
            }

            // A reused item is already in the hierarchy, so it is not added again.
            if (customRootHierarchy != null) {
                if (!reusedExisting)
                    customRootHierarchy.SubFields.Add(field);
                ToolPanel.Instance.TestFetch();
            }
            return field;
        }
        /// <summary>
        /// Searches only the direct children of the custom hierarchy.
        /// </summary>
        public static CustomCalculatedMeasureField GetCustomItemById(uint id) {
            var customRootHierarchy = GetCustomCalculatedItemsHierarchy();
            if (customRootHierarchy != null) {
                foreach (var item in customRootHierarchy.SubFields) {
                    if (item is CustomCalculatedMeasureField && id == ((CustomCalculatedMeasureField)item).Id) {
                        return (CustomCalculatedMeasureField)item;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Matches by GetHash, and if several match, the last one's clone is returned. Without a
        /// match the item is created with creatingNew false, which can show the overwrite dialog
        /// and can return null.
        /// </summary>
        public static CustomCalculatedMeasureField GetCustomItem(CustomCalculatedMeasureField ccmf) {
            CustomCalculatedMeasureField field = null;
            var customRootHierarchy = GetCustomCalculatedItemsHierarchy();
            var hash = ccmf.GetHash();

            if (customRootHierarchy != null) {
                foreach (var xField in customRootHierarchy.SubFields) {
                    if (xField is CustomCalculatedMeasureField) {
                        var tempField = (CustomCalculatedMeasureField)xField;
                        if (hash == tempField.GetHash()) {
                            field = (CustomCalculatedMeasureField)tempField.Clone();
                        }
                    }
                }
            }

            if (field == null) {
                if (ccmf.HasUnits) {
                    field = CreateCustomCalculatedItem(ccmf.Command, ccmf.FullName, ccmf.Id, new ConversionComboBoxItem(ccmf.ActiveConversion), ccmf.Measures, false, ccmf.ConsiderBlankAsZero);
                } else {
                    field = CreateCustomCalculatedItem(ccmf.Command, ccmf.FullName, ccmf.Id, ccmf.UnitsName, ccmf.Measures, false, ccmf.ConsiderBlankAsZero);
                }
            }
            return field;
        }

        /// <summary>
        /// Looks only at top-level Measures entries, so it returns null before UpdateIndex has run.
        /// </summary>
        public static Hierarchy GetCustomCalculatedItemsHierarchy() {
            var customCalculatedCaption = "My custom calculated items";
            foreach (var item in CubeStructure.Structure.Measures) {
                if (item is Hierarchy && item.Name == customCalculatedCaption) {
                    return (Hierarchy)item;
                }
            }
            return null;
        }
        /// <summary>
        /// Reads UserData\Last\&lt;user&gt;_&lt;cube id&gt;.ccf. Records are 0xaa, a version byte,
        /// an int length and a payload, and the loop stops at the first byte that is not 0xaa.
        /// Versions above 1 are consumed but skipped. Without the custom hierarchy, items are
        /// parsed and then discarded.
        /// </summary>
        public static void LoadCustomCalculatedItems() {
            var customRootHierarchy = GetCustomCalculatedItemsHierarchy();

            FileManager.EnsurePathExists(FilePath.UserData + @"\Last\");

            var fileName = FilePath.UserData + @"\Last\" + ClientConnection.Connection.UserName + "_" + UserLicense.Instance.ActiveCube.Id + ".ccf";
            if (File.Exists(fileName)) {
                var ccfData = new ByteReader(File.ReadAllBytes(fileName));
                while (ccfData.PeekByte() == 0xaa) {
                    ccfData.ReadByte();
                    var version = ccfData.ReadByte();
                    var length = ccfData.ReadInt();
                    var bytes = ccfData.ReadBytes(length);
                    if (version <= 1) {
                        var customField = CustomCalculatedMeasureField.FromBytes(bytes);
                        if (customRootHierarchy != null) {
                            customRootHierarchy.SubFields.Add(customField);
                        }
                    }
                }
                ToolPanel.Instance.TestFetch();
            }
        }

        /// <summary>
        /// Writes each custom item in the record format LoadCustomCalculatedItems reads, always
        /// with version 1. FileMode.Create overwrites the file, so having no items leaves it empty.
        /// </summary>
        public static void SaveCustomCalculatedItems() {
            var bw = new ByteWriter();
            var customRootHierarchy = GetCustomCalculatedItemsHierarchy();
            if (customRootHierarchy != null) {
                foreach (var item in customRootHierarchy.SubFields) {
                    if (item is CustomCalculatedMeasureField) {
                        bw.WriteByte(0xaa);
                        bw.WriteByte(0x01);
                        var bytes = ((CustomCalculatedMeasureField)item).GetBytes();
                        bw.WriteInt(bytes.Length);
                        bw.WriteBytes(bytes);
                    }
                }
            }

            var ccfData = bw.GetBytes();
            FileManager.EnsurePathExists(FilePath.UserData + @"\Last\");
            var fs = new FileStream(FilePath.UserData + @"\Last\" + ClientConnection.Connection.UserName + "_" + UserLicense.Instance.ActiveCube.Id + ".ccf", FileMode.Create, FileAccess.Write);
            fs.Write(ccfData, 0, ccfData.Length);
            fs.Close();
        }

        /// <summary>
        /// The new instance subscribes in its constructor before the request is sent, so the reply
        /// packages reach it.
        /// </summary>
        public static void LoadStructure() {
            Structure = new CubeStructure();
            ClientConnection.Connection.Send(new RequestCubePackage());
        }

        /// <summary>
        /// Registers fields by id only; Measures and Fields stay empty, and with duplicate ids the
        /// last field wins.
        /// </summary>
        public static void LoadDummyStructure(List<CubeField> fields) {
            Structure = new CubeStructure();
            foreach (var field in fields)
            {
                Structure.allFields[field.Id] = field;
            }
        }
        #endregion

        /// <summary>
        /// Tries progressively looser filters, each accepted only when exactly one candidate
        /// remains: a single match by name, then by split name, then split name with a group id,
        /// then empty split name with a group id, then empty split name without one. Take(2) checks
        /// for uniqueness without counting every match. With no match, a new PatternInfo named
        /// after the member is returned. For example, two "X" entries with split names "A" and "B",
        /// looked up with "A", resolve at the second step.
        /// </summary>
        private PatternInfo GetPatternFromDictionary(Dictionary<string, PatternInfo> dictionary, string memberName, string splitItemName)
        {
            var possibleMembers = dictionary.Values.Where(c => c.Name == memberName).ToList();
            if (possibleMembers.Count == 1)
            {
                return possibleMembers.First();
            } else if (possibleMembers.Where(x => x.SplitItemName == splitItemName).Take(2).Count() == 1)  {
                return possibleMembers.First(x => x.SplitItemName == splitItemName);
            } else if (possibleMembers.Where(x => x.SplitItemName == splitItemName && x.CubeGroupId.HasValue).Take(2).Count() == 1) {
                return possibleMembers.First(x => x.SplitItemName == splitItemName && x.CubeGroupId.HasValue);
            } else if (possibleMembers.Where(x => x.SplitItemName == string.Empty && x.CubeGroupId.HasValue).Take(2).Count() == 1) {
                return possibleMembers.First(x => x.SplitItemName == string.Empty && x.CubeGroupId.HasValue);
            } else if (possibleMembers.Where(x => x.SplitItemName == string.Empty && !x.CubeGroupId.HasValue).Take(2).Count() == 1) {
                return possibleMembers.First(x => x.SplitItemName == string.Empty && !x.CubeGroupId.HasValue);
            }
            return new PatternInfo(memberName, memberName);
        }

        #endregion
    }
}
