using System.Drawing;
using Jallalin.ZalnoZa.Design.ImageLibraries;

namespace Jallalin.ZalnoZa.Design.DesignLibraries
{
	/// <summary>
	/// Holds the design settings for the chart view
	/// </summary>
	internal class ChartViewDesign
	{
		private ChartViewImages images;
		/// <summary>
		/// Gets the images used to draw the chart view
		/// </summary>
		public ChartViewImages Images
		{
			get { return images; }
		}
		
		/// <summary>
		/// The source text height is 8, while the source font size is set to 6 in the constructor.
		/// </summary>
		private int sourceHeight = 8;
		/// <summary>
		/// Gets the height used to draw the source text
		/// </summary>
		public int SourceHeight
		{
			get { return sourceHeight; }
		}

		/// <summary>
		/// The chart area is never meant to be smaller than 100.
		/// </summary>
		private int minChartSize = 100;
		/// <summary>
		/// Gets the minimum size for the chart area
		/// </summary>
		public int MinChartSize
		{
			get { return minChartSize; }
		}

		private string fontName;
		/// <summary>
		/// Gets the font used to draw the chart view
		/// </summary>
		public string FontName
		{
			get { return fontName; }
		}

		private float axisFont;
		/// <summary>
		/// Gets the font size used to draw the chart axis
		/// </summary>
		public float AxisFont
		{
			get { return axisFont; }
		}

		private float axisTitleFont;
		/// <summary>
		/// Gets the font size used to draw the chart titles on the axis
		/// </summary>
		public float AxisTitleFont
		{
			get { return axisTitleFont; }
		}

		private float titleFont;
		/// <summary>
		/// Gets the font size used to draw the chart title
		/// </summary>
		public float TitleFont
		{
			get { return titleFont; }
		}

		private float legendFont;
		/// <summary>
		/// Gets the font size used to draw the chart legend
		/// </summary>
		public float LegendFont
		{
			get { return legendFont; }
		}

		private float sourceFont;
		/// <summary>
		/// Gets the font size used to draw the source text
		/// </summary>
		public float SourceFont
		{
			get { return sourceFont; }
		}

		private Brush chartTypeNameBrush;
		/// <summary>
		/// Gets the brush used to draw the name of a chart type
		/// </summary>
		public Brush ChartTypeNameBrush
		{
			get { return chartTypeNameBrush; }
		}

		private Brush chartTypeDescriptionBrush;
		/// <summary>
		/// Gets the brush used to draw the description of a chart type
		/// </summary>
		public Brush ChartTypeDescriptionBrush
		{
			get { return chartTypeDescriptionBrush; }
		}
		
		private Brush chartBackground;
		/// <summary>
		/// Gets the brush used to draw the chart background
		/// </summary>
		public Brush ChartBackground
		{
			get { return chartBackground; }
		}

		private Pen chartAxis;
		/// <summary>
		/// Gets the pen used to draw the main axis
		/// </summary>
		public Pen ChartAxis
		{
			// Each read creates a new Pen with a fixed grey. Callers get a separate object every
			// time and own it.
			get { return new Pen(Color.FromArgb(134, 134, 134)); }
		}

		/// <summary>
		/// Gets the pen used to draw the minor ticks
		/// </summary>
		public Pen ChartMinorTick
		{
			// Each read creates a new Pen, in a lighter grey than the main axis.
			get { return new Pen(Color.FromArgb(188, 188, 188)); }
		}

		private ElementPadding legendPadding;
		/// <summary>
		/// Gets the padding to use around the legend in the chart view
		/// </summary>
		public ElementPadding LegendPadding
		{
			get { return legendPadding; }
		}

		/// <summary>
		/// The distance from the axis to its text is 10 in each direction, x and y.
		/// </summary>
		private Size axesTextDistance = new Size(10, 10);
		/// <summary>
		/// Gets the distance to use between the axis and the text of the element on x and y direction
		/// </summary>
		public Size AxesTextDistance
		{
			get { return axesTextDistance; }
		}

		/// <summary>
		/// Each line of an x axis label takes up 16 in height.
		/// </summary>
		private int labelLineHeight = 16;
		/// <summary>
		/// Gets the line height to use when drawing labels on the x axis
		/// </summary>
		public int LabelLineHeight
		{
			get { return labelLineHeight; }
		}

		#region SINGLETON

		/// <summary>
		/// The constructor is public, so code can skip LoadDesign and still get an instance set up
		/// the same way.
		/// </summary>
		public ChartViewDesign()
		{
			// The images come from the shared ImageLibrary and are not loaded by this class.
			images = ImageLibrary.ChartView;

			fontName = "Arial";
			// Font sizes are in points for the font named above: axis 8, title 14, legend 8,
			// source 6 and axis title 10.
			axisFont = 8;
			titleFont = 14;
			legendFont = 8;
			sourceFont = 6;
			axisTitleFont = 10;
			chartTypeNameBrush = new SolidBrush(Color.FromArgb(70, 70, 70));
			chartTypeDescriptionBrush = new SolidBrush(Color.FromArgb(70, 70, 70));
			chartBackground = new SolidBrush(Color.FromArgb(233, 237, 244));
			chartAxis = new Pen(Color.FromArgb(134, 134, 134));
			// ElementPadding(0) means the legend has no padding on any side.
			legendPadding = new ElementPadding(0);
		}

		/// <summary>
		/// Loads the chart view design
		/// </summary>
		/// <returns></returns>
		public static ChartViewDesign LoadDesign()
		{
			// There is no cache here, so every call creates a new design with new brushes and
			// pens.
			return new ChartViewDesign();
		}
		
		#endregion
	}
}
