/*
 * Declares a size-change callback for a field list category that says whether its width or its
 * height changed, and names the two field kinds, measure and split.
 */
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Controls.ToolPanelElements.FieldListElements
{
	internal enum ChangedDimension
	{
		Width,
		Height
	}

	internal delegate void SizeChangedHandler(Category source, ChangedDimension dimension);

	internal enum FieldType
	{
		MeasureField,
		SplitField
	}
}
