/*
 * Drawing tests that run every chart type over hand-built data, with no server or tab. LaidOut
 * fills three series with every measure category and installs them in a ChartHolder. It then runs
 * the chart type's ProcessSeries and VisualizeSeries. The tests paint the holder onto a bitmap
 * through ChartDrawer.Paint, or read its labels. They check figure counts, containment in the plot
 * area, column height ratios and stacked percentages.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Jallalin.ZalnoZa.Controls.TabElements;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.DataView.ChartEssentials;
using Jallalin.ZalnoZa.DataView.ChartTypes;
using Jallalin.ZalnoZa.DataView.Drawing;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace CubeBrowser.Tests.Chart
{
    [TestClass]
    public class ChartDrawingTests
    {
        // Three series over four positions.
        private static readonly float[][] data = { new[] { 1f, 2f, 3f, 4f }, new[] { 2f, 2f, 2f, 2f }, new[] { 4f, 3f, 2f, 1f } };

        /// <summary>Lays the series out with the chart type, as ChartHolder.RefreshSeries does after reading the data.</summary>
        private static ChartHolder LaidOut(ChartType type, int points)
        {
            var cc = new ChartConfiguration { ChartType = type };
            var split = new SplitItem("Asset", 4);
            var series = new List<Series>();
            for (int s = 0; s < data.Length; s++)
            {
                // Each series gets its own member id (40, 41 and 42), and the axis labels use 60
                // onwards, so no two members share an id.
                var one = new Series { ActionField = new MemberItem(new MemberField("S" + s, (uint)(40 + s))), CaptionFull = "S" + s };
                for (int i = 0; i < points; i++)
                {
                    one.Values.Add(MeasureFieldCategories.Values, data[s][i]);
                    one.Values.Add(MeasureFieldCategories.XAxis, i + 1);
                    one.Values.Add(MeasureFieldCategories.YAxis, data[s][i]);
                    one.Values.Add(MeasureFieldCategories.Size, data[s][i]);
                    one.Values.Add(MeasureFieldCategories.GantBase, i);
                    one.Values.Add(MeasureFieldCategories.GantSize, data[s][i]);
                    one.SortValue += data[s][i];
                }
                // The series' range and the holder's range both span every point, from 0 to
                // points-1.
                one.Ranges.Add(new Series.Range(0, points - 1));
                series.Add(one);
            }
            var ch = new ChartHolder(cc, null);
            // SplitFieldSeries is set by reflection through its property name, so renaming the
            // property fails only at run time.
            typeof(ChartHolder).GetProperty("SplitFieldSeries").SetValue(ch, new SplitFieldSeries(split, split, series, null, false));
            ch.Ranges.Add(new Series.Range(0, points - 1));
            ch.AxisLabels = new List<List<AxisLabel>> { Enumerable.Range(0, points).Select(i => new AxisLabel(i, new MemberItem(new MemberField("P" + i, (uint)(60 + i))))).ToList() };
            // ProcessSeries fills offset by reference and VisualizeSeries reads it, so the two
            // calls must stay in this order.
            float[] offset = null;
            cc.Chart.ProcessSeries(ch, ref offset);
            cc.Chart.VisualizeSeries(ch, offset);
            return ch;
        }

        [DataTestMethod]
        [DataRow("Area", 4, 3)]
        [DataRow("AreaStacked100", 4, 3)]
        [DataRow("ColumnClustred", 4, 12)]
        [DataRow("ColumnStacked", 4, 12)]
        [DataRow("ColumnStacked100", 4, 12)]
        [DataRow("ColumnGant", 4, 12)]
        [DataRow("ColumnWaterfall", 4, 12)]
        [DataRow("BarClustred", 4, 12)]
        [DataRow("BarStacked", 4, 12)]
        [DataRow("BarGant", 4, 12)]
        [DataRow("BarWaterfall", 4, 12)]
        [DataRow("Line", 4, 3)]
        [DataRow("LineStacked", 4, 3)]
        [DataRow("Pie", 1, 3)]
        [DataRow("Pie", 4, 12)]
        [DataRow("Scatter", 4, 3)]
        public void EachChartTypeDrawsItsShapesInsideThePlot(string chartType, int points, int shapes)
        {
            // The DataRow names are parsed into ChartType, so each must match an enum member
            // exactly, spelling included.
            var type = (ChartType)System.Enum.Parse(typeof(ChartType), chartType);
            ChartHolder ch = LaidOut(type, points);
            using (var bitmap = new Bitmap(400, 300))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                ChartDrawer.ChartLayout layout = ChartDrawer.Paint(new List<ChartHolder> { ch }, g, bitmap.Size, Color.White, null, null, false);

                var paths = layout.Entities.Select(e => e.DrawPath).Where(p => p != null && p.PointCount > 0).ToList();
                // Shapes are counted as subpaths, not entities. Area, line and scatter draw one
                // figure per series (3). Columns, bars and a four-point pie draw one figure per
                // value, 3 × 4 = 12. A one-point pie has three slices.
                int figures = paths.Sum(p => new GraphicsPathIterator(p).SubpathCount);
                Assert.AreEqual(shapes, figures, type + " shapes");

                RectangleF plot = layout.ChartArea;
                // Two pixels of slack let pen widths and rounding at the plot edge pass.
                plot.Inflate(2, 2);
                foreach (GraphicsPath path in paths)
                {
                    // Curves are flattened on a clone, so the points on the curve are checked and
                    // the entity's own path is left unchanged.
                    var flat = (GraphicsPath)path.Clone();
                    flat.Flatten();
                    foreach (PointF p in flat.PathPoints)
                        Assert.IsTrue(plot.Contains(p), type + ": point " + p + " outside the plot " + plot);
                }
            }
        }

        [TestMethod]
        public void ColumnHeightsFollowTheValues()
        {
            ChartHolder ch = LaidOut(ChartType.ColumnClustred, 4);
            using (var bitmap = new Bitmap(400, 300))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                ChartDrawer.Paint(new List<ChartHolder> { ch }, g, bitmap.Size, Color.White, null, null, false);
                // Series 0 has 1 and 4 at the first and last position: the last column is four times as tall.
                var heights = new List<float>();
                // Entity 0 is series 0, whose path holds one subpath per column.
                var iterator = new GraphicsPathIterator(ch.ChartEntities[0].DrawPath);
                using (var figure = new GraphicsPath())
                {
                    bool closed;
                    while (iterator.NextSubpath(figure, out closed) > 0)
                    {
                        heights.Add(figure.GetBounds().Height);
                        // Reset empties the reused path, so the next subpath's bounds are not
                        // merged with this one.
                        figure.Reset();
                    }
                }
                Assert.AreEqual(4, heights.Count);
                // Values of 1 and 4 give a ratio of 4 only if the columns start at zero; the 0.05
                // tolerance covers pixel rounding.
                Assert.AreEqual(4.0, heights[3] / heights[0], 0.05);
            }
        }

        [TestMethod]
        public void StackedAreaLabelsShowEachLayersShare()
        {
            ChartHolder ch = LaidOut(ChartType.AreaStacked100, 4);
            // At the last position the series hold 4, 2 and 1 of 7.
            float[] last = ch.ChartLabels.Where(l => l.Position.X == 3).Select(l => l.Value).ToArray();
            Assert.AreEqual(3, last.Length);
            // Label values are percentages of the position's total, in series order: 4/7 ≈ 57.14,
            // 2/7 ≈ 28.57 and 1/7 ≈ 14.29.
            Assert.AreEqual(400 / 7f, last[0], 0.01);
            Assert.AreEqual(200 / 7f, last[1], 0.01);
            Assert.AreEqual(100 / 7f, last[2], 0.01);
        }
    }
}
