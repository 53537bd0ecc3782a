/*
 * Builds ArcGIS label definitions as JSON text and reads the font, color and placement back out of
 * that text. GetLabelDeclaration is the only writer; the default overloads just choose a placement
 * code and pass the shared gray italic font and color. The three readers parse with JObject and
 * expect the layout the writer emits: symbol.font with size, family, weight and style,
 * symbol.color as four numbers, and a top-level labelPlacement. GetLabelPlacements supplies
 * placement codes with display text, e.g. for a picker.
 */
using Esri.ArcGISRuntime.Geometry;
using Newtonsoft.Json.Linq;
using WelleLia.ArcGISMap.Models;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace WelleLia.ArcGISMap.Providers
{
    public class LabelProvider : ILabelProvider
    {
        /// <summary>
        /// Shared defaults; the readers return these exact instances on null or empty input, so
        /// every such caller receives the same Font object.
        /// </summary>
        private static readonly Font INITIAL_FONT = new Font("Microsoft Sans Serif", 10F, FontStyle.Italic);
        private static readonly Color INITIAL_COLOR = Color.Gray;
        /// <summary>
        /// Same value as the polygon placement; used when a null placement is passed and for
        /// geometry types the switch below does not name.
        /// </summary>
        private static readonly string INITIAL_POSITION = "esriServerPolygonPlacementAlwaysHorizontal";
        private static readonly string INITIAL_POSITION_POINT = "esriServerPointLabelPlacementAboveCenter";
        private static readonly string INITIAL_POSITION_LINE = "esriServerLinePlacementCenterAlong";
        private static readonly string INITIAL_POSITION_POLYGON = "esriServerPolygonPlacementAlwaysHorizontal";

        /// <summary>
        /// The field name goes verbatim into the expression "return $feature.&lt;field&gt;;" and
        /// the font family goes verbatim into a quoted string, so the output is assembled text
        /// rather than serialized objects.
        /// </summary>
        public string GetLabelDeclaration(string labelField, string labelPlacement, Font labelFont, Color labelColor)
        {
            var labelDeclaration = new StringBuilder();
            labelDeclaration.AppendLine("{");
            labelDeclaration.AppendLine("\"labelExpressionInfo\": {");
            labelDeclaration.AppendLine("\"expression\": \"return $feature." + labelField + ";\"");
            labelDeclaration.AppendLine("},");
            labelDeclaration.AppendLine("\"labelPlacement\": \"" + (labelPlacement ?? INITIAL_POSITION) + "\",");
            labelDeclaration.AppendLine("\"symbol\": {");
            // Channels are written in R,G,B,A order, e.g. Color.Gray gives [128,128,128,255];
            // GetLabelDeclarationColor reads them back by index in this same order.
            labelDeclaration.AppendLine(string.Format("\"color\": [{0},{1},{2},{3}],", labelColor.R, labelColor.G, labelColor.B, labelColor.A));
            labelDeclaration.AppendLine("\"font\": {");
            // Only bold and italic carry over; other FontStyle flags such as Underline have no
            // place in the output.
            var fontBold = labelFont.Bold ? "bold" : "normal";
            var fontItalic = labelFont.Italic ? "italic" : "normal";
            // Invariant culture keeps the decimal point a dot, so 10.5 is written as 10.5 and
            // never 10,5, which would break the JSON number.
            labelDeclaration.AppendLine("\"size\": " + labelFont.Size.ToString(CultureInfo.InvariantCulture) + ", " +
                                        "\"family\": \"" + labelFont.FontFamily.Name + "\", " +
                                        "\"weight\": \"" + fontBold + "\", " +
                                        "\"style\": \"" + fontItalic + "\"");
            labelDeclaration.AppendLine("},");
            // The brace here closes the symbol object; the next line closes the root object.
            labelDeclaration.AppendLine("\"type\": \"esriTS\"}");
            labelDeclaration.AppendLine("}");

            return labelDeclaration.ToString();
        }

        public string GetDefaultLabelDeclaration(string labelField)
        {
            return GetLabelDeclaration(labelField, INITIAL_POSITION, INITIAL_FONT, INITIAL_COLOR);
        }

        /// <summary>
        /// Multipoint shares the point placement; any other type, such as Envelope, falls to the
        /// default polygon placement.
        /// </summary>
        public string GetDefaultLabelDeclaration(string labelField, GeometryType geometryType)
        {
            switch (geometryType)
            {
                case GeometryType.Point:
                case GeometryType.Multipoint:
                    return GetLabelDeclaration(labelField, INITIAL_POSITION_POINT, INITIAL_FONT, INITIAL_COLOR);

                case GeometryType.Polyline:
                    return GetLabelDeclaration(labelField, INITIAL_POSITION_LINE, INITIAL_FONT, INITIAL_COLOR);

                case GeometryType.Polygon:
                    return GetLabelDeclaration(labelField, INITIAL_POSITION_POLYGON, INITIAL_FONT, INITIAL_COLOR);

                default:
                    return GetLabelDeclaration(labelField, INITIAL_POSITION, INITIAL_FONT, INITIAL_COLOR);
            }
        }

        /// <summary>
        /// Invalid JSON makes JObject.Parse throw, and the chained dynamic lookups expect
        /// symbol.font and its four properties to be present.
        /// </summary>
        public Font GetLabelDeclarationFont(string json)
        {
            if (string.IsNullOrEmpty(json)) return INITIAL_FONT;
            dynamic jsonObject = JObject.Parse(json);
            var family = (string)jsonObject.symbol.font.family;
            var textStyle = FontStyle.Regular;

            var bold = (string)jsonObject.symbol.font.weight.ToString();
            // Any weight other than "normal" gives bold, so "bold" and any other text behave
            // alike.
            if (bold != "normal") textStyle = FontStyle.Bold;

            var italic = (string)jsonObject.symbol.font.style.ToString();
            // OR adds italic to whatever weight set, e.g. weight "bold" plus style "italic" yields
            // Bold | Italic.
            if (italic != "normal") textStyle |= FontStyle.Italic;

            // Both the number-to-text step and the parse use invariant culture, so a size written
            // as 10.5 reads back as 10.5 under any thread culture.
            var fontSize = float.Parse((string)jsonObject.symbol.font.size.Value.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);

            return new Font(family, fontSize, textStyle);
        }
        public Color GetLabelDeclarationColor(string json)
        {
            if (string.IsNullOrEmpty(json)) return INITIAL_COLOR;
            dynamic jsonObject = JObject.Parse(json);
            // Each channel is parsed as an integer from the token text, so a value like 128.0
            // would not parse; the writer always emits whole numbers.
            var r = int.Parse((string)jsonObject.symbol.color[0].ToString());
            var g = int.Parse((string)jsonObject.symbol.color[1].ToString());
            var b = int.Parse((string)jsonObject.symbol.color[2].ToString());
            var a = int.Parse((string)jsonObject.symbol.color[3].ToString());

            // FromArgb takes alpha first although the JSON stores it last; values outside 0 to 255
            // make it throw.
            return Color.FromArgb(a, r, g, b);
        }
        public string GetLabelPosition(string json)
        {
            if (string.IsNullOrEmpty(json)) return INITIAL_POSITION;
            dynamic jsonObject = JObject.Parse(json);
            // The stored placement code is returned as is, with no check against the list from
            // GetLabelPlacements.
            return ((string)jsonObject.labelPlacement.ToString());
        }

        /// <summary>
        /// A new list is built on each call, so a caller can change it without affecting others;
        /// the Value strings include all three defaults used above.
        /// </summary>
        public List<LabelPlacementDescriptor> GetLabelPlacements()
        {
            return new List<LabelPlacementDescriptor>
            {
                new LabelPlacementDescriptor {Text = "Point - Above Center", Value = "esriServerPointLabelPlacementAboveCenter"},
                new LabelPlacementDescriptor {Text = "Point - Above Left", Value = "esriServerPointLabelPlacementAboveLeft"},
                new LabelPlacementDescriptor {Text = "Point - Above Right", Value = "esriServerPointLabelPlacementAboveRight"},
                new LabelPlacementDescriptor {Text = "Point - Below Center", Value = "esriServerPointLabelPlacementBelowCenter"},
                new LabelPlacementDescriptor {Text = "Point - Below Left", Value = "esriServerPointLabelPlacementBelowLeft"},
                new LabelPlacementDescriptor {Text = "Point - Below Right", Value = "esriServerPointLabelPlacementBelowRight"},
                new LabelPlacementDescriptor {Text = "Point - Center Center", Value = "esriServerPointLabelPlacementCenterCenter"},
                new LabelPlacementDescriptor {Text = "Point - Center Left", Value = "esriServerPointLabelPlacementCenterLeft"},
                new LabelPlacementDescriptor {Text = "Point - Center Right", Value = "esriServerPointLabelPlacementCenterRight"},
                new LabelPlacementDescriptor {Text = "Line - Above After", Value = "esriServerLinePlacementAboveAfter"},
                new LabelPlacementDescriptor {Text = "Line - Above Along", Value = "esriServerLinePlacementAboveAlong"},
                new LabelPlacementDescriptor {Text = "Line - Above Before", Value = "esriServerLinePlacementAboveBefore"},
                new LabelPlacementDescriptor {Text = "Line - Above Start", Value = "esriServerLinePlacementAboveStart"},
                new LabelPlacementDescriptor {Text = "Line - Above End", Value = "esriServerLinePlacementAboveEnd"},
                new LabelPlacementDescriptor {Text = "Line - Below After", Value = "esriServerLinePlacementBelowAfter"},
                new LabelPlacementDescriptor {Text = "Line - Below Along", Value = "esriServerLinePlacementBelowAlong"},
                new LabelPlacementDescriptor {Text = "Line - Below Before", Value = "esriServerLinePlacementBelowBefore"},
                new LabelPlacementDescriptor {Text = "Line - Below Start", Value = "esriServerLinePlacementBelowStart"},
                new LabelPlacementDescriptor {Text = "Line - Below End", Value = "esriServerLinePlacementBelowEnd"},
                new LabelPlacementDescriptor {Text = "Line - Center After", Value = "esriServerLinePlacementCenterAfter"},
                new LabelPlacementDescriptor {Text = "Line - Center Along", Value = "esriServerLinePlacementCenterAlong"},
                new LabelPlacementDescriptor {Text = "Line - Center Before", Value = "esriServerLinePlacementCenterBefore"},
                new LabelPlacementDescriptor {Text = "Line - Center Start", Value = "esriServerLinePlacementCenterStart"},
                new LabelPlacementDescriptor {Text = "Line - Center End", Value = "esriServerLinePlacementCenterEnd"},
                new LabelPlacementDescriptor {Text = "Polygon - Always Horizontal", Value = "esriServerPolygonPlacementAlwaysHorizontal"},
            };
        }
    }
}
