using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Gui.Preferences.Map;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using WelleLia.ArcGISMap.Enums;
using WelleLia.CubeBrowser.Data.Map;

namespace CubeBrowser.Tests.Jobs
{
    /// <summary>
    /// The map options (ribbon Map, Options) once the program is logged in to the stand-in data
    /// server: what the pages set is kept with the tab when it is saved and opened again.
    /// </summary>
    [TestClass]
    public class MapPreferencesJobsTests
    {
        private static string folder;

        [ClassInitialize]
        public static void LogIn(TestContext context)
        {
            folder = Path.Combine(SmallParts.TestUserData.Folder, "MapPreferences");
            Directory.CreateDirectory(folder);
            TestLogin.StartProgram();
        }

        [TestMethod]
        public void GeneralMapOptionsAreSavedWithTheTab()
        {
            TabPanel.MainInstance.AddTab(true);
            var tab = (Tab)TabPanel.MainInstance.ActiveTab;
            bool cubeVersion = tab.MapConfiguration.DisplayCubeVersion;

            // The ribbon's Options button opens the form at the General page.
            using (var form = new MapPreferencesForm())
            {
                form.Activate(EMapOption.General);
                ((CheckBox)form.Controls.Find("drawCubeVersion", true).Single()).Checked = !cubeVersion;
                ((NumericUpDown)form.Controls.Find("tooltipDecimalsNumericUpDown", true).Single()).Value = 4;
                ((RadioButton)form.Controls.Find("rdoImperial", true).Single()).Checked = true;
            }

            string path = Path.Combine(folder, "map.ret");
            using (var stream = File.Open(path, FileMode.Create))
                FileHandler.SaveTab(stream, tab);
            Assert.AreEqual(0, FileHandler.OpenFile(path, false).Count);

            var opened = (Tab)TabPanel.MainInstance.ActiveTab;
            Assert.AreNotSame(tab, opened);
            Assert.AreEqual(!cubeVersion, opened.MapConfiguration.DisplayCubeVersion);
            Assert.AreEqual(4, opened.MapConfiguration.MapChartConfig.DecimalDigitsToolTip);
            Assert.AreEqual(EMeasurementSystem.Imperial, opened.MapConfiguration.MeasurementSystem);
        }

        [TestMethod]
        public void MapLegendButtonOpensTheLegendPage()
        {
            // The map's legend buttons ask for EMapOption.ChartLegend.
            TabPanel.MainInstance.AddTab(true);
            using (var form = new MapPreferencesForm())
            {
                form.Activate(EMapOption.ChartLegend);
                Assert.AreEqual(1, form.Controls.Find("chkShowChartSplitLegend", true).Length);
            }
        }
    }
}
