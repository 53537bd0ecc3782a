/*
 * Callback that passes a sender and whether a chart style is checked.
 */
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.Preferences.ChartStyleControls
{
    public delegate void ChartStyleCheckedHandle(object sender, bool check);
    
}
