namespace WelleLia.CoreApiClient
{
    using Models;
    using Microsoft.Rest;
    using System.Collections;
    using System.Collections.Generic;
    using System;
    using System.IO;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Extension methods for ClientPortalFeed.
    /// </summary>
    public static class ClientPortalFeedExtensions
    {
            /// <summary>
            /// All premium feed items available in authorized client portal instartance which
            /// fall within range
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// An api version
            /// </param>
            /// <param name='pageStartIndex'>
            /// </param>
            /// <param name='count'>
            /// </param>
            /// <param name='createdDate'>
            /// </param>
            /// <param name='producesNotification'>
            /// </param>
            /// <param name='hasAudio'>
            /// </param>
            /// <param name='showArchived'>
            /// </param>
            /// <param name='documentLanguages'>
            /// </param>
            /// <param name='documentSeries'>
            /// </param>
            /// <param name='ids'>
            /// </param>
            /// <param name='titles'>
            /// </param>
            /// <param name='sortParams'>
            /// </param>
        public static IList<ClientPortalFeedViewModel> Get(this IClientPortalFeed operations, string version, int? pageStartIndex = default(int?), int? count = default(int?), IList<string> createdDate = default(IList<string>), bool? producesNotification = default(bool?), bool? hasAudio = default(bool?), bool? showArchived = default(bool?), IList<string> documentLanguages = default(IList<string>), IList<string> documentSeries = default(IList<string>), IList<int?> ids = default(IList<int?>), IList<string> titles = default(IList<string>), IList<string> sortParams = default(IList<string>))
        {
            // The blocking form waits on the async call with GetAwaiter().GetResult(), so a
            // failure surfaces as the original exception rather than wrapped in an
            // AggregateException. Because the async path uses ConfigureAwait(false), its
            // continuations do not need the caller's synchronization context to finish.
            return operations.GetAsync(version, pageStartIndex, count, createdDate, producesNotification, hasAudio, showArchived, documentLanguages, documentSeries, ids, titles, sortParams).GetAwaiter().GetResult();
        }

        /// <summary>
        /// All premium feed items available in authorized client portal instartance which
        /// fall within range
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='version'>
        /// An api version
        /// </param>
        /// <param name='pageStartIndex'>
        /// </param>
        /// <param name='count'>
        /// </param>
        /// <param name='createdDate'>
        /// </param>
        /// <param name='producesNotification'>
        /// </param>
        /// <param name='hasAudio'>
        /// </param>
        /// <param name='showArchived'>
        /// </param>
        /// <param name='documentLanguages'>
        /// </param>
        /// <param name='documentSeries'>
        /// </param>
        /// <param name='ids'>
        /// </param>
        /// <param name='titles'>
        /// </param>
        /// <param name='sortParams'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<IList<ClientPortalFeedViewModel>> GetAsync(this IClientPortalFeed operations, string version, int? pageStartIndex = default(int?), int? count = default(int?), IList<string> createdDate = default(IList<string>), bool? producesNotification = default(bool?), bool? hasAudio = default(bool?), bool? showArchived = default(bool?), IList<string> documentLanguages = default(IList<string>), IList<string> documentSeries = default(IList<string>), IList<int?> ids = default(IList<int?>), IList<string> titles = default(IList<string>), IList<string> sortParams = default(IList<string>), CancellationToken cancellationToken = default(CancellationToken))
        {
            // The null argument is the custom headers dictionary, so no extra request headers are
            // sent. Each optional filter that is left null is passed on as null, and this layer
            // sets no default for any of them.
            using (var _result = await operations.GetWithHttpMessagesAsync(version, pageStartIndex, count, createdDate, producesNotification, hasAudio, showArchived, documentLanguages, documentSeries, ids, titles, sortParams, null, cancellationToken).ConfigureAwait(false))
            {
                // Body is read inside the using block because disposing the result releases the
                // HTTP request and response. The deserialized list is already held in memory, so
                // it stays usable after the result is disposed.
                return _result.Body;
            }
        }

        /// <summary>
        /// Access content for a single client portal feed item
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// </param>
        /// <param name='version'>
        /// An api version
        /// </param>
        public static ClientPortalFeedViewModel Get1(this IClientPortalFeed operations, int id, string version)
        {
            // No cancellation token can be passed through this blocking form, so the call runs
            // until the request completes or fails.
            return operations.Get1Async(id, version).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Access content for a single client portal feed item
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// </param>
        /// <param name='version'>
        /// An api version
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<ClientPortalFeedViewModel> Get1Async(this IClientPortalFeed operations, int id, string version, CancellationToken cancellationToken = default(CancellationToken))
        {
            // No custom headers are sent, and the cancellation token is handed straight to the
            // HTTP layer, so cancelling aborts the request in flight.
            using (var _result = await operations.Get1WithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false))
            {
                // The view model is taken out before the response is disposed; it holds no
                // reference to the HTTP content.
                return _result.Body;
            }
        }

        /// <summary>
        /// Access content for a single client portal feed item
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// </param>
        /// <param name='version'>
        /// An api version
        /// </param>
        public static System.IO.Stream Download(this IClientPortalFeed operations, int id, string version)
        {
            // The stream returned here follows the same rule as DownloadAsync: the caller must
            // dispose it, or the HTTP response behind it stays open.
            return operations.DownloadAsync(id, version).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Access content for a single client portal feed item
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// </param>
        /// <param name='version'>
        /// An api version
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<System.IO.Stream> DownloadAsync(this IClientPortalFeed operations, int id, string version, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The response is not wrapped in a using block here, unlike the other async methods:
            // disposing it would also dispose the response content, and the returned Body stream
            // reads from that content, so the caller would get a stream that is already closed.
            var _result = await operations.DownloadWithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false);
            // Only the request message is released at this point, since the stream being returned
            // no longer needs it. The response stays open, so the caller owns the returned stream
            // and must dispose it to free the underlying connection.
            _result.Request.Dispose();
            // Body is handed back unread; nothing is buffered here, so large downloads are
            // streamed through rather than held in memory.
            return _result.Body;
        }

        /// <summary>
        /// Related docs OBSOLETE....
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// </param>
        /// <param name='version'>
        /// An api version
        /// </param>
        /// <param name='limit'>
        /// </param>
        public static IList<ClientPortalFeedViewModel> RelatedDocuments(this IClientPortalFeed operations, int id, string version, int? limit = default(int?))
        {
            // Blocks the calling thread until the async call completes, and rethrows its exception
            // unwrapped.
            return operations.RelatedDocumentsAsync(id, version, limit).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Related docs OBSOLETE....
        /// </summary>
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// </param>
        /// <param name='version'>
        /// An api version
        /// </param>
        /// <param name='limit'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async System.Threading.Tasks.Task<IList<ClientPortalFeedViewModel>> RelatedDocumentsAsync(this IClientPortalFeed operations, int id, string version, int? limit = default(int?), CancellationToken cancellationToken = default(CancellationToken))
        {
            // A null limit is passed through unchanged, so how many related documents come back is
            // left to the service.
            using (var _result = await operations.RelatedDocumentsWithHttpMessagesAsync(id, version, limit, null, cancellationToken).ConfigureAwait(false))
            {
                // The list is fully deserialized before the using block disposes the request and
                // response, so it can be used after this method returns.
                return _result.Body;
            }
        }
    }
}
