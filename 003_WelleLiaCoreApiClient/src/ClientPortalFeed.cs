/*
 * Maps ClientPortalFeed operations onto the shared WelleLiaCoreAPI client. The list query packs
 * its filters into a dictionary, the single-item query puts the id into the path, and both return
 * the SendAsync task unchanged. The download and related-documents members exist only to satisfy
 * the interface and throw NotSupportedException when called.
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
    /// ClientPortalFeed operations, sent through WelleLiaCoreAPI.SendAsync.
    /// Members the program does not call throw NotSupportedException.
    /// </summary>
    public partial class ClientPortalFeed : IServiceOperations<WelleLiaCoreAPI>, IClientPortalFeed
    {
        /// <summary>
        /// A null client throws here, so every operation below can use Client without a check.
        /// </summary>
        public ClientPortalFeed(WelleLiaCoreAPI client)
        {
            Client = client ?? throw new System.ArgumentNullException(nameof(client));
        }

        public WelleLiaCoreAPI Client { get; private set; }

        /// <summary>
        /// Every filter goes into the dictionary under its parameter name, even when it is null,
        /// for eleven entries in all. How SendAsync treats null or list values is decided there.
        /// customHeaders and the token pass straight through.
        /// </summary>
        public Task<HttpOperationResponse<IList<ClientPortalFeedViewModel>>> GetWithHttpMessagesAsync(string version, int? pageStartIndex = default(int?), int? count = default(int?), IList<string> createdDate = default(IList<string>), bool? producesNotification = default(bool?), bool? hasAudio = default(bool?), bool? showArchived = default(bool?), IList<string> documentLanguages = default(IList<string>), IList<string> documentSeries = default(IList<string>), IList<int?> ids = default(IList<int?>), IList<string> titles = default(IList<string>), IList<string> sortParams = default(IList<string>), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Client.SendAsync<IList<ClientPortalFeedViewModel>>(HttpMethod.Get, $"api/v{version}/ClientPortalFeed", new Dictionary<string, object>
            {
                { "pageStartIndex", pageStartIndex }, { "count", count }, { "createdDate", createdDate }, { "producesNotification", producesNotification },
                { "hasAudio", hasAudio }, { "showArchived", showArchived }, { "documentLanguages", documentLanguages }, { "documentSeries", documentSeries },
                { "ids", ids }, { "titles", titles }, { "sortParams", sortParams }
            }, null, customHeaders, cancellationToken);
        }

        public Task<HttpOperationResponse<ClientPortalFeedViewModel>> Get1WithHttpMessagesAsync(int id, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // With id 42 and version "2" the path is api/v2/ClientPortalFeed/42, and no named
            // parameters are passed.
            return Client.SendAsync<ClientPortalFeedViewModel>(HttpMethod.Get, $"api/v{version}/ClientPortalFeed/{id}", null, null, customHeaders, cancellationToken);
        }

        public Task<HttpOperationResponse<System.IO.Stream>> DownloadWithHttpMessagesAsync(int id, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The method is not async, so the exception is raised by the call itself rather than
            // stored in a returned task. None of the arguments is read.
            throw new System.NotSupportedException("The program does not call ClientPortalFeed.Download.");
        }

        public Task<HttpOperationResponse<IList<ClientPortalFeedViewModel>>> RelatedDocumentsWithHttpMessagesAsync(int id, string version, int? limit = default(int?), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Throws the same way as Download, at call time, and never reads id, version or limit.
            throw new System.NotSupportedException("The program does not call ClientPortalFeed.RelatedDocuments.");
        }
    }
}
