/*
 * Fetches one glossary page by id through the shared WelleLiaCoreAPI client, which is fixed at
 * construction and checked for null there.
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
    /// Glossary operations, sent through WelleLiaCoreAPI.SendAsync.
    /// </summary>
    public partial class Glossary : IServiceOperations<WelleLiaCoreAPI>, IGlossary
    {
        public Glossary(WelleLiaCoreAPI client)
        {
            // A null client throws ArgumentNullException, so GetDataWithHttpMessagesAsync can use
            // Client unchecked.
            Client = client ?? throw new System.ArgumentNullException(nameof(client));
        }

        public WelleLiaCoreAPI Client { get; private set; }

        public Task<HttpOperationResponse<GlossaryPageViewModel>> GetDataWithHttpMessagesAsync(string version, int id, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The id goes into the path after the version: version "1" and id 7 give
            // api/v1/Glossary/7. Unlike ClientPortalFeed.Get1, version comes before id in the
            // parameter list.
            return Client.SendAsync<GlossaryPageViewModel>(HttpMethod.Get, $"api/v{version}/Glossary/{id}", null, null, customHeaders, cancellationToken);
        }
    }
}
