/*
 * Builds a Map by pairing geometry records from a shape file with rows of its attribute table.
 * FromFile reads the geometry header and then every region. For each region it reads table row
 * RecordNumber - 1, since records are numbered from 1 and rows from 0. Name, Info and the optional
 * SwitchValue come from columns of that row. The shorter overloads use a column called "Name", no
 * switch column and no info labels.
 */
using System;
using System.Collections.Generic;
using WelleLia.QuariVio.ShapeFile;
using System.IO;

namespace WelleLia.QuariVio
{
    public class Map
    {
        public List<MapRegion> Polygons { get; set; }
        private readonly object locker = new object();

        public Map() { }

        public static Map FromFile(string filepath)
        {
            return Map.FromFile(filepath, new MapLabel("Name"), null);
        }

        public static Map FromFile(string filepath, MapLabel nameColumn, string switchColumn)
        {
            return Map.FromFile(filepath, nameColumn, switchColumn, new List<MapLabel>());
        }

        public static Map FromFile(string filepath, MapLabel nameColumn, string switchColumn, IEnumerable<MapLabel> infoLabels)
        {
            Map newMap = new Map();
            // A .re1 or .re2 file replaces .dbf or .shp when present; an exception is thrown only
            // when neither form exists.
            if (!File.Exists(filepath + ".dbf") && !File.Exists(filepath + ".re1"))
                throw new Exception("Cannot find all needed files.");
            if (!File.Exists(filepath + ".shp") && !File.Exists(filepath + ".re2"))
                throw new Exception("Cannot find all needed files.");
            ShapeFileDbReader dbFile = new ShapeFileDbReader(filepath + (File.Exists(filepath + ".re1") ? ".re1" : ".dbf"));
            ShapeFileReader shapeFile = new ShapeFileReader(filepath + (File.Exists(filepath + ".re2") ? ".re2" : ".shp"));

            // ReadHeader must run first, moving the cursor past the header so GetRegions starts at
            // the first record.
            shapeFile.ReadHeader();
            newMap.Polygons = shapeFile.GetRegions();

            for (int i = 0; i < newMap.Polygons.Count; i++)
            {
                // An unknown column gives an empty name, because the table indexer returns "" for
                // it.
                var name = dbFile.Records[nameColumn.ColumnName, newMap.Polygons[i].RecordNumber - 1].Trim();
                var info = "";
                if (nameColumn.ColumnSplit != null)
                {
                    // The first piece becomes the name and each later piece an Info line:
                    // "Oslo;Capital" split on ";" gives name "Oslo" and Info "\nCapital".
                    List<string> nameParts = new List<string>(name.Split(new string[] {nameColumn.ColumnSplit}, StringSplitOptions.None));
                    name = nameParts[0];
                    nameParts.RemoveAt(0);
                    foreach (var s in nameParts)
                    {
                        info += "\n" + s.Trim();
                    }
                }
                newMap.Polygons[i].Name = name;
                
                foreach (var infoLabel in infoLabels)
                {
                    string data = infoLabel.ColumnName != null 
                        ? dbFile.Records[infoLabel.ColumnName, newMap.Polygons[i].RecordNumber - 1].Trim() 
                        : string.Empty;

                    // Add spaces if it is a collection
                    if (infoLabel.ColumnName != null && infoLabel.ColumnSplit != null)
                    {
                        // Each split item gets its own line, indented three spaces under the
                        // optional caption; a label without a column adds only its caption line.
                        info += "\n" + (infoLabel.Caption == null ? "" : infoLabel.Caption + ": ");
                        foreach (string s in data.Split(new string[] {infoLabel.ColumnSplit}, StringSplitOptions.None))
                            info += "\n   " + s.Trim();
                    }
                    else
                    {
                        info += "\n" + (infoLabel.Caption == null ? "" : infoLabel.Caption + ": ") + data;
                    }
                }
                newMap.Polygons[i].Info = info;


                if (switchColumn != null)
                    newMap.Polygons[i].SwitchValue = dbFile.Records[switchColumn, newMap.Polygons[i].RecordNumber - 1].Trim();
            }
            shapeFile.Close();
            return newMap;
        }
    }
}
