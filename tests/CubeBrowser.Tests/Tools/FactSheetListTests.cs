using System;
using System.IO;
using System.Linq;
using System.Threading;
using CubeBrowserConfig;
using CubeServer;
using Jallalin.MeldeRo.Package;
using Jallalin.ZalnoZa;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Gui.Asset_Report;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace CubeBrowser.Tests.Tools
{
    /// <summary>
    /// The fact sheets the program offers come from the stand-in data server's asset report list.
    /// </summary>
    [TestClass]
    public class FactSheetListTests
    {
        private static void Wait(Func<bool> done)
        {
            for (int i = 0; i < 200 && !done(); i++)
                Thread.Sleep(50);
            Assert.IsTrue(done(), "timed out");
        }

        [TestMethod]
        public void FactSheetsAreTheReportsTheServerLists()
        {
            var server = new DataServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CubeData"));
            int port = server.Start(0);
            try
            {
                ConfigurationBrowser.Load();
                ConfigurationBrowser.ServerList.Clear();
                ConfigurationBrowser.ServerList.Add("127.0.0.1:" + port);
                AuthenticationResult? login = null;
                ReceiveHandler handler = p =>
                {
                    if (p is LoginResponsePackage)
                        login = ((LoginResponsePackage)p).Result;
                };
                ClientConnection.Connection.PackageReceived += handler;
                ClientConnection.Connection.Login("demo", "demo");
                Wait(() => login != null);
                ClientConnection.Connection.PackageReceived -= handler;
                Assert.AreEqual(AuthenticationResult.Accepted, login);
                UserLicense.Instance.ActiveCube = new CubeAccess { Id = 1, Name = "Sample Cube" };

                bool received = false;
                AssetReportWindow.ReportsReceived += () => received = true;
                AssetReportWindow.RequestReports();
                Wait(() => received);

                var sheets = AssetReportWindow.GetFactSheetTypes();
                CollectionAssert.AreEqual(new[] { "Alpha Field report", "Beta Field report" }, sheets.Select(s => s.Name).ToArray());
                Assert.IsTrue(sheets.All(s => s.Cube == 1 && s.SplitItemId == 543 && s.Pregenerated));
                Assert.AreEqual("Alpha Field.txt", sheets[0].FileName);
            }
            finally
            {
                server.Stop();
            }
        }
    }
}
