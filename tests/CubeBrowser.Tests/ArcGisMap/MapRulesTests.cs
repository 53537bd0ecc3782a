/*
 * Checks the map's rules on plain objects with no rendered map: zoom scales and fitting, the order
 * and filters of layers, which graphics show, the size legend and symbol sizes, picture scaling,
 * chart labels, buffer shapes and pop-up content. Each test builds its own inputs and calls the
 * code under test directly, mostly static methods of MapViewModel or small helper objects, so no
 * test depends on another or on shared state. The Point helper makes data points that carry only a
 * name and a total, which is all these tests set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Esri.ArcGISRuntime.Data;
using Esri.ArcGISRuntime.Geometry;
using Esri.ArcGISRuntime.Mapping;
using Esri.ArcGISRuntime.Symbology;
using Esri.ArcGISRuntime.UI;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using WelleLia.ArcGISMap.Controllers;
using WelleLia.ArcGISMap.Helpers;
using WelleLia.ArcGISMap.Messages;
using WelleLia.ArcGISMap.Models;
using WelleLia.ArcGISMap.Providers;
using WelleLia.ArcGISMap.UI;
using WelleLia.ArcGISMap.ViewModels;
using WelleLia.CubeBrowser.Data.Configuration.BufferLayers;
using WelleLia.CubeBrowser.Data.Configuration.Map;
using WelleLia.CubeBrowser.Data.Map;

namespace CubeBrowser.Tests.ArcGisMap
{
    /// <summary>The map's rules that run without WPF rendering (part 011).</summary>
    [TestClass]
    public class MapRulesTests
    {
        private static MapDataPoint Point(string name, float total) =>
            new MapDataPoint { GeographicalEntity = new GeographicalEntity { Name = name }, Total = total };

        [TestMethod]
        public void ZoomSteps_HalveTheScaleFromWorldToClosest()
        {
            var calculator = new ZoomCalculator();
            calculator.Initialize(MapViewModel.WORLD_SCALE, MapViewModel.CLOSEST_SCALE);

            // With 18 steps between the two scales, step 1 must give exactly half the world scale,
            // and IdentifyZoomStep must turn the scale of step 3 back into 3, so the two methods
            // invert each other.
            Assert.AreEqual(18, calculator.Steps);
            Assert.AreEqual(MapViewModel.WORLD_SCALE / 2, calculator.CalculateScale(1), 1e-6);
            Assert.AreEqual(3, calculator.IdentifyZoomStep(calculator.CalculateScale(3)), 1e-9);
        }

        [TestMethod]
        public void AutoZoom_FitsTheExtentWithinTheZoomLimits()
        {
            // 1000 px at 96 dpi is 0.2646 m on screen; 26458 m across fits at scale 100000, plus a fifth.
            Assert.AreEqual(120000, MapViewModel.CalculateScaleToFit(26458.3333, 100, 1000, 800), 1);
            // An extent of 0 by 0 must come out at the closest scale and one of 1e12 by 1e12 at
            // the world scale, so fitting never leaves the zoom range.
            Assert.AreEqual(MapViewModel.CLOSEST_SCALE, MapViewModel.CalculateScaleToFit(0, 0, 1000, 800));
            Assert.AreEqual(MapViewModel.WORLD_SCALE, MapViewModel.CalculateScaleToFit(1e12, 1e12, 1000, 800));
        }

        [TestMethod]
        public void AppendLayer_PutsHigherSortNumbersFirst_ComparingNumbersNotText()
        {
            var layers = new LayerCollection();
            layers.Append(new FeatureLayer(new Uri("http://127.0.0.1/a")) { Id = "1", Name = "2.9" });
            layers.Append(new FeatureLayer(new Uri("http://127.0.0.1/b")) { Id = "2", Name = "2.10" });
            layers.Append(new FeatureLayer(new Uri("http://127.0.0.1/c")) { Id = "3", Name = "1.5" });

            // As text "2.9" would sort above "2.10"; the expected order puts "2.10" first, so the
            // parts after the dot are compared as whole numbers, 10 against 9, and "1.5" comes
            // last.
            CollectionAssert.AreEqual(new[] { "2", "1", "3" }, layers.Select(l => l.Id).ToArray());
        }

        [TestMethod]
        public async Task ServiceLayer_CombinesLayerAndUserFilters()
        {
            var layer = new OperationalLayer { Id = 7, Name = "Fields", LayerUrl = "http://127.0.0.1/arcgis/rest/services/Fields/FeatureServer/0",
                LayerFilter = "Type='Gas'", CustomLayerFilter = "Size>2 OR Size<1" };
            var provider = new ServiceFeatureLayerProvider();

            var featureLayer = await provider.GetFeatureLayer(new OperationalLayerSelectionMessage(layer, true, false, false), CancellationToken.None);
            // The two filters are joined with AND, each in its own parentheses, so the OR inside
            // the user filter still binds before the AND; the id is the layer's number as text.
            Assert.AreEqual("(Type='Gas') AND (Size>2 OR Size<1)", featureLayer.DefinitionExpression);
            Assert.AreEqual("7", featureLayer.Id);

            layer.CustomLayerFilter = null;
            // A fresh message after clearing the user filter gives the layer filter alone, without
            // parentheses.
            featureLayer = await provider.GetFeatureLayer(new OperationalLayerSelectionMessage(layer, true, false, false), CancellationToken.None);
            Assert.AreEqual("Type='Gas'", featureLayer.DefinitionExpression);
        }

        [TestMethod]
        public void FilterByName_ShowsOnlyTheNamedPlaces_AndAnEmptyListShowsAll()
        {
            var overlay = new GraphicsOverlay();
            foreach (var name in new[] { "Norway", "Denmark", "Sweden" })
                overlay.Graphics.Add(new Graphic(null, new Dictionary<string, object> { { "Name", name } }, null));
            var controller = new ArcGisMapController();

            controller.FilterDataLayerByName(overlay, new List<string> { "Norway", "Sweden" });
            // Only graphics whose Name attribute is in the list stay visible: Norway and Sweden,
            // not Denmark.
            CollectionAssert.AreEqual(new[] { true, false, true }, overlay.Graphics.Select(g => g.IsVisible).ToArray());

            // Denmark was hidden by the previous call, so this also checks that an empty list
            // turns every graphic back on.
            controller.FilterDataLayerByName(overlay, new List<string>());
            Assert.IsTrue(overlay.Graphics.All(g => g.IsVisible));
        }

        [TestMethod]
        public void SizeLegend_RoundsTheLargestTotalUp_AndStepsDownToZero()
        {
            var configuration = new MapChartConfiguration { SizeType = EMapChartSizeType.Default };
            var legend = LegendBuildersFactory.GetLegendBuilder(configuration).BuildDataSizeLegend(new[] { Point("A", 1234), Point("B", 100) });

            // The largest total, 1234, is rounded up to 1300, and the legend steps down in
            // quarters of that, 325 each, to 0.
            CollectionAssert.AreEqual(new double[] { 1300, 975, 650, 325, 0 }, legend.Select(l => l.TotalValue).ToArray());
            Assert.AreEqual("≥", legend.Last().ComparisonOperator);
            // The top circle's area is 7850 scaled by 1300/1234, the legend value over the largest
            // total, so its diameter is 2 * sqrt(1300 * 7850 / 1234 / pi), about 102.6; the zero
            // entry gets 4.5.
            Assert.AreEqual(2 * Math.Sqrt(1300 * 7850 / 1234d / Math.PI), legend[0].CircleDiameter, 1e-3);
            Assert.AreEqual(4.5, legend.Last().CircleDiameter);

            var single = LegendBuildersFactory.GetLegendBuilder(configuration).BuildDataSizeLegend(new[] { Point("A", 0) });
            // With a single total of 0 the legend has just one entry.
            Assert.AreEqual(1, single.Count);
        }

        [TestMethod]
        public void SymbolSizes_FollowTheSizeLegend()
        {
            var points = new List<MapDataPoint> { Point("A", 400), Point("B", 100), Point("C", 0) };
            var configuration = new MapChartConfiguration { SizeType = EMapChartSizeType.Default };

            MapViewModel.ScaleDataPoints(points, configuration);
            // The largest total, 400, gets a circle of area 7850, about 99.97 across; a total of
            // 100 is a quarter of that, so it gets a quarter of the area and half the diameter,
            // and a total of 0 gets the 4.5 minimum.
            var largest = 2 * Math.Sqrt(7850 / Math.PI);
            Assert.AreEqual(largest, points[0].PointWidth.Value, 1e-6);
            Assert.AreEqual(largest / 2, points[1].PointWidth.Value, 1e-6);
            Assert.AreEqual(4.5, points[2].PointWidth.Value);

            configuration.SizeType = EMapChartSizeType.DiameterScaled;
            configuration.RadiusScaleFactor = 50;
            MapViewModel.ScaleDataPoints(points, configuration);
            // With DiameterScaled and a factor of 50, the largest symbol is half as wide as with
            // the default sizing.
            Assert.AreEqual(largest / 2, points[0].PointWidth.Value, 1e-6);
        }

        [TestMethod]
        public void SymbolPicture_SmallerThanTheBoxToFill_IsKeptWhole()
        {
            using (var picture = new Bitmap(10, 20))
            {
                using (var graphics = Graphics.FromImage(picture))
                {
                    graphics.Clear(Color.White);
                    graphics.FillRectangle(Brushes.Red, 2, 2, 6, 16);
                }
                // The 10 by 20 picture is smaller than the 50 by 50 box, so it must come back at
                // 10 by 20, not enlarged, and the pixel at (5, 10), inside the red rectangle, must
                // stay red, so nothing is shifted or cropped.
                using (var symbol = picture.ResizeWithAspectRatio(50, 50, true))
                {
                    Assert.AreEqual(new Size(10, 20), symbol.Size);
                    Assert.AreEqual(Color.Red.ToArgb(), symbol.GetPixel(5, 10).ToArgb());
                }
            }
        }

        [TestMethod]
        public void ChartLabels_StaticTopLabelsOnlyTheLargestTotals_NoneLabelsNothing()
        {
            var points = new List<MapDataPoint> { Point("A", 5), Point("B", 20), Point("C", 12) };
            var creator = new LabelCreator();

            var definition = creator.GetChartLabelDefinition(new LabelConfiguration(EMapLabelDisplayType.StaticTop) { DisplayTop = 2 }, points);
            // With totals 5, 20 and 12 and DisplayTop 2, the two largest are 20 and 12, so the
            // label class must select totals of at least 12.
            StringAssert.Contains(definition.ToJson(), "\"where\": \"[Total] >= 12\"");

            Assert.IsNull(creator.GetChartLabelDefinition(new LabelConfiguration(EMapLabelDisplayType.None), points));
        }

        [TestMethod]
        public void Buffer_DrawsAShapeAroundEachFeature_OrOneAroundAllWhenDissolved()
        {
            var settings = new BufferSettings { LayerId = 3, BufferId = Guid.NewGuid() };
            var message = new BufferSelectionSettingsChangedEvent(new BufferOperationalLayer(settings)) { BufferId = settings.BufferId, BufferDistance = 10,
                BufferColor = Color.Orange, Transparent = 40, OutlineColor = Color.DarkOrange, OutlineWidth = 2, DissolveBuffer = true };
            var centres = new[] { new MapPoint(0, 0, SpatialReferences.WebMercator), new MapPoint(5000, 0, SpatialReferences.WebMercator), new MapPoint(100000, 0, SpatialReferences.WebMercator) };
            var features = centres.Select(centre => new Feature(null, new Dictionary<string, object>(), centre)).ToList();

            // Dissolved, all three buffers must come back as one graphic, even though the centre
            // at 100000 lies far from the other two.
            var overlay = MapViewModel.CreateBufferOverlay(message, features, EMeasurementSystem.Metric);
            Assert.AreEqual(settings.BufferId.ToString(), overlay.Id);
            var symbol = (SimpleFillSymbol)overlay.Graphics.Single().Symbol;
            // Transparent 40 gives the fill an alpha of 255 * 0.6 = 153; the outline keeps its
            // colour and width.
            Assert.AreEqual(Color.FromArgb(153, Color.Orange).ToArgb(), symbol.Color.ToArgb());
            Assert.AreEqual(Color.DarkOrange.ToArgb(), symbol.Outline.Color.ToArgb());
            Assert.AreEqual(2, symbol.Outline.Width);

            message.DissolveBuffer = false;
            // Undissolved, each of the three features gets its own graphic.
            Assert.AreEqual(3, MapViewModel.CreateBufferOverlay(message, features, EMeasurementSystem.Metric).Graphics.Count);
        }

        [TestMethod]
        public void PopUp_ShowsTheVisibleAttributesOfTappedFeatures_UnderTheirAliases()
        {
            var popup = new MapPopup { Title = "Wells" };
            popup.Attributes.Add(new MapPopupAttribute { FieldName = "NAME", FieldAlias = "Name", IsVisible = true, SortOrder = 2 });
            popup.Attributes.Add(new MapPopupAttribute { FieldName = "OWNER", FieldAlias = "Owner", IsVisible = false, SortOrder = 1 });
            popup.Attributes.Add(new MapPopupAttribute { FieldName = "DEPTH", FieldAlias = "Depth", IsVisible = true, SortOrder = 1 });
            var layers = new[] { new OperationalLayer { Id = 7, Name = "Wells", Popup = popup }, new OperationalLayer { Id = 8, Name = "Roads" } };
            var wells = new FeatureLayer(new Uri("http://127.0.0.1/wells")) { Id = "7" };
            var well = new Feature(wells.FeatureTable, new Dictionary<string, object> { { "NAME", "A-1" }, { "OWNER", "X" }, { "DEPTH", 3000d } });
            var roads = new FeatureLayer(new Uri("http://127.0.0.1/roads")) { Id = "8" };
            var results = new[] { new IdentifyLayerResult(wells, new[] { well }), new IdentifyLayerResult(roads, new[] { new Feature(roads.FeatureTable, new Dictionary<string, object>()) }) };

            // Only the Wells layer has a pop-up, matched by its id 7 to the feature layer's "7",
            // so the roads result yields no item and Single succeeds.
            var item = MapViewModel.CreatePopUpContentItems(results, layers).Single();
            Assert.AreEqual("Wells", item.Title);
            // OWNER is hidden, and the visible fields come in SortOrder, DEPTH (1) before NAME
            // (2), keyed by their aliases and holding the feature's values.
            CollectionAssert.AreEqual(new object[] { "Depth", "Name" }, item.Attributes.Keys.ToArray());
            CollectionAssert.AreEqual(new object[] { 3000d, "A-1" }, item.Attributes.Values.ToArray());
            // The item must hold the tapped layer and feature themselves, not copies.
            Assert.AreSame(wells, item.FeatureLayer);
            Assert.AreSame(well, item.Feature);
        }
    }
}
