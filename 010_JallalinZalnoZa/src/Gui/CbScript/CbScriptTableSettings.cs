using System.ComponentModel;

namespace Jallalin.ZalnoZa.Gui.CbScript
{
    /// <summary>
    /// How a Table script is laid out on a slide: totals, font size, number format and header
    /// colours (RGB numbers as PowerPoint takes them). A script sets them in S(...) by name, e.g.
    /// S(FontSize:8;NumberFormat:N1;ShowGrandRowTotals:on).
    /// </summary>
    internal class CbScriptTableSettings
    {
        public CbScriptTableSettings()
        {
            NumberFormat = "N0";
            FontSize = 10;
        }

        [DefaultValue(false)]
        public bool ShowRowTotals { get; set; }

        [DefaultValue(false)]
        public bool ShowColTotals { get; set; }

        [DefaultValue(false)]
        public bool ShowGrandRowTotals { get; set; }

        [DefaultValue(false)]
        public bool ShowGrandColTotals { get; set; }

        [DefaultValue(10f)]
        public float FontSize { get; set; }

        [DefaultValue("N0")]
        public string NumberFormat { get; set; }

        [DefaultValue(false)]
        public bool UseCustomHeaderColor { get; set; }

        public int CustomHeaderColor { get; set; }

        [DefaultValue(false)]
        public bool UseCustomHeaderFontColor { get; set; }

        public int CustomHeaderFontColor { get; set; }
    }
}
