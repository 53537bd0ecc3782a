/*
 * Turns a label configuration and the map's data points into an ArcGIS label definition by writing
 * its JSON as text and parsing it with LabelDefinition.FromJson. Labels show the feature's Name
 * above and to the right, in black. The display type picks the deconfliction strategy, and a
 * static top-N setting also adds a where clause on Total.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Esri.ArcGISRuntime.Mapping;

using WelleLia.ArcGISMap.Models;
using WelleLia.CubeBrowser.Data.Configuration.Map;

namespace WelleLia.ArcGISMap.UI;

public class LabelCreator
{
    public LabelDefinition GetChartLabelDefinition(LabelConfiguration labelConfig, ICollection<MapDataPoint> mapPoints)
    {
        // Returning no definition means no labels: display type None or an empty point set both
        // return null.
        if (labelConfig.DisplayType == EMapLabelDisplayType.None || mapPoints.Count == 0)
        {
            return null;
        }

        StringBuilder expressionInfo = new StringBuilder();
        expressionInfo.AppendLine("{");
        expressionInfo.AppendLine("\"labelExpressionInfo\": {");
        expressionInfo.AppendLine("\"expression\": \"$feature.Name\"},");
        expressionInfo.AppendLine("\"labelPlacement\": \"esriServerPointLabelPlacementAboveRight\",");
        if (labelConfig.DisplayType == EMapLabelDisplayType.All)
        {
            expressionInfo.AppendLine("\"deconflictionStrategy\": \"none\",");
        }
        else if (labelConfig.DisplayType == EMapLabelDisplayType.DynamicTop)
        {
            expressionInfo.AppendLine("\"deconflictionStrategy\": \"dynamic\",");
        }
        else if (labelConfig.DisplayType == EMapLabelDisplayType.StaticTop)
        {
            expressionInfo.AppendLine("\"deconflictionStrategy\": \"static\",");
            // top is DisplayTop, with null counting as 0, capped at the point count; e.g.
            // DisplayTop 20 with 12 points gives 12.
            var top = mapPoints.Count > (labelConfig.DisplayTop ?? 0) ? (labelConfig.DisplayTop ?? 0) : mapPoints.Count;
            if (top == 0)
            {
                return null;
            }
            // The lowest Total among the top N becomes the threshold; e.g. totals 50, 40, 30, 20
            // with top 3 give 30, and any points tied at 30 are labelled too.
            var labelPoint = mapPoints.OrderByDescending(p => p.Total).Take(top).Last();
            // Invariant formatting keeps a dot as the decimal separator in the where clause,
            // whatever the current culture.
            expressionInfo.AppendLine(System.FormattableString.Invariant($"\"where\": \"[Total] >= {labelPoint.Total}\","));
        }
        expressionInfo.AppendLine("\"symbol\": {");
        expressionInfo.AppendLine("\"color\": [0,0,0,255],");
        if (labelConfig.Font != null)
        {
            expressionInfo.AppendLine("\"font\": {");
            expressionInfo.AppendLine("\"family\": \"" + labelConfig.Font.FontFamily.Name + "\",");
            expressionInfo.AppendLine("\"size\": " + labelConfig.Font.Size.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",");
            // Strikeout takes precedence over underline when both are set.
            var fontDecoration = labelConfig.Font.Strikeout ? "line-through" : labelConfig.Font.Underline ? "underline" : "none";
            var fontStyle = labelConfig.Font.Style.HasFlag(System.Drawing.FontStyle.Italic) ? "italic" : "normal";
            var fontWeight = labelConfig.Font.Style.HasFlag(System.Drawing.FontStyle.Bold) ? "bold" : "normal";
            expressionInfo.AppendLine("\"style\": \"" + fontStyle + "\",");
            expressionInfo.AppendLine("\"decoration\": \"" + fontDecoration + "\",");
            expressionInfo.AppendLine("\"weight\": \"" + fontWeight + "\"");
            expressionInfo.AppendLine("},");
        }
        // The font block ends with a comma, so this type entry follows correctly whether or not a
        // font was written.
        expressionInfo.AppendLine("\"type\": \"esriTS\"}");
        expressionInfo.AppendLine("}");
        return LabelDefinition.FromJson(expressionInfo.ToString());
    }
}
