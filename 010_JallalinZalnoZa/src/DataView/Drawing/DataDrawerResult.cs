/*
 * Holds the outputs a drawer hands back, plus the pieces used to paint series. Each
 * DataDrawerResult subclass fixes its DataDrawerStyle in its constructor, except the map GUI
 * result, which takes the style as a parameter. The results carry in-memory buffers, a bitmap or a
 * file path, along with whether the update finished. LineMarker caches unit-sized marker shapes in
 * static fields, and LineType turns a line style into dash patterns scaled by pen width.
 * SeriesBrushLine.Draw uses both to stroke a path with an optional outline, collision copies and
 * per-point markers, and its other overloads only pick pens and settings before forwarding to the
 * full one.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Jallalin.ZalnoZa.Controls.TabElements;
using Jallalin.ZalnoZa.DataView.ChartEssentials;

namespace Jallalin.ZalnoZa.DataView.Drawing
{
  internal abstract class DataDrawerResult
  {
    public DataDrawerStyle Style { get; set; }

    public bool UpdateFinished { get; set; }

    public DataDrawerResult(DataDrawerStyle style, bool updateFinished)
    {
      Style = style;
      UpdateFinished = updateFinished;
    }
  }


  /// <summary>
  /// Style is always GuiBuffers. Every other value is passed in and stored exactly as given, with
  /// no copying or checks.
  /// </summary>
  internal class ChartDrawerResultGui : DataDrawerResult
  {
    public Bitmap DrawingBuffer { get; set; }

    public Bitmap CollisionBuffer { get; set; }

    public Bitmap IndexCollisionBuffer { get; set; }

    public Matrix Matrix { get; set; }

    public Rectangle ChartArea { get; set; }

    public Rectangle TitleArea { get; set; }

    public List<List<AxisLabel>> AxisLabels { get; set; }

    public ChartTypes.ChartConfiguration ChartConfiguration { get; set; }

    public List<SplitFieldSeries> SplitFieldSeries { get; set; }

    public List<ChartEntity> ChartEntities { get; set; }

    public bool IsAnyCumulative { get; set; }

    public bool IsAnyDifference { get; set; }

    public bool IsAnySlidingAverage { get; set; }

    public bool IsAnyNormalized { get; set; }

    

    public ChartDrawerResultGui(Bitmap drawingBuffer, Bitmap collisionBuffer, Bitmap indexCollisionBuffer, Matrix matrix, Rectangle chartArea, Rectangle titleArea,
      ChartTypes.ChartConfiguration chartConfiguration, List<List<AxisLabel>> axisLabels, List<SplitFieldSeries> splitFieldSeries, List<ChartEntity> chartEntities,
      bool isAnyCumulative, bool isAnyDifference, bool isAnySlidingAverage, bool isAnyNormalized, bool updateFinished)
      : base(DataDrawerStyle.GuiBuffers, updateFinished)
    {
      DrawingBuffer = drawingBuffer;
      CollisionBuffer = collisionBuffer;
      IndexCollisionBuffer = indexCollisionBuffer;
      Matrix = matrix;
      ChartArea = chartArea;
      TitleArea = titleArea;
      ChartConfiguration = chartConfiguration;
      AxisLabels = axisLabels;
      SplitFieldSeries = splitFieldSeries;
      ChartEntities = chartEntities;
      IsAnyCumulative = isAnyCumulative;
      IsAnyDifference = isAnyDifference;
      IsAnySlidingAverage = isAnySlidingAverage;
      IsAnyNormalized = isAnyNormalized;
    }
  }

  internal class DataDrawerResultBitmap : DataDrawerResult
  {
    public Bitmap Bitmap { get; set; }

    public DataDrawerResultBitmap(Bitmap bitmap, bool updateFinished)
      : base(DataDrawerStyle.Bitmap, updateFinished)
    {
      Bitmap = bitmap;
    }

  }

  /// <summary>
  /// Both ChartDrawerResultPng and MapDrawerResultPng report DataDrawerStyle.Png, so Style alone
  /// cannot tell a chart file from a map file; only the runtime type does.
  /// </summary>
  internal class ChartDrawerResultPng : DataDrawerResult
  {
    public string Path { get; set; }

    public ChartDrawerResultPng(string path, bool updateFinished)
      : base(DataDrawerStyle.Png, updateFinished)
    {
      Path = path;
    }
  }

  internal class DataDrawerResultEmf : DataDrawerResult
  {
    public string Path { get; set; }

    public DataDrawerResultEmf(string path, bool updateFinished)
      : base(DataDrawerStyle.EMF, updateFinished)
    {
      Path = path;
    }
  }

  internal class MapDrawerResultGui : DataDrawerResult
  {
    public Bitmap MapBuffer { get; set; }

    public Bitmap PointCollisionBuffer { get; set; }

    public Bitmap LayerCollisionBuffer { get; set; }

    public Bitmap CollisionBuffer { get; set; }


    public Bitmap SourceLineBuffer { get; set; }

    public Rectangle DisplayBounds { get; set; }

    public List<PointF> MapPointsInScreen { get; set; }

    public Rectangle SourceLineArea { get; set; }

    public Bitmap LegendBuffer { get; set; }

    public Rectangle LegendArea { get; set; }

    /// <summary>
    /// Only Style and UpdateFinished are set here. Every buffer, area and point list stays null or
    /// default until it is assigned through its property.
    /// </summary>
    public MapDrawerResultGui(DataDrawerStyle style, bool updateFinished)
      : base(style, updateFinished)
    {
     
    }
  }

  internal class MapDrawerResultPng : DataDrawerResult
  {
    public string Path { get; set; }

    public MapDrawerResultPng(string path, bool updateFinished)
      : base(DataDrawerStyle.Png, updateFinished)
    {
      Path = path;
    }
  }

  internal class DataDrawerError
  {
    public DataDrawerErrorEnum Type { get; set; }

    public DataDrawerError(DataDrawerErrorEnum type)
    {
      Type = type;
    }

  }

  internal abstract class DataDrawerChangedPackage
  {
    protected DataDrawerChangedPackage()
    {

    }
  }

  /// <summary>
  /// Bundles the drawer, the chart holder it worked on and the change arguments, so they travel
  /// together as one object.
  /// </summary>
  internal class ChartDrawerChangedPackage : DataDrawerChangedPackage
  {
    public ChartDrawer Source { get; set; }

    public ChartHolder SourceChartHolder { get; set; }
    public ChartHolderChangedArgs Args { get; set; }
    public ChartDrawerChangedPackage(ChartDrawer source, ChartHolder sourceChartHolder, ChartHolderChangedArgs args)
    {
      Source = source;
      Args = args;
      SourceChartHolder = sourceChartHolder;
    }

  }


  [System.Serializable]
  internal class LineMarker
  {
    private float markerScale = 10;

    public float MarkerScale
    {
      get { return markerScale; }
      set
      {
        if (markerScale != value)
        {
          markerScale = value;
        }
      }
    }

    public LineMarkerType Type { get; set; }

    /// <summary>
    /// Returns the shared cached path for Type, not a copy. Transforming it would change every
    /// marker of that shape, which is why Draw clones it first.
    /// </summary>
    public GraphicsPath Path { get { return GetPath(Type); } }

    [System.NonSerialized]
    private static GraphicsPath circle;
    [System.NonSerialized]
    private static GraphicsPath triangle;
    [System.NonSerialized]
    private static GraphicsPath triangleDown;
    [System.NonSerialized]
    private static GraphicsPath rectangle;
    [System.NonSerialized]
    private static GraphicsPath diamond;
    [System.NonSerialized]
    private static GraphicsPath cross;
    [System.NonSerialized]
    private static GraphicsPath cross45;

    /// <summary>
    /// Returns null for any type not handled in the switch, such as None.
    /// </summary>
    internal GraphicsPath GetPath(LineMarkerType type)
    {
      switch (type)
      {
        case LineMarkerType.Circle:
          if (circle == null) createPath(type);
          return circle;
        case LineMarkerType.Rectangle:
          if (rectangle == null) createPath(type);
          return rectangle;
        case LineMarkerType.Diamond:
          if (diamond == null) createPath(type);
          return diamond;
        case LineMarkerType.Cross:
          if (cross == null) createPath(type);
          return cross;
        case LineMarkerType.Cross45:
          if (cross45 == null) createPath(type);
          return cross45;
        case LineMarkerType.Triangle:
          if (triangle == null) createPath(type);
          return triangle;
        case LineMarkerType.TriangleDown:
          if (triangleDown == null) createPath(type);
          return triangleDown;
      }
      return null;
    }
    private void createPath(LineMarkerType type)
    {
      switch (type)
      {
        case LineMarkerType.Circle:
          circle = new GraphicsPath();
          // Every shape is unit-sized and centred on the origin, spanning -0.5 to 0.5. Callers
          // place a shape with a translate and size it with a scale.
          circle.AddEllipse(-0.5f, -0.5f, 1, 1);
          break;
        case LineMarkerType.Rectangle:
          rectangle = new GraphicsPath();
          rectangle.AddRectangle(new RectangleF(-0.5f, -0.5f, 1, 1));
          break;
        case LineMarkerType.Diamond:
          diamond = new GraphicsPath();
          diamond.AddPolygon(new PointF[] { new PointF(-0.5f, 0), new PointF(0, -0.5f), new PointF(0.5f, 0), new PointF(0f, 0.5f) });
          break;
        case LineMarkerType.Cross:
          cross = new GraphicsPath();
          PointF[] pts_c = new PointF[12];
          // With an arm half-width of 0.15, each arm of the plus is 0.3 wide and reaches 0.5 from
          // the centre. Twelve corners trace its outline.
          float d_c = 0.15f;
          pts_c[0] = new PointF(-0.5f, -d_c);
          pts_c[1] = new PointF(-d_c, -d_c);
          pts_c[2] = new PointF(-d_c, -0.5f);
          pts_c[3] = new PointF(d_c, -0.5f);
          pts_c[4] = new PointF(d_c, -d_c);
          pts_c[5] = new PointF(0.5f, -d_c);
          pts_c[6] = new PointF(0.5f, d_c);
          pts_c[7] = new PointF(d_c, d_c);
          pts_c[8] = new PointF(d_c, 0.5f);
          pts_c[9] = new PointF(-d_c, 0.5f);
          pts_c[10] = new PointF(-d_c, d_c);
          pts_c[11] = new PointF(-0.5f, d_c);
          cross.AddPolygon(pts_c);
          break;
        case LineMarkerType.Cross45:
          cross45 = new GraphicsPath();
          PointF[] pts_c45 = new PointF[12];
          float d_c45 = 0.15f;
          pts_c45[0] = new PointF(-0.5f, -d_c45);
          pts_c45[1] = new PointF(-d_c45, -d_c45);
          pts_c45[2] = new PointF(-d_c45, -0.5f);
          pts_c45[3] = new PointF(d_c45, -0.5f);
          pts_c45[4] = new PointF(d_c45, -d_c45);
          pts_c45[5] = new PointF(0.5f, -d_c45);
          pts_c45[6] = new PointF(0.5f, d_c45);
          pts_c45[7] = new PointF(d_c45, d_c45);
          pts_c45[8] = new PointF(d_c45, 0.5f);
          pts_c45[9] = new PointF(-d_c45, 0.5f);
          pts_c45[10] = new PointF(-d_c45, d_c45);
          pts_c45[11] = new PointF(-0.5f, d_c45);
          Matrix trans_c45 = new Matrix();
          // Rotating about the origin turns the plus into an X whose arm tips stay 0.5 from the
          // centre.
          trans_c45.Rotate(45);
          trans_c45.TransformPoints(pts_c45);
          cross45.AddPolygon(pts_c45);
          break;


        case LineMarkerType.Triangle:
          triangle = new GraphicsPath();
          // The corners lie on a circle of radius 0.5 at -90, -210 and -330 degrees. With y
          // growing downward, the first corner is (0, -0.5) at the top and the others are (±0.433,
          // 0.25), so the triangle points up.
          triangle.AddPolygon(new PointF[]{
					new PointF((float) System.Math.Cos(-System.Math.PI/2)*0.5f  ,(float) System.Math.Sin(-System.Math.PI/2)*0.5f ),
					new PointF((float)System.Math.Cos(-System.Math.PI*2/3 - System.Math.PI/2)*0.5f,(float)System.Math.Sin(-System.Math.PI*2/3  -System.Math.PI/2)*0.5f),
					new PointF((float)System.Math.Cos(-System.Math.PI*4/3  - System.Math.PI/2)*0.5f,(float)System.Math.Sin(-System.Math.PI*4/3 -System.Math.PI/2)*0.5f)
				});
          break;
        case LineMarkerType.TriangleDown:
          triangleDown = new GraphicsPath();
          // Same radius, with corners at -30, -150 and 90 degrees. This gives the mirrored,
          // downward-pointing triangle.
          triangleDown.AddPolygon(new PointF[]{
					new PointF((float) System.Math.Cos(-System.Math.PI/6)*0.5f  ,(float) System.Math.Sin(-System.Math.PI/6)*0.5f ),
					new PointF((float)System.Math.Cos(-System.Math.PI*5/6)*0.5f,(float)System.Math.Sin(-System.Math.PI*5/6)*0.5f),
					new PointF((float)System.Math.Cos(System.Math.PI/2)*0.5f,(float)System.Math.Sin(System.Math.PI/2)*0.5f)
				});
          break;

      }
    }
  }

  [System.Serializable]
  internal class LineType
  {
    public LineTypeType Type { get; set; }

    /// <summary>
    /// Reference width in pixels that the nominal pattern lengths below are scaled by.
    /// </summary>
    float w = 4;
    public float[] GetPattern(float width) { return GetPattern(width, Type); }
    public float GetOffset(float width) { return GetOffset(width, Type); }

    /// <summary>
    /// Entries are in multiples of the pen width. Even entries (dashes) shrink and odd entries
    /// (gaps) grow by w - width pixels, so each dash-gap pair keeps w times its nominal length.
    /// Example, Dot at width 2: the dash is (4 - 2) / 2 = 1, i.e. 2 px, and the gap is (4 + 2) / 2
    /// = 3, i.e. 6 px, together 8 px as at width 4. The array is overwritten in place, and width
    /// must be nonzero.
    /// </summary>
    private float[] getCalcPat(float[] pat, float width)
    {
      for (int i = 0; i < pat.Length; i++)
      {
        float sign = 1;
        if (i % 2 == 0) sign = -1f;

        pat[i] = (w * pat[i] + sign * (w - width)) / width;
      }

      return pat;
    }

    /// <summary>
    /// Returns null for None, Solid and any type not listed. Draw asks for a pattern only when the
    /// type is neither None nor Solid.
    /// </summary>
    internal float[] GetPattern(float width, LineTypeType type)
    {
      if (type == LineTypeType.Dot) return getCalcPat(new float[] { 1.0f, 1.0f }, width);
      if (type == LineTypeType.Dash) return getCalcPat(new float[] { 3.0f, 1.0f }, width);
      if (type == LineTypeType.DashDash) return getCalcPat(new float[] { 3.0f, 5.0f, 2.0f, 1.0f }, width);
      if (type == LineTypeType.DashDot) return getCalcPat(new float[] { 3.0f, 1.0f, 1.0f, 1.0f }, width);
      return null;
    }

    /// <summary>
    /// The offset is half the amount each dash was shortened, expressed in pen widths. Width 2
    /// gives -0.5, that is 1 px.
    /// </summary>
    internal float GetOffset(float width, LineTypeType type)
    {
      if (type == LineTypeType.None || type == LineTypeType.Solid) return 0;
      return -(w - width) / (2f * width);
    }
  }

  [System.Serializable]
	internal abstract class SeriesBrush
	{
		[System.NonSerialized]
		private Pen borderPen = null;
		/// <summary>
		/// An unset or deserialized border pen yields a new black pen on every read, so changes
		/// made to the returned pen are not kept.
		/// </summary>
		public Pen BorderPen { get { return borderPen == null ? new Pen(Brushes.Black) : borderPen; } set { borderPen = value; } }		
		public SeriesBrush()
		{		
		}
	}
	
	[System.Serializable]
	internal class SeriesBrushLine : SeriesBrush
	{
		[System.NonSerialized]
		private Pen pen = null;
		/// <summary>
		/// Same fallback as BorderPen: a fresh black pen whenever no pen is stored.
		/// </summary>
		public Pen Pen { get { return pen == null ? new Pen(Brushes.Black) : pen; } set { pen = value; } }
		public LineMarker LineMarker { get; set; }
		public LineType LineType { get; set; }
		public SeriesBrushLine() : base()
		{			
		}

    /// <summary>
    /// Every overload forwards here. linePen must be non-null whenever lineType is not None or the
    /// marker type is not None, since both paths dereference it.
    /// </summary>
    public void Draw(Graphics g, GraphicsPath path, Graphics collisionG, Brush collisionBrush, Pen linePen, Pen outlinePen, LineTypeType lineType, bool markerAtMidPoint, float scale, Graphics indexCollisionG, int[] indexQuarivio)
    {
      if (linePen != null) linePen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
      if (outlinePen != null) outlinePen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;

      if (lineType != LineTypeType.None)
      {
        //Draw outline of lines
        if (outlinePen != null)
        {
          if (lineType != LineTypeType.Solid)
            {
            outlinePen.DashStyle = DashStyle.Custom;
            outlinePen.DashPattern = LineType.GetPattern(outlinePen.Width, lineType);
            outlinePen.DashOffset = LineType.GetOffset(outlinePen.Width, lineType);
          }

          // The outline is drawn before the line so the narrower line covers its centre. With the
          // overloads' 4 px outline under a 2 px line, 1 px of outline shows on each side.
          g.DrawPath(outlinePen, path);
        }


        //CreateCollisionPens
        Pen collisionPen = null; ;
        if (collisionG != null && collisionBrush != null)
        {
          // The collision stroke is a fixed 4 px wide, whatever the width of the visible pen.
          collisionPen = new Pen(collisionBrush, 4);
          collisionPen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
        }

        //Handle dash styles
        if (lineType != LineTypeType.Solid)
        {
          linePen.DashStyle = DashStyle.Custom;
          // Each pen gets a pattern computed for its own width. Because every pattern repeats with
          // the same pixel period, the dashes of outline, line and collision stroke stay in step.
          linePen.DashPattern = LineType.GetPattern(linePen.Width, lineType);
          linePen.DashOffset = LineType.GetOffset(linePen.Width, lineType);

          if (collisionG != null && collisionBrush != null)
          {
            collisionPen.DashStyle = DashStyle.Custom;
            collisionPen.DashPattern = LineType.GetPattern(collisionPen.Width, lineType);
            collisionPen.DashOffset = LineType.GetOffset(collisionPen.Width, lineType);
          }
        }

        g.DrawPath(linePen, path);
        if (collisionPen != null)
        {
          collisionG.DrawPath(collisionPen, path);
        }
      }

      // The marker loop below runs for every path point even when lineType is None, so markers are
      // placed whatever the line style.
      PointF[] points = path.PointCount == 0 ? null : path.PathPoints;
      int type = path.PointCount;

      for (int i = 0; i < type; i++)
      {
        int indexColor = i;
        // indexQuarivio maps a path point to the index stored in the index buffer. It must have at
        // least as many entries as the path has points.
        if (indexQuarivio != null) indexColor = indexQuarivio[i];
        // Alpha is forced to 255 and the index goes into the RGB bits, so a pixel read back from
        // the index buffer gives the point index; only its low 24 bits survive. Index 5 becomes
        // ARGB (255, 0, 0, 5).
        SolidBrush b1 = new SolidBrush(Color.FromArgb(255, Color.FromArgb(indexColor)));

        PointF p1 = points[i];
        // With markerAtMidPoint, the marker goes halfway between point i and the next: (0,0) and
        // (10,4) give (5,2). The last point has no next point and gets no marker.
        if (markerAtMidPoint && i + 1 < type)
        {
          PointF p2 = points[i + 1];
          p1 = new PointF(p1.X + (p2.X - p1.X) / 2, p1.Y + (p2.Y - p1.Y) / 2);
        } else if (markerAtMidPoint) continue;

        Matrix m = new Matrix();
        m.Translate(p1.X, p1.Y);
        // Matrix calls prepend by default, so the unit marker is scaled about its centre first and
        // then moved onto the point. A scale of 10 gives a 10 px marker.
        m.Scale(scale, scale);

        GraphicsPath marker = null;
        // With no marker type a circle is still built. It is only filled into the index collision
        // buffer, so points stay hit-testable without showing a marker.
        if (this.LineMarker.Type != LineMarkerType.None)
          marker = (GraphicsPath)LineMarker.Path.Clone();
        else
          marker = (GraphicsPath)new LineMarker() { Type = LineMarkerType.Circle, MarkerScale = LineMarker.MarkerScale }.Path.Clone();
        marker.Transform(m);
        if (this.LineMarker.Type != LineMarkerType.None)
        {
          g.FillPath(linePen.Brush, marker);
          if (outlinePen != null)
          {
            // The marker is outlined with the outline brush at 2 px, or with the line brush at 3
            // px when there is no outline pen.
            g.DrawPath(new Pen(outlinePen.Brush, 2), marker);
          }
          else
            g.DrawPath(new Pen(linePen.Brush, 3), marker);
          if (collisionG != null && collisionBrush != null)
          {
            collisionG.FillPath(collisionBrush, marker);
          }
        }
        if (indexCollisionG != null) indexCollisionG.FillPath(b1, marker);
      } 

    }

    /// <summary>
    /// Builds a 4 px border pen and a 2 px line pen from the brushes of BorderPen and Pen, and uses
    /// the marker scale from LineMarker.
    /// </summary>
    public void Draw(Graphics g, GraphicsPath path)
    {
      Pen borderPen = new Pen(this.BorderPen.Brush, 4.0f);
      Pen defPen = new Pen(this.Pen.Brush, 2.0f);

      Draw(g, path, null, null, defPen, borderPen, this.LineType.Type, false, this.LineMarker.MarkerScale, null, null);
    }



    public void Draw(Graphics g, GraphicsPath path, bool markerAtMidPoint, float scale)
    {
      Pen borderPen = new Pen(this.BorderPen.Brush, 4.0f);
      Pen defPen = new Pen(this.Pen.Brush, 2.0f);

      Draw(g, path, null, null, defPen, borderPen, this.LineType.Type, markerAtMidPoint, scale, null, null);
    }


    public void Draw(Graphics g, GraphicsPath path, LineTypeType lineType)
    {
      Pen borderPen = new Pen(this.BorderPen.Brush, 4.0f);
      Pen defPen = new Pen(this.Pen.Brush, 2.0f);

      Draw(g, path, null, null, defPen, borderPen, lineType, false,this.LineMarker.MarkerScale, null, null);
    }

    public void Draw(Graphics g, GraphicsPath path, Pen linePen, Pen outlinePen)
    {
      Draw(g, path, null, null, linePen, outlinePen, this.LineType.Type,false, this.LineMarker.MarkerScale, null, null);
    }

    public void Draw(Graphics g, GraphicsPath path, Color c)
    {
      // Draws with a single 5 px pen in the given colour and no outline.
      Draw(g, path, null, null, new Pen(c, 5), null, this.LineType.Type, false, this.LineMarker.MarkerScale, null, null);
    }

    public void Draw(Graphics g, GraphicsPath path, Graphics collisionG, Brush collisionBrush)
    {
      Draw(g, path, collisionG, collisionBrush, null, null);
    }
    public void Draw(Graphics g, GraphicsPath path, Graphics collisionG, Brush collisionBrush, Graphics indexCollisionG, int[] indexQuarivio)
    {
      Pen borderPen = new Pen(this.BorderPen.Brush, 4.0f);
      Pen defPen = new Pen(this.Pen.Brush, 2.0f);

      Draw(g, path, collisionG, collisionBrush, defPen, borderPen, this.LineType.Type, false, this.LineMarker.MarkerScale, indexCollisionG, indexQuarivio);
    }
  }
	
	[System.Serializable]
	internal class SeriesBrushSolid : SeriesBrush
	{
		/// <summary>
		/// Brush and Color are skipped by serialization, so after deserialization Brush is null and
		/// Color is empty. Unlike the pens, no default is supplied.
		/// </summary>
		[System.NonSerialized]
		private Brush brush = null;
		[System.NonSerialized]
		private Color color;
		public Brush Brush { get { return brush; } set { brush = value; } }
		public Color Color { get { return color; } set { color = value; } }			
		public SeriesBrushSolid()
		{			
		}
	}
}
