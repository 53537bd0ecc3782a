/*
 * Declares ParameterlessHandler, a callback that takes no arguments and returns nothing, for
 * events that only signal that something happened.
 */
using Jallalin.ZalnoZa.Gui.FilterPanel;
using Jallalin.ZalnoZa.Gui.Help;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Gui.ToolPanelElements.FieldListElements;
using Jallalin.ZalnoZa.Library;
using Jallalin.ZalnoZa.Package;
using Jallalin.ZalnoZa.Security;
using Jallalin.ZalnoZa.Startup;
using WelleLia.CubeBrowser.Data;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.VisualDataManager
{
    public delegate void ParameterlessHandler();
}
