/*
 * Declares the callback a filter field tab uses to report a click, passing that tab.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Controls.FilterPanel
{
	internal delegate void TabClickedHandler(FilterFieldTab source);
}
