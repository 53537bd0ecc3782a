/*
 * Lets callers read a queued job's CoreAPIQueue state directly: StatusAsync sends no extra
 * headers, returns the Body and disposes the response.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// Extension methods for Queue.
    /// </summary>
    public static partial class QueueExtensions
    {
        public static async Task<CoreAPIQueue> StatusAsync(this IQueue operations, System.Guid id, string version, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Each StatusAsync call makes one full request; nothing here caches a result or waits
            // between calls.
            using (var _result = await operations.StatusWithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }
    }
}
