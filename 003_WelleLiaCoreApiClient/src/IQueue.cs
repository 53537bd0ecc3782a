using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// Queue operations.
    /// </summary>
    public interface IQueue
    {
        /// <summary>
        /// GET /api/v{version}/Queue/{id}/Status: the state of a queued job (progress 0-100, -1 when it failed).
        /// </summary>
        Task<HttpOperationResponse<CoreAPIQueue>> StatusWithHttpMessagesAsync(System.Guid id, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
