/*
 * Declares the operations that read and save mappings between documents and Bloomberg classes,
 * plus a list of all Bloomberg classes.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// BloombergDocument operations.
    /// </summary>
    public interface IBloombergDocument
    {
        /// <summary>
        /// Paged, sorted query of mappings. Each filter is a list: the mapping id filter holds
        /// strings, while the class, article and library document filters hold nullable ints.
        /// </summary>
        Task<HttpOperationResponse<IList<DocumentBloombergClassMappingViewModel>>> GetDocumentClassMappingsWithHttpMessagesAsync(string version, int? page = default(int?), int? count = default(int?), string sortBy = default(string), bool? asc = default(bool?), IList<string> id = default(IList<string>), IList<int?> bloombergClassId = default(IList<int?>), IList<int?> clientPortalArticleId = default(IList<int?>), IList<int?> libraryDocumentId = default(IList<int?>), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Saves the mappings in model and returns a single DocumentBloombergClassesViewModel. The
        /// signature allows a null model.
        /// </summary>
        Task<HttpOperationResponse<DocumentBloombergClassesViewModel>> SaveDocumentBloombergClassMappingsWithHttpMessagesAsync(string version, DocumentBloombergClassesInputViewModel model = default(DocumentBloombergClassesInputViewModel), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<HttpOperationResponse<IList<GenericViewModelInt32>>> GetAllBloombergClassesWithHttpMessagesAsync(string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Takes several document ids in one call and returns a list of
        /// DocumentBloombergClassesViewModel.
        /// </summary>
        Task<HttpOperationResponse<IList<DocumentBloombergClassesViewModel>>> GetDocumentClassesWithHttpMessagesAsync(string version, IList<int?> documentIds = default(IList<int?>), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
