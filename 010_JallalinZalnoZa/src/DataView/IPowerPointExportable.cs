using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Gui;
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.DataView
{
    /// <summary>Raised with the image file an export made, the settings it was made with and its tab.</summary>
    internal delegate void ExportImageDoneDelegate(string path, ExportSettings exportSettings, TabBase tab);

    /// <summary>A view the PowerPoint exporter can export (the chart and map views).</summary>
    internal interface IPowerPointExportable : IResizableView
    {
        object SelectedPPT { get; set; }
        Control Parent { get; }
        DataManager Manager { get; }
        int Width { get; set; }
        int Height { get; set; }
        AnchorStyles Anchor { get; set; }
        event ExportImageDoneDelegate ExportImageDone;
    }
}
