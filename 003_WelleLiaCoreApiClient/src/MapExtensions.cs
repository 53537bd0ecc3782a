/*
 * Gives IMap callers body-only versions of its calls. Each awaits the matching WithHttpMessages
 * method with no extra headers, takes the Body, and then disposes the HttpOperationResponse
 * through using.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// Extension methods for Map.
    /// </summary>
    public static partial class MapExtensions
    {
        public static async Task<IList<MapCredentialsViewModel>> GetAllSharedCredentialsAsync(this IMap operations, string version, CancellationToken cancellationToken = default(CancellationToken))
        {
            // ConfigureAwait(false) lets the continuation run without returning to the caller's
            // synchronization context.
            using (var _result = await operations.GetAllSharedCredentialsWithHttpMessagesAsync(version, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

        public static async Task<byte[]> GetThumbnailAsync(this IMap operations, int id, string version, CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var _result = await operations.GetThumbnailWithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }
    }
}
