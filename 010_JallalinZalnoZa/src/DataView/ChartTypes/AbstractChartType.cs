using System;
using Jallalin.ZalnoZa.Controls.TabElements;

namespace Jallalin.ZalnoZa.DataView.ChartTypes
{
    /// <summary>
    /// This class provides method for visualization of raw data in a bitmap
    /// </summary>    
    internal abstract class AbstractChartType
    {
        #region Properties

        /// <summary>
        /// Gets a value indicating whether the data can be made to be cummulative
        /// </summary>
        /// <value>
        /// A value indicating whether the data can be made to be cummulative
        /// </value>
        public bool Cumulativable { get; protected set; }

        public bool Differencable { get; protected set; }

        public bool CanUseCompoundOffset { get; protected set; }

        public bool Normalizable { get; protected set; }

        public bool SlidingAverageable { get; protected set; }

        public virtual MeasureFieldCategories MeasureFieldCategories => MeasureFieldCategories.Values;

        public virtual SplitFieldCategories SplitFieldCategories => SplitFieldCategories.Filters | SplitFieldCategories.Series | SplitFieldCategories.ValueAxis;

        #endregion Properties

        #region Methods

        /// <summary>
        /// This method is used to post process the data in the graph as there can be special needs for diferrent graph
        /// types like adding stackings, capping values etc.
        /// </summary>
        /// <param name="values">The data used in the graph</param>
        /// <param name="offset">the created offset used for applyaing same stacking to other stacked elements</param>
        protected void UseStackedOffset(System.Collections.Generic.List<System.Collections.Generic.List<float>> values, ref float[] offset)
        {
            //Initialize the offset to all zeros if there is no values, add the offset
            if (offset == null)
            {
                // Lengths are taken from the first series; an empty list throws here.
                offset = new float[values[0].Count];
            }

            foreach (var t in values)
            {
                for (int j = 0; j < t.Count; j++)
                {
                    t[j] += offset[j];
                }
            }
        }

