using System;
using System.Collections.Generic;
using Jallalin.MeldeRo.Package;
using Jallalin.ZalnoZa.Gui.Asset_Report;

namespace Jallalin.ZalnoZa.Package
{
    /// <summary>
    /// int n, then n × (str asset id, str asset name, str report name, str relative file path,
    /// long last-modified ticks).
    /// </summary>
    class AssetReportMappingRequestResponsePackage : CubePackage
    {
        public List<AssetReport> AssetReportsAvailable { get; } = new List<AssetReport>();

        public AssetReportMappingRequestResponsePackage(byte[] input)
        {
            ByteReader br = new ByteReader(input);
            br.ReadByte();
            int count = br.ReadInt();
            for (int i = 0; i < count; i++)
            {
                AssetReportsAvailable.Add(new AssetReport
                {
                    AssetReId = br.ReadString(),
                    AssetName = br.ReadString(),
                    ReportName = br.ReadString(),
                    RelativeFilePath = br.ReadString(),
                    AssetReportLastModifiedDateTime = new DateTime(br.ReadLong())
                });
            }
        }
    }
}
