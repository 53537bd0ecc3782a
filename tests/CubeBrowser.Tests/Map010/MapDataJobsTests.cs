using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.DataView;
using Jallalin.ZalnoZa.Gui.RibbonElements;
using Jallalin.ZalnoZa.Gui.TabElements;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using WelleLia.ArcGISMap.ViewModels;

namespace CubeBrowser.Tests.Map010
{
    /// <summary>
    /// What the map is given once the program is logged in to the stand-in data server: the
    /// table's places with the locations the geo request answers, and the folder the map is
    /// exported to; and the Map button where the map view could not load (as under Mono).
    /// </summary>
    [TestClass]
    public class MapDataJobsTests
    {
        [TestMethod]
        public void TheTablesCountriesBecomeMapPointsAtTheirLocations()
        {
            TestLogin.StartProgram();
            var manager = TestLogin.FirstTab.Manager;
            try
            {
                // The map view turns this on while it is shown; each refresh then asks for the locations.
                manager.FetchGeoPackages = true;
                manager.RefreshData();
                TestLogin.Wait(() => manager.InputGeoDataRequest != null && manager.InputGeoDataRequest.Done && manager.Status == DataManagerStatus.Idle);

                var points = ArcGisMapView.CreateDataPoints(manager);
                CollectionAssert.AreEqual(new[] { "Denmark", "Norway", "United Kingdom" }, points.Select(p => p.GeographicalEntity.Name).ToArray());
                var norway = points[1];
                Assert.AreEqual(60.47, norway.GeoPoint.Latitude, 1e-3);
                Assert.AreEqual(8.47, norway.GeoPoint.Longitude, 1e-3);
                // One series a year (the rows, not their Sum), holding Norway's production.
                CollectionAssert.AreEqual(new[] { "2020", "2021", "2022", "2023" }, norway.DataSeries.Select(s => s.CombinedDataSplitFieldValue).ToArray());
                CollectionAssert.AreEqual(new double[] { 210, 224, 238, 252 }, norway.DataSeries.Select(s => s.Value).ToArray());
                Assert.AreEqual(924, norway.Total);
                Assert.AreEqual("Production", norway.DataValueType);
            }
            finally
            {
                manager.FetchGeoPackages = false;
            }
        }

        [TestMethod]
        public void MapExportFolderIsCreatedAndHoldsOnlyThisExportsPictures()
        {
            // The PowerPoint export passes UserData\MapExport, reads _MapExport.png there and places
            // every legend picture it finds in it.
            var folder = Path.Combine(SmallParts.TestUserData.Folder, "MapExport");
            Assert.AreEqual(Path.Combine(folder, "_MapExport.png"), MapViewModel.PrepareExportFolder(folder));
            Assert.IsTrue(Directory.Exists(folder));

            File.WriteAllText(Path.Combine(folder, "Legend2.png"), "an earlier export's size legend");
            MapViewModel.PrepareExportFolder(folder);
            Assert.AreEqual(0, Directory.GetFiles(folder).Length);
            Directory.Delete(folder);
        }
    
        [TestMethod]
        public void MapButtonWithoutAMapViewLeavesTheViewAndItsButton()
        {
            TestLogin.StartProgram();
            var panel = TabPanel.MainInstance;
            Assert.IsNull(panel.MapView);
            var ribbon = panel.Controls.OfType<RibbonViewSelect>().Single();
            var elements = (List<RibbonElement>)typeof(Ribbon).GetField("elements", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ribbon);
            var map = elements.OfType<RibbonButton>().Single(b => b.Text == "Map");
            var view = panel.View;

            typeof(RibbonViewSelect).GetMethod("map_RibbonButtonClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ribbon, new object[] { map });
            Assert.AreEqual(view, panel.View);
            StringAssert.DoesNotMatch(typeof(RibbonButton).GetField("state", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(map).ToString(), new System.Text.RegularExpressions.Regex("Selected"));
        }
    }
}
