using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// Glossary operations.
    /// </summary>
    public interface IGlossary
    {
        /// <summary>
        /// GET /api/v{version}/Glossary/{id}: the glossary page of cube id, split and value items keyed by field id.
        /// </summary>
        Task<HttpOperationResponse<GlossaryPageViewModel>> GetDataWithHttpMessagesAsync(string version, int id, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
