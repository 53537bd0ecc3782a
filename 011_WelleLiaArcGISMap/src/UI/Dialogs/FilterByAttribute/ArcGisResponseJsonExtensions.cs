/*
 * Collects the values of every property with a given name anywhere inside a JSON tree, such as
 * fields in an ArcGIS response. The public method creates the result list and passes it to a
 * private recursive walk, which appends matches in document order.
 */
using System.Collections.Generic;

using Newtonsoft.Json.Linq;

namespace WelleLia.ArcGISMap.UI.Dialogs.FilterByAttribute;

public static class ArcGisResponseJsonExtensions
{
    public static List<JToken> FindTokens(this JToken containerToken, string name)
    {
        List<JToken> matches = new List<JToken>();
        FindTokens(containerToken, name, matches);
        return matches;
    }

    /// <summary>
    /// The walk is depth-first, so a matching property's value is added before any matches nested
    /// inside it; scalar tokens add nothing.
    /// </summary>
    private static void FindTokens(JToken containerToken, string name, List<JToken> matches)
    {
        if (containerToken.Type == JTokenType.Object)
        {
            foreach (JProperty child in containerToken.Children<JProperty>())
            {
                if (child.Name == name)
                {
                    matches.Add(child.Value);
                }

                FindTokens(child.Value, name, matches);
            }
            return;
        }

        if (containerToken.Type == JTokenType.Array)
        {
            foreach (JToken child in containerToken.Children())
            {
                FindTokens(child, name, matches);
            }
        }
    }
}
