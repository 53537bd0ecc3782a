/*
 * Gives IGlossary callers only the glossary page body, awaiting the HTTP-level call and then
 * disposing its response.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// Extension methods for Glossary.
    /// </summary>
    public static partial class GlossaryExtensions
    {
        public static async Task<GlossaryPageViewModel> GetDataAsync(this IGlossary operations, string version, int id, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The response is disposed once Body is taken, so callers never see the status or
            // headers.
            using (var _result = await operations.GetDataWithHttpMessagesAsync(version, id, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }
    }
}
