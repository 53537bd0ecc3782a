// Stand-in for Esri.ArcGISRuntime.Data (ArcGIS Runtime SDK for .NET, not served): features, tables and
// queries (a where clause is run by System.Data's DataTable.Select). ShapefileFeatureTable reads a
// shapefile's header and shapes (.shp: points, multipoints, lines and polygons, x and y only), fields
// and rows (.dbf) and notes whether its projection file (.prj) is there.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Esri.ArcGISRuntime.Geometry;

namespace Esri.ArcGISRuntime.Data
{
    public class Field
    {
        public Field(string name, string fieldType, bool isEditable)
        {
            Name = name;
            FieldType = fieldType;
            IsEditable = isEditable;
        }

        public string Name { get; }
        /// <summary>
        /// FieldType is a string such as "esriFieldTypeDouble" in this stub, whereas in ArcGIS
        /// Runtime Field.FieldType is a value of the FieldType enum.
        /// </summary>
        public string FieldType { get; }
        public bool IsEditable { get; }
    }

    public class Feature
    {
        /// <summary>
        /// This stub lets any code build a feature with a public constructor; in ArcGIS Runtime,
        /// features come from a table, through its queries or CreateFeature.
        /// </summary>
        public Feature(FeatureTable table, IDictionary<string, object> attributes, Geometry.Geometry geometry = null)
        {
            FeatureTable = table;
            Attributes = attributes;
            Geometry = geometry;
        }

        public FeatureTable FeatureTable { get; }
        public IDictionary<string, object> Attributes { get; }
        public Geometry.Geometry Geometry { get; set; }
    }

    public class ArcGISFeature : Feature
    {
        public ArcGISFeature(FeatureTable table, IDictionary<string, object> attributes, Geometry.Geometry geometry = null)
            : base(table, attributes, geometry) { }
    }

    public class QueryParameters
    {
        public string WhereClause { get; set; }
        public bool ReturnGeometry { get; set; }
        public int MaxFeatures { get; set; }
        public int ResultOffset { get; set; }
    }

    public class FeatureQueryResult : IEnumerable<Feature>
    {
        private readonly IList<Feature> _features;
        internal FeatureQueryResult(IList<Feature> features) { _features = features; }
        public IEnumerator<Feature> GetEnumerator() => _features.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public abstract class FeatureTable : Loadable
    {
        public string TableName { get; protected set; }
        public GeometryType GeometryType { get; protected set; }
        public SpatialReference SpatialReference { get; protected set; }
        public IReadOnlyList<Field> Fields { get; protected set; } = new Field[0];

        protected virtual IList<Feature> ReadFeatures() => new List<Feature>();

        /// <summary>The box around all features' geometry; null when none has any.</summary>
        public Envelope Extent
        {
            get
            {
                var points = ReadFeatures().Where(feature => feature.Geometry != null).SelectMany(feature => feature.Geometry.Points).ToList();
                return points.Count == 0 ? null
                    : new Envelope(points.Min(p => p.X), points.Min(p => p.Y), points.Max(p => p.X), points.Max(p => p.Y), SpatialReference);
            }
        }

        /// <summary>
        /// The features whose attributes match the where clause (all, when none), handed on to
        /// System.Data's expression evaluator (DataTable.Select) over a table of one column per field
        /// or attribute, typed from the values; a clause it cannot parse, or that names no column,
        /// throws its error.
        /// </summary>
        public Task<FeatureQueryResult> QueryFeaturesAsync(QueryParameters parameters)
        {
            var all = ReadFeatures();
            var table = new DataTable();
            foreach (var name in Fields.Select(field => field.Name).Concat(all.SelectMany(feature => feature.Attributes.Keys)).Distinct())
            {
                var types = all.Select(feature => feature.Attributes.TryGetValue(name, out var value) ? value : null).Where(value => value != null).Select(value => value.GetType()).Distinct().ToList();
                table.Columns.Add(name, types.Count == 1 ? types[0] : typeof(object));
            }
            foreach (var feature in all)
                table.Rows.Add(table.Columns.Cast<DataColumn>().Select(column => feature.Attributes.TryGetValue(column.ColumnName, out var value) ? value ?? DBNull.Value : DBNull.Value).ToArray());
            var matches = new HashSet<DataRow>(table.Select(parameters?.WhereClause ?? ""));
            IEnumerable<Feature> features = all.Where((feature, i) => matches.Contains(table.Rows[i]));
            if (parameters != null && parameters.ResultOffset > 0) features = features.Skip(parameters.ResultOffset);
            if (parameters != null && parameters.MaxFeatures > 0) features = features.Take(parameters.MaxFeatures);
            return Task.FromResult(new FeatureQueryResult(features.ToList()));
        }
    }

