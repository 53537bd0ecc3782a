/*
 * Declares the asynchronous calls a client exposes for data feed user records. Each returns a
 * Microsoft.Rest HttpOperationResponse, which carries the raw HTTP request and response together
 * with a deserialized Body where one is typed. Every one of the eight methods takes a version
 * string and ends with an optional customHeaders dictionary and a CancellationToken, so callers
 * can add headers per call and abort a pending one. The three methods that take an ids list all
 * return a list of DataFeedUserViewModel, while insert and update return an untyped response with
 * no Body.
 */
namespace WelleLia.CoreApiClient
{
    using Models;
    using Microsoft.Rest;
    using System.Threading;
    using System.Threading.Tasks;

    public interface IDataFeedUser
    {
        /// <summary>
        /// Every filter is optional and defaults to null. Most filters are lists, so one call can
        /// match several values of a field, while page, count, isActive, isDeleted and
        /// productRelationshipType take a single nullable value each. The id filter here is a list
        /// of nullable ints, unlike the single required int id of Get1WithHttpMessagesAsync. The
        /// Body is a list of DataFeedUserViewModel.
        /// </summary>
        Task<HttpOperationResponse<System.Collections.Generic.IList<DataFeedUserViewModel>>> GetWithHttpMessagesAsync(string version, System.Nullable<int> page = default(System.Nullable<int>), System.Nullable<int> count = default(System.Nullable<int>), System.Collections.Generic.IList<System.Nullable<int>> id = default(System.Collections.Generic.IList<System.Nullable<int>>), System.Collections.Generic.IList<System.Nullable<int>> companyProfile = default(System.Collections.Generic.IList<System.Nullable<int>>), System.Collections.Generic.IList<System.Nullable<int>> dataFeedUserType = default(System.Collections.Generic.IList<System.Nullable<int>>), System.Collections.Generic.IList<string> username = default(System.Collections.Generic.IList<string>), System.Collections.Generic.IList<string> password = default(System.Collections.Generic.IList<string>), System.Collections.Generic.IList<string> server = default(System.Collections.Generic.IList<string>), System.Collections.Generic.IList<string> contactPerson = default(System.Collections.Generic.IList<string>), System.Collections.Generic.IList<string> contactEmail = default(System.Collections.Generic.IList<string>), System.Collections.Generic.IList<string> notes = default(System.Collections.Generic.IList<string>), System.Nullable<bool> isActive = default(System.Nullable<bool>), System.Nullable<bool> isDeleted = default(System.Nullable<bool>), System.Collections.Generic.IList<System.Nullable<int>> products = default(System.Collections.Generic.IList<System.Nullable<int>>), System.Nullable<int> productRelationshipType = default(System.Nullable<int>), System.Collections.Generic.IList<System.Nullable<int>> noticePeriodDays = default(System.Collections.Generic.IList<System.Nullable<int>>), System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// The value body is optional and defaults to null. The response has no typed Body, so the
        /// outcome must be read from the status and headers of the response itself.
        /// </summary>
        Task<HttpOperationResponse> InsertWithHttpMessagesAsync(string version, DataFeedUserInputViewModel value = default(DataFeedUserInputViewModel), System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Takes one required int id ahead of version and returns a single DataFeedUserViewModel as
        /// Body.
        /// </summary>
        Task<HttpOperationResponse<DataFeedUserViewModel>> Get1WithHttpMessagesAsync(int id, string version, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Uses the same DataFeedUserInputViewModel input type as InsertWithHttpMessagesAsync and
        /// adds a required int id. Like insert, it yields no typed Body.
        /// </summary>
        Task<HttpOperationResponse> UpdateWithHttpMessagesAsync(int id, string version, DataFeedUserInputViewModel value = default(DataFeedUserInputViewModel), System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// The ids list holds nullable ints and defaults to null. The Body is a list of
        /// DataFeedUserViewModel rather than a count or flag.
        /// </summary>
        Task<HttpOperationResponse<System.Collections.Generic.IList<DataFeedUserViewModel>>> DeleteUsersWithHttpMessagesAsync(string version, System.Collections.Generic.IList<System.Nullable<int>> ids = default(System.Collections.Generic.IList<System.Nullable<int>>), System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Same parameter and return shape as DeleteUsersWithHttpMessagesAsync, so the same ids
        /// list can be passed to either.
        /// </summary>
        Task<HttpOperationResponse<System.Collections.Generic.IList<DataFeedUserViewModel>>> DisableUsersWithHttpMessagesAsync(string version, System.Collections.Generic.IList<System.Nullable<int>> ids = default(System.Collections.Generic.IList<System.Nullable<int>>), System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Mirrors DisableUsersWithHttpMessagesAsync exactly in parameters and Body type.
        /// </summary>
        Task<HttpOperationResponse<System.Collections.Generic.IList<DataFeedUserViewModel>>> EnableUsersWithHttpMessagesAsync(string version, System.Collections.Generic.IList<System.Nullable<int>> ids = default(System.Collections.Generic.IList<System.Nullable<int>>), System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// The Body is a nullable bool, so callers must handle null as well as true and false. The
        /// input model is optional and defaults to null.
        /// </summary>
        Task<HttpOperationResponse<System.Nullable<bool>>> NotifyOfDataFeedChangesWithHttpMessagesAsync(string version, DataFeedChangesNotificationInputViewModel inputViewModel = default(DataFeedChangesNotificationInputViewModel), System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
