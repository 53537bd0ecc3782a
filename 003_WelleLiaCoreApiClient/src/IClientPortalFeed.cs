/*
 * Declares the client portal feed operations that ClientPortalFeed implements: a filtered, paged
 * list, a single item by id, a file download and a related-documents query.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// ClientPortalFeed operations.
    /// </summary>
    public interface IClientPortalFeed
    {
        /// <summary>
        /// Paging starts at pageStartIndex and takes count items. createdDate is a string list, so
        /// the date text is passed as the caller writes it. Defaults declared here apply to every
        /// call made through the interface type.
        /// </summary>
        Task<HttpOperationResponse<IList<ClientPortalFeedViewModel>>> GetWithHttpMessagesAsync(string version, int? pageStartIndex = default(int?), int? count = default(int?), IList<string> createdDate = default(IList<string>), bool? producesNotification = default(bool?), bool? hasAudio = default(bool?), bool? showArchived = default(bool?), IList<string> documentLanguages = default(IList<string>), IList<string> documentSeries = default(IList<string>), IList<int?> ids = default(IList<int?>), IList<string> titles = default(IList<string>), IList<string> sortParams = default(IList<string>), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Takes the id before the version and returns one ClientPortalFeedViewModel.
        /// </summary>
        Task<HttpOperationResponse<ClientPortalFeedViewModel>> Get1WithHttpMessagesAsync(int id, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Declared to return the file as a Stream body, but ClientPortalFeed throws
        /// NotSupportedException here.
        /// </summary>
        Task<HttpOperationResponse<System.IO.Stream>> DownloadWithHttpMessagesAsync(int id, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// limit is optional and nullable. ClientPortalFeed throws NotSupportedException for this
        /// member too.
        /// </summary>
        Task<HttpOperationResponse<IList<ClientPortalFeedViewModel>>> RelatedDocumentsWithHttpMessagesAsync(int id, string version, int? limit = default(int?), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
