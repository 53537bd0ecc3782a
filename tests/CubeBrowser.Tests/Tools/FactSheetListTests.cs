using System.Linq;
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
        [TestMethod]
        public void FactSheetsAreTheReportsTheServerLists()
        {
            TestLogin.LogIn();
            bool received = false;
            AssetReportWindow.ReportsReceived += () => received = true;
            AssetReportWindow.RequestReports();
            TestLogin.Wait(() => received);

            var sheets = AssetReportWindow.GetFactSheetTypes();
            CollectionAssert.AreEqual(new[] { "Alpha Field report", "Beta Field report" }, sheets.Select(s => s.Name).ToArray());
            Assert.IsTrue(sheets.All(s => s.Cube == 1 && s.SplitItemId == 543 && s.Pregenerated));
            Assert.AreEqual("Alpha Field.txt", sheets[0].FileName);
        }
    }
}
