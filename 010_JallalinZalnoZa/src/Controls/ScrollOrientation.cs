/*
 * Inside this namespace the simple name ScrollOrientation resolves to this enum, not to the
 * Windows Forms type of that name.
 */
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Controls
{
	internal enum ScrollOrientation
	{
		HorisontalScroll,
		VerticalScroll
	}
}
