/*
 * Draws one measure row of the field list and maps mouse positions to its clickable regions. Paint
 * lays the row out from the right edge leftwards: an optional units area, an optional 30-pixel
 * segment for an interpolation factor or discount rate, a strip of calculation icons, and then the
 * field name in whatever width is left. While drawing, Paint stores the units, other and
 * calculation rectangles in fields, and CheckLocation tests points against them, so hit testing
 * reflects only the most recent Paint. Custom calculated measures trigger a redraw when they
 * change.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using Jallalin.ZalnoZa.Attributes;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Design.DesignLibraries;

namespace Jallalin.ZalnoZa.Gui.ToolPanelElements.FieldListElements {
  internal class ActiveMeasureFieldButton:ActiveFieldButton {
    /// <summary>
    /// Width in pixels reserved at the right edge for the units text and its arrow when the measure
    /// has units.
    /// </summary>
    int defaultConversionButtonWidth=85;
    /// <summary>
    /// Drawing resources are static and shared by every instance; Paint sets the alignment on the
    /// StringFormat objects each time before using them.
    /// </summary>
    private static readonly Pen lightLinePen=new Pen(Color.FromArgb(255,255,255));
    private static readonly Pen darkLinePen=new Pen(Color.FromArgb(211,218,227));
    private static readonly SolidBrush activeBackBrush=new SolidBrush(Color.FromArgb(240,240,240));
    private static readonly SolidBrush unitTextBrush=new SolidBrush(Color.FromArgb(90,90,90));
    private static readonly SolidBrush calcFillBrush=new SolidBrush(Color.FromArgb(216,225,240));
    private static readonly SolidBrush noYearBrush=new SolidBrush(Color.FromArgb(230,80,50));
    private static readonly Font smallFont=new Font("Arial",8f);
    private static readonly StringFormat unitTextFormat=new StringFormat();
    private static readonly StringFormat calcTextFormat=new StringFormat();
    private static readonly StringFormat nameTextFormat=new StringFormat();
    MeasureFieldCategory category;

    internal MeasureFieldCategory Category {
      get { return category; }
      set { category=value; }
    }

    private Rectangle conversionRectangle;
    private Rectangle calculationsRectangle;
    private Rectangle otherRectangle;

    internal ActiveMeasureFieldButton(CubeField field,MeasureFieldCategory category)
      : base(field) {
      this.category=category;
      // Only custom calculated measures are subscribed, so a change to their definition leads to
      // RefreshDraw.
      if(field is CustomCalculatedMeasureField) {
        ((CustomCalculatedMeasureField)field).Changed+=new CalculatedMeasureFieldChangedHandler(ActiveMeasureFieldButton_Changed);
      }
    }

    void ActiveMeasureFieldButton_Changed(CustomCalculatedMeasureField ccmf) {
      RefreshDraw();
    }

    /// <summary>
    /// Finds out wht part of the button the mouse is pointing to
    /// </summary>
    /// <param name="p">Location of the mouse in the control</param>
    /// <returns>A value specifying whether the mouse is over the main body, the conversion rectangle, the other rectangle or the calculations rectangle</returns>
    public ActiveMeasureFieldButtonsType CheckLocation(Point p) {
      // Before the first Paint all three rectangles are empty and contain no point, so every
      // location reports Main.
      if(conversionRectangle.Contains(p)) {
        return ActiveMeasureFieldButtonsType.Units;
      }
      if(otherRectangle.Contains(p)) {
        return ActiveMeasureFieldButtonsType.Other;
      }
      if(calculationsRectangle.Contains(p)) {
        return ActiveMeasureFieldButtonsType.Calculation;
      }
      return ActiveMeasureFieldButtonsType.Main;
    }

    internal override void Paint(Graphics g) {
      try {
        // Reset on every paint so that a region not drawn this time can no longer be hit by
        // CheckLocation.
        conversionRectangle=new Rectangle();
        otherRectangle=new Rectangle();
        calculationsRectangle=new Rectangle();
        if(active) {
          g.FillRectangle(activeBackBrush,X,Y,width,height);
        }
        //Draw units information
        int rightEdgeSize=0;
        int middleSize=0;
        // The cast requires the field to be a MeasureField; a mismatch throws and is reported by
        // the catch block.
        MeasureField mf=(MeasureField)field;

        StringFormat centerTextFormat=unitTextFormat;
        centerTextFormat.Alignment=StringAlignment.Center;
        Font unitFont=smallFont;
        if(mf.HasUnits) {
          rightEdgeSize=defaultConversionButtonWidth;
          conversionRectangle=new Rectangle(width-rightEdgeSize,Y,rightEdgeSize,height);
          g.DrawLine(lightLinePen,new Point(width-rightEdgeSize,Y+1),new Point(width-rightEdgeSize,Y+16));
          PointF[] p3=new PointF[3];
          // A small downward-pointing triangle drawn near the right edge of the units area.
          p3[0]=new PointF(width-15.5f,Y+8);
          p3[1]=new PointF(width-10.5f,Y+8);
          p3[2]=new PointF(width-13,Y+10.5f);
          g.FillPolygon(Brushes.Gray,p3);
          string unitText=mf.UnitsName;
          float textWidth=g.MeasureString(unitText,unitFont).Width;
          // Text wider than 70 pixels (85 minus 15 for the arrow) gets an ellipsis; each loop pass
          // then drops the last character before the ellipsis and measures again, e.g.
          // "Kilograms..." becomes "Kilogram...", until the text fits.
          if(textWidth>rightEdgeSize-15) {
            unitText=unitText+"...";
          }
          while(textWidth>rightEdgeSize-15) {
            unitText=unitText.Substring(0,unitText.Length-4)+"...";
            textWidth=g.MeasureString(unitText,unitFont).Width;
          }
          // Centered at width-47, because the integer division 85/2 gives 42.
          g.DrawString(unitText,unitFont,unitTextBrush,width-5-rightEdgeSize/2,Y+2,centerTextFormat);
        }

        // The 30-pixel segment sits just left of the units area; middleSize grows by 31 to include
        // the one-pixel divider. The factor is shown rounded to a whole number.
        if(field is InterpolatedMeasureField) {
          g.DrawLine(lightLinePen,new Point(width-rightEdgeSize-1-30,Y+1),new Point(width-rightEdgeSize-1-30,Y+16));
          g.DrawLine(darkLinePen,new Point(width-rightEdgeSize-1,Y+1),new Point(width-rightEdgeSize-1,Y+16));
          g.DrawString((((InterpolatedMeasureField)field).InterpolationFactor).ToString("0"),unitFont,unitTextBrush,width-rightEdgeSize-1-15,Y+2,centerTextFormat);
          middleSize+=31;
          otherRectangle=new Rectangle(width-rightEdgeSize-1-30,Y,30,height);
        }
        // Matches an EPV measure directly or a PrBbl measure whose first sub-measure is EPV; the
        // Count check avoids indexing an empty list. The rate is shown as a percentage, e.g. 0.08
        // becomes "8%".
        if(field is EpvMeasureField||(field is PrBblMeasureField&&((PrBblMeasureField)field).Measures.Count>0&&((PrBblMeasureField)field).Measures[0] is EpvMeasureField)) {
          EpvMeasureField epv;
          if(field is EpvMeasureField) {
            epv=(EpvMeasureField)field;
          } else {
            epv=(EpvMeasureField)((PrBblMeasureField)field).Measures[0];
          }
          g.DrawLine(lightLinePen,new Point(width-rightEdgeSize-1-30,Y+1),new Point(width-rightEdgeSize-1-30,Y+16));
          g.DrawLine(darkLinePen,new Point(width-rightEdgeSize-1,Y+1),new Point(width-rightEdgeSize-1,Y+16));
          g.DrawString(epv.DiscountRate.ToString("0%"),unitFont,unitTextBrush,width-rightEdgeSize-1-15,Y+2,centerTextFormat);
          middleSize+=31;
          otherRectangle=new Rectangle(width-rightEdgeSize-1-30,Y,30,height);
        }
        //Draw calculations and charts information
        List<string> calcIcons=new List<string>();
        // Each active calculation option adds a short label: the Short caption of the calculation
        // and normalize types when a caption attribute exists, and "A" for a sliding average.
        if(mf.Calculations.CalculationType!=MeasureFieldCalculationType.Default) {
          CaptionAttribute att=CaptionAttribute.Get(mf.Calculations.CalculationType);
          if(att!=null) {
            calcIcons.Add(att.Short);
          }
        }
        if(mf.Calculations.NormalChartType!=MeasureFieldNormalizeType.Off) {
          CaptionAttribute att=CaptionAttribute.Get(mf.Calculations.NormalChartType);
          if(att!=null) {
            calcIcons.Add(att.Short);
          }
        }
        if(mf.Calculations.UseSlidingAverage) {
          calcIcons.Add("A");
        }
        if(calcIcons.Count>0) {
          Font drawFont=smallFont;
          StringFormat centerFormat=calcTextFormat;
          centerFormat.Alignment=StringAlignment.Center;
          centerFormat.LineAlignment=StringAlignment.Center;
          SolidBrush fillBrush=calcFillBrush;
          int widthAdjustmentRunningValue=0;
          foreach(string s in calcIcons) {
            // Each icon is at least 18 pixels wide and is placed to the left of the previous one.
            // Example: with units (85) and a 31-pixel segment, a first icon of width 18 starts at
            // width-134 and is filled 17 wide, which leaves a one-pixel gap.
            int widthAdjustment=(int)Math.Max(g.MeasureString(s,drawFont).Width+3,18);
            Rectangle calcIconRect=new Rectangle(width-rightEdgeSize-middleSize-widthAdjustment-widthAdjustmentRunningValue,Y+1,widthAdjustment-1,height-2);
            g.FillRectangle(fillBrush,calcIconRect);
            g.DrawLine(lightLinePen,calcIconRect.Left,calcIconRect.Top,calcIconRect.Left,calcIconRect.Bottom);
            g.DrawLine(darkLinePen,calcIconRect.Right,calcIconRect.Top,calcIconRect.Right,calcIconRect.Bottom);
            g.DrawString(s,drawFont,Brushes.Blue,calcIconRect,centerFormat);
            widthAdjustmentRunningValue+=widthAdjustment;
          }
          middleSize+=widthAdjustmentRunningValue;
          // One rectangle covers all the icons, so CheckLocation reports Calculation for any of
          // them without saying which.
          calculationsRectangle=new Rectangle(width-rightEdgeSize-middleSize,Y,widthAdjustmentRunningValue,height);
        }

        Brush textBrush=Design.DesignLibraries.GeneralDesign.Instance.DefaultText.Brush;
        // Only a direct EPV measure without a year gets the warning brush; the check below runs
        // after it, so blue takes over whenever a calculation option is active.
        if(field is EpvMeasureField&&!((EpvMeasureField)field).YearPresent) {
          textBrush=noYearBrush;
        }
        if(mf.Calculations.UseSlidingAverage || mf.Calculations.NormalChartType!=MeasureFieldNormalizeType.Off || mf.Calculations.CalculationType != MeasureFieldCalculationType.Default) {
          textBrush=Brushes.Blue;
        }
        Rectangle namerectangle=new Rectangle(X,Y,width,height-1);
        StringFormat format=nameTextFormat;
        format.Alignment=StringAlignment.Near;
        format.LineAlignment=StringAlignment.Center;
        // The name starts 7 pixels in and stops 9 pixels short of the right-hand segments.
        Rectangle textRectangle=new Rectangle(namerectangle.X+7,namerectangle.Y,namerectangle.Width-rightEdgeSize-middleSize-9,namerectangle.Height);
        string text=this.text;
        // Tries ever shorter prefixes, trimmed of trailing whitespace and followed by an ellipsis,
        // until one is strictly narrower than the box. If even a one-character prefix does not
        // fit, it uses the ellipsis alone, or failing that the first character.
        if(g.MeasureString(text,GeneralDesign.Instance.DefaultText.Font).Width>textRectangle.Width) {
          for(int i=text.Length-1;i>0;i--) {
            string displayText=text.Substring(0,i).TrimEnd(new char[0])+"…";
            if(g.MeasureString(displayText,GeneralDesign.Instance.DefaultText.Font).Width<textRectangle.Width) {
              text=displayText;
              break;
            }
            if(i==1) {
              displayText="…";
              if(g.MeasureString(displayText,GeneralDesign.Instance.DefaultText.Font).Width<textRectangle.Width) {
                text=displayText;
              } else
                text=text.Substring(0,1);
            }
          }
        }
        // A divider at the end of the name, then a bevel: light lines on the top and left edges
        // and a dark line along the bottom.
        g.DrawLine(darkLinePen,textRectangle.Right,textRectangle.Top,textRectangle.Right,textRectangle.Bottom);
        g.DrawLine(lightLinePen,namerectangle.Left,namerectangle.Top,namerectangle.Right-1,namerectangle.Top);
        g.DrawLine(lightLinePen,namerectangle.Left,namerectangle.Top,namerectangle.Left,namerectangle.Bottom);
        g.DrawLine(darkLinePen,namerectangle.Left,namerectangle.Bottom,namerectangle.Right-1,namerectangle.Bottom);
        g.DrawString(text,GeneralDesign.Instance.DefaultText.Font,textBrush,textRectangle,format);
      } catch(Exception err) {
        Feedback.ErrorCatcher.FeedBackException(err);
      }
    }
  }
}
