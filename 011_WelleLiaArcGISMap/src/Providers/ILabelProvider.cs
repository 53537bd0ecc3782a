/*
 * Contract for building label declaration strings from a field, placement, font and color, or from
 * defaults for a geometry type. It also reads the font, color and position back out of such a JSON
 * string, and lists the available placement descriptors.
 */
using System.Collections.Generic;
using System.Drawing;
using Esri.ArcGISRuntime.Geometry;
using Esri.ArcGISRuntime.Symbology;
using WelleLia.ArcGISMap.Models;

namespace WelleLia.ArcGISMap.Providers
{
    public interface ILabelProvider
    {
        string GetLabelDeclaration(string labelField, string labelPlacement,
            Font labelFont, Color labelColor);

        string GetDefaultLabelDeclaration(string labelField, GeometryType geometryType);

        Font GetLabelDeclarationFont(string json);

        Color GetLabelDeclarationColor(string json);

        string GetLabelPosition(string json);

        List<LabelPlacementDescriptor> GetLabelPlacements();
    }
}
