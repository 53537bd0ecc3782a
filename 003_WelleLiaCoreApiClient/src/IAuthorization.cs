using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// Authorization operations.
    /// </summary>
    public interface IAuthorization
    {
        /// <summary>
        /// GET /api/v{version}/Authorization/Products: the products the signed-in user holds a licence for.
        /// </summary>
        Task<HttpOperationResponse<IList<GenericViewModelInt32>>> GetProductsWithHttpMessagesAsync(string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
