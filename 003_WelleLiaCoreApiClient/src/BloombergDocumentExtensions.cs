using Microsoft.Rest;
using WelleLia.CoreApiClient.Models;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// Extension methods for BloombergDocument.
    /// </summary>
    public static class BloombergDocumentExtensions
    {
        /// <summary>
        /// Get all document class mappings available in the supplied range
        /// </summary>
        /// <remarks>
        /// Get all document class mappings available in the supplied range
        /// </remarks>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='version'>
        /// default = 1.0
        /// </param>
        /// <param name='page'>
        /// default = 1
        /// </param>
        /// <param name='count'>
        /// default = 10
        /// </param>
        /// <param name='sortBy'>
        /// default = Id
        /// </param>
        /// <param name='asc'>
        /// default = false
        /// </param>
        /// <param name='id'>
        /// Ids of the document class mappings to look up
        /// </param>
        /// <param name='bloombergClassId'>
        /// Ids of the document class mappings to look up
        /// </param>
        /// <param name='clientPortalArticleId'>
        /// Ids of the document class mappings to look up
        /// </param>
        /// <param name='libraryDocumentId'>
        /// Ids of the document class mappings to look up
        /// </param>
        public static IList<DocumentBloombergClassMappingViewModel> GetDocumentClassMappings(this IBloombergDocument operations, string version, int? page = default(int?), int? count = default(int?), string sortBy = default(string), bool? asc = default(bool?), IList<string> id = default(IList<string>), IList<int?> bloombergClassId = default(IList<int?>), IList<int?> clientPortalArticleId = default(IList<int?>), IList<int?> libraryDocumentId = default(IList<int?>))
        {
            // Blocks the calling thread until the async call finishes. It leans on
            // ConfigureAwait(false) inside the async overload, so the continuation does not need
            // the caller's synchronization context; without it, calling this from a UI or classic
            // ASP.NET thread could deadlock. GetAwaiter().GetResult() rethrows the original
            // exception rather than wrapping it in an AggregateException.
            return operations.GetDocumentClassMappingsAsync(version, page, count, sortBy, asc, id, bloombergClassId, clientPortalArticleId, libraryDocumentId).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Get all document class mappings available in the supplied range
        /// </summary>
        /// <remarks>
        /// Get all document class mappings available in the supplied range
        /// </remarks>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='version'>
        /// default = 1.0
        /// </param>
        /// <param name='page'>
        /// default = 1
        /// </param>
        /// <param name='count'>
        /// default = 10
        /// </param>
        /// <param name='sortBy'>
        /// default = Id
        /// </param>
        /// <param name='asc'>
        /// default = false
        /// </param>
        /// <param name='id'>
        /// Ids of the document class mappings to look up
        /// </param>
        /// <param name='bloombergClassId'>
        /// Ids of the document class mappings to look up
        /// </param>
        /// <param name='clientPortalArticleId'>
        /// Ids of the document class mappings to look up
        /// </param>
        /// <param name='libraryDocumentId'>
        /// Ids of the document class mappings to look up
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<IList<DocumentBloombergClassMappingViewModel>> GetDocumentClassMappingsAsync(this IBloombergDocument operations, string version, int? page = default(int?), int? count = default(int?), string sortBy = default(string), bool? asc = default(bool?), IList<string> id = default(IList<string>), IList<int?> bloombergClassId = default(IList<int?>), IList<int?> clientPortalArticleId = default(IList<int?>), IList<int?> libraryDocumentId = default(IList<int?>), CancellationToken cancellationToken = default(CancellationToken))
        {
            // The raw HTTP response is disposed when this block exits, so only the deserialized
            // body outlives the call. Null is passed for custom headers, so no extra headers are
            // sent. Omitted filter lists and paging values stay null and are handed on unchanged;
            // leaving them null is how callers ask for the service defaults stated in the
            // parameter docs.
            using (var _result = await operations.GetDocumentClassMappingsWithHttpMessagesAsync(version, page, count, sortBy, asc, id, bloombergClassId, clientPortalArticleId, libraryDocumentId, null, cancellationToken).ConfigureAwait(false))
            {
                // Body is returned as the client deserialized it, so callers should be ready for
                // an empty list and should not assume it is never null.
                return _result.Body;
            }
        }

        /// <summary>
        /// Save document class mappings provided in request body to the DB
        /// </summary>
        /// <remarks>
        /// Save document class mappings provided in request body to the DB
        /// </remarks>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='version'>
        /// default = 1.0
        /// </param>
        /// <param name='model'>
        /// </param>
        public static DocumentBloombergClassesViewModel SaveDocumentBloombergClassMappings(this IBloombergDocument operations, string version, DocumentBloombergClassesInputViewModel model = default(DocumentBloombergClassesInputViewModel))
        {
            // Same blocking pattern as the other synchronous wrappers. It is safe from deadlock
            // only because the awaited call below uses ConfigureAwait(false). A null model is
            // passed through as-is; it is not checked here.
            return operations.SaveDocumentBloombergClassMappingsAsync(version, model).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Save document class mappings provided in request body to the DB
        /// </summary>
        /// <remarks>
        /// Save document class mappings provided in request body to the DB
        /// </remarks>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='version'>
        /// default = 1.0
        /// </param>
        /// <param name='model'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<DocumentBloombergClassesViewModel> SaveDocumentBloombergClassMappingsAsync(this IBloombergDocument operations, string version, DocumentBloombergClassesInputViewModel model = default(DocumentBloombergClassesInputViewModel), CancellationToken cancellationToken = default(CancellationToken))
        {
            // The response wrapper is disposed here and only the saved result body is handed back.
            // Cancelling the token abandons the wait on the client side, but it cannot show
            // whether the server had already stored the mappings.
            using (var _result = await operations.SaveDocumentBloombergClassMappingsWithHttpMessagesAsync(version, model, null, cancellationToken).ConfigureAwait(false))
            {
                // Returns the server's view of the saved mappings, which may differ from the input
                // model.
                return _result.Body;
            }
        }

        /// <summary>
        /// Get available bloomberg class names and ids
        /// </summary>
        /// <remarks>
        /// Get available bloomberg class names and ids
        /// </remarks>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='version'>
        /// default = 1.0
        /// </param>
        public static IList<GenericViewModelInt32> GetAllBloombergClasses(this IBloombergDocument operations, string version)
        {
            // Blocking wrapper with no cancellation token, so the caller can only wait for
            // completion or failure.
            return operations.GetAllBloombergClassesAsync(version).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Get available bloomberg class names and ids
        /// </summary>
        /// <remarks>
        /// Get available bloomberg class names and ids
        /// </remarks>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='version'>
        /// default = 1.0
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<IList<GenericViewModelInt32>> GetAllBloombergClassesAsync(this IBloombergDocument operations, string version, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Disposes the HTTP response once the class list has been read into Body; no custom
            // headers are sent.
            using (var _result = await operations.GetAllBloombergClassesWithHttpMessagesAsync(version, null, cancellationToken).ConfigureAwait(false))
            {
                // The list is returned as deserialized and is not copied or filtered here.
                return _result.Body;
            }
        }

        /// <summary>
        /// Get mapped bloomberg classes for the given document ids
        /// </summary>
        /// <remarks>
        /// Get mapped bloomberg classes for the given document ids
        /// </remarks>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='version'>
        /// default = 1.0
        /// </param>
        /// <param name='documentIds'>
        /// Ids of the documents for which to fetch categories
        /// </param>
        public static IList<DocumentBloombergClassesViewModel> GetDocumentClasses(this IBloombergDocument operations, string version, IList<int?> documentIds = default(IList<int?>))
        {
            // Blocking wrapper; a null documentIds is passed straight on rather than being
            // replaced with an empty list.
            return operations.GetDocumentClassesAsync(version, documentIds).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Get mapped bloomberg classes for the given document ids
        /// </summary>
        /// <remarks>
        /// Get mapped bloomberg classes for the given document ids
        /// </remarks>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='version'>
        /// default = 1.0
        /// </param>
        /// <param name='documentIds'>
        /// Ids of the documents for which to fetch categories
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<IList<DocumentBloombergClassesViewModel>> GetDocumentClassesAsync(this IBloombergDocument operations, string version, IList<int?> documentIds = default(IList<int?>), CancellationToken cancellationToken = default(CancellationToken))
        {
            // Whatever documentIds holds, including null or duplicate ids, is forwarded to the
            // service unchanged, and the response is disposed after its body is taken.
            using (var _result = await operations.GetDocumentClassesWithHttpMessagesAsync(version, documentIds, null, cancellationToken).ConfigureAwait(false))
            {
                // Returns one entry per document in whatever form the service sends back; its
                // order is not guaranteed to match documentIds.
                return _result.Body;
            }
        }
    }
}