        /// <summary>
        /// This method is used to post process the data in the graph as there can be special needs for diferrent graph
        /// types like adding stackings, capping values etc.
        /// </summary>
        /// <param name="values">The data used in the graph</param>
        /// <param name="stackNegativeValues">if true negative values are stacked after positive values. This is used with
        /// column stack charts</param>
        /// <param name="isLogarithmicValuesEnabled"></param>
        /// <param name="logBase"></param>
        protected void MakeStacked(System.Collections.Generic.List<System.Collections.Generic.List<float>> values, bool stackNegativeValues, bool isLogarithmicValuesEnabled, double logBase)
        {
            float[] positiveValues = new float[values[0].Count];
            float[] negativeValues = new float[values[0].Count];

            // On a log scale the values are treated as exponents: a and b stack as log(base^a +
            // base^b). E.g. base 10 with 2 and 2 gives log10(200), about 2.301.
            if (isLogarithmicValuesEnabled)
            {
                //Logic to compute logarithmic stacked values
                for (int loop = 0; loop < positiveValues.Length; loop++)
                {
                    // The first series seeds both totals and is left unchanged itself.
                    positiveValues[loop] = values[0][loop];
                    negativeValues[loop] = values[0][loop];
                }

                if (stackNegativeValues)
                {
                    for (int i = 1; i < values.Count; i++)
                    {
                        for (int values_elem_index = 0; values_elem_index < values[i].Count; values_elem_index++)
                        {
                            var values_elem = values[i][values_elem_index];
                            if (float.IsNaN(values_elem))
                            {
                                continue;
                            }

                            if (values_elem < 0)
                            {
                                // A total near zero or NaN counts as empty, so the value is only
                                // round-tripped through base^x.
                                values[i][values_elem_index] = Math.Abs(negativeValues[values_elem_index]) < 0.00001 || float.IsNaN(negativeValues[values_elem_index]) ?
                                    (float)Math.Log(Math.Pow(logBase, (double)values_elem), logBase) : (float)Math.Log(Math.Pow(logBase, (double)values_elem) +
                                    Math.Pow(logBase, (double)negativeValues[values_elem_index]), logBase);
                                negativeValues[values_elem_index] = values[i][values_elem_index];
                            }
                            else
                            {
                                values[i][values_elem_index] = Math.Abs(positiveValues[values_elem_index]) < 0.00001 || float.IsNaN(positiveValues[values_elem_index]) ?
                                    (float)Math.Log(Math.Pow(logBase, (double)values_elem), logBase) : (float)Math.Log(Math.Pow(logBase, (double)values_elem) +
                                    Math.Pow(logBase, (double)positiveValues[values_elem_index]), logBase);
                                positiveValues[values_elem_index] = values[i][values_elem_index];
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 1; i < values.Count; i++)
                    {
                        for (int values_elem_index = 0; values_elem_index < values[i].Count; values_elem_index++)
                        {
                            var values_elem = values[i][values_elem_index];
                            if (float.IsNaN(values_elem))
                            {
                                continue;
                            }

                            values[i][values_elem_index] = Math.Abs(positiveValues[values_elem_index]) < 0.00001 || float.IsNaN(positiveValues[values_elem_index]) ?
                                (float)Math.Log(Math.Pow(logBase, (double)values_elem), logBase) : (float)Math.Log(Math.Pow(logBase, (double)values_elem) +
                                Math.Pow(logBase, (double)positiveValues[values_elem_index]), logBase);
                            positiveValues[values_elem_index] = values[i][values_elem_index];
                        }
                    }
                }
            }
            else
            {
                foreach (var seriesValues in values)
                {
                    for (int i = 0; i < seriesValues.Count; i++)
                    {
                        if (float.IsNaN(seriesValues[i]))
                        {
                            continue;
                        }

                        // Non-short-circuit & is used, but both sides are bool so the result is
                        // the same as &&.
                        if (seriesValues[i] < 0 & stackNegativeValues)
                        {
                            seriesValues[i] = negativeValues[i] + seriesValues[i];
                            negativeValues[i] = seriesValues[i];
                        }
                        else
                        {
                            seriesValues[i] = seriesValues[i] + positiveValues[i];
                            positiveValues[i] = seriesValues[i];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method is used to apply offsets on a multi-series chart of lines
        /// </summary>
        /// <param name="values"></param>
        /// <param name="offset"></param>
        /// <param name="isLogarithmic"></param>
        /// <param name="logBase"></param>
        protected void MakeStackedArea(System.Collections.Generic.List<System.Collections.Generic.List<float>> values, ref float[] offset, bool isLogarithmic, double logBase)
        {
            float[] positiveValuesCumulator = new float[values[0].Count];

            //Initialize the offset to all zeros if there is no values, add the offset
            if (offset == null)
            {
                offset = new float[values[0].Count];
            }

            // The cumulator starts at offset, so this chart begins on top of what came before.
            Array.Copy(offset, positiveValuesCumulator, offset.Length);

            if (isLogarithmic)
            {
                //Logic to compute logarithmic stacked values
                for (int y = 0; y < positiveValuesCumulator.Length; y++)
                {
                    // On a log scale the seed is the first series, replacing the copied offset.
                    positiveValuesCumulator[y] = values[0][y];
                }

                for (int x = 1; x < values.Count; x++)
                {
                    for (int i = 0; i < values[x].Count; i++)
                    {
                        if (!float.IsNaN(values[x][i]))
                        {
                            values[x][i] = Math.Abs(positiveValuesCumulator[i]) < 0.00001 || float.IsNaN(positiveValuesCumulator[i]) ?
                                (float)Math.Log(Math.Pow(logBase, values[x][i]), logBase) : (float)Math.Log(Math.Pow(logBase, values[x][i]) +
                                Math.Pow(logBase, (double)positiveValuesCumulator[i]), logBase);
                            positiveValuesCumulator[i] = values[x][i];
                        }
                    }
                }
            }
            else
            {
                foreach (var seriesValues in values)
                {
                    for (int i = 0; i < seriesValues.Count; i++)
                    {
                        //Only handle negative numbers at the first loop
                        if (seriesValues[i] < 0)
                        {
                            positiveValuesCumulator[i] += seriesValues[i];
                        }
                    }
                }

                foreach (var seriesValues in values)
                {
                    for (int i = 0; i < seriesValues.Count; i++)
                    {
                        if (float.IsNaN(seriesValues[i]))
                        {
                            continue;
                        }

                        // Second pass: negatives count as 0 here because they are already in the
                        // base.
                        seriesValues[i] = Math.Max(seriesValues[i], 0) + positiveValuesCumulator[i];
                        positiveValuesCumulator[i] = seriesValues[i];
                    }
                }
            }
        }

        /// <summary>
        /// This method changes all the data to be between 0-1
        /// </summary>
        /// <param name="values">The data used in the graph</param>
        protected void Make100Percent(System.Collections.Generic.List<System.Collections.Generic.List<float>> values)
        {
            for (int j = 0; j < values[0].Count; j++)
            {
                float overallSum = 0;
                foreach (var t in values)
                {
                    if (!float.IsNaN(t[j]))
                    {
                        overallSum += Math.Abs(t[j]);
                    }
                }

                foreach (var series in values)
                {
                    if (!float.IsNaN(series[j]))
                    {
                        // A near-zero total sets every share to 0 instead of dividing by it.
                        if (Math.Abs(overallSum) < .00001)
                        {
                            series[j] = 0;
                        }
                        else
                        {
                            series[j] /= overallSum;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Used to cap the values.
        /// </summary>
        /// <param name="values">The data used in the graph</param>
        /// <param name="maxValue">The maximum allowed value</param>
        protected void CapMaxValues(System.Collections.Generic.List<System.Collections.Generic.List<float>> values, float maxValue)
        {
            foreach (var seriesValues in values)
            {
                for (int j = 0; j < seriesValues.Count; j++)
                {
                    // NaN is skipped explicitly; any comparison with NaN is false anyway.
                    if (!float.IsNaN(seriesValues[j]) && seriesValues[j] > maxValue)
                    {
                        seriesValues[j] = maxValue;
                    }
                }
            }
        }

        /// <summary>
        /// Used to cap the values.
        /// </summary>
        /// <param name="values">The data used in the graph</param>
        /// <param name="minValue">The minimum allowed value</param>
        protected void CapMinValues(System.Collections.Generic.List<System.Collections.Generic.List<float>> values, float minValue)
        {
            foreach (var seriesValues in values)
            {
                for (int j = 0; j < seriesValues.Count; j++)
                {
                    // NaN is never below minValue, so NaN points stay as they are.
                    if (seriesValues[j] < minValue)
                    {
                        seriesValues[j] = minValue;
                    }
                }
            }
        }

        /// <summary>
        /// Base settings every type starts from; subclasses change them after calling this.
        /// </summary>
        public virtual void InitializeChartType(ChartConfiguration cc)
        {
            cc.ValueLabelformatPercent = false;
            cc.UseDataValues = true;
            cc.UseAlternateBitmapLogic = false;

            cc.YAxis.IsPercent = false;
            cc.XAxis.IsPercent = false;
        }

        public virtual void ProcessSeries(ChartEssentials.ChartHolder ch, ref float[] offset)
        {
        }

        /// <summary>
        /// This method is used get a list of <see cref="ChartEssentials.ChartEntity" />. Each <see cref="ChartEssentials.ChartEntity" /> 
        /// are a list of graphicsPaths. Each GraphicPath represents the outline of a group of shapes like a line or a piechart segment. 
        /// The GraphicsPaths are best drawind by filling them.
        /// Each group of GraphPaths are place in the list of ChartEntities in the order they are to be drawn.
        /// Also when applicable the fields uids and extravalues are to be set in the <see cref="ChartEssentials.ChartEntity" />. This is used 
        /// for the selections to indicate what each GraphicsPath represents.
        /// </summary>
        /// <param name="ch">The ChartHolder object with the properties used to create a graph</param>
        /// <param name="offset">The offset to stack graph elements upon. Applicable graph types only create an offset list.
        /// This is not used here.</param>
        /// <returns>The offset to stack further graph elements upon; null here</returns>
        public virtual float[] VisualizeSeries(ChartEssentials.ChartHolder ch, float[] offset)
        {
            ch.ChartLabels.Clear();
            return null;
        }

        /// <summary>
        /// Clones each path before the transform, so Path keeps data coordinates and DrawPath gets
        /// the transformed copy each time.
        /// </summary>
        public virtual void PreDrawTransform(ChartEssentials.ChartHolder ch, Drawing.SplitFieldSeries splitFieldSeries, System.Drawing.Drawing2D.Matrix m, ChartConfiguration chartConfiguration)
        {
            for (int x = 0; x < ch.ChartEntities.Count; x++)
            {
                if (ch.ChartEntities[x].Path != null)
                {
                    var gp = ((System.Drawing.Drawing2D.GraphicsPath)ch.ChartEntities[x].Path.Clone());
                    gp.Transform(m);
                    ch.ChartEntities[x].DrawPath = gp;
                }
            }
        }

        #endregion Methods
    }
}
