/*
 * Base user control for options panels, holding a CubeField and a Suspended flag, with empty
 * virtual hooks that subclasses override.
 */
using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure;

namespace Jallalin.ZalnoZa.Gui.Controls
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
