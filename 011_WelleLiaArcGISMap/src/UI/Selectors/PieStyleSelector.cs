/*
 * Pie-chart selector that adds nothing to StyleSelector and inherits all its behaviour.
 */
using System.Windows.Controls;

using Esri.ArcGISRuntime.Symbology;
using WelleLia.ArcGISMap.Models;

namespace WelleLia.ArcGISMap.UI.Selectors;

public class PieStyleSelector : StyleSelector
{
}
