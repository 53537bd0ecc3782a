using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// Extension methods for DashboardBookmark.
    /// </summary>
    public static class DashboardBookmarkExtensions
    {
        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='page'>
        /// Page number (defaults to 1).
        /// </param>
        /// <param name='count'>
        /// Number of entries per page (defaults to 10).
        /// </param>
        /// <param name='sortBy'>
        /// Sort list by attribute
        /// </param>
        /// <param name='asc'>
        /// Sort list ascending (true) or descending (false)
        /// </param>
        /// <param name='withStates'>
        /// With states
        /// </param>
        /// <param name='ids'>
        /// Id's of bookmarks
        /// </param>
        /// <param name='userIds'>
        /// Users
        /// </param>
        /// <param name='isDeleted'>
        /// Bookmark is soft deleted
        /// </param>
        public static IList<DashboardBookmarkViewModel> GetAll(this IDashboardBookmark operations, string version, int? page = default(int?), int? count = default(int?), string sortBy = default(string), bool? asc = default(bool?), bool? withStates = default(bool?), IList<string> ids = default(IList<string>), IList<int?> userIds = default(IList<int?>), bool? isDeleted = default(bool?))
        {
            // GetAwaiter().GetResult() blocks the calling thread until the request finishes. It
            // rethrows the original exception rather than wrapping it in an AggregateException.
            // Paging and filter arguments left null are passed through unchanged.
            return operations.GetAllAsync(version, page, count, sortBy, asc, withStates, ids, userIds, isDeleted).GetAwaiter().GetResult();
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='page'>
        /// Page number (defaults to 1).
        /// </param>
        /// <param name='count'>
        /// Number of entries per page (defaults to 10).
        /// </param>
        /// <param name='sortBy'>
        /// Sort list by attribute
        /// </param>
        /// <param name='asc'>
        /// Sort list ascending (true) or descending (false)
        /// </param>
        /// <param name='withStates'>
        /// With states
        /// </param>
        /// <param name='ids'>
        /// Id's of bookmarks
        /// </param>
        /// <param name='userIds'>
        /// Users
        /// </param>
        /// <param name='isDeleted'>
        /// Bookmark is soft deleted
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<IList<DashboardBookmarkViewModel>> GetAllAsync(this IDashboardBookmark operations, string version, int? page = default(int?), int? count = default(int?), string sortBy = default(string), bool? asc = default(bool?), bool? withStates = default(bool?), IList<string> ids = default(IList<string>), IList<int?> userIds = default(IList<int?>), bool? isDeleted = default(bool?), CancellationToken cancellationToken = default(CancellationToken))
        {
            // ConfigureAwait(false) keeps the continuation off the caller's synchronization
            // context. The synchronous GetAll blocks on this task, so resuming on that same
            // context could deadlock. The null argument sends no custom headers.
            using (var _result = await operations.GetAllWithHttpMessagesAsync(version, page, count, sortBy, asc, withStates, ids, userIds, isDeleted, null, cancellationToken).ConfigureAwait(false))
            {
                // Body is taken from the result before the using block disposes it, so the
                // returned list outlives the HTTP request and response. Body can be null when the
                // response carries no content.
                return _result.Body;
            }
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='inputViewModel'>
        /// </param>
        public static DashboardBookmarkViewModel Insert(this IDashboardBookmark operations, string version, DashboardBookmarkInputViewModel inputViewModel = default(DashboardBookmarkInputViewModel))
        {
            // This call blocks until InsertAsync completes, and exceptions surface unwrapped.
            return operations.InsertAsync(version, inputViewModel).GetAwaiter().GetResult();
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='inputViewModel'>
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<DashboardBookmarkViewModel> InsertAsync(this IDashboardBookmark operations, string version, DashboardBookmarkInputViewModel inputViewModel = default(DashboardBookmarkInputViewModel), CancellationToken cancellationToken = default(CancellationToken))
        {
            // ConfigureAwait(false) keeps the continuation off the caller's context. This matters
            // because the synchronous Insert blocks on this task. A null inputViewModel is
            // forwarded as given.
            using (var _result = await operations.InsertWithHttpMessagesAsync(version, inputViewModel, null, cancellationToken).ConfigureAwait(false))
            {
                // The created bookmark is read from Body before the response is disposed at the
                // end of the using block.
                return _result.Body;
            }
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// Id of bookmark
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        public static DashboardBookmarkViewModel Get(this IDashboardBookmark operations, System.Guid id, string version)
        {
            // This call blocks the calling thread, and failures are rethrown as their original
            // exception type.
            return operations.GetAsync(id, version).GetAwaiter().GetResult();
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// Id of bookmark
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<DashboardBookmarkViewModel> GetAsync(this IDashboardBookmark operations, System.Guid id, string version, CancellationToken cancellationToken = default(CancellationToken))
        {
            // ConfigureAwait(false) is needed because the synchronous Get blocks on this task. The
            // null argument means no custom headers are sent.
            using (var _result = await operations.GetWithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// Id of bookmark
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        public static DashboardBookmarkViewModel Delete(this IDashboardBookmark operations, System.Guid id, string version)
        {
            // This call blocks until DeleteAsync completes, and exceptions are rethrown unwrapped.
            return operations.DeleteAsync(id, version).GetAwaiter().GetResult();
        }

        /// <param name='operations'>
        /// The operations group for this extension method.
        /// </param>
        /// <param name='id'>
        /// Id of bookmark
        /// </param>
        /// <param name='version'>
        /// Version of API. This has been added as a string as we need to support dates on the format &quot;1.0-preview&quot; and &quot;1.0&quot;. Having these as string solves that problem, as such is primary type is left as a string even though it looks odd having always v1.0.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        public static async Task<DashboardBookmarkViewModel> DeleteAsync(this IDashboardBookmark operations, System.Guid id, string version, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The response is disposed after Body is read. Delete therefore hands back the
            // bookmark object from the response without keeping the HTTP message alive.
            using (var _result = await operations.DeleteWithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }
    }
}
