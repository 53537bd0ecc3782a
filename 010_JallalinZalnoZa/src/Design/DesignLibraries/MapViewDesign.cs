/*
 * Collects fonts, paddings and sizes for the map view: the legend, the source text, the geographic
 * coordinates and the layer legend. Unlike most designs here, LoadDesign builds a new instance on
 * every call, so each caller gets its own Font objects and owns them. The constructor sets most
 * values; only sourceHeight uses an initializer.
 */
using System.Drawing;

namespace Jallalin.ZalnoZa.Design.DesignLibraries
{
    class MapViewDesign
    {
        /// <summary>
        /// Stays 8 for every instance, because the constructor never assigns it.
        /// </summary>
        private int sourceHeight = 8;
        public int SourceHeight
        {
            get { return sourceHeight; }
        }

        private Font legendFont;
        public Font LegendFont
        {
            get { return legendFont; }
        }

        private Font sourceFont;
        public Font SourceFont
        {
            get { return sourceFont; }
        }

        private ElementPadding legendPadding;
        public ElementPadding LegendPadding
        {
            get { return legendPadding; }
        }

        private Font geoCoordinatesFont;
        public Font GeoCoordinatesFont
        {
            get { return geoCoordinatesFont; }
        }

        private ElementPadding geoCoordinatesPadding;
        public ElementPadding GeoCoordinatesPadding
        {
            get { return geoCoordinatesPadding; }
        }



        //Layer Legend properties
        private Font layerLegendFont;
        public Font LayerLegendFont
        {
            get { return layerLegendFont; }
        }

        private Font layerLegendHeaderFont;
        public Font LayerLegendHeaderFont
        {
            get { return layerLegendHeaderFont; }
        }

        private ElementPadding layerLegendHeaderPadding;
        public ElementPadding LayerLegendHeaderPadding
        {
            get { return layerLegendHeaderPadding; }
        }

        private ElementPadding layerLegendEntryIconPadding;
        public ElementPadding LayerLegendEntryIconPadding
        {
            get { return layerLegendEntryIconPadding; }
        }

        private ElementPadding layerLegendEntryDescriptionPadding;
        public ElementPadding LayerLegendEntryDescriptionPadding
        {
            get { return layerLegendEntryDescriptionPadding; }
        }

        /// <summary>
        /// LayerLegendTileSize returns this field, which the constructor sets to 14.
        /// </summary>
        private int layerLegendIconSize;
        public int LayerLegendTileSize
        {
            get { return layerLegendIconSize; }
        }

        private int layerLegendPaddingBetweenCategories;
        public int LayerLegendPaddingBetweenCategories
        {
            get { return layerLegendPaddingBetweenCategories; }
        }

        private MapViewDesign() 
        {
            legendFont = new Font("Arial", 8f);
            sourceFont = new Font("Arial", 6f);
            geoCoordinatesFont = new Font("Arial", 8f);

            layerLegendFont = new Font("Arial", 8f);
            // Same family and size as layerLegendFont; only the Bold style sets the header apart
            // from the entries.
            layerLegendHeaderFont = new Font("Arial", 8f, FontStyle.Bold);

            legendPadding = new ElementPadding(0);
            geoCoordinatesPadding = new ElementPadding(5, 5, 5, 5);

            layerLegendHeaderPadding = new ElementPadding(0, 3, 3, 3);
            layerLegendEntryIconPadding = new ElementPadding(0, 1, 2, 8);
            layerLegendEntryDescriptionPadding = new ElementPadding(0, 2, 2, 3);
            // Both layer legend numbers are fixed here: 8 between categories and 14 for the icon
            // size.
            layerLegendPaddingBetweenCategories = 8;
            layerLegendIconSize = 14;
        }

        /// <summary>
        /// Returns a fresh MapViewDesign each time, so every call creates five new Font objects;
        /// nothing is cached.
        /// </summary>
        public static MapViewDesign LoadDesign()
        {
            return new MapViewDesign();
        }
    }
}
