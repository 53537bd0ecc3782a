/*
 * Declares the callback type for scroll bar changes, passing the ScrollBar involved.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Controls
{
	internal delegate void ScrollBarChangedHandler(ScrollBar scrollBar);
}
