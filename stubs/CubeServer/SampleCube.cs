// Stand-in for the cube data server's cube store: one cube read from data files (cube.txt and its
// facts CSV; Averages names the values averaged, not summed), its structure index and fragments, and
// table requests aggregated from the facts; the extension records of extensions.txt's measures.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Jallalin.MeldeRo.Package;

namespace CubeServer
{
    /// <summary>
    /// Loads one cube from a key=value settings file (blank and # lines skipped) and its facts CSV,
    /// then answers structure and table requests from memory. Levels and then values take ids from
    /// one counter starting at 100, and each level's members, distinct and sorted ordinally, take
    /// consecutive ids from a second counter starting at 1000, so MemberId turns a member's index
    /// into its id. Each fact is kept as one member index per level plus one float per value, NaN
    /// where blank. BuildIndex hashes the fragments built in the constructor, and Extensions
    /// numbers its records on from the last value's id. Aggregate keeps the facts that pass every
    /// restriction, builds each axis from the member combinations among them, and fills every cell
    /// by summing, or averaging, the matching facts' non-NaN values.
    /// </summary>
    public class SampleCube
    {
        public class Level
        {
            public uint Id;
            public string Name;
            public List<string> Members = new List<string>();
            public uint FirstMemberId;
            public byte[] Fragment;

            public uint MemberId(int index) { return FirstMemberId + (uint)index; }
        }

        public class Value
        {
            public uint Id;
            public string Name;
            public bool Averaged;
            public byte[] Fragment;
        }

        /// <summary>
        /// One axis of a table request: field id (0 = the measures), whether the listed members are
        /// left out (IncludeAll) or the only ones kept.
        /// </summary>
        public class AxisField
        {
            public uint Id;
            public bool IncludeAll = true;
            public List<uint> Members = new List<uint>();
        }

        public class Table
        {
            public List<uint> ColumnFields = new List<uint>();
            public List<uint[]> ColumnLines = new List<uint[]>();
            public List<uint> RowFields = new List<uint>();
            public List<uint[]> RowLines = new List<uint[]>();
            /// <summary>[column, row]; NaN where no fact has a value.</summary>
            public float[,] Cells;
        }

        public int Id { get; private set; }
        public string Name { get; private set; }
        public DateTime Version { get; private set; }
        public int CellsToCopy { get; private set; }
        public DateTime ExpireDate { get; private set; }
        public List<Level> Levels { get; } = new List<Level>();
        public List<Value> Values { get; } = new List<Value>();

        // per fact: member index per level, value per measure (NaN when blank)
        private readonly List<int[]> factMembers = new List<int[]>();
        private readonly List<float[]> factValues = new List<float[]>();

        public SampleCube(string cubeFile)
        {
            var settings = File.ReadAllLines(cubeFile)
                .Where(l => l.Trim().Length > 0 && !l.StartsWith("#"))
                .Select(l => l.Split(new[] { '=' }, 2))
                .ToDictionary(p => p[0].Trim(), p => p[1].Trim());
            Id = int.Parse(settings["Id"]);
            Name = settings["Name"];
            Version = DateTime.ParseExact(settings["Version"], "yyyy-MM-dd", CultureInfo.InvariantCulture);
            CellsToCopy = int.Parse(settings["CellsToCopy"]);
            ExpireDate = DateTime.ParseExact(settings["ExpireDate"], "yyyy-MM-dd", CultureInfo.InvariantCulture);

            var levelNames = settings["Levels"].Split(',').Select(s => s.Trim()).ToList();
            var valueNames = settings["Values"].Split(',').Select(s => s.Trim()).ToList();
            var lines = File.ReadAllLines(Path.Combine(Path.GetDirectoryName(cubeFile), settings["Facts"]))
                .Where(l => l.Trim().Length > 0).Select(l => l.Split(',')).ToList();
            var header = lines[0].Select(s => s.Trim()).ToList();
            var rows = lines.Skip(1).ToList();

            uint nextId = 100;
            uint nextMemberId = 1000;
            foreach (var name in levelNames)
            {
                var column = header.IndexOf(name);
                var level = new Level { Id = nextId++, Name = name, FirstMemberId = nextMemberId };
                level.Members = rows.Select(r => r[column].Trim()).Distinct().OrderBy(m => m, StringComparer.Ordinal).ToList();
                nextMemberId += (uint)level.Members.Count;
                Levels.Add(level);
            }
            string averages;
            var averaged = settings.TryGetValue("Averages", out averages) ? averages.Split(',').Select(s => s.Trim()).ToList() : new List<string>();
            foreach (var name in valueNames)
                Values.Add(new Value { Id = nextId++, Name = name, Averaged = averaged.Contains(name) });

            foreach (var row in rows)
            {
                factMembers.Add(Levels.Select(l => l.Members.IndexOf(row[header.IndexOf(l.Name)].Trim())).ToArray());
                factValues.Add(Values.Select(v =>
                {
                    var text = row[header.IndexOf(v.Name)].Trim();
                    return text.Length == 0 ? float.NaN : float.Parse(text, CultureInfo.InvariantCulture);
                }).ToArray());
            }

            // Fragment bodies: a level's members as uint32 id + BinaryWriter string; a value's links
            // as the uint32 ids of the levels it can be split by (all of them here).
            foreach (var level in Levels)
            {
                var ms = new MemoryStream();
                var bw = new BinaryWriter(ms);
                for (int i = 0; i < level.Members.Count; i++)
                {
                    bw.Write(level.MemberId(i));
                    bw.Write(level.Members[i]);
                }
                level.Fragment = ms.ToArray();
            }
            foreach (var value in Values)
                value.Fragment = Levels.SelectMany(l => BitConverter.GetBytes(l.Id)).ToArray();
        }

