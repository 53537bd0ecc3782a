/*
 * Holds the data records for asset reports: two structs that are read-only because their fields
 * are set only in their constructors, and a class whose properties can all be set freely. None of
 * these types validates its values, and none refers to the others.
 */
using System;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Gui.Asset_Report;

namespace Jallalin.ZalnoZa.Gui.Asset_Report
{
    /// <summary>
    /// No value can change after construction, since each property has only a getter; a default
    /// instance has ID 0 and null strings.
    /// </summary>
    public struct AssetReportAsset
    {
        uint id;
        string name;
        string reid;
        string report;

        public uint ID { get { return id; } }
        public string Name { get { return name; } }
        public string REID { get { return reid; } }
        public string Report { get { return report; } }

        public AssetReportAsset(uint id, string name, string reid, string report)
        {
            this.id = id;
            this.name = name;
            this.reid = reid;
            this.report = report;
        }
    }
    public struct AssetReportFileInfo
    {
        string originalName;
        System.IO.FileInfo sourceFileInfo;

        public string OriginalName { get{ return originalName; } }
        public System.IO.FileInfo SourceFileInfo { get{ return sourceFileInfo; } }

        /// <summary>
        /// The name is stored apart from the FileInfo and is never checked against it.
        /// </summary>
        public AssetReportFileInfo(string name, System.IO.FileInfo source) 
        {
            originalName = name;
            sourceFileInfo = source;
        }
    }

    /// <summary>
    /// Each string property is null, and the timestamp is DateTime.MinValue, until it is set.
    /// </summary>
    public class AssetReport
    {
        public string AssetReId { get; set; }
        public string AssetName { get; set; }
        public string ReportName { get; set; }
        public string RelativeFilePath { get; set; }
        public DateTime AssetReportLastModifiedDateTime { get; set; }
    }
}
