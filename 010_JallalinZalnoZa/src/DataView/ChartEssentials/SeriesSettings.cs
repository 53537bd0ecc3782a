/*
 * Holds how one series is painted: its pattern, its line and solid brushes, which of the two
 * applies, and flags that track whether these are stale. SetPattern fills pens, brush and colour
 * from the chart palette, using the series' position among all series. SetLineSettings picks the
 * brush type from the chart type and fills in any missing marker or line type from the chart
 * defaults. CompareTo tells whether two settings look alike, and CloneDirty copies only the marker
 * and line type into a fresh instance that is flagged for a new pattern.
 */
using System;
using WelleLia.CubeBrowser.Datastructure;
using System.Drawing.Drawing2D;
using Jallalin.ZalnoZa.DataView.Drawing;
using System.Drawing;
using Jallalin.ZalnoZa.DataView.ChartTypes;
using static Jallalin.ZalnoZa.Datastructure.CubeStructure;
using Jallalin.ZalnoZa.Datastructure;

namespace Jallalin.ZalnoZa.DataView.ChartEssentials
{
    /// <summary>
    /// Holds the settings specific to a series
    /// </summary>
    [Serializable]
    class SeriesSettings
    {
        public PatternInfo PatternInfo { get; set; }
        public MemberItem Member { get; set; }
        public SeriesBrushLine SeriesBrushLine { get; set; }
        public SeriesBrushSolid SeriesBrushSolid { get; set; }
        public SeriesBrushType SeriesBrushType { get; set; }
        public int SeriesIndex { get; set; }
        public int SeriesCount { get; set; }
        public bool IsChanged { get; set; }
        public bool IsPatternDirty { get; set; }
        public bool IsLineSettingsDirty { get; set; }

        /// <summary>
        /// Leaves all three flags false and Member null, which SetPattern treats as the total.
        /// </summary>
        public SeriesSettings() { 
            Member = null;
            SeriesBrushSolid = new SeriesBrushSolid();
            SeriesBrushLine = new SeriesBrushLine();
        }

        /// <summary>
        /// Both dirty flags start true and IsChanged starts false.
        /// </summary>
        public SeriesSettings(MemberItem member, ChartConfiguration chartConfiguration)
        {
            IsChanged = false;
            IsPatternDirty = true;
            IsLineSettingsDirty = true;
            Member = member;
            SeriesBrushSolid = new SeriesBrushSolid();
            SeriesBrushLine = new SeriesBrushLine();
        }

        /// <summary>
        /// Marks the settings as changed and presets the marker and line type, which
        /// SetLineSettings then keeps because it only fills in null ones.
        /// </summary>
        public SeriesSettings(MemberItem member, ChartConfiguration chartConfiguration, LineMarker lm,  LineType lt) : this(member,chartConfiguration)
        {
            IsChanged = true;
            SeriesBrushLine.LineMarker = lm;
            SeriesBrushLine.LineType = lt;
        }

        public void SetPattern(int index, int count, ChartConfiguration chartConfiguration)
        {
            // A null Member is looked up as a MemberField named Total with 0, so the total series
            // still gets a pattern.
            PatternInfo = Structure.GetPatternInfo(Member == null ? new MemberField("Total", 0) : Member.MemberField);

            // The main line pen is 3 wide and the border pen is 1 wide, and both use round joins
            // so that sharp polyline corners are not mitred into spikes.
            SeriesBrushLine.Pen = chartConfiguration.Palette.GetPen(PatternInfo, false, index, count,3);
            SeriesBrushLine.Pen.LineJoin = LineJoin.Round;
            SeriesBrushLine.BorderPen = chartConfiguration.Palette.GetPen(PatternInfo, true, index, count, 1);
            SeriesBrushLine.BorderPen.LineJoin = LineJoin.Round;
            SeriesBrushSolid.Brush = chartConfiguration.Palette.GetBrush(PatternInfo, index, count);
            SeriesBrushSolid.Color = chartConfiguration.Palette.GetColor(PatternInfo, index, count);
            // The solid brush shares the same border Pen object as the line brush, so changing one
            // changes both.
            SeriesBrushSolid.BorderPen = SeriesBrushLine.BorderPen;
        }

