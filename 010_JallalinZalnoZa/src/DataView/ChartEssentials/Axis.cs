using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.DataView.ChartTypes;

namespace Jallalin.ZalnoZa.DataView.ChartEssentials
{
    /// <summary>
    /// Settings and computed scale of one chart axis. The chart type writes the data range
    /// (Min/MaxDataValue); the drawer computes the automatic scale (Auto*); each Fixed* value
    /// replaces its automatic one while its UseFixed* flag is set. Each setting change raises
    /// ChartConfigurationChanged.
    /// </summary>
    [Serializable]
    internal class Axis
    {
        [field: NonSerialized]
        public event ChartConfigurationChangedHandler ChartConfigurationChanged;

        private AxisType type = AxisType.Data;
        private bool drawAxis = true;
        private bool drawGridLines;
        private bool drawAxisTitle;
        private string axisTitle = string.Empty;
        private StringAlignment titleAlignment = StringAlignment.Center;
        private Orientation titleOrientation = Orientation.Vertical;
        private bool axisAtEdge = true;
        private bool useFixedMaxValue, useFixedMinValue, useFixedMajorUnit, useFixedMinorUnit, useFixedGridUnit;
        private double fixedMaxValue, fixedMinValue, fixedMajorUnit = 1, fixedMinorUnit = 0.5, fixedGridUnit = 1;
        private bool useFixedWidth, useFixedHeight;
        private int fixedWidth = 60, fixedHeight = 40;
        private bool useFixedLabelOrientation;
        private AxisLabelOrientation fixedLabelOrientation = AxisLabelOrientation.Horizontal;
        private AxisLabelFrequencyAutoType labelFrequencyAutoType = AxisLabelFrequencyAutoType.Auto;
        private double labelOffset;
        private bool multiLevel = true;
        private bool breakMultilevel;
        private bool lableCategoriesIndependently;

        [NonSerialized] private List<CubeField> fieldList;
        [NonSerialized] private List<string> fieldNames;
        [NonSerialized] private List<string> conversionNames;
        [NonSerialized] private List<string> titleExtras;

        public Axis(Orientation axisOrientation)
        {
            AxisOrientation = axisOrientation;
            AutoMajorUnit = 1;
            AutoMinorUnit = 0.5;
            AutoMaxValue = 1;
        }

        private void Fire(ChartConfigurationChangedType change)
        {
            if (ChartConfigurationChanged != null)
                ChartConfigurationChanged(change);
        }

        private void Set<T>(ref T field, T value, ChartConfigurationChangedType change)
        {
            if (Equals(field, value))
                return;
            field = value;
            Fire(change);
        }

        /// <summary>Horizontal for the X axis, vertical for the Y axis.</summary>
        public Orientation AxisOrientation { get; private set; }

        public AxisType Type { get { return type; } set { Set(ref type, value, ChartConfigurationChangedType.ChartType); } }
        public bool DrawAxis { get { return drawAxis; } set { Set(ref drawAxis, value, ChartConfigurationChangedType.DrawAxes); } }
        public bool DrawGridLines { get { return drawGridLines; } set { Set(ref drawGridLines, value, ChartConfigurationChangedType.DrawGrid); } }
        public bool DrawAxisTitle { get { return drawAxisTitle; } set { Set(ref drawAxisTitle, value, ChartConfigurationChangedType.AxisTitle); } }
        public string AxisTitle { get { return axisTitle; } set { Set(ref axisTitle, value, ChartConfigurationChangedType.AxisTitle); } }
        public StringAlignment TitleAlignment { get { return titleAlignment; } set { Set(ref titleAlignment, value, ChartConfigurationChangedType.AxisTitle); } }
        public Orientation TitleOrientation { get { return titleOrientation; } set { Set(ref titleOrientation, value, ChartConfigurationChangedType.AxisTitle); } }
        /// <summary>Draw the axis at the edge of the plot area rather than through zero.</summary>
        public bool AxisAtEdge { get { return axisAtEdge; } set { Set(ref axisAtEdge, value, ChartConfigurationChangedType.AxisAtEdge); } }

        /// <summary>Positions sit between the tick marks (columns) rather than on them.</summary>
        public bool UseInbetweenTickers { get; set; }
        /// <summary>Values are fractions shown as percentages (100% charts).</summary>
        public bool IsPercent { get; set; }

        /// <summary>Range of the data the chart type placed on this axis.</summary>
        public double MaxDataValue { get; set; }
        public double MinDataValue { get; set; }

        public bool UseFixedMaxValue { get { return useFixedMaxValue; } set { Set(ref useFixedMaxValue, value, ChartConfigurationChangedType.Maxvalue); } }
        public bool UseFixedMinValue { get { return useFixedMinValue; } set { Set(ref useFixedMinValue, value, ChartConfigurationChangedType.Minvalue); } }
        public bool UseFixedMajorUnit { get { return useFixedMajorUnit; } set { Set(ref useFixedMajorUnit, value, ChartConfigurationChangedType.Majorunit); } }
        public bool UseFixedMinorUnit { get { return useFixedMinorUnit; } set { Set(ref useFixedMinorUnit, value, ChartConfigurationChangedType.Minorunit); } }
        public bool UseFixedGridUnit { get { return useFixedGridUnit; } set { Set(ref useFixedGridUnit, value, ChartConfigurationChangedType.GridUnit); } }
        public double FixedMaxValue { get { return fixedMaxValue; } set { Set(ref fixedMaxValue, value, ChartConfigurationChangedType.Maxvalue); } }
        public double FixedMinValue { get { return fixedMinValue; } set { Set(ref fixedMinValue, value, ChartConfigurationChangedType.Minvalue); } }
        public double FixedMajorUnit { get { return fixedMajorUnit; } set { Set(ref fixedMajorUnit, value, ChartConfigurationChangedType.Majorunit); } }
        public double FixedMinorUnit { get { return fixedMinorUnit; } set { Set(ref fixedMinorUnit, value, ChartConfigurationChangedType.Minorunit); } }
        public double FixedGridUnit { get { return fixedGridUnit; } set { Set(ref fixedGridUnit, value, ChartConfigurationChangedType.GridUnit); } }

