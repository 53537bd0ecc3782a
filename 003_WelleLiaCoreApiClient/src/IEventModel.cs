/*
 * Declares asynchronous event queries plus one webinar registration call, all wrapped in
 * Microsoft.Rest HttpOperationResponse so the raw request and response travel with the typed Body.
 * Three list methods share one identical parameter list: page, count, isVisibleOnREWebsite, and
 * list filters for category, country, date, websiteType and eventYear. Because of this, a filter
 * set built for one of them can be passed unchanged to the others. Each method takes a version
 * string and ends with optional customHeaders and a CancellationToken.
 */
namespace WelleLia.CoreApiClient
{
    using Models;
    using Microsoft.Rest;
    using System.Threading;
    using System.Threading.Tasks;

    public interface IEventModel
    {
        /// <summary>
        /// All filters default to null. date and websiteType are lists of strings, while category,
        /// country and eventYear are lists of nullable ints, so a single element may itself be
        /// null.
        /// </summary>
        Task<HttpOperationResponse<System.Collections.Generic.IList<EventViewModel>>> GetWithHttpMessagesAsync(string version, System.Nullable<int> page = default(System.Nullable<int>), System.Nullable<int> count = default(System.Nullable<int>), System.Nullable<bool> isVisibleOnREWebsite = default(System.Nullable<bool>), System.Collections.Generic.IList<System.Nullable<int>> category = default(System.Collections.Generic.IList<System.Nullable<int>>), System.Collections.Generic.IList<System.Nullable<int>> country = default(System.Collections.Generic.IList<System.Nullable<int>>), System.Collections.Generic.IList<string> date = default(System.Collections.Generic.IList<string>), System.Collections.Generic.IList<string> websiteType = default(System.Collections.Generic.IList<string>), System.Collections.Generic.IList<System.Nullable<int>> eventYear = default(System.Collections.Generic.IList<System.Nullable<int>>), System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Takes a required int id before version and returns one EventViewModel as Body.
        /// </summary>
        Task<HttpOperationResponse<EventViewModel>> Get1WithHttpMessagesAsync(int id, string version, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// The parameter list and Body type match GetWithHttpMessagesAsync exactly, so switching
        /// between the two calls needs no change to the arguments.
        /// </summary>
        Task<HttpOperationResponse<System.Collections.Generic.IList<EventViewModel>>> GetAllPastWithHttpMessagesAsync(string version, System.Nullable<int> page = default(System.Nullable<int>), System.Nullable<int> count = default(System.Nullable<int>), System.Nullable<bool> isVisibleOnREWebsite = default(System.Nullable<bool>), System.Collections.Generic.IList<System.Nullable<int>> category = default(System.Collections.Generic.IList<System.Nullable<int>>), System.Collections.Generic.IList<System.Nullable<int>> country = default(System.Collections.Generic.IList<System.Nullable<int>>), System.Collections.Generic.IList<string> date = default(System.Collections.Generic.IList<string>), System.Collections.Generic.IList<string> websiteType = default(System.Collections.Generic.IList<string>), System.Collections.Generic.IList<System.Nullable<int>> eventYear = default(System.Collections.Generic.IList<System.Nullable<int>>), System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Has the same signature as GetAllPastWithHttpMessagesAsync, so the same arguments serve
        /// both.
        /// </summary>
        Task<HttpOperationResponse<System.Collections.Generic.IList<EventViewModel>>> GetAllUpcomingWithHttpMessagesAsync(string version, System.Nullable<int> page = default(System.Nullable<int>), System.Nullable<int> count = default(System.Nullable<int>), System.Nullable<bool> isVisibleOnREWebsite = default(System.Nullable<bool>), System.Collections.Generic.IList<System.Nullable<int>> category = default(System.Collections.Generic.IList<System.Nullable<int>>), System.Collections.Generic.IList<System.Nullable<int>> country = default(System.Collections.Generic.IList<System.Nullable<int>>), System.Collections.Generic.IList<string> date = default(System.Collections.Generic.IList<string>), System.Collections.Generic.IList<string> websiteType = default(System.Collections.Generic.IList<string>), System.Collections.Generic.IList<System.Nullable<int>> eventYear = default(System.Collections.Generic.IList<System.Nullable<int>>), System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// webinarId is a nullable long, wider than the int ids used by the other event calls, and
        /// it defaults to null. The Body is a ResultViewModel rather than an event.
        /// </summary>
        Task<HttpOperationResponse<ResultViewModel>> RegisterUserForWebinarWithHttpMessagesAsync(string version, System.Nullable<long> webinarId = default(System.Nullable<long>), System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
