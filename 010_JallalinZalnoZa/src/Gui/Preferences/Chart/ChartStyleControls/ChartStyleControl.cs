/*
 * Base user control for chart style panels; ConfigurationChanged is a virtual refresh hook that
 * does nothing unless overridden.
 */
using Jallalin.ZalnoZa.Gui.TabElements;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.Preferences.Chart.ChartStyleControls
{
    public class ChartStyleControl : UserControl
    {
        public ChartStyleControl()
        {
        }

        public virtual void ConfigurationChanged()
        {
        }
    }
}
