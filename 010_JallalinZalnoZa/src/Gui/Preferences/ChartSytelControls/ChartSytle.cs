/*
 * Declares the callback for a chart style check change, carrying the sender and a check flag.
 */
using Jallalin.ZalnoZa.Gui.Utilities;
using System.Windows.Forms;
using CommonResources = Jallalin.ZalnoZa.Internal.Properties.Resources;

namespace Jallalin.ZalnoZa.Gui.Preferences.ChartSytelControls
{
	public delegate void ChartStyleCheckedHandle(object sender, bool check);
}
