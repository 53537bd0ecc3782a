/*
 * Tells apart four kinds of button on an active measure field: main, units, calculation and other.
 */
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Controls.ToolPanelElements.FieldListElements
{
	internal enum ActiveMeasureFieldButtonsType
	{
		Main,
		Units,
		Calculation,
		Other
	}
}
