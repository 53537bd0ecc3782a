/*
 * Starts a shale well model job: the input is checked on the client and then posted through
 * WelleLiaCoreAPI.SendAsync, with the body typed as a Stream.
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
    /// ShaleWellModel operations, sent through WelleLiaCoreAPI.SendAsync.
    /// The start answer is returned whatever its status, for
    /// CoreApiClientAsyncJobWrapper to judge.
    /// </summary>
    public partial class ShaleWellModel : IServiceOperations<WelleLiaCoreAPI>, IShaleWellModel
    {
        public ShaleWellModel(WelleLiaCoreAPI client)
        {
            Client = client ?? throw new System.ArgumentNullException(nameof(client));
        }

        public WelleLiaCoreAPI Client { get; private set; }

        public Task<HttpOperationResponse<System.IO.Stream>> QueueMethodWithHttpMessagesAsync(string version, ShaleWellInputViewModel value = default(ShaleWellInputViewModel), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Validate runs before the request is built, so anything it throws stops the call with
            // nothing sent; a null value skips the check and is passed on as the body.
            value?.Validate();
            // The returned response, including its Stream, passes to the caller, which reads the
            // job headers from it and owns its disposal.
            return Client.SendAsync<System.IO.Stream>(HttpMethod.Post, $"api/v{version}/ShaleWellModel/Queue", null, value, customHeaders, cancellationToken, throwOnError: false);
        }
    }
}
