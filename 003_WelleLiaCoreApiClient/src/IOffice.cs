using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// Office operations.
    /// </summary>
    public interface IOffice
    {
        /// <summary>
        /// GET /api/v{version}/Office: the offices.
        /// </summary>
        Task<HttpOperationResponse<IList<OfficeViewModel>>> GetWithHttpMessagesAsync(string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
