/*
 * Declares a parameterless callback type for requests to focus the quick find control.
 */
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Controls.FilterPanel
{
	internal delegate void FocusQuickFindHandler();
}
