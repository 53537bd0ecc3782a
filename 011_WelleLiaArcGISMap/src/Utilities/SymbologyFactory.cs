using System.Windows.Forms;
using Esri.ArcGISRuntime.Geometry;
using WelleLia.CubeBrowser.Data.Configuration.CustomLayers;

namespace WelleLia.ArcGISMap.Utilities
{
    /// <summary>
    /// The symbology settings that suit a custom layer's geometry, and the control that edits them.
    /// </summary>
    public static class SymbologyFactory
    {
        /// <summary>
        /// Point and multipoint layers get point settings, lines line settings, polygons and
        /// envelopes polygon settings; any other geometry gets none (null).
        /// </summary>
        public static SymbologyConfiguration GetSymbologyConfiguration(GeometryType geometryType)
        {
            switch (geometryType)
            {
                case GeometryType.Point:
                case GeometryType.Multipoint:
                    return new PointSymbologyConfiguration();
                case GeometryType.Polyline:
                    return new LineSymbologyConfiguration();
                case GeometryType.Polygon:
                case GeometryType.Envelope:
                    return new PolygonSymbologyConfiguration();
                default:
                    return null;
            }
        }

        /// <summary>
        /// No symbology editor is part of this library: the caller then shows none.
        /// </summary>
        public static SymbologyControl GetSymbologyControl(SymbologyConfiguration configuration)
        {
            return null;
        }
    }

    /// <summary>A control that edits one layer's symbology settings.</summary>
    public abstract class SymbologyControl : UserControl
    {
        public abstract void SetValues(SymbologyConfiguration configuration, string layerUrl);
    }
}
