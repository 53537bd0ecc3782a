/*
 * Declares two asynchronous editor queries wrapped in Microsoft.Rest HttpOperationResponse. Each
 * takes a version string, optional custom headers and a CancellationToken.
 */
namespace WelleLia.CoreApiClient
{
    using Models;
    using Microsoft.Rest;
    using System.Threading;
    using System.Threading.Tasks;

    public interface IEditor
    {
        /// <summary>
        /// Only activeOnly narrows this query, and it defaults to null. The Body is a list of
        /// EditorViewModel.
        /// </summary>
        Task<HttpOperationResponse<System.Collections.Generic.IList<EditorViewModel>>> GetWithHttpMessagesAsync(string version, System.Nullable<bool> activeOnly = default(System.Nullable<bool>), System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Unlike GetWithHttpMessagesAsync, this query pages with page and count and filters by
        /// ids, names and isActive. Its Body is a list of GenericViewModelInt32 rather than
        /// EditorViewModel.
        /// </summary>
        Task<HttpOperationResponse<System.Collections.Generic.IList<GenericViewModelInt32>>> Get1WithHttpMessagesAsync(string version, System.Nullable<int> page = default(System.Nullable<int>), System.Nullable<int> count = default(System.Nullable<int>), System.Collections.Generic.IList<System.Nullable<int>> ids = default(System.Collections.Generic.IList<System.Nullable<int>>), System.Collections.Generic.IList<string> names = default(System.Collections.Generic.IList<string>), System.Nullable<bool> isActive = default(System.Nullable<bool>), System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
