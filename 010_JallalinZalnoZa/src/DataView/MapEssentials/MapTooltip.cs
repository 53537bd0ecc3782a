/*
 * Shows a small borderless, semi-transparent tooltip window next to the map for whatever object is
 * hovered: a color, a whole pie point, one pie segment, a map region or a plain string. Setting
 * InfoObject rebuilds InfoLines from that object, then AdjustPosition sizes the form to the
 * measured text and places it by the mouse before it is shown and repainted. DisplayGeoCoords
 * reuses the same window for coordinates, anchored at a given bottom-left point instead of the
 * mouse. OnPaint draws InfoLines and paints the four corner pixels in the transparency key color.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelleLia.QuariVio.ShapeFile;
using System.Windows.Forms;
using System.Drawing;
using WelleLia.QuariVio.MapProjections;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.MeldeRo.Package;

namespace Jallalin.ZalnoZa.DataView.MapEssentials
{
    /// <summary>
    /// Identifies a single pie segment; the tooltip finds the segment's value by looking up Series
    /// by name in Point.MapSeries.
    /// </summary>
    internal class MapPointInfo
    {
        /// <summary>
        /// point in mappoiny pie chart (segment)
        /// </summary>
        public MapPoint Point { get; set; }
        /// <summary>
        /// series in mappoint pie chart that segment is based on
        /// </summary>
        public MapSeries Series { get; set; }
    }

    /// <summary>
    /// Custom tooltip for map
    /// </summary>
    internal class MapTooltip : Form
    {
        private Font useFont = new Font("Arial", 8);

        private object infoObject;

        /// <summary>
        /// Returning true lets the tooltip appear without taking focus from the owner form.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// The object for which the tooltip should be displayed
        /// </summary>
        internal object InfoObject
        {
            get
            {
                return infoObject;
            }
            set
            {
                infoObject = value;
                InfoLines.Clear();

                // A null value or a region with an empty name hides the tooltip and leaves
                // InfoLines empty.
                if (value == null || (value is WelleLia.QuariVio.ShapeFile.MapRegion 
                    && ((WelleLia.QuariVio.ShapeFile.MapRegion)value).Name == ""))
                {
                    Hide();
                    return;
                }
                if (InfoObject is Color)
                {
                    InfoLines.Add("a: " + ((Color)InfoObject).A);
                    InfoLines.Add("r: " + ((Color)InfoObject).R);
                    InfoLines.Add("g: " + ((Color)InfoObject).G);
                    InfoLines.Add("b: " + ((Color)InfoObject).B);
                }
                else if (InfoObject is MapPoint)
                {
                    InfoLines.Add(((MapPoint)InfoObject).Name);
                    // The total is rounded to the tooltip decimal count read from the active tab's
                    // map configuration, so TabPanel.MainInstance.ActiveTab must be set when a
                    // MapPoint is shown.
                    InfoLines.Add("Value:" + Math.Round(((MapPoint)InfoObject).Total, TabPanel.MainInstance.ActiveTab.MapConfiguration.MapChartConfig.DecimalDigitsToolTip)); 
                }
                else if (InfoObject is MapPointInfo)
                {
                    InfoLines.Add(((MapPointInfo)InfoObject).Point.Name);
                    InfoLines.Add("Series: " + ((MapPointInfo)InfoObject).Series.Name);
                    //get value for this point
                    int valIndex = ((MapPointInfo)InfoObject).Point.MapSeries.FindIndex(delegate (MapSeries ms)
                        { return ms.Name.Trim().ToLowerInvariant() == ((MapPointInfo)InfoObject).Series.Name.Trim().ToLowerInvariant(); });
                    // The segment's series is matched by trimmed, case-insensitive name, so "
                    // Sales" matches "sales". Its index is then used in Values, which treats
                    // Values as being in the same order as MapSeries. The value line is skipped
                    // when there is no match (-1) or when Values is shorter.
                    if (valIndex != -1 && valIndex < ((MapPointInfo)infoObject).Point.Values.Count)
                    {
                        InfoLines.Add("Value: " + Math.Round( ((MapPointInfo)InfoObject).Point.Values[valIndex] , TabPanel.MainInstance.ActiveTab.MapConfiguration.MapChartConfig.DecimalDigitsToolTip));
                    }
                }
                else if (InfoObject is WelleLia.QuariVio.ShapeFile.MapRegion)
                {
                    WelleLia.QuariVio.ShapeFile.MapRegion mr = (WelleLia.QuariVio.ShapeFile.MapRegion)InfoObject;
                    InfoLines.Add(mr.Name);
                    if (mr.Info != null && mr.Info != "")
                    {
                        // Info is trimmed and split on '\n', so an Info of "a\nb" adds the lines
                        // "a" and "b" under the region name.
                        string[] infoLines = mr.Info.Trim().Split('\n');
                        foreach (string info in infoLines)
                        {
                            InfoLines.Add(info);
                        }
                    }
                }
                else if (InfoObject is String)
                {
                    InfoLines.Add((string)InfoObject);
                }

                // Size and position are set before Show so the form appears in its final place;
                // Invalidate repaints it when it is already visible with new text.
                AdjustPosition();
                Show();
                Invalidate();
            }
        }

        public List<string> InfoLines
        {
            get;
            private set;
        }


        public MapTooltip(Form owner)
        {
            this.DoubleBuffered = true;
            this.ShowInTaskbar = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Owner = owner;
            // Together with the blue corner pixels painted in OnPaint, this makes the four corners
            // see-through; any other blue drawn on the form would vanish too.
            this.TransparencyKey = Color.Blue;
            this.Opacity = 0.8;
            // A disabled form takes no mouse or keyboard input, so the tooltip stays out of the
            // way of the map under it.
            this.Enabled = false;

            this.Width = 200;
            this.Height = 100;

            InfoLines = new List<string>();
        }



        private void AdjustPosition()
        {
            this.Left = Control.MousePosition.X + 4;
            // Top is computed from the height of the previous display, because the new size is
            // only calculated afterwards.
            this.Top = Control.MousePosition.Y - this.Height - 4; //top left corner of the tooltip is slightly above cursor

            int t = 200;
            int useHeight = 100; 
            // setSize overwrites both starting values with the measured text size.
            setSize(ref t, ref useHeight);
            this.Width = t;
            this.Height = useHeight;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
        }

        private void setSize(ref int width, ref int height)
        {
            Bitmap dummyBitmap = new Bitmap(1, 1);
            Graphics dummyGraphic = Graphics.FromImage(dummyBitmap);

            // Splitting on spaces and periods and counting words per line puts a break before
            // every 15th word. A 20-word line is measured as 14 words followed by 6. The rejoin
            // uses spaces, so periods become spaces, but only for measuring.
            var parts = new List<string>(string.Join("\n", InfoLines.ToArray()).Split(new char[] { ' ', '.' })); //make sure that a line does not get any longer than 15 words

            int nbrWithoutSpace = 0;
            for (int j = 0; j < parts.Count - 1; j++)
            {
                // A part containing '\n' starts a new InfoLines line, so the word count restarts.
                if (parts[j].Contains("\n"))
                    nbrWithoutSpace = 0;
                nbrWithoutSpace++;
                if (nbrWithoutSpace % 15 == 0)
                {
                    parts[j] = parts[j].Trim();
                    parts.Insert(j, Environment.NewLine);
                    nbrWithoutSpace = 0;
                }
            }
            var textString = string.Join(" ", parts.ToArray());
            
            // The 1x1 bitmap only supplies a Graphics object for MeasureString.
            SizeF textSize = dummyGraphic.MeasureString(textString, useFont);
            dummyGraphic.Dispose();
            dummyBitmap.Dispose();
            // The extra 20 pixels leave room for the text offset of 5 and 10 that OnPaint uses.
            width = (int)textSize.Width + 20;
            height = (int)textSize.Height + 20;
        }


        public void DisplayGeoCoords(GeoPoint pGeoPoint, Point pLeftBottom)
        {
            this.InfoLines.Clear();
            InfoLines.Add("Long: " + pGeoPoint.Longitude + ", Lat: " + pGeoPoint.Latitude);

            int t = 200;
            int useHeight = 100;
            setSize(ref t, ref useHeight);
            // The width only grows here, while the height is always replaced. InfoObject is left
            // unchanged.
            if (t > this.Width)
            {
                this.Width = t;
            }
            this.Height = useHeight;


            // The tooltip's bottom-left corner is placed at pLeftBottom.
            this.Top = pLeftBottom.Y - this.Height;
            this.Left = pLeftBottom.X;
            if (!Visible)
            {
                Show();
            }
            Invalidate();
        }



        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.Clear(Color.White);
            //make corners transparent
            g.FillRectangle(Brushes.Blue, 0, 0, 1, 1);
            g.FillRectangle(Brushes.Blue, Width - 1, 0, 1, 1);
            g.FillRectangle(Brushes.Blue, 0, Height - 1, 1, 1);
            g.FillRectangle(Brushes.Blue, Width - 1, Height - 1, 1, 1);

            // The drawing rectangle wraps long lines at word boundaries inside the padded area.
            g.DrawString(string.Join("\n", InfoLines.ToArray()), useFont, Brushes.Black, new RectangleF(5, 10, Width - 15, Height - 10));
        }
    }
}
