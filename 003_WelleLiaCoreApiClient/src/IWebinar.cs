/*
 * Declares the webinar calls, each taking the API version plus optional extra headers and a
 * cancellation token, and answering with an HttpOperationResponse whose Body holds the typed
 * result. Single items come back as WebinarViewModel, and lists come back as IList of
 * GenericViewModelInt32 or PresenterViewModel.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// Webinar operations.
    /// </summary>
    public interface IWebinar
    {
        /// <summary>
        /// Update and Insert share the same input and result types; inputViewModel defaults to
        /// null, so either can be called without a body.
        /// </summary>
        Task<HttpOperationResponse<WebinarViewModel>> UpdateWithHttpMessagesAsync(string version, WebinarInputViewModel inputViewModel = default(WebinarInputViewModel), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<HttpOperationResponse<WebinarViewModel>> InsertWithHttpMessagesAsync(string version, WebinarInputViewModel inputViewModel = default(WebinarInputViewModel), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<HttpOperationResponse<WebinarViewModel>> GetWithHttpMessagesAsync(int id, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// The body is a nullable int, so a response that sets no number leaves Body null rather
        /// than 0.
        /// </summary>
        Task<HttpOperationResponse<int?>> DeleteWithHttpMessagesAsync(int id, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// count is nullable and defaults to null, so callers can make this call without choosing a
        /// count.
        /// </summary>
        Task<HttpOperationResponse<System.Collections.Generic.IList<GenericViewModelInt32>>> GetMostPopularWithHttpMessagesAsync(string version, int? count = default(int?), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<HttpOperationResponse<System.Collections.Generic.IList<PresenterViewModel>>> GetSpeakersWithHttpMessagesAsync(string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<HttpOperationResponse<System.Collections.Generic.IList<GenericViewModelInt32>>> RelatedWebinarsWithHttpMessagesAsync(int id, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
