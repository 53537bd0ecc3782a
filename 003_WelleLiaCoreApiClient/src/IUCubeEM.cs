using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// UCubeEM operations.
    /// </summary>
    public interface IUCubeEM
    {
        /// <summary>
        /// POST /api/v{version}/UCubeEM/Queue: queues a valuation (economic model) job, answered as ShaleWellModel.QueueMethod is.
        /// </summary>
        Task<HttpOperationResponse<System.IO.Stream>> QueueMethodWithHttpMessagesAsync(string version, UCubeEMInputViewModel value = default(UCubeEMInputViewModel), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
