/*
 * Declares the two contact operations: one posts a sales request and the other a support request.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// Contact operations.
    /// </summary>
    public interface IContact
    {
        /// <summary>
        /// Both posts return a response with no body, so the outcome is visible only through the
        /// response itself. The signatures allow a null value.
        /// </summary>
        Task<HttpOperationResponse> PostSalesWithHttpMessagesAsync(string version, SalesContactInputViewModel value = default(SalesContactInputViewModel), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<HttpOperationResponse> PostSupportWithHttpMessagesAsync(string version, SupportContactInputViewModel value = default(SupportContactInputViewModel), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
