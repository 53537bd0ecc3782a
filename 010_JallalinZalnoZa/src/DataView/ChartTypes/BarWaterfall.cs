/*
 * Lays out horizontal waterfall bars. Configuration makes X a data axis and Y a category text
 * axis. ProcessSeries copies each series' values into ch.Values, and VisualizeSeries turns them
 * into rectangles placed end to end within each category. The running sum for a category carries
 * across series, so each series' bar starts where the previous one ended, and those sums set the X
 * range.
 */
using System.Collections.Generic;
using System.Drawing;
using Jallalin.ZalnoZa.Controls.TabElements;
using Jallalin.ZalnoZa.DataView.ChartEssentials;

namespace Jallalin.ZalnoZa.DataView.ChartTypes
{
  internal class BarWaterfall : AbstractChartType
  {
    public BarWaterfall()
    {
      Normalizable = true;
      SlidingAverageable = true;
    }

    public override void InitializeChartType(ChartConfiguration cc)
    {
      base.InitializeChartType(cc);
      cc.XAxis.UseInbetweenTickers = false;
      // The drawing flags are reset only when the axis type actually changes, so settings already
      // made on a matching axis are kept.
      if (cc.XAxis.Type != AxisType.Data)
      {
        cc.XAxis.Type = AxisType.Data;
        cc.XAxis.DrawAxis = true;
        cc.XAxis.DrawGridLines = true;
      }

      cc.YAxis.UseInbetweenTickers = true;
      if (cc.YAxis.Type != AxisType.TextList)
      {
        cc.YAxis.Type = AxisType.TextList;
        cc.YAxis.DrawAxis = true;
        cc.YAxis.DrawGridLines = false;
      }

      cc.DrawFill = true;
      cc.ProptionalScale = false;
    }

    public override void ProcessSeries(ChartHolder ch, ref float[] offset) {
      List<Series> all = null;

      if (ch.SplitFieldSeries != null)
        all = ch.SplitFieldSeries.AllSeries;

      // Without split-field series nothing happens, not even the base processing, and ch.Values
      // keeps its old content.
      if (all != null) {
        base.ProcessSeries(ch, ref offset);
        var cc = ch.ChartConfiguration;

        List<List<float>> l = new List<List<float>>();

        foreach (Series srs in all) {
          l.Add(srs.Values.GetClonedList(MeasureFieldCategories.Values));
        }

        if (this.CanUseCompoundOffset && cc.CompoundStackedOffset && offset != null) {
          this.UseStackedOffset(l, ref offset);
        }

        ch.Values = l;
      }

    }

    public override float[] VisualizeSeries(ChartHolder ch, float[] offset) {
      base.VisualizeSeries(ch, offset);

      if (ch.Values == null || ch.Values.Count == 0)
        return offset;

      var values = ch.Values;



      float dataMax = 0;
      // Starting dataMin at float.MaxValue lets a logarithmic zoom fit the range to the data;
      // starting at 0 keeps zero inside the axis. dataMax always starts at 0.
      float dataMin = (ch.ChartConfiguration.LogarithmicAxisZoom && (!ch.ChartConfiguration.IsLogarithmic || !ch.ChartConfiguration.LogarithmicAxises)) ? float.MaxValue : 0;

      ch.ChartLabels.Clear();



      float margin = 1 - ch.ChartConfiguration.Gap;
      float size = margin / values.Count;

      // Ensures that stack is grown in correct postion
      float[] red = new float[values[0].Count];

      for (int i = 0; i < values.Count; i++) {
        ChartEntity ce = new ChartEntity(ch.SplitFieldSeries, ch.SplitFieldSeries.AllSeries[i], -1, ch.SplitFieldSeries.AllSeries[i].Caption);

        for (int j = 0; j < values[0].Count; j++) {
          if (float.IsNaN(values[i][j]) == false) {
            float val = values[i][j];
            // This is the vertical slot of series i in category j. With Gap 0.2 (margin 0.8), two
            // series (size 0.4) and InlineGap 0.5, category 3 puts series 0 at 2.7 and series 1 at
            // 3.1, each bar 0.2 tall.
            float w = j - margin / 2 + size * i + size * ch.ChartConfiguration.InlineGap / 2;

            float x2 = red[j];
            // Example for one category holding 5 then -2: the first bar spans 0..5 and leaves red
            // at 5. The second starts at 5 - 2 = 3, spans 3..5 with width 2, and red becomes 3. A
            // NaN leaves the sum unchanged.
            if (val < 0) x2 += val;

            

            red[j] += val;

            ce.Path.AddRectangle(new RectangleF(x2, w, System.Math.Abs(val), size * (1 - ch.ChartConfiguration.InlineGap)));

            dataMax = System.Math.Max(dataMax, red[j]);
            dataMin = System.Math.Min(dataMin, red[j]);

            ch.ChartLabels.Add(new ChartLabel(new PointF(x2 + val, w + size / 2), ChartLabelOffsetType.OnRight, val));
          }

        }

        ch.ChartEntities.Add(ce);
      }

      ch.ChartConfiguration.XAxis.MaxDataValue = dataMax;
      ch.ChartConfiguration.XAxis.MinDataValue = dataMin;
      ch.ChartConfiguration.YAxis.MaxDataValue = values[0].Count - 1;
      ch.ChartConfiguration.YAxis.MinDataValue = 0;

      return offset;
    }
  }

}
