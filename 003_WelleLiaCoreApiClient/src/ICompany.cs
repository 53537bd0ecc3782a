/*
 * Declares company operations: filtered, paged queries that return full company rows, generic rows
 * or bare ids; fetch and update of a single company; insert; bulk delete; profile and basic-info
 * lookups; and the company found for an email during self registration. The same filter set
 * repeats across Get, GetGeneric and GetIds, so a new filter must be added to each of them that
 * should accept it.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// Company operations.
    /// </summary>
    public interface ICompany
    {
        /// <summary>
        /// id, name, companyType and emailDomain are list filters, and the four boolean flags are
        /// nullable. searchText is a single string, unlike the name list.
        /// </summary>
        Task<HttpOperationResponse<IList<CompanyViewModel>>> GetWithHttpMessagesAsync(string version, int? page = default(int?), int? count = default(int?), string sortBy = default(string), bool? asc = default(bool?), IList<int?> id = default(IList<int?>), IList<string> name = default(IList<string>), IList<int?> companyType = default(IList<int?>), bool? isDeleted = default(bool?), bool? isBlacklisted = default(bool?), bool? isConfirmed = default(bool?), bool? allowsSelfRegistration = default(bool?), IList<string> emailDomain = default(IList<string>), string searchText = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Deletes a list of nullable ids in one call and returns a response with no body.
        /// </summary>
        Task<HttpOperationResponse> DeleteWithHttpMessagesAsync(string version, IList<int?> ids = default(IList<int?>), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Insert returns an untyped object body, while Update returns a CompanyViewModel, although
        /// both take the same CompanyInputViewModel.
        /// </summary>
        Task<HttpOperationResponse<object>> InsertWithHttpMessagesAsync(string version, CompanyInputViewModel value = default(CompanyInputViewModel), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<HttpOperationResponse<CompanyViewModel>> Get1WithHttpMessagesAsync(int id, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<HttpOperationResponse<CompanyViewModel>> UpdateWithHttpMessagesAsync(int id, string version, CompanyInputViewModel value = default(CompanyInputViewModel), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Takes no filters or paging and returns basic info for every company the server lists.
        /// </summary>
        Task<HttpOperationResponse<IList<CompanyBasicInfoViewModel>>> GetBasicInfoForAllCompaniesWithHttpMessagesAsync(string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Unlike Get, sortBy defaults to "Id" and asc to true. Optional defaults are compiled into
        /// each call site from the type the call is made through, so a call through ICompany gets
        /// these values even if an implementing class declares different ones.
        /// </summary>
        Task<HttpOperationResponse<IList<GenericViewModelInt32>>> GetGenericWithHttpMessagesAsync(string version, int? page = default(int?), int? count = default(int?), string sortBy = "Id", bool? asc = true, IList<int?> id = default(IList<int?>), IList<string> name = default(IList<string>), IList<int?> companyType = default(IList<int?>), bool? isDeleted = default(bool?), bool? isBlacklisted = default(bool?), bool? isConfirmed = default(bool?), bool? allowsSelfRegistration = default(bool?), IList<string> emailDomain = default(IList<string>), string searchText = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Takes the same filters as GetGeneric but has no sortBy or asc, and returns only nullable
        /// ids.
        /// </summary>
        Task<HttpOperationResponse<IList<int?>>> GetIdsWithHttpMessagesAsync(string version, int? page = default(int?), int? count = default(int?), IList<int?> id = default(IList<int?>), IList<string> name = default(IList<string>), IList<int?> companyType = default(IList<int?>), bool? isDeleted = default(bool?), bool? isBlacklisted = default(bool?), bool? isConfirmed = default(bool?), bool? allowsSelfRegistration = default(bool?), IList<string> emailDomain = default(IList<string>), string searchText = default(string), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// companyId comes before version, as the id does in the other single-company members.
        /// </summary>
        Task<HttpOperationResponse<IList<CompanyProfileViewModel>>> GetCompanyProfilesWithHttpMessagesAsync(int companyId, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// sortBy defaults to lowercase "name" here, while GetGeneric defaults to "Id". Paging and
        /// search are optional.
        /// </summary>
        Task<HttpOperationResponse<IList<CompanyBasicInfoViewModel>>> GetBasicInfoDataByNameSearchWithHttpMessagesAsync(string version, int? page = default(int?), int? count = default(int?), string searchText = default(string), string sortBy = "name", Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// The email comes first, before version, and the result is one CompanyViewModel, not a
        /// list.
        /// </summary>
        Task<HttpOperationResponse<CompanyViewModel>> GetCompanyForSelfRegisterWithHttpMessagesAsync(string email, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
