/*
 * Gives IOffice callers the office list alone. GetAsync awaits the response, returns its Body and
 * disposes the response, and Get blocks on GetAsync.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// Extension methods for Office.
    /// </summary>
    public static partial class OfficeExtensions
    {
        public static IList<OfficeViewModel> Get(this IOffice operations, string version)
        {
            // GetAwaiter().GetResult() rethrows the original exception rather than an
            // AggregateException; no token is passed, so this blocking call cannot be cancelled.
            return operations.GetAsync(version).GetAwaiter().GetResult();
        }

        public static async Task<IList<OfficeViewModel>> GetAsync(this IOffice operations, string version, CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var _result = await operations.GetWithHttpMessagesAsync(version, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }
    }
}
