/*
 * Declares the asynchronous contract for reading and updating free user requests over HTTP. Each
 * call returns a Microsoft.Rest HttpOperationResponse that carries the typed body along with the
 * HTTP request and response. A read takes a required version plus optional paging and per-field
 * filter lists. An update takes the target id, the version and an optional input model, and both
 * accept extra headers and a cancellation token.
 */
using Microsoft.Rest;
using Newtonsoft.Json;
using WelleLia.CoreApiClient.Models;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// Filters are lists, so one call can pass several values for the same field; status alone
    /// holds nullable integers, while the rest, request date included, are strings.
    /// </summary>
    public interface IFreeUserRequests
    {
        /// <summary>
        /// Get free user requests
        /// </summary>
        Task<HttpOperationResponse<IList<FreeUserRequestViewModel>>> GetFreeUserRequestsWithHttpMessagesAsync(string version, int? page = default(int?), int? count = default(int?), IList<string> firstName = default(IList<string>), IList<string> lastName = default(IList<string>), IList<string> company = default(IList<string>), IList<string> companyType = default(IList<string>), IList<int?> status = default(IList<int?>), IList<string> country = default(IList<string>), IList<string> emailAddress = default(IList<string>), IList<string> phone = default(IList<string>), IList<string> requestDate = default(IList<string>), IList<string> role = default(IList<string>), IList<string> division = default(IList<string>), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Update free user request
        /// </summary>
        Task<HttpOperationResponse<AdminFilterGroupViewModel>> UpdateFreeUserRequestWithHttpMessagesAsync(int id, string version, FreeUserRequestInputViewModel freeUserRequest = default(FreeUserRequestInputViewModel), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
