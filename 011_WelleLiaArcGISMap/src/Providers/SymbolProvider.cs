/*
 * Maps a symbology configuration to an ArcGIS Runtime symbol. GetSymbol dispatches on the
 * configuration's runtime type to a point, line or polygon builder. Any other type, or null,
 * throws. Each builder copies the configured ARGB channels into System.Drawing colors. Line and
 * point styles are chosen by comparing the configured Style string with an enum description, with
 * a default when nothing matches.
 */
using System;
using System.Windows;
using Esri.ArcGISRuntime.Symbology;
using Esri.ArcGISRuntime.UI;
using WelleLia.ArcGISMap.Helpers;
using WelleLia.CubeBrowser.Data.Configuration.CustomLayers;

namespace WelleLia.ArcGISMap.Providers
{
    public class SymbolProvider : ISymbolProvider
    {
        public Symbol GetSymbol(SymbologyConfiguration configuration)
        {
            if (configuration is PointSymbologyConfiguration pointSymbologyConfiguration) { return GetPointSymbol(pointSymbologyConfiguration); }
            if (configuration is LineSymbologyConfiguration lineSymbologyConfiguration) { return GetLineSymbol(lineSymbologyConfiguration); }
            if (configuration is PolygonSymbologyConfiguration polygonSymbolConfiguration) { return GetPolygonSymbol(polygonSymbolConfiguration); }
            // Null also lands here, because a null reference fails every type test above.
            throw new Exception("Unknown Symbology Type");
        }

        /// <summary>
        /// Solid fill, with an outline whose color and width are set separately from the fill.
        /// </summary>
        private static Symbol GetPolygonSymbol(PolygonSymbologyConfiguration configuration)
        {
            return new SimpleFillSymbol
            {
                Style = SimpleFillSymbolStyle.Solid,
                Color = System.Drawing.Color.FromArgb(configuration.Color.A, configuration.Color.R, configuration.Color.G, configuration.Color.B),
                Outline = new SimpleLineSymbol
                {
                    Color = System.Drawing.Color.FromArgb(configuration.OutlineColor.A, configuration.OutlineColor.R, configuration.OutlineColor.G, configuration.OutlineColor.B),
                    Width = configuration.OutlineWidth
                }
            };
        }

        private static Symbol GetPointSymbol(PointSymbologyConfiguration configuration)
        {
            // A picture symbol needs both a non-empty PictureUrl and the Symbol style. Style
            // "Symbol" without a picture falls through to CreatePointSymbol, where GetPointStyle
            // turns it into a circle.
            if (
                !string.IsNullOrEmpty(configuration.PictureUrl) &&
                configuration.Style == Enumerations.GetEnumDescription(EPointStyles.Symbol)
               )
            {
                return CreatePictureSymbol(configuration);
            }

            return CreatePointSymbol(configuration);
        }

        private static Symbol CreatePointSymbol(PointSymbologyConfiguration configuration)
        {
            return new SimpleMarkerSymbol
            {
                Style = GetPointStyle(configuration),
                Color = System.Drawing.Color.FromArgb(configuration.Color.A, configuration.Color.R, configuration.Color.G, configuration.Color.B),
                Size = configuration.Size,
                Outline = new SimpleLineSymbol
                {
                    Width = configuration.OutlineSize,
                    Style = SimpleLineSymbolStyle.Solid,
                    Color = System.Drawing.Color.FromArgb(configuration.Outline.A, configuration.Outline.R, configuration.Outline.G, configuration.Outline.B)
                }
            };
        }

        /// <summary>
        /// Width and Height both come from Size, so the picture is drawn as a square. A PictureUrl
        /// that is neither valid base64 nor a valid URI throws from the Uri constructor.
        /// </summary>
        private static Symbol CreatePictureSymbol(PointSymbologyConfiguration configuration)
        {
            if (IsPictureInBase64(configuration.PictureUrl))
            {
                // The string is decoded a second time here, after IsPictureInBase64 has already
                // decoded it once.
                return new PictureMarkerSymbol(
                    new RuntimeImage(Convert.FromBase64String(configuration.PictureUrl)))
                {
                    Width = configuration.Size,
                    Height = configuration.Size
                };
            }
            else
            {
                return new PictureMarkerSymbol(
                    new Uri(configuration.PictureUrl))
                {
                    Width = configuration.Size,
                    Height = configuration.Size
                };
            }
        }

        private static bool IsPictureInBase64(string pictureUrl)
        {
            if (string.IsNullOrEmpty(pictureUrl)
                || pictureUrl.Length % 4 != 0
                || pictureUrl.Contains(" ")
                || pictureUrl.Contains("\t")
                || pictureUrl.Contains("\r")
                || pictureUrl.Contains("\n"))
                return false;
            try
            {
                Convert.FromBase64String(pictureUrl);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static Symbol GetLineSymbol(LineSymbologyConfiguration configuration)
        {
            return new SimpleLineSymbol
            {
                Style = GetLineStyle(configuration),
                Width = configuration.Width,
                Color = System.Drawing.Color.FromArgb(configuration.Color.A, configuration.Color.R, configuration.Color.G, configuration.Color.B)
            };
        }

        /// <summary>
        /// Only the descriptions of Dash and Dot are recognised. Any other string, including null,
        /// gives a solid line.
        /// </summary>
        private static SimpleLineSymbolStyle GetLineStyle(LineSymbologyConfiguration configuration)
        {
            if (configuration.Style == Enumerations.GetEnumDescription(ELineStyles.Dash))
            {
                return SimpleLineSymbolStyle.Dash;
            }

            if (configuration.Style == Enumerations.GetEnumDescription(ELineStyles.Dot))
            {
                return SimpleLineSymbolStyle.Dot;
            }

            return SimpleLineSymbolStyle.Solid;
        }

        /// <summary>
        /// Square when the style matches, otherwise a circle, which is also what the Symbol style
        /// gets here.
        /// </summary>
        private static SimpleMarkerSymbolStyle GetPointStyle(PointSymbologyConfiguration configuration)
        {
            return configuration.Style == Enumerations.GetEnumDescription(EPointStyles.Square)
                ? SimpleMarkerSymbolStyle.Square
                : SimpleMarkerSymbolStyle.Circle;
        }
    }
}