        /// <summary>
        /// The structure index: byte, measures hierarchy, byte, structure hierarchy; each child carries
        /// the SHA-256 of its fragment so the client can tell a stale cache.
        /// </summary>
        public byte[] BuildIndex()
        {
            var ms = new MemoryStream();
            var bw = new BinaryWriter(ms);
            bw.Write((byte)0x01);
            bw.Write(1u);
            bw.Write("Measures");
            bw.Write((byte)0x15);
            foreach (var value in Values)
            {
                bw.Write((byte)0x03);
                bw.Write(value.Id);
                bw.Write(value.Name);
                bw.Write(Hash(value.Fragment));
            }
            bw.Write((byte)0x16);
            bw.Write((byte)0x02);
            bw.Write(2u);
            bw.Write("Structure");
            bw.Write((byte)0x15);
            foreach (var level in Levels)
            {
                bw.Write((byte)0x02);
                bw.Write(level.Id);
                bw.Write(level.Name);
                bw.Write(Hash(level.Fragment));
            }
            bw.Write((byte)0x16);
            return ms.ToArray();
        }

        /// <summary>
        /// The structure's extension records (type byte, int length, body) for the lines of
        /// extensions.txt, ids following the values':
        /// interpolated;name;factor caption;factor;max;min;granularity;measures;points (0x7B) and
        /// presentvalue;name;discount rate;measure (0x7E); measures by name, lists comma-separated.
        /// </summary>
        public byte[] Extensions(IEnumerable<string[]> lines)
        {
            var all = new ByteWriter();
            var id = Values.Last().Id;
            foreach (var p in lines)
            {
                var bw = new ByteWriter();
                bw.WriteUInt(++id);
                bw.WriteString(p[1]);
                var interpolated = p[0] == "interpolated";
                if (interpolated)
                {
                    bw.WriteString(p[2]);
                    foreach (var number in p.Skip(3).Take(4))
                        bw.WriteFloat(float.Parse(number, CultureInfo.InvariantCulture));
                }
                bw.WriteInt(-1); // no folder
                if (!interpolated)
                    bw.WriteFloat(float.Parse(p[2], CultureInfo.InvariantCulture));
                bw.WriteByte(0x64);
                foreach (var name in p[interpolated ? 7 : 3].Split(','))
                {
                    bw.WriteByte(0x96);
                    bw.WriteUInt(Values.First(v => v.Name == name.Trim()).Id);
                }
                if (interpolated)
                {
                    bw.WriteByte(0x66);
                    foreach (var point in p[8].Split(','))
                    {
                        bw.WriteByte(0x96);
                        bw.WriteFloat(float.Parse(point, CultureInfo.InvariantCulture));
                    }
                }
                var body = bw.GetBytes();
                all.WriteByte(interpolated ? 0x7B : 0x7E);
                all.WriteInt(body.Length);
                all.WriteBytes(body);
            }
            return all.GetBytes();
        }

        public static byte[] Hash(byte[] data)
        {
            using (var sha = SHA256.Create())
                return sha.ComputeHash(data);
        }

        public Level FindLevel(uint id) { return Levels.FirstOrDefault(l => l.Id == id); }

        public Value FindValue(uint id) { return Values.FirstOrDefault(v => v.Id == id); }

        public string NameOf(uint id)
        {
            return FindLevel(id)?.Name ?? FindValue(id)?.Name;
        }

