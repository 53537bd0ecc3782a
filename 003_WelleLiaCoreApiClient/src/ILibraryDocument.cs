/*
 * Declares library document operations: the filtered list; insert, fetch, update and delete by id;
 * notification and alert handling; audio lookup; fact sheets; paged generic rows; prioritized and
 * scored lists; download; email preview; recommendations; and external notification. Several
 * members return a bodyless HttpOperationResponse, so these signatures expose no data from the
 * server for them.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// LibraryDocument operations.
    /// </summary>
    public interface ILibraryDocument
    {
        /// <summary>
        /// Pages by lastDocumentId and count rather than by page number, unlike
        /// GetPagedGenericLibraryDocumentArticles. The other filters are string or nullable-int
        /// lists plus three nullable flags.
        /// </summary>
        Task<HttpOperationResponse<IList<LibraryDocumentViewModel>>> GetWithHttpMessagesAsync(string version, int? lastDocumentId = default(int?), int? count = default(int?), IList<int?> ids = default(IList<int?>), IList<string> titles = default(IList<string>), IList<string> documentSeries = default(IList<string>), IList<string> solutionCategories = default(IList<string>), IList<string> documentTypes = default(IList<string>), IList<string> documentLanguages = default(IList<string>), IList<string> reportDate = default(IList<string>), IList<string> keywords = default(IList<string>), IList<string> fileNames = default(IList<string>), bool? producesNotification = default(bool?), bool? hasAudio = default(bool?), bool? showArchived = default(bool?), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Insert and Update take the same LibraryDocumentInputViewModel, and both return a
        /// LibraryDocumentViewModel.
        /// </summary>
        Task<HttpOperationResponse<LibraryDocumentViewModel>> InsertWithHttpMessagesAsync(string version, LibraryDocumentInputViewModel viewModel = default(LibraryDocumentInputViewModel), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<HttpOperationResponse<LibraryDocumentViewModel>> Get1WithHttpMessagesAsync(int id, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<HttpOperationResponse<LibraryDocumentViewModel>> UpdateWithHttpMessagesAsync(int id, string version, LibraryDocumentInputViewModel viewModel = default(LibraryDocumentInputViewModel), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Delete returns a nullable int body instead of an empty response.
        /// </summary>
        Task<HttpOperationResponse<int?>> DeleteWithHttpMessagesAsync(int id, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Returns a bodyless response, so no document list is deserialized.
        /// </summary>
        Task<HttpOperationResponse> GetAllAlertNotSentDocumentsWithHttpMessagesAsync(string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Both id and documentLanguageId are optional and nullable here. In most other members the
        /// int id is required and comes before version.
        /// </summary>
        Task<HttpOperationResponse<AudioResponseViewModel>> GetAudioByIdWithHttpMessagesAsync(string version, int? id = default(int?), int? documentLanguageId = default(int?), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// id is optional and nullable, and the response carries no body.
        /// </summary>
        Task<HttpOperationResponse> DisableNotificationsForDocumentWithHttpMessagesAsync(string version, int? id = default(int?), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Takes no filters and returns generic rows.
        /// </summary>
        Task<HttpOperationResponse<IList<GenericViewModelInt32>>> GetAllFactSheetsWithHttpMessagesAsync(string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Takes the same filters as Get but pages by page and count and adds sortBy and asc. asc
        /// defaults to true for calls made through this interface.
        /// </summary>
        Task<HttpOperationResponse<IList<GenericViewModelInt32>>> GetPagedGenericLibraryDocumentArticlesWithHttpMessagesAsync(string version, int? page = default(int?), int? count = default(int?), string sortBy = default(string), IList<int?> ids = default(IList<int?>), IList<string> titles = default(IList<string>), IList<string> documentSeries = default(IList<string>), IList<string> solutionCategories = default(IList<string>), IList<string> documentTypes = default(IList<string>), IList<string> documentLanguages = default(IList<string>), IList<string> reportDate = default(IList<string>), IList<string> keywords = default(IList<string>), IList<string> fileNames = default(IList<string>), bool? producesNotification = default(bool?), bool? hasAudio = default(bool?), bool? showArchived = default(bool?), bool? asc = true, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Takes no parameters besides the version and returns a list of nullable ints.
        /// </summary>
        Task<HttpOperationResponse<IList<int?>>> GetPrioritizedDocumentsWithHttpMessagesAsync(string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Returns no typed body, even though it takes page and count.
        /// </summary>
        Task<HttpOperationResponse> GetAllWithHttpMessagesAsync(string version, int? page = default(int?), int? count = default(int?), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Pages by lastDocumentId and count, like Get. permissionFilterType is a nullable int
        /// whose values this interface does not define, and no typed body is returned.
        /// </summary>
        Task<HttpOperationResponse> GetScoredDocumentsWithHttpMessagesAsync(string version, int? lastDocumentId = default(int?), int? count = default(int?), int? permissionFilterType = default(int?), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Returns the document as a Stream body.
        /// </summary>
        Task<HttpOperationResponse<Stream>> DownloadWithHttpMessagesAsync(int id, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Takes a required id and returns a response with no body.
        /// </summary>
        Task<HttpOperationResponse> PreviewEmailWithHttpMessagesAsync(int id, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Returns a list of nullable ints. limit is optional.
        /// </summary>
        Task<HttpOperationResponse<IList<int?>>> RecommendWithHttpMessagesAsync(int id, string version, int? limit = default(int?), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Returns a nullable int body.
        /// </summary>
        Task<HttpOperationResponse<int?>> SendExternalNotificationWithHttpMessagesAsync(int id, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
