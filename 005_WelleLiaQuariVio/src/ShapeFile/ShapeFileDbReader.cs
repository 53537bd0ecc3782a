/*
 * Parses a dBASE attribute table read whole into memory. Field descriptors after a 32-byte header
 * give each column's name and width. Every fixed-length record is then cut into those widths,
 * trimmed, and stored in Records by column name and zero-based row.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace WelleLia.QuariVio.ShapeFile
{
    class ShapeFileDbReader
    {
        private byte[] bytes;

        public MapInfo Records;

        internal ShapeFileDbReader(string path)
        {
            bytes = File.ReadAllBytes(path);
            Records = new MapInfo();
            List<DbColumn> cols = new List<DbColumn>();

            int headerSize = BitConverter.ToInt32(bytes, 0);
            int headerEnd = BitConverter.ToInt16(bytes, 8);
            int recordSize = BitConverter.ToInt16(bytes, 10);

            int fileIndex = 32;

            // Descriptors are 32 bytes each and end with a terminator byte at headerEnd - 1. With
            // three columns headerEnd is 129, the loop reads at 32, 64 and 96, and the increment
            // below moves 128 to 129, the first record.
            while (fileIndex < headerEnd - 1)
            {
                var colName = Encoding.ASCII.GetString(bytes, fileIndex, 11).Replace("\0", "");
                var dataType = Encoding.ASCII.GetString(bytes, fileIndex + 11, 1);
                var dataAdress = BitConverter.ToInt32(bytes, fileIndex + 12);
                var fieldLength = bytes[fileIndex + 16];
                var decimalCount = bytes[fileIndex + 17];
                cols.Add(new DbColumn
                    {
                        Name = colName,
                        Length = fieldLength
                    });
                fileIndex += 32;
            }
            fileIndex++;

            var dataCount = 0;
            while (fileIndex <= bytes.Length - recordSize)
            {
                // Skips the record's leading deletion-flag byte.
                int recordIndex = fileIndex + 1;
                foreach (var col in cols)
                {
                    if (col.Length > recordSize) break;
                    var str = Encoding.Default.GetString(bytes, recordIndex, col.Length).Trim();
                    recordIndex += col.Length;
                    Records[col.Name, dataCount] = str;
                }
                dataCount++;
                fileIndex += recordSize;
            }
        }
    }
}
