using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Jallalin.ZalnoZa.Controls.TabElements;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.DataView.ChartTypes;
using Jallalin.ZalnoZa.DataView.Drawing;
using Jallalin.ZalnoZa.Gui.TabElements;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace CubeBrowser.Tests.Chart
{
    /// <summary>
    /// Charts of a new tab of the sample cube (Production by Country over the years), drawn by the
    /// chart drawer; the tab is closed afterwards.
    /// </summary>
    [TestClass]
    public class ChartOfANewTabTests
    {
        private static void WithNewChartTab(Action<Tab> use)
        {
            TestLogin.StartProgram();
            TabPanel.MainInstance.AddTab(true);
            TestLogin.WaitForTabs();
            var tab = (Tab)TabPanel.MainInstance.ActiveTab;
            try
            {
                tab.ActiveView = ViewType.Chart;
                use(tab);
            }
            finally
            {
                TestLogin.WaitForTabs();
                TabPanel.MainInstance.CloseTab(tab);
            }
        }

        private static void Refresh(Tab tab)
        {
            tab.Manager.RefreshData();
            TestLogin.Wait(() => tab.Manager.InputDataRequest != null && tab.Manager.InputDataRequest.Done && tab.Manager.Status == DataManagerStatus.Idle);
        }

        /// <summary>
        /// Bubble chart: Production on X, Revenue on Y, Production again as size. A bubble a year, its
        /// area following the year's size total; the biggest reaches a twentieth of the plot's smaller side.
        /// </summary>
        [TestMethod]
        public void BubbleAreaFollowsTheSizeMeasure()
        {
            WithNewChartTab(tab =>
            {
                tab.ChartConfiguration.ChartType = ChartType.XyChart;
                tab.Session.AddField((MeasureField)CubeStructure.Structure.Measures.GetFieldByName("Revenue"), MeasureFieldCategories.YAxis);
                tab.Session.AddField((MeasureField)CubeStructure.Structure.Measures.GetFieldByName("Production"), MeasureFieldCategories.Size);
                Refresh(tab);

                var drawer = new ChartDrawer(tab);
                ChartDrawerResultGui result = null;
                drawer.DataDrawerFinished += (r, settings, t) => result = (ChartDrawerResultGui)r;
                drawer.Draw(new Size(400, 300), DataDrawerStyle.GuiBuffers, false, null);
                Assert.IsNotNull(result, "the bubble chart is drawn");

                var bubbles = result.ChartEntities.GroupBy(e => e.ValueIndex).Select(g => new
                {
                    Size = g.Sum(e => e.Series.Values.Get(MeasureFieldCategories.Size)[g.Key]),
                    Bounds = g.Select(e => { var p = (GraphicsPath)e.DrawPath.Clone(); p.Flatten(); return p.GetBounds(); }).Aggregate(RectangleF.Union)
                }).ToList();
                Assert.AreEqual(4, bubbles.Count, "a bubble a year");
                var biggest = bubbles.OrderBy(b => b.Size).Last();
                Assert.AreEqual(Math.Min(result.ChartArea.Width, result.ChartArea.Height) / 10.0, biggest.Bounds.Width, 1);
                foreach (var bubble in bubbles)
                    Assert.AreEqual(bubble.Size / biggest.Size, Math.Pow(bubble.Bounds.Width / biggest.Bounds.Width, 2), 0.03);
            });
        }

        /// <summary>A bubble chart with X and Y measures and no Size measure is drawn.</summary>
        [TestMethod]
        public void BubbleChartWithoutASizeMeasureIsDrawn()
        {
            WithNewChartTab(tab =>
            {
                tab.ChartConfiguration.ChartType = ChartType.XyChart;
                tab.Session.AddField((MeasureField)CubeStructure.Structure.Measures.GetFieldByName("Revenue"), MeasureFieldCategories.YAxis);
                Refresh(tab);

                var drawer = new ChartDrawer(tab);
                DataDrawerResult result = null;
                drawer.DataDrawerFinished += (r, settings, t) => result = r;
                drawer.Draw(new Size(400, 300), DataDrawerStyle.GuiBuffers, false, null);
                Assert.IsNotNull(result, "the bubble chart is drawn");
            });
        }

        /// <summary>
        /// Cost of supply: Production wide, Revenue high, a box a year laid end to end. With both
        /// measures in TotalSum mode the axes still span the boxes.
        /// </summary>
        [TestMethod]
        public void CostOfSupplyBoxesLieInsideThePlot()
        {
            WithNewChartTab(tab =>
            {
                tab.ChartConfiguration.ChartType = ChartType.XyBox;
                tab.Session.AddField((MeasureField)CubeStructure.Structure.Measures.GetFieldByName("Revenue"), MeasureFieldCategories.YAxis);
                tab.Session.RemoveField(tab.Session.GetSplitFieldsByCategory(SplitFieldCategories.PointSplit).First(f => f.Name == "Country"), SplitFieldCategories.PointSplit);
                // Suspended as the program suspends it for a batch of changes: the refresh below calculates once.
                tab.Manager.SuspendCalculate = true;
                foreach (MeasureField mf in tab.Session.GetMeasureFieldsByCategory(MeasureFieldCategories.XAxis).Concat(tab.Session.GetMeasureFieldsByCategory(MeasureFieldCategories.YAxis)))
                    mf.Calculations.CompositionMode = WelleLia.CubeBrowser.Data.ItemCompositionMode.TotalSum;
                tab.Manager.SuspendCalculate = false;
                Refresh(tab);

                var drawer = new ChartDrawer(tab);
                ChartDrawerResultGui result = null;
                drawer.DataDrawerFinished += (r, settings, t) => result = (ChartDrawerResultGui)r;
                drawer.Draw(new Size(400, 300), DataDrawerStyle.GuiBuffers, false, null);

                var boxes = result.ChartEntities.Where(e => e.DrawPath.PointCount > 0).Select(e => e.DrawPath.GetBounds()).ToList();
                Assert.AreEqual(4, boxes.Count, "a box a year");
                RectangleF plot = result.ChartArea;
                plot.Inflate(2, 2);
                foreach (RectangleF box in boxes)
                    Assert.IsTrue(plot.Contains(box), "box " + box + " outside the plot " + plot);
            });
        }

        /// <summary>
        /// XY VFF: a pie a year, its slices the countries, centred on the year's summed Production
        /// across and on the year's row of the text axis up.
        /// </summary>
        [TestMethod]
        public void VffPiesSitOnTheirYearsRows()
        {
            WithNewChartTab(tab =>
            {
                tab.ChartConfiguration.ChartType = ChartType.XYvff;
                Refresh(tab);

                var drawer = new ChartDrawer(tab);
                ChartDrawerResultGui result = null;
                drawer.DataDrawerFinished += (r, settings, t) => result = (ChartDrawerResultGui)r;
                drawer.Draw(new Size(400, 300), DataDrawerStyle.GuiBuffers, false, null);
                Assert.IsNotNull(result, "the VFF chart is drawn");

                var pies = result.ChartEntities.GroupBy(e => e.ValueIndex).ToList();
                Assert.AreEqual(4, pies.Count, "a pie a year");
                foreach (var pie in pies)
                {
                    RectangleF bounds = pie.Select(e => { var p = (GraphicsPath)e.DrawPath.Clone(); p.Flatten(); return p.GetBounds(); }).Aggregate(RectangleF.Union);
                    var centre = new[] { new PointF(pie.Sum(e => e.Series.Values.Get(MeasureFieldCategories.XAxis)[pie.Key]), pie.Key) };
                    result.Matrix.TransformPoints(centre);
                    Assert.AreEqual(centre[0].X, bounds.X + bounds.Width / 2, 1, "pie " + pie.Key + " across");
                    Assert.AreEqual(centre[0].Y, bounds.Y + bounds.Height / 2, 1, "pie " + pie.Key + " up");
                    Assert.IsTrue(result.ChartArea.Contains(Point.Round(centre[0])), "pie " + pie.Key + " centre " + centre[0] + " outside the plot " + result.ChartArea);
                }
            });
        }

        /// <summary>{v} and {s} in the chart title, {v} in the value axis' title, draw as the field names typed out.</summary>
        [TestMethod]
        public void TitlePlaceholdersDrawAsTheFieldNames()
        {
            WithNewChartTab(tab =>
            {
                Refresh(tab);
                ChartConfiguration cc = tab.ChartConfiguration;
                cc.DrawTitle = true;
                cc.YAxis.DrawAxisTitle = true;
                var drawer = new ChartDrawer(tab);
                Func<string, string, Bitmap> draw = (title, axisTitle) =>
                {
                    cc.Title = title;
                    cc.YAxis.AxisTitle = axisTitle;
                    return drawer.RenderBitmap(new Size(400, 300), null);
                };

                using (Bitmap placeholders = draw("{v} by {s}", "{v}"))
                using (Bitmap names = draw("Production by Country", "Production"))
                    for (int x = 0; x < names.Width; x++)
                        for (int y = 0; y < names.Height; y++)
                            Assert.AreEqual(names.GetPixel(x, y), placeholders.GetPixel(x, y), "pixel " + x + "," + y);
            });
        }
    }
}
