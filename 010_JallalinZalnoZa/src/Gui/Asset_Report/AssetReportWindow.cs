using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Package;
using WelleLia.CubeBrowser.Package;

namespace Jallalin.ZalnoZa.Gui.Asset_Report
{
    /// <summary>
    /// Holds the list of asset reports the data server offers (its asset report mapping) and
    /// tells which fact sheets they make. RequestReports asks the server; the answer replaces the
    /// list and raises ReportsReceived (on the network thread).
    /// </summary>
    public static class AssetReportWindow
    {
        /// <summary>
        /// The asset field fact sheets split on, as in AssetReportDialog.
        /// </summary>
        private const uint AssetId = 543;
        private const string AssetSplitItemName = "Asset Name";

        private static readonly object sync = new object();
        private static List<AssetReport> reports = new List<AssetReport>();
        private static bool listening;

        public static event Action ReportsReceived;

        public static IList<AssetReport> Reports
        {
            get
            {
                lock (sync)
                    return reports.ToList();
            }
        }

        public static void RequestReports()
        {
            lock (sync)
            {
                if (!listening)
                {
                    ClientConnection.Connection.PackageReceived += Connection_PackageReceived;
                    listening = true;
                }
            }
            ClientConnection.Connection.Send(new AssetReportMappingRequestPackage());
        }

        /// <summary>
        /// One pregenerated fact sheet per report name of the last list the server sent, split on
        /// the asset; empty until a list has arrived.
        /// </summary>
        public static List<FactSheetType> GetFactSheetTypes()
        {
            return Reports
                .GroupBy(r => r.ReportName)
                .Select(g => new FactSheetType(UserLicense.Instance.ActiveCube.Id, g.Key, g.First().RelativeFilePath, AssetId, AssetSplitItemName,
                    string.Empty, Path.GetFileName(g.First().RelativeFilePath), true, string.Empty, g.Count() > 1, string.Empty))
                .ToList();
        }

        private static void Connection_PackageReceived(CubePackage package)
        {
            var response = package as AssetReportMappingRequestResponsePackage;
            if (response == null)
                return;
            lock (sync)
                reports = response.AssetReportsAvailable.ToList();
            ReportsReceived?.Invoke();
        }
    }
}
