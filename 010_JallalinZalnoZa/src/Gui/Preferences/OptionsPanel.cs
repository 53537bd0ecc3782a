/*
 * Base for pages shown in the options window, with empty virtual hooks for configuration changes,
 * data field list changes and closing; GeneralOptionsForm calls ConfigurationChanged on the hosted
 * page.
 */
using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Controls;
using Jallalin.ZalnoZa.Controls.TabElements;

namespace Jallalin.ZalnoZa.Gui.Preferences
{
    public class OptionsPanel : UserControl
    {
        protected bool Suspended { get; set; }

        public CubeField Field { get; set; }

        public virtual void ConfigurationChanged()
        {
        }

        public virtual void DataFieldListChanged()
        {
        }

        public virtual void Closing()
        {
        }
    }
}
