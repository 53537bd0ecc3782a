/*
 * Declares callback types that hand a KeyEventArgs or a KeyPressEventArgs on to listeners.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Controls.FilterPanel
{
	internal delegate void KeyIsDownHandler(KeyEventArgs e);

	internal delegate void KeyIsPressedHandler(KeyPressEventArgs e);
}
