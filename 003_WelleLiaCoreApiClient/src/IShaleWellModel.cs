using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// ShaleWellModel operations.
    /// </summary>
    public interface IShaleWellModel
    {
        /// <summary>
        /// POST /api/v{version}/ShaleWellModel/Queue: queues a shale well model job. The response headers StartedJobGUID,
        /// ResultEndpoint and CancelEndpoint lead to it (see CoreApiClientAsyncJobWrapper); any status is returned, not thrown.
        /// </summary>
        Task<HttpOperationResponse<System.IO.Stream>> QueueMethodWithHttpMessagesAsync(string version, ShaleWellInputViewModel value = default(ShaleWellInputViewModel), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
