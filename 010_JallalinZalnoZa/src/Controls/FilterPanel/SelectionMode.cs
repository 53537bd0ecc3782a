/*
 * Names two selection scopes for the filter panel: every item, or only the visible ones.
 */
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Controls.FilterPanel
{
	internal enum SelectionMode
	{
		All,
		Visible,
	}
}
