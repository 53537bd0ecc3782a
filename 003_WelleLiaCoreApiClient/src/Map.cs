/*
 * Sends the two map reads, shared credentials and one map's thumbnail, as GET requests through the
 * WelleLiaCoreAPI client given to the constructor. Each builds a relative route from the version
 * and, for the thumbnail, the int id, then returns SendAsync's task without awaiting it.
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
    /// Map operations, sent through WelleLiaCoreAPI.SendAsync.
    /// </summary>
    public partial class Map : IServiceOperations<WelleLiaCoreAPI>, IMap
    {
        public Map(WelleLiaCoreAPI client)
        {
            // Rejecting null here lets both operations call Client.SendAsync without checking
            // Client first.
            Client = client ?? throw new System.ArgumentNullException(nameof(client));
        }

        public WelleLiaCoreAPI Client { get; private set; }

        public Task<HttpOperationResponse<IList<MapCredentialsViewModel>>> GetAllSharedCredentialsWithHttpMessagesAsync(string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Client.SendAsync<IList<MapCredentialsViewModel>>(HttpMethod.Get, $"api/v{version}/Map/SharedCredentials", null, null, customHeaders, cancellationToken);
        }

        public Task<HttpOperationResponse<byte[]>> GetThumbnailWithHttpMessagesAsync(int id, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // With id 7 and version "1", the route is api/v1/Map/7/Thumbnail, and the body is
            // asked for as a byte array.
            return Client.SendAsync<byte[]>(HttpMethod.Get, $"api/v{version}/Map/{id}/Thumbnail", null, null, customHeaders, cancellationToken);
        }
    }
}
