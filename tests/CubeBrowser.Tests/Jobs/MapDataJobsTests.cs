using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GalaSoft.MvvmLight.Messaging;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.DataView;
using Jallalin.ZalnoZa.Gui;
using Jallalin.ZalnoZa.Gui.RibbonElements;
using Jallalin.ZalnoZa.Gui.TabElements;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using WelleLia.ArcGISMap.Messages;
using WelleLia.ArcGISMap.ViewModels;
using WelleLia.CubeBrowser.Data.Configuration;
using WelleLia.CubeBrowser.Data.Configuration.CustomLayers;

namespace CubeBrowser.Tests.Jobs
{
    /// <summary>
    /// What the map is given once the program is logged in to the stand-in data server: the
    /// table's places with the locations the geo request answers, the custom layers, and the folder
    /// the map is exported to (Export all's map tabs with their locations); and the Map button where
    /// the map view could not load (as under Mono).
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
        public void APlaceWithNoValuesIsNoMapPoint()
        {
            TestLogin.StartProgram();
            var manager = new DataManager(); // Production by Country and Year
            try
            {
                manager.FetchGeoPackages = true;
                TestLogin.Wait(() => manager.InputGeoDataRequest != null && manager.InputGeoDataRequest.Done && manager.Status == DataManagerStatus.Idle);
                // Denmark keeps its location, but none of its cells holds a value.
                var table = manager.ResultTable;
                int denmark = Enumerable.Range(0, table.ColDim.IndexCount).Single(x => table.ColDim[0, x].Item.Caption == "Denmark");
                for (int y = 0; y < table.RowDim.IndexCount; y++)
                    table[denmark, y] = float.NaN;

                CollectionAssert.AreEqual(new[] { "Norway", "United Kingdom" }, ArcGisMapView.CreateDataPoints(manager).Select(p => p.GeographicalEntity.Name).ToArray());
            }
            finally
            {
                manager.Close();
            }
        }

        [TestMethod]
        public void TheCustomLayersTheFormEditsAreTheOnesSentToTheMap()
        {
            // TabPanel's list, which the Custom layers form edits (under Mono no map view takes it).
            var customLayers = new CustomLayersConfiguration();
            customLayers.Add(new CustomLayerConfiguration(1) { Name = "Wells" });
            var tabSettings = new MapConfiguration();
            OperationalLayersDisplayCommand sent = null;
            Messenger.Default.Register<OperationalLayersDisplayCommand>(this, command => sent = command);
            ArcGisMapView.SendLayers(tabSettings, customLayers);
            Messenger.Default.Unregister(this);

            CollectionAssert.AreEqual(new[] { CustomLayersConfiguration.CUSTOM_LAYERS, "Wells" }, sent.Layers.Select(layer => layer.Name).ToArray());
            // The layer tree's nodes find (and remove) custom layers in the tab's settings.
            Assert.AreSame(customLayers, tabSettings.CustomLayersConfiguration);
        }

        [TestMethod]
        public void ExportAllsCopyOfAMapTabAsksForItsPlacesLocations()
        {
            TestLogin.StartProgram();
            TabPanel.MainInstance.AddTab(true);
            var tab = (Tab)TabPanel.MainInstance.ActiveTab;
            tab.ActiveView = ViewType.Map;
            var exporter = new PowerpointExporter(TabPanel.MainInstance.ChartView);
            exporter.Show();
            try
            {
                var copy = (Tab)typeof(PowerpointExporter).GetMethod("cloneTab", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(exporter, new object[] { tab });
                Assert.IsTrue(copy.Manager.FetchGeoPackages);
            }
            finally
            {
                exporter.Close();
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
