/*
 * Builds an absolute URL from a root address and a set of query parameters.
 */
using System.Collections.Specialized;
using System.Linq;
using System.Web;

namespace Jallalin.ZalnoZa.Library
{
    public class UrlHelper
    {
        public static string BuildUrl(string root, NameValueCollection query)
        {
            // Replaces any query already in root. Keys and values are URL-encoded and joined as
            // key=value pairs with "&".
            return new System.UriBuilder(root) { Query = string.Join("&", query.AllKeys.Select(x => HttpUtility.UrlEncode(x) + "=" + HttpUtility.UrlEncode(query[x]))) }.Uri.ToString();
        }
    }
}
