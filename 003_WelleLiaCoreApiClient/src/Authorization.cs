/*
 * Sends the Authorization product query through the shared WelleLiaCoreAPI client. The class holds
 * only that client and builds each request path from the version string the caller gives.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// Authorization operations, sent through WelleLiaCoreAPI.SendAsync.
    /// </summary>
    public partial class Authorization : IServiceOperations<WelleLiaCoreAPI>, IAuthorization
    {
        /// <summary>
        /// A null client throws ArgumentNullException here, so Client is never null afterwards. The
        /// private setter keeps it from being replaced from outside the class.
        /// </summary>
        public Authorization(WelleLiaCoreAPI client)
        {
            Client = client ?? throw new System.ArgumentNullException(nameof(client));
        }

        public WelleLiaCoreAPI Client { get; private set; }

        public Task<HttpOperationResponse<IList<GenericViewModelInt32>>> GetProductsWithHttpMessagesAsync(string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // With version "1" the path is api/v1/Authorization/Products, and no named parameters
            // are passed. A null version interpolates as empty and gives
            // api/v/Authorization/Products.
            return Client.SendAsync<IList<GenericViewModelInt32>>(HttpMethod.Get, $"api/v{version}/Authorization/Products", null, null, customHeaders, cancellationToken);
        }
    }
}
