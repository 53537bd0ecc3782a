using System.Collections.Generic;

namespace WelleLia.QuariVio.ShapeFile
{
    /// <summary>
    /// Class for holding extra information from a shape file.
    /// </summary>
    class MapInfo
    {
        /// <summary>
        /// Every column list holds exactly Count entries.
        /// </summary>
        public int Count { get; set; }

        public Dictionary<string, List<string>> records = new Dictionary<string, List<string>>();

        /// <summary>
        /// Returns a copy, so changing it does not add or remove columns.
        /// </summary>
        public List<string> Headers { get { return new List<string>(records.Keys); } }

        /// <summary>
        /// Add a data entry into the MapInfo structure. All elements must be a string, people can parse values themselves.
        /// </summary>
        /// <param name="col">The column/parameter that should hold the value</param>
        /// <param name="row">The row/record to assign the value to</param>
        /// <returns>The value assigned to the given column and row.</returns>
        public string this[string col, int row]
        {
            // An unknown column returns an empty string, but a row outside 0..Count-1 throws.
            get
            {
                if (!records.ContainsKey(col))
                    return "";
                return records[col][row];
            }
            set
            {
                // Create new key if needed.
                if (!records.ContainsKey(col))
                {
                    // A new column is back-filled with empty strings up to the existing row count.
                    var strValues = new List<string>();
                    records.Add(col, strValues);
                    for (int i = 0; i < Count; i++)
                        strValues.Add(string.Empty);
                }
                
                // Move forward until reached first free element
                while (Count <= row)
                {
                    // Writing past the end pads every column. For example, with Count 2, writing
                    // row 4 adds three rows and Count becomes 5.
                    foreach (var strings in records.Values)
                        strings.Add(string.Empty);
                    Count++;
                }
                records[col][row] = value;
            }
        }
    }
    /// <summary>
    /// A null ColumnName produces a caption-only line. A ColumnSplit splits the value into parts.
    /// </summary>
    public class MapLabel
    {
        public string Caption { get; set; }

        public string ColumnName { get; set; }

        public string ColumnSplit { get; set; }

        public MapLabel()
        {
            
        }

        public MapLabel(string columnName)
        {
            ColumnName = columnName;
        }
    }
}
