using System.Drawing;
using System.Linq;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.DataView.Drawing;
using Jallalin.ZalnoZa.Gui.TabElements;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace CubeBrowser.Tests.Chart
{
    [TestClass]
    public class ChartOfFirstTableTests
    {
        /// <summary>
        /// The chart drawer reads the first tab's data from its DataManager: one series a Country
        /// (columns), one value a Year (rows), the row dimension shared through CompoundDataTable.Unify.
        /// </summary>
        [TestMethod]
        public void FirstTabDrawsOneSeriesPerCountryOverTheYears()
        {
            TestLogin.StartProgram();
            TabBase tab = TestLogin.FirstTab;
            tab.Manager.RefreshData();
            TestLogin.Wait(() => tab.Manager.InputDataRequest != null && tab.Manager.InputDataRequest.Done && tab.Manager.Status == DataManagerStatus.Idle);

            var drawer = new ChartDrawer(tab);
            DataDrawerResult result = null;
            drawer.DataDrawerFinished += (r, settings, t) => result = r;
            drawer.Draw(new Size(400, 300), DataDrawerStyle.GuiBuffers, false, null);

            var series = ((ChartDrawerResultGui)result).SplitFieldSeries.Single().AllSeries;
            CollectionAssert.AreEqual(new[] { "Denmark", "Norway", "United Kingdom" }, series.Select(s => s.CaptionFull).ToArray());
            Assert.IsTrue(series.All(s => s.Values.Count == 4), "four years");
        }
    }
}
