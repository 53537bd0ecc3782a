using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Gui;
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.DataView
{
    /// <summary>
    /// An image of the view was written to path (PNG or EMF) with the settings it was drawn with.
    /// </summary>
    internal delegate void ExportImageDoneDelegate(string path, ExportSettings exportSettings, TabBase tab);

    /// <summary>
    /// A view (chart or map) that PowerpointExporter can place on a slide: it keeps the presentation
    /// chosen last, can be set to a fixed size for the export preview, and reports the images it
    /// draws through ExportImageDone.
    /// </summary>
    internal interface IPowerPointExportable
    {
        /// <summary>The presentation (a PresentationHolder) the user picked last, or null.</summary>
        object SelectedPPT { get; set; }

        Control Parent { get; }

        DataViewSizeMode SizeMode { get; set; }

        int Width { get; set; }

        int Height { get; set; }

        AnchorStyles Anchor { get; set; }

        DataManager Manager { get; }

        event ExportImageDoneDelegate ExportImageDone;
    }
}