        public void SetLineSettings(ChartConfiguration chartConfiguration)
        {
            // Line, stacked line and 100% stacked line take the line defaults, scatter takes its
            // own defaults, and every other chart type is drawn solid. For example, switching from
            // Line to Scatter keeps a marker that is already set, because only null markers and
            // line types are replaced.
            if (chartConfiguration.ChartType == ChartType.Line || chartConfiguration.ChartType == ChartType.LineStacked || chartConfiguration.ChartType == ChartType.LineStacked100)
            {
                this.SeriesBrushType = SeriesBrushType.Line;
                if (SeriesBrushLine.LineMarker == null)
                {
                    SeriesBrushLine.LineMarker = new LineMarker();
                    SeriesBrushLine.LineMarker.Type = chartConfiguration.DefaultLinerMarkerType;
                }

                if (SeriesBrushLine.LineType == null)
                {
                    SeriesBrushLine.LineType = new LineType();
                    SeriesBrushLine.LineType.Type = chartConfiguration.DefaultLineLineType;
                }
            }
            else if (chartConfiguration.ChartType == ChartType.Scatter)
            {
                this.SeriesBrushType = SeriesBrushType.Line;
                if (SeriesBrushLine.LineMarker == null)
                {
                    SeriesBrushLine.LineMarker = new LineMarker();
                    SeriesBrushLine.LineMarker.Type = chartConfiguration.DefaultScatterMarkerType;
                }

                if (SeriesBrushLine.LineType == null)
                {
                    SeriesBrushLine.LineType = new LineType();
                    SeriesBrushLine.LineType.Type = chartConfiguration.DefaultScatterLineType;
                }
                
            }

            else this.SeriesBrushType = SeriesBrushType.Solid;


        }

        /// <summary>
        /// Returns false at the first difference. Both instances need PatternInfo set, and for line
        /// brushes both need a non-null marker and line type. Solid settings are compared only by
        /// pattern and brush type.
        /// </summary>
        public bool CompareTo(SeriesSettings ss)
        {
            if (!PatternInfo.IsMatch(ss.PatternInfo)) 
                return false;
            if (SeriesBrushType != ss.SeriesBrushType)
                return false;

            if (SeriesBrushType == SeriesBrushType.Line)
            {
                if (SeriesBrushLine.LineMarker.Type != ss.SeriesBrushLine.LineMarker.Type)
                    return false;
                if (SeriesBrushLine.LineType.Type != ss.SeriesBrushLine.LineType.Type)
                    return false;
                        
                // Pen colour counts only when both pens exist, so settings whose pens have not
                // been built yet still match.
                if (ss.SeriesBrushLine.Pen != null && SeriesBrushLine.Pen != null && SeriesBrushLine.Pen.Color != ss.SeriesBrushLine.Pen.Color)
                    return false;
            }
           
            return true;
        }

        /// <summary>
        /// The copy gets new LineMarker and LineType objects, so editing it leaves this instance
        /// untouched. Pens, brushes, member and pattern are not carried over, and of the flags only
        /// IsPatternDirty is set.
        /// </summary>
        public SeriesSettings CloneDirty()
        {
            SeriesSettings cbs = new SeriesSettings();
            if (SeriesBrushLine.LineMarker != null)
            {
                cbs.SeriesBrushLine.LineMarker = new LineMarker();
                cbs.SeriesBrushLine.LineMarker.MarkerScale = SeriesBrushLine.LineMarker.MarkerScale;
                cbs.SeriesBrushLine.LineMarker.Type = SeriesBrushLine.LineMarker.Type;
            }

            if (SeriesBrushLine.LineType != null)
            {
                cbs.SeriesBrushLine.LineType = new LineType();
                cbs.SeriesBrushLine.LineType.Type = SeriesBrushLine.LineType.Type;
            }

            cbs.IsPatternDirty = true;

            return cbs;
        }
        
    }
}
