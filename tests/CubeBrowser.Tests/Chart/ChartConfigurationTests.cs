/*
 * Unit tests of ChartConfiguration on its own, with no server, plus ChartDrawer's logarithmic axis
 * helpers. The tests check which property changes raise ChartConfigurationChanged and with which
 * change types, how Clone copies settings, and how a logarithmic axis is scaled, labelled and
 * gridded. Each test builds a fresh configuration and subscribes a list's Add to the event, so the
 * list holds the change types in firing order for comparison.
 */
using System.Collections.Generic;
using Jallalin.ZalnoZa.DataView.ChartEssentials;
using Jallalin.ZalnoZa.DataView.ChartTypes;
using Jallalin.ZalnoZa.DataView.Drawing;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace CubeBrowser.Tests.Chart
{
    [TestClass]
    public class ChartConfigurationTests
    {
        [TestMethod]
        public void ChangesAreReportedExceptWhileSuspended()
        {
            var cc = new ChartConfiguration();
            var changes = new List<ChartConfigurationChangedType>();
            // The list records every reported change type in firing order, so the assertion below
            // checks both which changes are reported and their sequence.
            cc.ChartConfigurationChanged += changes.Add;

            cc.Gap = 0.5f;
            // Toggling rather than setting a fixed value makes sure the value really changes
            // whatever the default is; the change on a nested axis is expected to surface as
            // DrawGrid on the configuration's own event.
            cc.YAxis.DrawGridLines = !cc.YAxis.DrawGridLines;
            cc.Legend.LegendAlignment = LegendAlignment.Bottom;
            // The Title change between SuspendChangedEvent and ResumeChangedEvent is expected to
            // be dropped, not queued: it is absent from the expected list, and resuming adds no
            // entry of its own.
            cc.SuspendChangedEvent();
            cc.Title = "hidden";
            cc.ResumeChangedEvent();
            // A chart type change is expected to report two entries, ChartType followed by
            // ChangeFieldOrChartType, and also to reconfigure the axes, which is checked after the
            // list.
            cc.ChartType = ChartType.Pie;

            CollectionAssert.AreEqual(new[]
            {
                ChartConfigurationChangedType.Gap, ChartConfigurationChangedType.DrawGrid, ChartConfigurationChangedType.LegendAlignment,
                ChartConfigurationChangedType.ChartType, ChartConfigurationChangedType.ChangeFieldOrChartType
            }, changes);
            Assert.AreEqual(AxisType.Pie, cc.XAxis.Type, "the chart type sets its axes up");
        }

        [TestMethod]
        public void CloneIsIndependentAndKeepsSeriesLineSettings()
        {
            var cc = new ChartConfiguration { ChartType = ChartType.Line, Gap = 0.3f, Title = "Oil" };
            cc.XAxis.FixedMaxValue = 7;
            var settings = new SeriesSettings();
            settings.SeriesBrushLine.LineMarker = new LineMarker { Type = LineMarkerType.Diamond };
            settings.SeriesBrushLine.LineType = new LineType { Type = LineTypeType.Dash };
            // The settings are later looked up with a fresh UintArray holding the same ids, so the
            // dictionary must match keys by content, not by reference.
            var key = new UintArray(new uint[] { 4, 41 });
            cc.SeriesSettingsDictNew.Add(key, settings);

            // Handlers are attached only after cloning, one list per object, so a change on the
            // clone that reached the original would show up in originalChanges.
            ChartConfiguration clone = cc.Clone();
            var originalChanges = new List<ChartConfigurationChangedType>();
            var cloneChanges = new List<ChartConfigurationChangedType>();
            cc.ChartConfigurationChanged += originalChanges.Add;
            clone.ChartConfigurationChanged += cloneChanges.Add;
            clone.XAxis.FixedMaxValue = 9;
            clone.Gap = 0.1f;

            Assert.AreEqual(ChartType.Line, clone.ChartType);
            Assert.AreEqual("Oil", clone.Title);
            Assert.AreEqual(7, cc.XAxis.FixedMaxValue);
            Assert.AreEqual(0.3f, cc.Gap);
            Assert.AreEqual(0, originalChanges.Count);
            CollectionAssert.AreEqual(new[] { ChartConfigurationChangedType.Maxvalue, ChartConfigurationChangedType.Gap }, cloneChanges);
            // The lookup must find a separate SeriesSettings object that still keeps the diamond
            // marker and the dashed line type.
            SeriesSettings copied = clone.SeriesSettingsDictNew[new UintArray(new uint[] { 4, 41 })];
            Assert.AreNotSame(settings, copied);
            Assert.AreEqual(LineMarkerType.Diamond, copied.SeriesBrushLine.LineMarker.Type);
            Assert.AreEqual(LineTypeType.Dash, copied.SeriesBrushLine.LineType.Type);
            Assert.IsTrue(copied.IsPatternDirty, "the copy gets its colours again");
        }

        [TestMethod]
        public void LogarithmicAxisRunsByDecadesAndShowsTheBaseRaised()
        {
            var cc = new ChartConfiguration { ChartType = ChartType.ColumnClustred, IsLogarithmic = true, LogBase = 10, FactorsPerDecade = 3 };
            Axis axis = cc.YAxis;

            // The inputs 0.3 and 2.4 are widened to whole decades: 0.3 rounds down to 0 and 2.4 up
            // to 3, with one decade per major unit.
            ChartDrawer.ScaleAxis(axis, cc, 0.3, 2.4);
            Assert.AreEqual(0, axis.MinValue);
            Assert.AreEqual(3, axis.MaxValue);
            Assert.AreEqual(1, axis.MajorUnit);
            // Labels show the base raised to the exponent: 10^0 = 1 and 10^2 = 100.
            Assert.AreEqual("1", ChartDrawer.FormatAxisValue(0, axis, cc));
            Assert.AreEqual("100", ChartDrawer.FormatAxisValue(2, axis, cc));
            Assert.AreEqual("-100", ChartDrawer.FormatAxisValue(-2, axis, cc), "a negative exponent is mirrored");
            // With three factors per decade, the grid between exponents 0 and 1 falls at log10 of
            // 1, 2, 5 and 10, that is 0, about 0.301, about 0.699 and 1.
            List<double> grid = ChartDrawer.LogGridPositions(0, 1, 10, 3);
            double[] expected = { 0, System.Math.Log10(2), System.Math.Log10(5), 1 };
            Assert.AreEqual(expected.Length, grid.Count);
            for (int i = 0; i < expected.Length; i++)
                Assert.AreEqual(expected[i], grid[i], 1e-9);

            // Raw logarithms on the axis: a plain linear scale of the exponents.
            cc.LogarithmicAxises = true;
            ChartDrawer.ScaleAxis(axis, cc, 0.3, 2.4);
            Assert.AreEqual(0.5, axis.MajorUnit);
            // Replace evens out the culture's decimal separator, so the check also holds where a
            // comma is used; the label is the exponent itself, with one decimal.
            Assert.AreEqual("2.0", ChartDrawer.FormatAxisValue(2, axis, cc).Replace(',', '.'));
        }
    }
}
