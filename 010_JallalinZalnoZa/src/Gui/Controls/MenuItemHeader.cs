/*
 * Menu item set to owner drawing, so DrawItem handling renders it.
 */
using System.Windows.Forms;
using Jallalin.ZalnoZa.Design;

namespace Jallalin.ZalnoZa.Gui.Controls
{
	class MenuItemHeader : MenuItem
	{
		public MenuItemHeader(string text)
			: base(text)
		{
			OwnerDraw = true;
		}
	}
}