    public class ServiceFeatureTable : FeatureTable
    {
        public ServiceFeatureTable(Uri uri)
        {
            Source = uri;
            // The name is the URI's last segment, so ".../FeatureServer/0" gives "0". No service
            // is ever contacted: the inherited ReadFeatures returns no features, so every query is
            // empty and Extent is null. ArcGIS Runtime instead loads the name and the features
            // from the feature service.
            TableName = uri.Segments.LastOrDefault();
        }

        public Uri Source { get; }
    }

    public class ShapefileFeatureTable : FeatureTable
    {
        private readonly string _path;

        private ShapefileFeatureTable(string path) { _path = path; }

        public static Task<ShapefileFeatureTable> OpenAsync(string path)
        {
            return Task.Run(() =>
            {
                var table = new ShapefileFeatureTable(path);
                table.ReadHeader();
                return table;
            });
        }

        private void ReadHeader()
        {
            if (!File.Exists(_path)) throw new FileNotFoundException("Shapefile not found", _path);
            TableName = Path.GetFileNameWithoutExtension(_path);
            using (var reader = new BinaryReader(File.OpenRead(_path)))
            {
                // Main file header: big-endian file code 9994, then the shape type at byte 32.
                var code = reader.ReadBytes(4);
                if (code.Length < 4 || code[0] != 0 || code[1] != 0 || code[2] != 0x27 || code[3] != 0x0A)
                    throw new InvalidDataException("Not a shapefile: " + _path);
                reader.BaseStream.Position = 32;
                GeometryType = ToGeometryType(reader.ReadInt32());
            }
            var prj = Path.ChangeExtension(_path, ".prj");
            // The projection is only guessed: a .prj whose text contains "Mercator" gives Web
            // Mercator and any other gives WGS 84, while ArcGIS Runtime uses the projection the
            // file defines. With no .prj, SpatialReference stays null.
            if (File.Exists(prj))
                SpatialReference = File.ReadAllText(prj).Contains("Mercator") ? SpatialReferences.WebMercator : SpatialReferences.Wgs84;
            Fields = ReadDbf(out _).Fields;
            LoadStatus = LoadStatus.Loaded;
        }

        private static GeometryType ToGeometryType(int shapeType)
        {
            switch (shapeType % 10)
            {
                case 1: return GeometryType.Point;
                case 3: return GeometryType.Polyline;
                case 5: return GeometryType.Polygon;
                case 8: return GeometryType.Multipoint;
                default: return GeometryType.Unknown;
            }
        }

        protected override IList<Feature> ReadFeatures()
        {
            ReadDbf(out var rows);
            var shapes = ReadShapes();
            return rows.Select((row, i) => (Feature)new ArcGISFeature(this, row, i < shapes.Count ? shapes[i] : null)).ToList();
        }

