using Microsoft.Rest;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System;
using WelleLia.CoreApiClient;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// Extension methods for LibraryDocument.
    /// </summary>
    public static class LibraryDocumentExtensions
    {
            /// <summary>
            /// The Get operation retrieves documents from the Library.  Sort, filter, paging, and search (keywords) parameters are used to control what documents are returned.
            /// </summary>
            /// <remarks>
            /// keywords[] is an array of strings. This is used as an OR statement. For example, consecutive keywords are separated with a </br>
            /// comma or blank (keywords=egypt,camaster,deepwater,moscowrussia1). The title[] and fileName[] parameters are also arrays of </br>
            /// strings.  This is used as an OR statement. For example, consecutive titles are separated with a comma or blank
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='lastDocumentId'>
            /// </param>
            /// <param name='count'>
            /// </param>
            /// <param name='ids'>
            /// </param>
            /// <param name='titles'>
            /// </param>
            /// <param name='documentSeries'>
            /// </param>
            /// <param name='solutionCategories'>
            /// </param>
            /// <param name='documentTypes'>
            /// </param>
            /// <param name='documentLanguages'>
            /// </param>
            /// <param name='reportDate'>
            /// </param>
            /// <param name='keywords'>
            /// </param>
            /// <param name='fileNames'>
            /// </param>
            /// <param name='producesNotification'>
            /// </param>
            /// <param name='hasAudio'>
            /// </param>
            /// <param name='showArchived'>
            /// </param>
        public static IList<LibraryDocumentViewModel> Get(this ILibraryDocument operations, string version, int? lastDocumentId = default(int?), int? count = default(int?), IList<int?> ids = default(IList<int?>), IList<string> titles = default(IList<string>), IList<string> documentSeries = default(IList<string>), IList<string> solutionCategories = default(IList<string>), IList<string> documentTypes = default(IList<string>), IList<string> documentLanguages = default(IList<string>), IList<string> reportDate = default(IList<string>), IList<string> keywords = default(IList<string>), IList<string> fileNames = default(IList<string>), bool? producesNotification = default(bool?), bool? hasAudio = default(bool?), bool? showArchived = default(bool?))
            {
                // This synchronous wrapper blocks the calling thread until the request finishes.
                // Because GetAwaiter().GetResult() is used instead of Result or Wait(), a failure
                // surfaces as the original HttpOperationException or SerializationException, not
                // as an AggregateException. Every awaited call in this class uses
                // ConfigureAwait(false), so blocking here does not wait on a captured
                // synchronization context.
                return operations.GetAsync(version, lastDocumentId, count, ids, titles, documentSeries, solutionCategories, documentTypes, documentLanguages, reportDate, keywords, fileNames, producesNotification, hasAudio, showArchived).GetAwaiter().GetResult();
            }

            /// <summary>
            /// The Get operation retrieves documents from the Library.  Sort, filter, paging, and search (keywords) parameters are used to control what documents are returned.
            ///
            /// keywords[] is an array of strings. This is used as an OR statement. For example, consecutive keywords are separated with a </br>
            /// comma or blank (keywords=egypt,camaster,deepwater,moscowrussia1). The title[] and fileName[] parameters are also arrays of </br>
            /// strings.  This is used as an OR statement. For example, consecutive titles are separated with a comma or blank
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='lastDocumentId'>
            /// </param>
            /// <param name='count'>
            /// </param>
            /// <param name='ids'>
            /// </param>
            /// <param name='titles'>
            /// </param>
            /// <param name='documentSeries'>
            /// </param>
            /// <param name='solutionCategories'>
            /// </param>
            /// <param name='documentTypes'>
            /// </param>
            /// <param name='documentLanguages'>
            /// </param>
            /// <param name='reportDate'>
            /// </param>
            /// <param name='keywords'>
            /// </param>
            /// <param name='fileNames'>
            /// </param>
            /// <param name='producesNotification'>
            /// </param>
            /// <param name='hasAudio'>
            /// </param>
            /// <param name='showArchived'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            /// <exception cref="Microsoft.Rest.HttpOperationException">
            /// Thrown when the operation returned an invalid status code
            /// </exception>
            /// <exception cref="Microsoft.Rest.SerializationException">
            /// Thrown when unable to deserialize the response
            /// </exception>
            /// <return>
            /// A response object containing the response body and response headers.
            /// </return>
            public static async System.Threading.Tasks.Task<IList<LibraryDocumentViewModel>> GetAsync(this ILibraryDocument operations, string version, int? lastDocumentId = default(int?), int? count = default(int?), IList<int?> ids = default(IList<int?>), IList<string> titles = default(IList<string>), IList<string> documentSeries = default(IList<string>), IList<string> solutionCategories = default(IList<string>), IList<string> documentTypes = default(IList<string>), IList<string> documentLanguages = default(IList<string>), IList<string> reportDate = default(IList<string>), IList<string> keywords = default(IList<string>), IList<string> fileNames = default(IList<string>), bool? producesNotification = default(bool?), bool? hasAudio = default(bool?), bool? showArchived = default(bool?), CancellationToken cancellationToken = default(CancellationToken))
            {
                // The null argument sends no custom request headers. ConfigureAwait(false) keeps
                // the continuation off the caller's synchronization context, which lets the
                // blocking Get wrapper above complete without deadlocking. All filter lists and
                // flags are passed through as given: a null list or a null flag is handed on
                // unchanged to the operations implementation.
                using (var _result = await operations.GetWithHttpMessagesAsync(version, lastDocumentId, count, ids, titles, documentSeries, solutionCategories, documentTypes, documentLanguages, reportDate, keywords, fileNames, producesNotification, hasAudio, showArchived, null, cancellationToken).ConfigureAwait(false))
                {
                    // The body has already been deserialized by the time it is returned, so
                    // disposing the response when the using block exits does not affect the
                    // returned list. Only the body is returned, and the response headers are lost.
                    // Callers that need headers or the status code must call
                    // GetWithHttpMessagesAsync directly and dispose its result.
                    return _result.Body;
                }
            }

            /// <summary>
            /// The Insert operation is used to add new documents to the Library
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='viewModel'>
            /// Documents to be inserted
            /// </param>
            /// <exception cref="Microsoft.Rest.HttpOperationException">
            /// Thrown when the operation returned an invalid status code
            /// </exception>
            /// <exception cref="Microsoft.Rest.SerializationException">
            /// Thrown when unable to deserialize the response
            /// </exception>
            /// <return>
            /// A response object containing the response body and response headers.
            /// </return>
        public static LibraryDocumentViewModel Insert(this ILibraryDocument operations, string version, LibraryDocumentInputViewModel viewModel = default(LibraryDocumentInputViewModel))
            {
                // This call blocks until the insert completes. The viewModel argument defaults to
                // null and is passed on as is, so the wrapper adds no check for a missing
                // document.
                return operations.InsertAsync(version, viewModel).GetAwaiter().GetResult();
            }

            /// <summary>
            /// The Insert operation is used to add new documents to the Library
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='viewModel'>
            /// Documents to be inserted
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            /// <exception cref="Microsoft.Rest.HttpOperationException">
            /// Thrown when the operation returned an invalid status code
            /// </exception>
            /// <exception cref="Microsoft.Rest.SerializationException">
            /// Thrown when unable to deserialize the response
            /// </exception>
            /// <return>
            /// A response object containing the response body and response headers.
            /// </return>
            public static async System.Threading.Tasks.Task<LibraryDocumentViewModel> InsertAsync(this ILibraryDocument operations, string version, LibraryDocumentInputViewModel viewModel = default(LibraryDocumentInputViewModel), CancellationToken cancellationToken = default(CancellationToken))
            {
                // No custom headers are sent. The response is disposed when the using block exits,
                // and the deserialized body survives that disposal.
                using (var _result = await operations.InsertWithHttpMessagesAsync(version, viewModel, null, cancellationToken).ConfigureAwait(false))
                {
                    // The document returned is the service's response body, not the viewModel that
                    // was sent. It should be read for any values the server fills in.
                    return _result.Body;
                }
            }

            /// <summary>
            /// The Get operation is used to get a specific document based on ID.
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <exception cref="Microsoft.Rest.HttpOperationException">
            /// Thrown when the operation returned an invalid status code
            /// </exception>
            /// <exception cref="Microsoft.Rest.SerializationException">
            /// Thrown when unable to deserialize the response
            /// </exception>
            /// <return>
            /// A response object containing the response body and response headers.
            /// </return>
        public static LibraryDocumentViewModel Get1(this ILibraryDocument operations, int id, string version)
            {
                // This is the single-document lookup. It uses an int id that cannot be null,
                // unlike Get, which takes optional filters and returns a list.
                return operations.Get1Async(id, version).GetAwaiter().GetResult();
            }

            /// <summary>
            /// The Get operation is used to get a specific document based on ID.
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            /// <exception cref="Microsoft.Rest.HttpOperationException">
            /// Thrown when the operation returned an invalid status code
            /// </exception>
            /// <exception cref="Microsoft.Rest.SerializationException">
            /// Thrown when unable to deserialize the response
            /// </exception>
            /// <return>
            /// A response object containing the response body and response headers.
            /// </return>
            public static async System.Threading.Tasks.Task<LibraryDocumentViewModel> Get1Async(this ILibraryDocument operations, int id, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                // The id argument comes before version here, which is the reverse of the order in
                // GetAudioByIdAsync and DisableNotificationsForDocumentAsync. Swapping these
                // arguments by position would not compile, because version is a string and id is
                // an int. Named arguments make the order clear when reading the code.
                using (var _result = await operations.Get1WithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false))
                {
                    // Disposing the response does not invalidate the body being returned.
                    return _result.Body;
                }
            }

            /// <summary>
            /// The Update operation is used to update one or more documents.
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='viewModel'>
            /// Document to be updated
            /// </param>
            /// <exception cref="Microsoft.Rest.HttpOperationException">
            /// Thrown when the operation returned an invalid status code
            /// </exception>
            /// <exception cref="Microsoft.Rest.SerializationException">
            /// Thrown when unable to deserialize the response
            /// </exception>
            /// <return>
            /// A response object containing the response body and response headers.
            /// </return>
        public static LibraryDocumentViewModel Update(this ILibraryDocument operations, int id, string version, LibraryDocumentInputViewModel viewModel = default(LibraryDocumentInputViewModel))
            {
                // This call blocks until the update completes. The viewModel argument defaults to
                // null and is passed through without a local check.
                return operations.UpdateAsync(id, version, viewModel).GetAwaiter().GetResult();
            }

            /// <summary>
            /// The Update operation is used to update one or more documents.
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='viewModel'>
            /// Document to be updated
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            /// <exception cref="Microsoft.Rest.HttpOperationException">
            /// Thrown when the operation returned an invalid status code
            /// </exception>
            /// <exception cref="Microsoft.Rest.SerializationException">
            /// Thrown when unable to deserialize the response
            /// </exception>
            /// <return>
            /// A response object containing the response body and response headers.
            /// </return>
            public static async System.Threading.Tasks.Task<LibraryDocumentViewModel> UpdateAsync(this ILibraryDocument operations, int id, string version, LibraryDocumentInputViewModel viewModel = default(LibraryDocumentInputViewModel), CancellationToken cancellationToken = default(CancellationToken))
            {
                // Both id and viewModel are passed on together. The wrapper does not check whether
                // the id matches anything inside viewModel.
                using (var _result = await operations.UpdateWithHttpMessagesAsync(id, version, viewModel, null, cancellationToken).ConfigureAwait(false))
                {
                    // The returned document is the service's body from after the update, not the
                    // input model.
                    return _result.Body;
                }
            }

            /// <summary>
            /// The Delete operation is used to delete a document from the Library. WARNING: This operation removes the entire document entry for
            /// the Library. Deleting a document will remove it from all users' document inbox.
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <exception cref="Microsoft.Rest.HttpOperationException">
            /// Thrown when the operation returned an invalid status code
            /// </exception>
            /// <exception cref="Microsoft.Rest.SerializationException">
            /// Thrown when unable to deserialize the response
            /// </exception>
            /// <return>
            /// A response object containing the response body and response headers.
            /// </return>
        public static int? Delete(this ILibraryDocument operations, int id, string version)
            {
                // This call blocks on a delete that, according to the summary, removes the
                // document from every user's inbox. Cancelling the token or ending the blocking
                // call does not roll back a delete the server has already carried out.
                return operations.DeleteAsync(id, version).GetAwaiter().GetResult();
            }

            /// <summary>
            /// The Delete operation is used to delete a document from the Library. WARNING: This operation removes the entire document entry for
            /// the Library. Deleting a document will remove it from all users' document inbox.
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            /// <exception cref="Microsoft.Rest.HttpOperationException">
            /// Thrown when the operation returned an invalid status code
            /// </exception>
            /// <exception cref="Microsoft.Rest.SerializationException">
            /// Thrown when unable to deserialize the response
            /// </exception>
            /// <return>
            /// A response object containing the response body and response headers.
            /// </return>
            public static async System.Threading.Tasks.Task<int?> DeleteAsync(this ILibraryDocument operations, int id, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                // A cancellationToken stops only the client from waiting on the response. A
                // request that has already been sent may still complete on the server.
                using (var _result = await operations.DeleteWithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false))
                {
                    // The int? body is returned without interpretation and may be null. This
                    // wrapper gives no meaning to its value.
                    return _result.Body;
                }
            }

            /// <summary>
            /// The GetAllAlertNotSentDocuments operation is used internally by the scheduler to retrieve documents that should be alerted at 11.30am
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <exception cref="Microsoft.Rest.HttpOperationException">
            /// Thrown when the operation returned an invalid status code
            /// </exception>
            /// <exception cref="Microsoft.Rest.SerializationException">
            /// Thrown when unable to deserialize the response
            /// </exception>
            /// <return>
            /// A response object containing the response body and response headers.
            /// </return>
        public static void GetAllAlertNotSentDocuments(this ILibraryDocument operations, string version)
            {
                // The response body, if there is one, is discarded. The only signal this caller
                // gets is whether an exception is thrown.
                operations.GetAllAlertNotSentDocumentsAsync(version).GetAwaiter().GetResult();
            }

            /// <summary>
            /// The GetAllAlertNotSentDocuments operation is used internally by the scheduler to retrieve documents that should be alerted at 11.30am
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            /// <exception cref="Microsoft.Rest.HttpOperationException">
            /// Thrown when the operation returned an invalid status code
            /// </exception>
            /// <exception cref="Microsoft.Rest.SerializationException">
            /// Thrown when unable to deserialize the response
            /// </exception>
            /// <return>
            /// A response object containing the response body and response headers.
            /// </return>
            public static async System.Threading.Tasks.Task GetAllAlertNotSentDocumentsAsync(this ILibraryDocument operations, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                (await operations.GetAllAlertNotSentDocumentsWithHttpMessagesAsync(version, null, cancellationToken).ConfigureAwait(false)).Dispose();
            }

            /// <summary>
            /// GetAudioById
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='documentLanguageId'>
            /// </param>
            /// <exception cref="Microsoft.Rest.HttpOperationException">
            /// Thrown when the operation returned an invalid status code
            /// </exception>
            /// <exception cref="Microsoft.Rest.SerializationException">
            /// Thrown when unable to deserialize the response
            /// </exception>
            /// <return>
            /// A response object containing the response body and response headers.
            /// </return>
        public static AudioResponseViewModel GetAudioById(this ILibraryDocument operations, string version, int? id = default(int?), int? documentLanguageId = default(int?))
            {
                // In this method version comes first, and id is optional and nullable. A null id
                // is passed on unchanged instead of being rejected locally.
                return operations.GetAudioByIdAsync(version, id, documentLanguageId).GetAwaiter().GetResult();
            }

            /// <summary>
            /// GetAudioById
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='documentLanguageId'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            /// <exception cref="Microsoft.Rest.HttpOperationException">
            /// Thrown when the operation returned an invalid status code
            /// </exception>
            /// <exception cref="Microsoft.Rest.SerializationException">
            /// Thrown when unable to deserialize the response
            /// </exception>
            /// <return>
            /// A response object containing the response body and response headers.
            /// </return>
            public static async System.Threading.Tasks.Task<AudioResponseViewModel> GetAudioByIdAsync(this ILibraryDocument operations, string version, int? id = default(int?), int? documentLanguageId = default(int?), CancellationToken cancellationToken = default(CancellationToken))
            {
                // Both id and documentLanguageId may be null and are forwarded as they are.
                using (var _result = await operations.GetAudioByIdWithHttpMessagesAsync(version, id, documentLanguageId, null, cancellationToken).ConfigureAwait(false))
                {
                    // Disposing the response leaves the deserialized AudioResponseViewModel
                    // usable.
                    return _result.Body;
                }
            }

            /// <summary>
            /// UpdatedOn a Document cannot be edited after a certain time of sending the alert. This method stops
            /// the alert from sending for a certain document.
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <exception cref="Microsoft.Rest.HttpOperationException">
            /// Thrown when the operation returned an invalid status code
            /// </exception>
            /// <exception cref="Microsoft.Rest.SerializationException">
            /// Thrown when unable to deserialize the response
            /// </exception>
            /// <return>
            /// A response object containing the response body and response headers.
            /// </return>
        public static void DisableNotificationsForDocument(this ILibraryDocument operations, string version, int? id = default(int?))
            {
                // This call blocks until the notification change is acknowledged. A null id is
                // forwarded as is. Because the result is void, success is signalled only by the
                // absence of an exception.
                operations.DisableNotificationsForDocumentAsync(version, id).GetAwaiter().GetResult();
            }

            /// <summary>
            /// UpdatedOn a Document cannot be edited after a certain time of sending the alert. This method stops
            /// the alert from sending for a certain document.
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            /// <exception cref="Microsoft.Rest.HttpOperationException">
            /// Thrown when the operation returned an invalid status code
            /// </exception>
            /// <exception cref="Microsoft.Rest.SerializationException">
            /// Thrown when unable to deserialize the response
            /// </exception>
            /// <return>
            /// A response object containing the response body and response headers.
            /// </return>
            public static async System.Threading.Tasks.Task DisableNotificationsForDocumentAsync(this ILibraryDocument operations, string version, int? id = default(int?), CancellationToken cancellationToken = default(CancellationToken))
            {
                (await operations.DisableNotificationsForDocumentWithHttpMessagesAsync(version, id, null, cancellationToken).ConfigureAwait(false)).Dispose();
            }

            /// <summary>
            /// GetAllFactSheets
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <exception cref="Microsoft.Rest.HttpOperationException">
            /// Thrown when the operation returned an invalid status code
            /// </exception>
            /// <exception cref="Microsoft.Rest.SerializationException">
            /// Thrown when unable to deserialize the response
            /// </exception>
            /// <return>
            /// A response object containing the response body and response headers.
            /// </return>
        public static IList<GenericViewModelInt32> GetAllFactSheets(this ILibraryDocument operations, string version)
            {
                // This call blocks until the request finishes and returns the deserialized list.
                return operations.GetAllFactSheetsAsync(version).GetAwaiter().GetResult();
            }

            /// <summary>
            /// GetAllFactSheets
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            /// <exception cref="Microsoft.Rest.HttpOperationException">
            /// Thrown when the operation returned an invalid status code
            /// </exception>
            /// <exception cref="Microsoft.Rest.SerializationException">
            /// Thrown when unable to deserialize the response
            /// </exception>
            /// <return>
            /// A response object containing the response body and response headers.
            /// </return>
            public static async System.Threading.Tasks.Task<IList<GenericViewModelInt32>> GetAllFactSheetsAsync(this ILibraryDocument operations, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                // No custom headers are sent, and the response is disposed after its body has been
                // read.
                using (var _result = await operations.GetAllFactSheetsWithHttpMessagesAsync(version, null, cancellationToken).ConfigureAwait(false))
                {
                    // The list may be null if the service returned no body. This wrapper does not
                    // substitute an empty list.
                    return _result.Body;
                }
            }

            /// <summary>
            /// GetPagedGenericLibraryDocumentArticles
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='page'>
            /// </param>
            /// <param name='count'>
            /// </param>
            /// <param name='sortBy'>
            /// </param>
            /// <param name='ids'>
            /// </param>
            /// <param name='titles'>
            /// </param>
            /// <param name='documentSeries'>
            /// </param>
            /// <param name='solutionCategories'>
            /// </param>
            /// <param name='documentTypes'>
            /// </param>
            /// <param name='documentLanguages'>
            /// </param>
            /// <param name='reportDate'>
            /// </param>
            /// <param name='keywords'>
            /// </param>
            /// <param name='fileNames'>
            /// </param>
            /// <param name='producesNotification'>
            /// </param>
            /// <param name='hasAudio'>
            /// </param>
            /// <param name='showArchived'>
            /// </param>
            /// <param name='asc'>
            /// </param>
            /// <exception cref="Microsoft.Rest.HttpOperationException">
            /// Thrown when the operation returned an invalid status code
            /// </exception>
            /// <exception cref="Microsoft.Rest.SerializationException">
            /// Thrown when unable to deserialize the response
            /// </exception>
            /// <return>
            /// A response object containing the response body and response headers.
            /// </return>
            public static IList<GenericViewModelInt32> GetPagedGenericLibraryDocumentArticles(this ILibraryDocument operations, string version, int? page = default(int?), int? count = default(int?), string sortBy = default(string), IList<int?> ids = default(IList<int?>), IList<string> titles = default(IList<string>), IList<string> documentSeries = default(IList<string>), IList<string> solutionCategories = default(IList<string>), IList<string> documentTypes = default(IList<string>), IList<string> documentLanguages = default(IList<string>), IList<string> reportDate = default(IList<string>), IList<string> keywords = default(IList<string>), IList<string> fileNames = default(IList<string>), bool? producesNotification = default(bool?), bool? hasAudio = default(bool?), bool? showArchived = default(bool?), bool? asc = true)
            {
                // The asc parameter defaults to true, while every other flag defaults to null.
                // Omitting asc therefore always sends an explicit ascending value rather than
                // leaving the choice to the server. This method pages by page and count, whereas
                // Get pages from lastDocumentId.
                return operations.GetPagedGenericLibraryDocumentArticlesAsync(version, page, count, sortBy, ids, titles, documentSeries, solutionCategories, documentTypes, documentLanguages, reportDate, keywords, fileNames, producesNotification, hasAudio, showArchived, asc).GetAwaiter().GetResult();
            }

            /// <summary>
            /// GetPagedGenericLibraryDocumentArticles
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='page'>
            /// </param>
            /// <param name='count'>
            /// </param>
            /// <param name='sortBy'>
            /// </param>
            /// <param name='ids'>
            /// </param>
            /// <param name='titles'>
            /// </param>
            /// <param name='documentSeries'>
            /// </param>
            /// <param name='solutionCategories'>
            /// </param>
            /// <param name='documentTypes'>
            /// </param>
            /// <param name='documentLanguages'>
            /// </param>
            /// <param name='reportDate'>
            /// </param>
            /// <param name='keywords'>
            /// </param>
            /// <param name='fileNames'>
            /// </param>
            /// <param name='producesNotification'>
            /// </param>
            /// <param name='hasAudio'>
            /// </param>
            /// <param name='showArchived'>
            /// </param>
            /// <param name='asc'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            /// <exception cref="Microsoft.Rest.HttpOperationException">
            /// Thrown when the operation returned an invalid status code
            /// </exception>
            /// <exception cref="Microsoft.Rest.SerializationException">
            /// Thrown when unable to deserialize the response
            /// </exception>
            /// <return>
            /// A response object containing the response body and response headers.
            /// </return>
            public static async System.Threading.Tasks.Task<IList<GenericViewModelInt32>> GetPagedGenericLibraryDocumentArticlesAsync(this ILibraryDocument operations, string version, int? page = default(int?), int? count = default(int?), string sortBy = default(string), IList<int?> ids = default(IList<int?>), IList<string> titles = default(IList<string>), IList<string> documentSeries = default(IList<string>), IList<string> solutionCategories = default(IList<string>), IList<string> documentTypes = default(IList<string>), IList<string> documentLanguages = default(IList<string>), IList<string> reportDate = default(IList<string>), IList<string> keywords = default(IList<string>), IList<string> fileNames = default(IList<string>), bool? producesNotification = default(bool?), bool? hasAudio = default(bool?), bool? showArchived = default(bool?), bool? asc = true, CancellationToken cancellationToken = default(CancellationToken))
            {
                // asc is passed through as given, and an explicit null overrides the default of
                // true. sortBy is forwarded with no local check against any set of allowed values.
                using (var _result = await operations.GetPagedGenericLibraryDocumentArticlesWithHttpMessagesAsync(version, page, count, sortBy, ids, titles, documentSeries, solutionCategories, documentTypes, documentLanguages, reportDate, keywords, fileNames, producesNotification, hasAudio, showArchived, asc, null, cancellationToken).ConfigureAwait(false))
                {
                    // The list returned holds only the current page. No total count or next-page
                    // marker survives, because the response is disposed and only its body is kept.
                    return _result.Body;
                }
            }

            /// <summary>
            /// GetPrioritizedDocuments
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <exception cref="Microsoft.Rest.HttpOperationException">
            /// Thrown when the operation returned an invalid status code
            /// </exception>
            /// <exception cref="Microsoft.Rest.SerializationException">
            /// Thrown when unable to deserialize the response
            /// </exception>
            /// <return>
            /// A response object containing the response body and response headers.
            /// </return>
        public static IList<int?> GetPrioritizedDocuments(this ILibraryDocument operations, string version)
            {
                // This call blocks until the request finishes. The returned list of nullable ints
                // is the service body as it was deserialized.
                return operations.GetPrioritizedDocumentsAsync(version).GetAwaiter().GetResult();
            }

            /// <summary>
            /// GetPrioritizedDocuments
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            /// <exception cref="Microsoft.Rest.HttpOperationException">
            /// Thrown when the operation returned an invalid status code
            /// </exception>
            /// <exception cref="Microsoft.Rest.SerializationException">
            /// Thrown when unable to deserialize the response
            /// </exception>
            /// <return>
            /// A response object containing the response body and response headers.
            /// </return>
            public static async System.Threading.Tasks.Task<IList<int?>> GetPrioritizedDocumentsAsync(this ILibraryDocument operations, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                // The response is disposed after its body has been read, and the entries of the
                // list may be null.
                using (var _result = await operations.GetPrioritizedDocumentsWithHttpMessagesAsync(version, null, cancellationToken).ConfigureAwait(false))
                {
                    // The returned list of nullable ints comes back without any filtering of null
                    // entries.
                    return _result.Body;
                }
            }

            /// <summary>
            /// This operation is deprecated. Please do not use it any longer.
            /// </summary>
            /// <remarks>
            /// The GetAll operation is used to get all entries from the Library table.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='page'>
            /// </param>
            /// <param name='count'>
            /// </param>
            [System.Obsolete("This operation is deprecated. Please do not use it any longer.")]
        public static void GetAll(this ILibraryDocument operations, string version, int? page = default(int?), int? count = default(int?))
            {
                // This blocks on an obsolete operation whose response body is discarded. Calling
                // it produces compiler warnings wherever it is used.
                operations.GetAllAsync(version, page, count).GetAwaiter().GetResult();
            }

            /// <summary>
            /// This operation is deprecated. Please do not use it any longer.
            /// </summary>
            /// <remarks>
            /// The GetAll operation is used to get all entries from the Library table.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='page'>
            /// </param>
            /// <param name='count'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            [System.Obsolete("This operation is deprecated. Please do not use it any longer.")]
            public static async System.Threading.Tasks.Task GetAllAsync(this ILibraryDocument operations, string version, int? page = default(int?), int? count = default(int?), CancellationToken cancellationToken = default(CancellationToken))
            {
                (await operations.GetAllWithHttpMessagesAsync(version, page, count, null, cancellationToken).ConfigureAwait(false)).Dispose();
            }

            /// <summary>
            /// GetScoredDocuments
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='lastDocumentId'>
            /// </param>
            /// <param name='count'>
            /// </param>
            /// <param name='permissionFilterType'>
            /// </param>
            /// <exception cref="Microsoft.Rest.HttpOperationException">
            /// Thrown when the operation returned an invalid status code
            /// </exception>
            /// <exception cref="Microsoft.Rest.SerializationException">
            /// Thrown when unable to deserialize the response
            /// </exception>
            /// <return>
            /// A response object containing the response body and response headers.
            /// </return>
        public static void GetScoredDocuments(this ILibraryDocument operations, string version, int? lastDocumentId = default(int?), int? count = default(int?), int? permissionFilterType = default(int?))
            {
                // This call blocks until the request finishes, and any scored data in the response
                // is discarded. Only an exception tells the caller that something failed.
                operations.GetScoredDocumentsAsync(version, lastDocumentId, count, permissionFilterType).GetAwaiter().GetResult();
            }

            /// <summary>
            /// GetScoredDocuments
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='lastDocumentId'>
            /// </param>
            /// <param name='count'>
            /// </param>
            /// <param name='permissionFilterType'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            /// <exception cref="Microsoft.Rest.HttpOperationException">
            /// Thrown when the operation returned an invalid status code
            /// </exception>
            /// <exception cref="Microsoft.Rest.SerializationException">
            /// Thrown when unable to deserialize the response
            /// </exception>
            /// <return>
            /// A response object containing the response body and response headers.
            /// </return>
            public static async System.Threading.Tasks.Task GetScoredDocumentsAsync(this ILibraryDocument operations, string version, int? lastDocumentId = default(int?), int? count = default(int?), int? permissionFilterType = default(int?), CancellationToken cancellationToken = default(CancellationToken))
            {
                (await operations.GetScoredDocumentsWithHttpMessagesAsync(version, lastDocumentId, count, permissionFilterType, null, cancellationToken).ConfigureAwait(false)).Dispose();
            }

            /// <summary>
            /// The Download operation is used to download a document from the Library,
            /// based on the ID provided
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <exception cref="Microsoft.Rest.HttpOperationException">
            /// Thrown when the operation returned an invalid status code
            /// </exception>
            /// <exception cref="Microsoft.Rest.SerializationException">
            /// Thrown when unable to deserialize the response
            /// </exception>
            /// <return>
            /// A response object containing the response body and response headers.
            /// </return>
        public static Stream Download(this ILibraryDocument operations, int id, string version)
            {
                // The caller owns the returned stream exactly as with DownloadAsync and must
                // dispose it. Blocking on the task rethrows the original exception directly rather
                // than wrapping it in an AggregateException.
                return operations.DownloadAsync(id, version).GetAwaiter().GetResult();
            }

            /// <summary>
            /// The Download operation is used to download a document from the Library,
            /// based on the ID provided
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            /// <exception cref="Microsoft.Rest.HttpOperationException">
            /// Thrown when the operation returned an invalid status code
            /// </exception>
            /// <exception cref="Microsoft.Rest.SerializationException">
            /// Thrown when unable to deserialize the response
            /// </exception>
            /// <return>
            /// A response object containing the response body and response headers.
            /// </return>
            public static async System.Threading.Tasks.Task<Stream> DownloadAsync(this ILibraryDocument operations, int id, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                // Unlike the other operations, this response is not wrapped in a using block. The
                // Body stream belongs to the HTTP response, and disposing the whole result would
                // close that stream before the caller can read it. The stream is returned open, so
                // the caller owns it and must dispose it to release the response and its
                // connection.
                var _result = await operations.DownloadWithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false);
                // Only the request message is released here, since the returned stream no longer
                // needs it. If the request cannot be sent, or the status code makes the call
                // throw, nothing is returned and there is no stream for the caller to dispose.
                _result.Request.Dispose();
                // The stream is returned unread and unbuffered by this method. A caller that reads
                // it must do so before disposing it, and may be able to read it only once.
                return _result.Body;
            }

            /// <summary>
            /// This operation is deprecated. Please do not use it any longer.
            /// </summary>
            /// <remarks>
            /// Used to preview email contents.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='version'>
            /// </param>
            [System.Obsolete("This operation is deprecated. Please do not use it any longer.")]
        public static void PreviewEmail(this ILibraryDocument operations, int id, string version)
            {
                // This blocks on an obsolete operation and discards its response.
                operations.PreviewEmailAsync(id, version).GetAwaiter().GetResult();
            }

            /// <summary>
            /// This operation is deprecated. Please do not use it any longer.
            /// </summary>
            /// <remarks>
            /// Used to preview email contents.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            [System.Obsolete("This operation is deprecated. Please do not use it any longer.")]
            public static async System.Threading.Tasks.Task PreviewEmailAsync(this ILibraryDocument operations, int id, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                (await operations.PreviewEmailWithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false)).Dispose();
            }

            /// <summary>
            /// This operation is deprecated. Please do not use it any longer.
            /// </summary>
            /// <remarks>
            /// Recommends related documents for a given id
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='limit'>
            /// </param>
            /// <exception cref="Microsoft.Rest.HttpOperationException">
            /// Thrown when the operation returned an invalid status code
            /// </exception>
            /// <exception cref="Microsoft.Rest.SerializationException">
            /// Thrown when unable to deserialize the response
            /// </exception>
            /// <return>
            /// A response object containing the response body and response headers.
            /// </return>
            [System.Obsolete("This operation is deprecated. Please do not use it any longer.")]
        public static IList<int?> Recommend(this ILibraryDocument operations, int id, string version, int? limit = default(int?))
            {
                // The limit argument is optional and is forwarded as null when omitted.
                return operations.RecommendAsync(id, version, limit).GetAwaiter().GetResult();
            }

            /// <summary>
            /// This operation is deprecated. Please do not use it any longer.
            /// </summary>
            /// <remarks>
            /// Recommends related documents for a given id
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='limit'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            /// <exception cref="Microsoft.Rest.HttpOperationException">
            /// Thrown when the operation returned an invalid status code
            /// </exception>
            /// <exception cref="Microsoft.Rest.SerializationException">
            /// Thrown when unable to deserialize the response
            /// </exception>
            /// <return>
            /// A response object containing the response body and response headers.
            /// </return>
            [System.Obsolete("This operation is deprecated. Please do not use it any longer.")]
            public static async System.Threading.Tasks.Task<IList<int?>> RecommendAsync(this ILibraryDocument operations, int id, string version, int? limit = default(int?), CancellationToken cancellationToken = default(CancellationToken))
            {
                // The obsolete operation is still fully wired up. The response is disposed after
                // its body has been read.
                using (var _result = await operations.RecommendWithHttpMessagesAsync(id, version, limit, null, cancellationToken).ConfigureAwait(false))
                {
                    // The returned list of ids may contain null entries.
                    return _result.Body;
                }
            }

            /// <summary>
            /// This operation is deprecated. Please do not use it any longer.
            /// </summary>
            /// <remarks>
            /// Used to send content updated notifications.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <exception cref="Microsoft.Rest.HttpOperationException">
            /// Thrown when the operation returned an invalid status code
            /// </exception>
            /// <exception cref="Microsoft.Rest.SerializationException">
            /// Thrown when unable to deserialize the response
            /// </exception>
            /// <return>
            /// A response object containing the response body and response headers.
            /// </return>
            [System.Obsolete("This operation is deprecated. Please do not use it any longer.")]
        public static int? SendExternalNotification(this ILibraryDocument operations, int id, string version)
            {
                // This call blocks on an obsolete operation that sends notifications. Each call is
                // a separate request, and this wrapper does nothing to prevent duplicate sends.
                return operations.SendExternalNotificationAsync(id, version).GetAwaiter().GetResult();
            }

            /// <summary>
            /// This operation is deprecated. Please do not use it any longer.
            /// </summary>
            /// <remarks>
            /// Used to send content updated notifications.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            /// <exception cref="Microsoft.Rest.HttpOperationException">
            /// Thrown when the operation returned an invalid status code
            /// </exception>
            /// <exception cref="Microsoft.Rest.SerializationException">
            /// Thrown when unable to deserialize the response
            /// </exception>
            /// <return>
            /// A response object containing the response body and response headers.
            /// </return>
            [System.Obsolete("This operation is deprecated. Please do not use it any longer.")]
            public static async System.Threading.Tasks.Task<int?> SendExternalNotificationAsync(this ILibraryDocument operations, int id, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                // No custom headers are sent, and the response is disposed after its body has been
                // read.
                using (var _result = await operations.SendExternalNotificationWithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false))
                {
                    // The int? body is returned without interpretation.
                    return _result.Body;
                }
            }

    }
}
