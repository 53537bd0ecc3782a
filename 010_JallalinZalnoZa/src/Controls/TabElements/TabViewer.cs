/*
 * Declares the callbacks for session changes in a tab viewer: insertion at an index together with
 * its chart, map and general options, a move to a new index, and removal.
 */
using System.Windows.Forms;
using Jallalin.ZalnoZa.DataView;
using Jallalin.ZalnoZa.DataView.ChartTypes;
using WelleLia.CubeBrowser.Data.Configuration;

namespace Jallalin.ZalnoZa.Controls.TabElements
{
	internal delegate void SessionInsertedHandler(Session session, int index, ChartConfiguration chartConfiguration, MapConfiguration mapConfiguration, GeneralOptions generalOptions);

	internal delegate void SessionMovedHandler(Session session, int index);

	internal delegate void SessionRemovedHandler(Session session);

	// ActiveTabChangedHandler, CloseButtonClickedHandler and ViewTypeChangedHandler stand with the
	// tabs in Gui/TabElements/TabsContainer.cs.
}