        /// <summary>
        /// Sums (an averaged value: averages) the requested values over the facts that pass the filters and
        /// the axis member lists, split by the column and row fields. An axis lists the member combinations that occur,
        /// crossed with the values where the measures field (id 0) stands on it; an axis with no
        /// fields has one line. With excludeYear the filters on "Year" are not applied.
        /// Throws ArgumentException for an unknown field or value.
        /// </summary>
        public Table Aggregate(List<uint> values, List<AxisField> rows, List<AxisField> columns, List<AxisField> filters, bool excludeYear)
        {
            var measures = values.Distinct().Select(id => FindValue(id) ?? throw new ArgumentException("Unknown value " + id)).ToList();
            var restrictions = new List<AxisField>(rows.Concat(columns));
            restrictions.AddRange(filters.Where(f => !(excludeYear && FindLevel(f.Id)?.Name == "Year")));

            var passing = new List<int>();
            for (int fact = 0; fact < factMembers.Count; fact++)
            {
                var pass = true;
                foreach (var field in restrictions)
                {
                    if (field.Id == 0)
                        continue;
                    var level = FindLevel(field.Id) ?? throw new ArgumentException("Unknown field " + field.Id);
                    var listed = field.Members.Contains(level.MemberId(factMembers[fact][Levels.IndexOf(level)]));
                    if (listed == field.IncludeAll)
                        pass = false;
                }
                if (pass)
                    passing.Add(fact);
            }

            var table = new Table();
            table.ColumnFields = columns.Count == 0 ? new List<uint> { 0 } : columns.Select(c => c.Id).ToList();
            table.RowFields = rows.Count == 0 ? new List<uint> { 0 } : rows.Select(r => r.Id).ToList();
            table.ColumnLines = Lines(columns, passing, measures);
            table.RowLines = Lines(rows, passing, measures);
            int valueColumn = columns.FindIndex(c => c.Id == 0);
            int valueRow = rows.FindIndex(r => r.Id == 0);

            table.Cells = new float[table.ColumnLines.Count, table.RowLines.Count];
            for (int x = 0; x < table.ColumnLines.Count; x++)
            {
                for (int y = 0; y < table.RowLines.Count; y++)
                {
                    uint valueId = valueColumn >= 0 ? table.ColumnLines[x][valueColumn]
                        : valueRow >= 0 ? table.RowLines[y][valueRow] : measures[0].Id;
                    int measure = Values.IndexOf(FindValue(valueId));
                    float sum = float.NaN;
                    int count = 0;
                    foreach (var fact in passing)
                    {
                        if (!Matches(fact, columns, table.ColumnLines[x]) || !Matches(fact, rows, table.RowLines[y]))
                            continue;
                        var v = factValues[fact][measure];
                        if (!float.IsNaN(v))
                        {
                            sum = float.IsNaN(sum) ? v : sum + v;
                            count++;
                        }
                    }
                    table.Cells[x, y] = Values[measure].Averaged ? sum / count : sum;
                }
            }
            return table;
        }

        private bool Matches(int fact, List<AxisField> fields, uint[] line)
        {
            for (int i = 0; i < fields.Count; i++)
            {
                if (fields[i].Id == 0)
                    continue;
                var level = FindLevel(fields[i].Id);
                if (level.MemberId(factMembers[fact][Levels.IndexOf(level)]) != line[i])
                    return false;
            }
            return true;
        }

        private List<uint[]> Lines(List<AxisField> fields, List<int> passing, List<Value> measures)
        {
            if (fields.Count == 0)
                return new List<uint[]> { new uint[] { 0 } };
            // Member combinations that occur, in member order; then each crossed with the values.
            var combos = passing
                .Select(fact => fields.Select(f => f.Id == 0 ? 0u : MemberOf(fact, f.Id)).ToArray())
                .GroupBy(c => string.Join(",", c)).Select(g => g.First())
                .ToList();
            var lines = new List<uint[]>();
            foreach (var combo in combos)
            {
                if (fields.Any(f => f.Id == 0))
                {
                    int at = fields.FindIndex(f => f.Id == 0);
                    foreach (var measure in measures)
                    {
                        var line = (uint[])combo.Clone();
                        line[at] = measure.Id;
                        lines.Add(line);
                    }
                }
                else
                    lines.Add(combo);
            }
            lines.Sort((a, b) =>
            {
                for (int i = 0; i < a.Length; i++)
                {
                    int order = fields[i].Id == 0
                        ? measures.FindIndex(m => m.Id == a[i]).CompareTo(measures.FindIndex(m => m.Id == b[i]))
                        : a[i].CompareTo(b[i]);
                    if (order != 0)
                        return order;
                }
                return 0;
            });
            return lines;
        }

        private uint MemberOf(int fact, uint levelId)
        {
            var level = FindLevel(levelId);
            return level.MemberId(factMembers[fact][Levels.IndexOf(level)]);
        }
    }
}
