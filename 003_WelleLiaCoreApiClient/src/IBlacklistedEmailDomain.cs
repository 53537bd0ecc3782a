/*
 * Declares the operations on blacklisted email domains: list, insert, bulk delete by ids, and
 * fetch or update by id. Every call takes the API version string plus optional custom headers and
 * a cancellation token.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// BlacklistedEmailDomain operations.
    /// </summary>
    public interface IBlacklistedEmailDomain
    {
        Task<HttpOperationResponse<IList<GenericViewModelInt32>>> GetListWithHttpMessagesAsync(string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Insert and Update return an untyped object body that callers must inspect or cast
        /// themselves. The signatures allow a null value.
        /// </summary>
        Task<HttpOperationResponse<object>> InsertWithHttpMessagesAsync(string version, BlacklistedEmailDomainInputViewModel value = default(BlacklistedEmailDomainInputViewModel), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Deletes a list of nullable ids in one call and returns a response with no body.
        /// </summary>
        Task<HttpOperationResponse> DeleteWithHttpMessagesAsync(string version, IList<int?> ids = default(IList<int?>), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// The single fetch takes the id before the version, while GetList starts with the version.
        /// </summary>
        Task<HttpOperationResponse<GenericViewModelInt32>> GetWithHttpMessagesAsync(int id, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<HttpOperationResponse<object>> UpdateWithHttpMessagesAsync(int id, string version, BlacklistedEmailDomainInputViewModel value = default(BlacklistedEmailDomainInputViewModel), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
