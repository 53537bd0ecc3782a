/*
 * Draws one row of the split field list: the field name, shortened to fit, in a color chosen from
 * the item's state.
 */
using System;
using System.Drawing;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Design.DesignLibraries;
using Jallalin.ZalnoZa.Feedback;

namespace Jallalin.ZalnoZa.Gui.ToolPanelElements.FieldListElements {

  /// <summary>
  /// A row to be placed in a split field list box
  /// </summary>

  internal class ActiveSplitFieldButton : ActiveFieldButton {
    SplitFieldCategory category;

    internal SplitFieldCategory Category {
      get { return category; }
      set { category = value; }
    }

    internal ActiveSplitFieldButton(CubeField field, SplitFieldCategory category)
      : base(field) {
      this.category = category;
    }

    public int Related { get; set; }

    internal override void Paint(Graphics g) {
      try {
        if(active) {
          g.FillRectangle(new SolidBrush(Color.FromArgb(240, 240, 240)), X, Y, width, height);
        }
        string text = this.text;
        int textWidth = (int)g.MeasureString(text, GeneralDesign.Instance.DefaultText.Font).Width;
        if(textWidth > width - 10) {
          // Estimates how many characters fit by scaling the length by the ratio of available
          // width to measured width, minus 3 for the ellipsis. For example, width 110, a measured
          // width of 200 and 40 characters give 100/200*40-3 = 17. If the estimate is not
          // positive, the full text is drawn.
          int charnum = (int)((float)(width - 10) / textWidth * text.Length) - 3;
          if(charnum > 0) {
            text = text.Substring(0, charnum) + "...";
          }
        }
        Brush textBrush = GeneralDesign.Instance.DefaultText.Brush;
        SplitItem si = (SplitItem)this.Field;
        // The checks run in order and the first match wins: blue for a measure interface, red for
        // Related 0, orange for Related 1, then green for any collapse mode other than None.
        // Related defaults to 0, so a non-interface item is red until Related is set.
        if(si.MeasureInterface) {
          textBrush = new SolidBrush(Color.FromArgb(80, 100, 230));
        }
        else if(Related == 0) {
          textBrush = new SolidBrush(Color.FromArgb(230, 80, 50));
        }
        else if(Related == 1) {
          textBrush = new SolidBrush(Color.FromArgb(255, 165, 50));
        }
        else if(si.CollapseMode != WelleLia.CubeBrowser.Data.CollapseMode.None) {
          textBrush = new SolidBrush(Color.FromArgb(255, 18, 160, 0));
        }
        g.DrawString(text, GeneralDesign.Instance.DefaultText.Font, textBrush, X + 7, Y + 1);
      }
      catch(Exception exc) {
        ErrorCatcher.FeedBackException(exc);
      }
    }
  }
}
