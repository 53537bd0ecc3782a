using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// Map operations.
    /// </summary>
    public interface IMap
    {
        /// <summary>
        /// GET /api/v{version}/Map/SharedCredentials: the map services credentials shared with the user.
        /// </summary>
        Task<HttpOperationResponse<IList<MapCredentialsViewModel>>> GetAllSharedCredentialsWithHttpMessagesAsync(string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// GET /api/v{version}/Map/{id}/Thumbnail: the thumbnail image of a map.
        /// </summary>
        Task<HttpOperationResponse<byte[]>> GetThumbnailWithHttpMessagesAsync(int id, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
