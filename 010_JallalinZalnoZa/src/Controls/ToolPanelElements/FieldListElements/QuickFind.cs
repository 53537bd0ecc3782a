using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Controls.ToolPanelElements.FieldListElements
{
	/// <summary>
	/// filterActive tells whether a filter is now applied.
	/// </summary>
	internal delegate void FilterChangedHandler(QuickFind source, bool filterActive);

	/// <summary>
	/// Иметь это виду индекс перехода вниз или вверх 
	/// </summary>
	public delegate void FilterSelectNextHandle(int index);

	internal delegate void FilterSelectionHandler();

	internal delegate void FocusQuickFindHandler();

	internal delegate void KeyChangedHandler(KeyEventArgs args);
}
