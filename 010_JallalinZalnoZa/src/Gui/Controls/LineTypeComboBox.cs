/*
 * Drop-down list offering every LineTypeType value, each item tagged with its value and drawn as a
 * sample line. OnDrawItem builds a throwaway SeriesBrushLine with a horizontal path across the
 * item and has it draw in the tagged line type.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Jallalin.ZalnoZa.DataView.Drawing;
using Jallalin.ZalnoZa.Gui.Preferences;

namespace Jallalin.ZalnoZa.Gui.Controls
{
    class LineTypeComboBox : ComboBox
    {
        public LineTypeComboBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;

            if (DesignMode)
				return;
            foreach (LineTypeType lineType in System.Enum.GetValues(typeof(LineTypeType)))
            {
                ComboBoxObjectItem comboBoxItem = new ComboBoxObjectItem(
                    lineType.ToString(),
                    lineType );
                Items.Add(comboBoxItem);
            }
         }

        protected override void OnDrawItem(DrawItemEventArgs e) 
        { 
            if ( e.Index == -1 )   // To avoid designer exception on Windows XP -  hopefully it does not introduce other missing lines.
                return; 
          
            // Background and focus go down first so the sample line is painted over them.
            e.DrawBackground();
            e.DrawFocusRectangle();

             
            ComboBoxObjectItem comboBoxItem = Items[ e.Index ] as ComboBoxObjectItem;
            if ( comboBoxItem != null ) 
            { 
                // Any drawing error is swallowed, leaving that item with just its background.
                try
                {
                    var seriesLine = new SeriesBrushLine();
                    var p = new GraphicsPath();

                    seriesLine.LineMarker = new LineMarker();
                    seriesLine.LineType = new LineType();

                    // Rows are taken as 15 pixels apart, so item 2 draws from top 30. The closed
                    // box's edit area uses a fixed top of 3 instead.
                    int top = e.Index * 15;
                    if ((e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit)
                        top = 3;

                    p.AddLine(2, top + e.Bounds.Height / 2 - 1, e.Bounds.Width - 2, top + e.Bounds.Height / 2 - 1);

                    seriesLine.Draw(e.Graphics, p, (LineTypeType)comboBoxItem.Tag);

                }
                catch
                {
                }
            }
            
            base.OnDrawItem(e);
        }
    }
}