        /// <summary>
        /// The .shp records after the 100-byte header: a big-endian record header (number, length in
        /// 16-bit words), then the shape type; a point is x, y; a multipoint, line or polygon is a
        /// box, the part and point counts, the parts' first point indexes and the points (any z and
        /// m values after them are skipped). A null shape gives no geometry.
        /// </summary>
        private List<Geometry.Geometry> ReadShapes()
        {
            var shapes = new List<Geometry.Geometry>();
            using (var reader = new BinaryReader(File.OpenRead(_path)))
            {
                reader.BaseStream.Position = 100;
                while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length)
                {
                    reader.ReadInt32();
                    var length = reader.ReadBytes(4);
                    var next = reader.BaseStream.Position + 2L * ((length[0] << 24) | (length[1] << 16) | (length[2] << 8) | length[3]);
                    var type = ToGeometryType(reader.ReadInt32());
                    Func<MapPoint> point = () => new MapPoint(reader.ReadDouble(), reader.ReadDouble(), SpatialReference);
                    if (type == GeometryType.Point)
                        shapes.Add(point());
                    else if (type == GeometryType.Unknown)
                        shapes.Add(null);
                    else
                    {
                        reader.BaseStream.Position += 32;
                        var partCount = type == GeometryType.Multipoint ? 1 : reader.ReadInt32();
                        var pointCount = reader.ReadInt32();
                        var starts = Enumerable.Range(0, partCount).Select(i => type == GeometryType.Multipoint ? 0 : reader.ReadInt32()).ToList();
                        var points = Enumerable.Range(0, pointCount).Select(i => point()).ToList();
                        var parts = starts.Select((start, i) => points.Skip(start).Take((i + 1 < starts.Count ? starts[i + 1] : pointCount) - start));
                        shapes.Add(type == GeometryType.Multipoint ? new Multipoint(points, SpatialReference)
                            : type == GeometryType.Polyline ? new Polyline(parts, SpatialReference)
                            : (Geometry.Geometry)new Polygon(parts, SpatialReference));
                    }
                    reader.BaseStream.Position = next;
                }
            }
            return shapes;
        }

        /// <summary>dBASE III: 32-byte header, 32-byte field descriptors ended by 0x0D, then fixed-width rows (a blank number is null).</summary>
        private (IReadOnlyList<Field> Fields, int Count) ReadDbf(out List<IDictionary<string, object>> rows)
        {
            rows = new List<IDictionary<string, object>>();
            var dbf = Path.ChangeExtension(_path, ".dbf");
            var fields = new List<Field>();
            if (!File.Exists(dbf)) return (fields, 0);
            var bytes = File.ReadAllBytes(dbf);
            var count = BitConverter.ToInt32(bytes, 4);
            var headerLength = BitConverter.ToInt16(bytes, 8);
            var recordLength = BitConverter.ToInt16(bytes, 10);
            var widths = new List<int>();
            var types = new List<char>();
            fields.Add(new Field("FID", "esriFieldTypeOID", false));
            for (var offset = 32; offset + 32 <= headerLength && bytes[offset] != 0x0D; offset += 32)
            {
                var name = Encoding.ASCII.GetString(bytes, offset, 11).TrimEnd('\0', ' ');
                var type = (char)bytes[offset + 11];
                widths.Add(bytes[offset + 16]);
                types.Add(type);
                fields.Add(new Field(name, type == 'N' || type == 'F' ? "esriFieldTypeDouble" : type == 'D' ? "esriFieldTypeDate" : "esriFieldTypeString", true));
            }
            for (var r = 0; r < count; r++)
            {
                var start = headerLength + r * recordLength;
                if (start + recordLength > bytes.Length) break;
                var row = new Dictionary<string, object> { ["FID"] = r };
                var position = start + 1;
                for (var f = 0; f < widths.Count; f++)
                {
                    var text = Encoding.ASCII.GetString(bytes, position, widths[f]).Trim();
                    position += widths[f];
                    var numeric = types[f] == 'N' || types[f] == 'F';
                    // Fields of type 'D' are declared esriFieldTypeDate but keep their raw text as
                    // the value, while ArcGIS Runtime returns date attributes as DateTimeOffset
                    // values.
                    row[fields[f + 1].Name] = numeric && double.TryParse(text, System.Globalization.NumberStyles.Float,
                        System.Globalization.CultureInfo.InvariantCulture, out var number) ? (object)number : numeric && text.Length == 0 ? null : text;
                }
                rows.Add(row);
            }
            return (fields, count);
        }
    }
}