        /// <summary>Scale the drawer chose from the data.</summary>
        public double AutoMaxValue { get; set; }
        public double AutoMinValue { get; set; }
        public double AutoMajorUnit { get; set; }
        public double AutoMinorUnit { get; set; }

        public double MaxValue { get { return UseFixedMaxValue ? FixedMaxValue : AutoMaxValue; } }
        public double MinValue { get { return UseFixedMinValue ? FixedMinValue : AutoMinValue; } }
        public double MajorUnit { get { return UseFixedMajorUnit && FixedMajorUnit > 0 ? FixedMajorUnit : AutoMajorUnit; } }
        public double MinorUnit { get { return UseFixedMinorUnit && FixedMinorUnit > 0 ? FixedMinorUnit : AutoMinorUnit; } }
        /// <summary>Distance between grid lines.</summary>
        public double GridUnit { get { return UseFixedGridUnit && FixedGridUnit > 0 ? FixedGridUnit : MajorUnit; } }

        public bool UseFixedWidth { get { return useFixedWidth; } set { Set(ref useFixedWidth, value, ChartConfigurationChangedType.Width); } }
        public bool UseFixedHeight { get { return useFixedHeight; } set { Set(ref useFixedHeight, value, ChartConfigurationChangedType.Height); } }
        public int FixedWidth { get { return fixedWidth; } set { Set(ref fixedWidth, value, ChartConfigurationChangedType.Width); } }
        public int FixedHeight { get { return fixedHeight; } set { Set(ref fixedHeight, value, ChartConfigurationChangedType.Height); } }

        /// <summary>Room the drawer gave the axis labels last time (width of a vertical axis, height of a horizontal one), and the axis' length (the other).</summary>
        public int AutoWidth { get; set; }
        public int AutoHeight { get; set; }
        public int Width { get { return UseFixedWidth ? FixedWidth : AutoWidth; } }
        public int Height { get { return UseFixedHeight ? FixedHeight : AutoHeight; } }
        /// <summary>Largest room the axis may take (half the chart it was last drawn in).</summary>
        public Size MaxSize { get; set; } = new Size(300, 300);

        public bool UseFixedLabelOrientation { get { return useFixedLabelOrientation; } set { Set(ref useFixedLabelOrientation, value, ChartConfigurationChangedType.UseFixedOrientation); } }
        public AxisLabelOrientation FixedLabelOrientation { get { return fixedLabelOrientation; } set { Set(ref fixedLabelOrientation, value, ChartConfigurationChangedType.Orientation); } }
        /// <summary>Orientation the drawer chose when the labels did not fit side by side.</summary>
        public AxisLabelOrientation AutoLabelOrientation { get; set; }
        public AxisLabelOrientation LabelOrientation { get { return UseFixedLabelOrientation ? FixedLabelOrientation : AutoLabelOrientation; } }
        public AxisLabelFrequencyAutoType LabelFrequencyAutoType { get { return labelFrequencyAutoType; } set { Set(ref labelFrequencyAutoType, value, ChartConfigurationChangedType.Padding); } }
        /// <summary>Extra distance in pixels between the axis and its labels.</summary>
        public double LabelOffset { get { return labelOffset; } set { Set(ref labelOffset, value, ChartConfigurationChangedType.Padding); } }

        /// <summary>Show the outer levels of a text-list axis below the inner ones.</summary>
        public bool MultiLevel { get { return multiLevel; } set { Set(ref multiLevel, value, ChartConfigurationChangedType.SplitMultipleLevels); } }
        /// <summary>Break lines and areas where an outer level changes.</summary>
        public bool BreakMultilevel { get { return breakMultilevel; } set { Set(ref breakMultilevel, value, ChartConfigurationChangedType.SplitMultipleLevels); } }
        public bool LableCategoriesIndependently { get { return lableCategoriesIndependently; } set { Set(ref lableCategoriesIndependently, value, ChartConfigurationChangedType.SplitMultipleLevels); } }

        /// <summary>Fields shown along the axis; rebuilt from the data manager on each layout.</summary>
        public List<CubeField> FieldList { get { return fieldList ?? (fieldList = new List<CubeField>()); } }
        public List<string> FieldNames { get { return fieldNames ?? (fieldNames = new List<string>()); } }
        public List<string> ConversionNames { get { return conversionNames ?? (conversionNames = new List<string>()); } }
        /// <summary>Notes added to the axis title (e.g. a collapse mode).</summary>
        public List<string> TitleExtras { get { return titleExtras; } set { titleExtras = value; } }

        public Axis Clone()
        {
            var clone = (Axis)MemberwiseClone();
            clone.ChartConfigurationChanged = null;
            clone.fieldList = null;
            clone.fieldNames = null;
            clone.conversionNames = null;
            clone.titleExtras = null;
            return clone;
        }
    }
}
