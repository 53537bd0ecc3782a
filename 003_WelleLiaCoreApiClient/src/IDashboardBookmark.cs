/*
 * Declares dashboard bookmark operations: paged listing, insert, and fetch or delete of one
 * bookmark. Single bookmarks are addressed by System.Guid.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// DashboardBookmark operations.
    /// </summary>
    public interface IDashboardBookmark
    {
        /// <summary>
        /// ids is a string list here even though Get and Delete take a System.Guid. withStates and
        /// isDeleted are nullable flags, and paging and sorting are optional.
        /// </summary>
        Task<HttpOperationResponse<IList<DashboardBookmarkViewModel>>> GetAllWithHttpMessagesAsync(string version, int? page = default(int?), int? count = default(int?), string sortBy = default(string), bool? asc = default(bool?), bool? withStates = default(bool?), IList<string> ids = default(IList<string>), IList<int?> userIds = default(IList<int?>), bool? isDeleted = default(bool?), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Returns a DashboardBookmarkViewModel body. The signature allows a null inputViewModel.
        /// </summary>
        Task<HttpOperationResponse<DashboardBookmarkViewModel>> InsertWithHttpMessagesAsync(string version, DashboardBookmarkInputViewModel inputViewModel = default(DashboardBookmarkInputViewModel), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<HttpOperationResponse<DashboardBookmarkViewModel>> GetWithHttpMessagesAsync(System.Guid id, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Delete also returns a DashboardBookmarkViewModel body rather than an empty response.
        /// </summary>
        Task<HttpOperationResponse<DashboardBookmarkViewModel>> DeleteWithHttpMessagesAsync(System.Guid id, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
