/*
 * Sends the job status request through the WelleLiaCoreAPI client given to the constructor, typing
 * the answer as CoreAPIQueue and returning SendAsync's task without awaiting it.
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
    /// Queue operations, sent through WelleLiaCoreAPI.SendAsync.
    /// </summary>
    public partial class Queue : IServiceOperations<WelleLiaCoreAPI>, IQueue
    {
        public Queue(WelleLiaCoreAPI client)
        {
            Client = client ?? throw new System.ArgumentNullException(nameof(client));
        }

        public WelleLiaCoreAPI Client { get; private set; }

        public Task<HttpOperationResponse<CoreAPIQueue>> StatusWithHttpMessagesAsync(System.Guid id, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Interpolation writes the Guid in its default hyphenated form. throwOnError is left
            // at SendAsync's default, unlike the ShaleWellModel and UCubeEM queue calls, which
            // pass false.
            return Client.SendAsync<CoreAPIQueue>(HttpMethod.Get, $"api/v{version}/Queue/{id}/Status", null, null, customHeaders, cancellationToken);
        }
    }
}
