/*
 * Wraps IAuthorization calls so callers get only the deserialized body, either awaited or by
 * blocking the calling thread.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// Extension methods for Authorization.
    /// </summary>
    public static partial class AuthorizationExtensions
    {
        public static IList<GenericViewModelInt32> GetProducts(this IAuthorization operations, string version)
        {
            // Blocks until the request finishes. GetAwaiter().GetResult() rethrows the original
            // exception rather than an AggregateException.
            return operations.GetProductsAsync(version).GetAwaiter().GetResult();
        }

        public static async Task<IList<GenericViewModelInt32>> GetProductsAsync(this IAuthorization operations, string version, CancellationToken cancellationToken = default(CancellationToken))
        {
            // ConfigureAwait(false) keeps this continuation off any captured synchronization
            // context, which matters when GetProducts blocks a thread that owns one. The response
            // is disposed on leaving the block, so only Body outlives it and the status code and
            // headers are dropped.
            using (var _result = await operations.GetProductsWithHttpMessagesAsync(version, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }
    }
}
