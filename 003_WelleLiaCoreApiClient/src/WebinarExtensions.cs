using Microsoft.Rest;
using WelleLia.CoreApiClient.Models;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// Extension methods for Webinar.
    /// </summary>
    public static class WebinarExtensions
    {
            /// <summary>
            /// Updates or creates a webinar.
            /// </summary>
            /// <remarks>
            /// Note: Updates if single is handled, inserts if none is handled.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Valid version is v1.0
            /// </param>
            /// <param name='inputViewModel'>
            /// Input
            /// </param>
            public static WebinarViewModel Update(this IWebinar operations, string version, WebinarInputViewModel inputViewModel = default(WebinarInputViewModel))
            {
                // Blocks the calling thread until the request completes. ConfigureAwait(false)
                // keeps the continuation off the caller's synchronization context, so a UI or
                // classic ASP.NET thread does not deadlock waiting on itself.
                return operations.UpdateAsync(version, inputViewModel).ConfigureAwait(false).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Updates or creates a webinar.
            /// </summary>
            /// <remarks>
            /// Note: Updates if single is handled, inserts if none is handled.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Valid version is v1.0
            /// </param>
            /// <param name='inputViewModel'>
            /// Input
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<WebinarViewModel> UpdateAsync(this IWebinar operations, string version, WebinarInputViewModel inputViewModel = default(WebinarInputViewModel), CancellationToken cancellationToken = default(CancellationToken))
            {
                // The response object is disposed when the using block ends, so only the
                // deserialized body escapes. Status and headers are dropped here and need the
                // WithHttpMessages call directly.
                using (var _result = await operations.UpdateWithHttpMessagesAsync(version, inputViewModel, null, cancellationToken).ConfigureAwait(false))
                {
                    // Body can be null when the service returns no content, and callers must allow
                    // for that.
                    return _result.Body;
                }
            }

            /// <summary>
            /// Inserts new or updates a webinar.
            /// </summary>
            /// <remarks>
            /// Note: Updates if single is handled, inserts if none is handled.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Valid version is v1.0
            /// </param>
            /// <param name='inputViewModel'>
            /// Input
            /// </param>
            public static WebinarViewModel Insert(this IWebinar operations, string version, WebinarInputViewModel inputViewModel = default(WebinarInputViewModel))
            {
                // Same sync-over-async pattern as Update. It calls the insert endpoint, though
                // both summaries describe the same insert-or-update rule.
                return operations.InsertAsync(version, inputViewModel).ConfigureAwait(false).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Inserts new or updates a webinar.
            /// </summary>
            /// <remarks>
            /// Note: Updates if single is handled, inserts if none is handled.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Valid version is v1.0
            /// </param>
            /// <param name='inputViewModel'>
            /// Input
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<WebinarViewModel> InsertAsync(this IWebinar operations, string version, WebinarInputViewModel inputViewModel = default(WebinarInputViewModel), CancellationToken cancellationToken = default(CancellationToken))
            {
                // Passes null custom headers. To add headers, call InsertWithHttpMessagesAsync
                // yourself.
                using (var _result = await operations.InsertWithHttpMessagesAsync(version, inputViewModel, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <summary>
            /// Gets a specified webinar.
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// Webinar id. Mandatory.
            /// </param>
            /// <param name='version'>
            /// Valid version is v1.0
            /// </param>
            public static WebinarViewModel Get(this IWebinar operations, int id, string version)
            {
                // Synchronous wrapper. Any exception from the request comes out as itself, not
                // wrapped in an AggregateException, because GetAwaiter().GetResult() is used
                // instead of .Result.
                return operations.GetAsync(id, version).ConfigureAwait(false).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Gets a specified webinar.
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// Webinar id. Mandatory.
            /// </param>
            /// <param name='version'>
            /// Valid version is v1.0
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<WebinarViewModel> GetAsync(this IWebinar operations, int id, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                // The id is passed as given. This wrapper does not check that it is positive.
                using (var _result = await operations.GetWithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <summary>
            /// Deletes a webinar.
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// Id of webinar to delete. Mandatory.
            /// </param>
            /// <param name='version'>
            /// Valid version is v1.0
            /// </param>
            public static int? Delete(this IWebinar operations, int id, string version)
            {
                // Returns the nullable int body from the service. A null result means the response
                // carried no body.
                return operations.DeleteAsync(id, version).ConfigureAwait(false).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Deletes a webinar.
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// Id of webinar to delete. Mandatory.
            /// </param>
            /// <param name='version'>
            /// Valid version is v1.0
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<int?> DeleteAsync(this IWebinar operations, int id, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                // The response is disposed before the value is returned. A nullable int is a plain
                // value, so nothing refers to the disposed message.
                using (var _result = await operations.DeleteWithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <summary>
            /// Gets most popular webinars by MediaContent position.
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Valid version is v1.0
            /// </param>
            /// <param name='count'>
            /// Number of items to show in page
            /// </param>
            public static System.Collections.Generic.IList<GenericViewModelInt32> GetMostPopular(this IWebinar operations, string version, int? count = default(int?))
            {
                // When count is null the argument is left for the operations layer to handle, and
                // the service decides the page size.
                return operations.GetMostPopularAsync(version, count).ConfigureAwait(false).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Gets most popular webinars by MediaContent position.
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Valid version is v1.0
            /// </param>
            /// <param name='count'>
            /// Number of items to show in page
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<System.Collections.Generic.IList<GenericViewModelInt32>> GetMostPopularAsync(this IWebinar operations, string version, int? count = default(int?), CancellationToken cancellationToken = default(CancellationToken))
            {
                // The returned list is the deserialized body. It is null when the service sends no
                // content, so callers should not assume an empty list.
                using (var _result = await operations.GetMostPopularWithHttpMessagesAsync(version, count, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <summary>
            /// Gets all speakers.
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Valid version is v1.0
            /// </param>
            public static System.Collections.Generic.IList<PresenterViewModel> GetSpeakers(this IWebinar operations, string version)
            {
                // Sync-over-async wrapper with no paging. The whole speaker list arrives in one
                // response.
                return operations.GetSpeakersAsync(version).ConfigureAwait(false).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Gets all speakers.
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Valid version is v1.0
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<System.Collections.Generic.IList<PresenterViewModel>> GetSpeakersAsync(this IWebinar operations, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                // Only the version and cancellation token are forwarded. Custom headers are always
                // null here.
                using (var _result = await operations.GetSpeakersWithHttpMessagesAsync(version, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <summary>
            /// Gets related webinars for a specified webinar.
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// Webinar id. Mandatory.
            /// </param>
            /// <param name='version'>
            /// Valid version is v1.0
            /// </param>
            public static System.Collections.Generic.IList<GenericViewModelInt32> RelatedWebinars(this IWebinar operations, int id, string version)
            {
                // Blocks until the related-webinar list arrives. Cancellation is only possible
                // through the async overload.
                return operations.RelatedWebinarsAsync(id, version).ConfigureAwait(false).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Gets related webinars for a specified webinar.
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// Webinar id. Mandatory.
            /// </param>
            /// <param name='version'>
            /// Valid version is v1.0
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<System.Collections.Generic.IList<GenericViewModelInt32>> RelatedWebinarsAsync(this IWebinar operations, int id, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                // Disposing the response frees the HTTP message. The list in Body has already been
                // deserialized, so it stays usable after disposal.
                using (var _result = await operations.RelatedWebinarsWithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

    }
}
