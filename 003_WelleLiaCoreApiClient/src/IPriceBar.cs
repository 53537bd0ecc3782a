/*
 * Declares price bar value operations: a paged listing filtered by group, insert, and fetch,
 * update or delete by id.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// PriceBar operations.
    /// </summary>
    public interface IPriceBar
    {
        /// <summary>
        /// groups is a string list filter. page, count, sortBy and asc are optional and nullable.
        /// </summary>
        Task<HttpOperationResponse<IList<PriceBarValueViewModel>>> GetWithHttpMessagesAsync(string version, int? page = default(int?), int? count = default(int?), string sortBy = default(string), bool? asc = default(bool?), IList<string> groups = default(IList<string>), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Insert and Update take the value fields as separate parameters rather than an input
        /// model. name, group, unit, a non-nullable double value and an int sortOrder are required,
        /// and only description is optional, so adding a field changes both signatures.
        /// </summary>
        Task<HttpOperationResponse<PriceBarValueViewModel>> InsertWithHttpMessagesAsync(string version, string name, string group, double value, string unit, int sortOrder, string description = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Takes the id before the version and returns one PriceBarValueViewModel.
        /// </summary>
        Task<HttpOperationResponse<PriceBarValueViewModel>> Get1WithHttpMessagesAsync(int id, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<HttpOperationResponse<PriceBarValueViewModel>> UpdateWithHttpMessagesAsync(int id, string version, string name, string group, double value, string unit, int sortOrder, string description = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Delete returns a nullable int body.
        /// </summary>
        Task<HttpOperationResponse<int?>> DeleteWithHttpMessagesAsync(int id, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
