/*
 * Decodes the geometry file of a shapefile from a byte array through one cursor, index, which
 * every Read method advances. ReadHeader must be called first to move the cursor past the 100-byte
 * header. GetRegions then reads records until the array ends, turning point, polyline and polygon
 * records into MapRegion objects and skipping other types by their declared length. Counts and
 * part offsets are checked against the remaining bytes before arrays are sized from them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using WelleLia.QuariVio.MapProjections;

namespace WelleLia.QuariVio.ShapeFile
{
    class ShapeFileReader
    {
        private int index;
        private byte[] bytes;

        internal ShapeFileReader(string path)
        {
            bytes =  File.ReadAllBytes(path);
        }

        /// <summary>
        /// Advances first and then reads the four bytes just passed, in the machine's byte order.
        /// </summary>
        internal int ReadInt()
        {
            index += sizeof(int);
            return BitConverter.ToInt32(bytes, index - sizeof(int));
        }

        internal int ReadIntBig()
        {
            // Reverses the bytes so the format's big-endian fields decode correctly through
            // BitConverter on a little-endian machine.
            byte[] reverse = new byte[4];
            reverse[0] = bytes[index + 3];
            reverse[1] = bytes[index + 2];
            reverse[2] = bytes[index + 1];
            reverse[3] = bytes[index + 0];
            index += sizeof(int);
            return BitConverter.ToInt32(reverse, 0);
        }

        private int ReadCount(int elementSize)
        {
            int count = ReadInt();
            // Dividing avoids overflowing count * elementSize; with 40 bytes left and 16-byte
            // points, at most 2 are accepted.
            if (count < 0 || count > (bytes.Length - index) / elementSize)
                throw new InvalidDataException("Invalid element count in shape record.");
            return count;
        }

        private int ReadPartOffset(int numPoints, int previous)
        {
            int offset = ReadInt();
            // Offsets must not decrease and must not pass numPoints, so every slice
            // parts[e]..parts[e+1] has a non-negative length; parts {0,3} with 5 points give
            // slices of 3 and 2.
            if (offset < previous || offset > numPoints)
                throw new InvalidDataException("Invalid part offset in shape record.");
            return offset;
        }

        internal double ReadDouble()
        {
            index += sizeof(double);
            return BitConverter.ToDouble(bytes, index - sizeof(double));
        }

        internal RectangleF ReadRectangle()
        {
            double minX = ReadDouble();
            double minY = ReadDouble();
            double maxX = ReadDouble();
            double maxY = ReadDouble();

            // Fields are read in min x, min y, max x, max y order and turned into an origin plus
            // width and height.
            return new RectangleF((float)minX, (float)minY, (float)(maxX - minX), (float)(maxY - minY));
        }

        internal void ReadShapePoint()
        {
            var x = ReadDouble();
            var y = ReadDouble();
        }

        internal ShapeFileHeader ReadHeader()
        {
            var header = new ShapeFileHeader();

            // Byte tally: 4 + 20 + 4 + 4 + 4 + 32 + 32 = 100, which leaves the cursor at the first
            // record.
            var fileCode = ReadIntBig();
            var emptyBlock = ReadInt();
            var emptyBlock2 = ReadInt();
            var emptyBlock3 = ReadInt();
            var emptyBlock4 = ReadInt();
            var emptyBlock5 = ReadInt();
            var fileLength = ReadIntBig();
            var version = ReadInt();
            var shapeType = ReadInt();
            header.BoundingBox = ReadRectangle();
            
            // Elevation and measurements
            var elevation = ReadRectangle();
            
            return header;
        }

        internal List<MapRegion> GetRegions()
        {
            var regions = new List<MapRegion>();

            while (index < bytes.Length)
            {
                var shape = new MapRegion();
                // Each record begins with a big-endian number and a content length counted in
                // 16-bit words.
                shape.RecordNumber = ReadIntBig();
                shape.ContentLength = ReadIntBig();
                var shapeType = ReadInt();
                if (shapeType == 1)
                {
                    var x = ReadDouble();
                    var y = ReadDouble();
                    // x is passed as longitude and y as latitude; the bounding box is a 2-unit
                    // square centered on the point.
                    shape.Points = new[] { new MapPosPoint(new GeoPoint((float)x, (float)y)) };
                    shape.BoundingBox = new RectangleF((float)x - 1f, (float)y - 1f, 2f, 2f);
                    regions.Add(shape);
                }
                else if (shapeType == 3) // Polyline
                {
                    shape.BoundingBox = ReadRectangle();
                    int numParts = ReadCount(sizeof(int));
                    int numPoints = ReadCount(2 * sizeof(double));
                    int[] parts = new int[numParts];

                    for (int i = 0; i < numParts; i++)
                    {
                        parts[i] = ReadPartOffset(numPoints, i > 0 ? parts[i - 1] : 0);
                    }
                    var areas = new MapPolygon[numParts];
                    for (int e = 0; e < numParts; e++)
                    {
                        // This local index shadows the cursor field, but ReadDouble still advances
                        // the field. The parts' points are therefore read in order, numPoints -
                        // parts[0] pairs in all, which is every point when the first offset is 0.
                        int index = parts[e];
                        int index2 = numPoints;
                        if (numParts > e + 1) { index2 = parts[e + 1]; }

                        var poly = new GeoPoint[index2 - index];
                        for (int o = index; o < index2; o++)
                        {
                            var x = ReadDouble();
                            var y = ReadDouble();
                            poly[o - index] = new GeoPoint((float) x, (float) y);
                        }

                        // Polyline parts are marked Line, so createLod does not close them into
                        // rings.
                        areas[e] = new MapPolygon {Type = MapPolygonType.Line};
                        areas[e].SetPath(poly);
                    }

                    shape.Paths = areas;
                    regions.Add(shape);
                }
                else if (shapeType == 5) // Polygon
                {
                    // Read bound
                    shape.BoundingBox = ReadRectangle();
                    int numParts = ReadCount(sizeof(int));
                    int numPoints = ReadCount(2 * sizeof(double));
                    int[] parts = new int[numParts];

                    for (int i = 0; i < numParts; i++)
                    {
                        parts[i] = ReadPartOffset(numPoints, i > 0 ? parts[i - 1] : 0);
                    }
                    var areas = new MapPolygon[numParts];
                    for (int e = 0; e < numParts; e++)
                    {
                        int index = parts[e];
                        int index2 = numPoints;
                        if (numParts > e + 1) { index2 = parts[e + 1]; }

                        var poly = new GeoPoint[index2 - index];
                        for (int o = index; o < index2; o++)
                        {
                            var x = ReadDouble();
                            var y = ReadDouble();
                            poly[o - index] = new GeoPoint((float)x, (float)y);
                        }

                        areas[e] = new MapPolygon();
                        areas[e].SetPath(poly);
                    }

                    shape.Paths = areas;
                    regions.Add(shape);
                }
                else
                {
                    // Content length is in 16-bit words and the 4-byte shape type is already read,
                    // so a length of 10 words skips 20 - 4 = 16 bytes. Clamping to the array end
                    // keeps the loop finite.
                    long skip = (long)shape.ContentLength * 2 - sizeof(int);
                    if (skip < 0)
                        throw new InvalidDataException("Invalid content length in shape record.");
                    index = (int)Math.Min(bytes.Length, index + skip);
                }
            }
            return regions;
        }

        /// <summary>
        /// There is nothing to release, because the constructor already read the whole file into
        /// memory.
        /// </summary>
        internal void Close()
        {
        }
    }
}
