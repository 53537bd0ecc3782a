// Stand-in for the Office core interop library (office.dll, Microsoft.Office.Core), holding only what
// the Excel/PowerPoint stand-ins and their callers use: text, font, fill and colour formats kept in
// memory. The interfaces come from the project's own fragments in InteropFragments.cs.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    public interface _IMsoDispObj
    {
    }

    public enum MsoThemeColorIndex
    {
        msoNotThemeColor,
        msoThemeColorDark1,
        msoThemeColorDark2,
        msoThemeColorBackground1
    }

    public enum MsoParagraphAlignment
    {
        msoAlignLeft,
        msoAlignCenter,
        msoAlignRight
    }

    public enum MsoAutoShapeType
    {
        msoShapeRectangle
    }

    public enum XlChartType
    {
        xlPie
    }

    public partial interface FillFormat
    {
        ColorFormat BackColor { get; set; }
        MsoTriState Visible { get; set; }
    }

    public class ColorFormatClass : ColorFormat
    {
        public int RGB { get; set; }
        public MsoThemeColorIndex ObjectThemeColor { get; set; }
    }

    public class FillFormatClass : FillFormat
    {
        public ColorFormat ForeColor { get; set; } = new ColorFormatClass();
        public ColorFormat BackColor { get; set; } = new ColorFormatClass();
        public MsoTriState Visible { get; set; } = MsoTriState.msoTrue;
    }

    public class Font2Class : Font2
    {
        public MsoTriState Bold { get; set; } = MsoTriState.msoFalse;
        public float Size { get; set; } = 18;
        public FillFormat Fill { get; } = new FillFormatClass();
    }

    public class ParagraphFormat2Class : ParagraphFormat2
    {
        public MsoParagraphAlignment Alignment { get; set; } = MsoParagraphAlignment.msoAlignLeft;
    }

    /// <summary>The text of one shape; the PowerPoint stand-in's older TextRange reads the same text.</summary>
    public class TextRange2Class : TextRange2
    {
        public string Text { get; set; } = "";
        public ParagraphFormat2 ParagraphFormat { get; } = new ParagraphFormat2Class();
        public Font2 Font { get; } = new Font2Class();

        public IEnumerator GetEnumerator()
        {
            return new List<TextRange2> { this }.GetEnumerator();
        }
    }
}
