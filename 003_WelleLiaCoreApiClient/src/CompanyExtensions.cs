/*
 * Gives callers of an ICompany operations group shorter entry points for each company endpoint, in
 * both a blocking and an awaitable form. Each blocking method runs its async twin and waits on it.
 * Each async method passes its arguments unchanged to the matching WithHttpMessagesAsync call on
 * the interface, with null for custom headers, and returns only the response Body. The response
 * wrapper is disposed as soon as the body is taken, so callers never see status codes or headers.
 * The class has no fields, so nothing is shared between calls; apart from parameter defaults, all
 * behaviour comes from the ICompany implementation.
 */
using Microsoft.Rest;
using WelleLia.CoreApiClient.Models;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// Extension methods for Company.
    /// </summary>
    public static class CompanyExtensions
    {
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            public static IList<CompanyViewModel> Get(this ICompany operations, string version, int? page = default(int?), int? count = default(int?), string sortBy = default(string),  bool? asc = default(bool?), IList<int?> id = default(IList<int?>), IList<string> name = default(IList<string>), IList<int?> companyType = default(IList<int?>),  bool? isDeleted = default(bool?),  bool? isBlacklisted = default(bool?),  bool? isConfirmed = default(bool?),  bool? allowsSelfRegistration = default(bool?), IList<string> emailDomain = default(IList<string>), string searchText = default(string))
            {
                // Blocks the calling thread until GetAsync finishes. GetAwaiter().GetResult()
                // rethrows the operation's own exception rather than wrapping it in an
                // AggregateException, so callers catch the same exception types as with the async
                // form. Filters left at their defaults go through as null.
                return operations.GetAsync(version, page, count, sortBy, asc, id, name, companyType, isDeleted, isBlacklisted, isConfirmed, allowsSelfRegistration, emailDomain, searchText).GetAwaiter().GetResult();
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<IList<CompanyViewModel>> GetAsync(this ICompany operations, string version, int? page = default(int?), int? count = default(int?), string sortBy = default(string),  bool? asc = default(bool?), IList<int?> id = default(IList<int?>), IList<string> name = default(IList<string>), IList<int?> companyType = default(IList<int?>),  bool? isDeleted = default(bool?),  bool? isBlacklisted = default(bool?),  bool? isConfirmed = default(bool?),  bool? allowsSelfRegistration = default(bool?), IList<string> emailDomain = default(IList<string>), string searchText = default(string), CancellationToken cancellationToken = default(CancellationToken))
            {
                // The null argument is the custom-headers collection, so no extra headers are
                // added here. ConfigureAwait(false) lets this await resume without the caller's
                // synchronization context, which the blocking Get relies on while it waits on this
                // task. The using block disposes the response wrapper once Body has been read.
                using (var _result = await operations.GetWithHttpMessagesAsync(version, page, count, sortBy, asc, id, name, companyType, isDeleted, isBlacklisted, isConfirmed, allowsSelfRegistration, emailDomain, searchText, null, cancellationToken).ConfigureAwait(false))
                {
                    // Only Body leaves this method; the status and headers are dropped along with
                    // the disposed wrapper.
                    return _result.Body;
                }
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            public static void Delete(this ICompany operations, string version, IList<int?> ids = default(IList<int?>))
            {
                // DeleteAsync returns no result, so this wrapper only waits for it to complete and
                // lets any exception propagate. A null ids list is passed on unchanged.
                operations.DeleteAsync(version, ids).GetAwaiter().GetResult();
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task DeleteAsync(this ICompany operations, string version, IList<int?> ids = default(IList<int?>), CancellationToken cancellationToken = default(CancellationToken))
            {
                (await operations.DeleteWithHttpMessagesAsync(version, ids, null, cancellationToken).ConfigureAwait(false)).Dispose();
            }

            /// <summary>
            /// Creates a company from value by blocking on InsertAsync. The result is typed as
            /// object, so callers must cast or inspect it themselves. value defaults to null and is
            /// forwarded as it is.
            /// </summary>
            public static object Insert(this ICompany operations, string version, CompanyInputViewModel value = default(CompanyInputViewModel))
            {
                // Same blocking pattern as the other wrappers: a failure in
                // InsertWithHttpMessagesAsync surfaces here as the original exception.
                return operations.InsertAsync(version, value).GetAwaiter().GetResult();
            }

            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<object> InsertAsync(this ICompany operations, string version, CompanyInputViewModel value = default(CompanyInputViewModel), CancellationToken cancellationToken = default(CancellationToken))
            {
                // Sends value with no custom headers. The untyped Body is returned as the
                // interface produced it, so its runtime type depends on the ICompany
                // implementation.
                using (var _result = await operations.InsertWithHttpMessagesAsync(version, value, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <summary>
            /// Fetches a single company by id, unlike Get, which returns a filtered list. Here id
            /// comes before version, the reverse of the list methods, where version is the first
            /// argument.
            /// </summary>
            public static CompanyViewModel Get1(this ICompany operations, int id, string version)
            {
                return operations.Get1Async(id, version).GetAwaiter().GetResult();
            }

            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<CompanyViewModel> Get1Async(this ICompany operations, int id, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                // Same forwarding as the other async methods: null headers, the caller's
                // cancellation token, and the wrapper disposed after Body is taken.
                using (var _result = await operations.Get1WithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <summary>
            /// Sends value for the company with the given id by blocking on UpdateAsync, and
            /// returns the CompanyViewModel from the response body. As in Get1, id comes before
            /// version.
            /// </summary>
            public static CompanyViewModel Update(this ICompany operations, int id, string version, CompanyInputViewModel value = default(CompanyInputViewModel))
            {
                return operations.UpdateAsync(id, version, value).GetAwaiter().GetResult();
            }

            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<CompanyViewModel> UpdateAsync(this ICompany operations, int id, string version, CompanyInputViewModel value = default(CompanyInputViewModel), CancellationToken cancellationToken = default(CancellationToken))
            {
                // id, version and value reach UpdateWithHttpMessagesAsync unchanged; nothing here
                // checks value for null before sending.
                using (var _result = await operations.UpdateWithHttpMessagesAsync(id, version, value, null, cancellationToken).ConfigureAwait(false))
                {
                    // The returned model comes from the response body, not from the value that was
                    // sent.
                    return _result.Body;
                }
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            public static IList<CompanyBasicInfoViewModel> GetBasicInfoForAllCompanies(this ICompany operations, string version)
            {
                // Takes no filter, paging or sort arguments, so version is the only thing that
                // varies between calls.
                return operations.GetBasicInfoForAllCompaniesAsync(version).GetAwaiter().GetResult();
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<IList<CompanyBasicInfoViewModel>> GetBasicInfoForAllCompaniesAsync(this ICompany operations, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                // Blocks nothing itself; the sync wrapper above does the waiting. The wrapper is
                // disposed after its Body list is returned.
                using (var _result = await operations.GetBasicInfoForAllCompaniesWithHttpMessagesAsync(version, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            public static IList<GenericViewModelInt32> GetGeneric(this ICompany operations, string version, int? page = default(int?), int? count = default(int?), string sortBy = "Id",  bool? asc = true, IList<int?> id = default(IList<int?>), IList<string> name = default(IList<string>), IList<int?> companyType = default(IList<int?>),  bool? isDeleted = default(bool?),  bool? isBlacklisted = default(bool?),  bool? isConfirmed = default(bool?),  bool? allowsSelfRegistration = default(bool?), IList<string> emailDomain = default(IList<string>), string searchText = default(string))
            {
                // Unlike Get, this method defaults sortBy to "Id" and asc to true, so a call that
                // leaves them out still sends an ascending sort on Id instead of null. For
                // example, GetGeneric(v) forwards sortBy "Id", asc true and null for every filter.
                return operations.GetGenericAsync(version, page, count, sortBy, asc, id, name, companyType, isDeleted, isBlacklisted, isConfirmed, allowsSelfRegistration, emailDomain, searchText).GetAwaiter().GetResult();
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<IList<GenericViewModelInt32>> GetGenericAsync(this ICompany operations, string version, int? page = default(int?), int? count = default(int?), string sortBy = "Id",  bool? asc = true, IList<int?> id = default(IList<int?>), IList<string> name = default(IList<string>), IList<int?> companyType = default(IList<int?>),  bool? isDeleted = default(bool?),  bool? isBlacklisted = default(bool?),  bool? isConfirmed = default(bool?),  bool? allowsSelfRegistration = default(bool?), IList<string> emailDomain = default(IList<string>), string searchText = default(string), CancellationToken cancellationToken = default(CancellationToken))
            {
                // The defaults in this signature are the values that reach
                // GetGenericWithHttpMessagesAsync. Passing null explicitly for sortBy or asc
                // overrides them and sends null.
                using (var _result = await operations.GetGenericWithHttpMessagesAsync(version, page, count, sortBy, asc, id, name, companyType, isDeleted, isBlacklisted, isConfirmed, allowsSelfRegistration, emailDomain, searchText, null, cancellationToken).ConfigureAwait(false))
                {
                    // Each element is a GenericViewModelInt32, not the full CompanyViewModel that
                    // Get returns for the same filters.
                    return _result.Body;
                }
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            public static IList<int?> GetIds(this ICompany operations, string version, int? page = default(int?), int? count = default(int?), IList<int?> id = default(IList<int?>), IList<string> name = default(IList<string>), IList<int?> companyType = default(IList<int?>),  bool? isDeleted = default(bool?),  bool? isBlacklisted = default(bool?),  bool? isConfirmed = default(bool?),  bool? allowsSelfRegistration = default(bool?), IList<string> emailDomain = default(IList<string>), string searchText = default(string))
            {
                // Takes the same filters as Get but has no sortBy or asc, so callers cannot choose
                // an ordering through this method. The list elements are nullable ints.
                return operations.GetIdsAsync(version, page, count, id, name, companyType, isDeleted, isBlacklisted, isConfirmed, allowsSelfRegistration, emailDomain, searchText).GetAwaiter().GetResult();
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<IList<int?>> GetIdsAsync(this ICompany operations, string version, int? page = default(int?), int? count = default(int?), IList<int?> id = default(IList<int?>), IList<string> name = default(IList<string>), IList<int?> companyType = default(IList<int?>),  bool? isDeleted = default(bool?),  bool? isBlacklisted = default(bool?),  bool? isConfirmed = default(bool?),  bool? allowsSelfRegistration = default(bool?), IList<string> emailDomain = default(IList<string>), string searchText = default(string), CancellationToken cancellationToken = default(CancellationToken))
            {
                // The positional order skips the sort parameters, so it differs from Get's
                // argument list. When adding a filter, keep this call in step with the interface
                // signature, or a value can land in the wrong same-typed slot.
                using (var _result = await operations.GetIdsWithHttpMessagesAsync(version, page, count, id, name, companyType, isDeleted, isBlacklisted, isConfirmed, allowsSelfRegistration, emailDomain, searchText, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            public static IList<CompanyProfileViewModel> GetCompanyProfiles(this ICompany operations, int companyId, string version)
            {
                // companyId selects which company's profiles are fetched; as in Get1, it comes
                // before version.
                return operations.GetCompanyProfilesAsync(companyId, version).GetAwaiter().GetResult();
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<IList<CompanyProfileViewModel>> GetCompanyProfilesAsync(this ICompany operations, int companyId, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                // Same pattern: null headers, the caller's token, and disposal once Body is read.
                using (var _result = await operations.GetCompanyProfilesWithHttpMessagesAsync(companyId, version, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            public static IList<CompanyBasicInfoViewModel> GetBasicInfoDataByNameSearch(this ICompany operations, string version, int? page = default(int?), int? count = default(int?), string searchText = default(string), string sortBy = "name")
            {
                // sortBy defaults to lower-case "name", unlike GetGeneric's "Id". The string is
                // forwarded without any change to its case.
                return operations.GetBasicInfoDataByNameSearchAsync(version, page, count, searchText, sortBy).GetAwaiter().GetResult();
            }

            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<IList<CompanyBasicInfoViewModel>> GetBasicInfoDataByNameSearchAsync(this ICompany operations, string version, int? page = default(int?), int? count = default(int?), string searchText = default(string), string sortBy = "name", CancellationToken cancellationToken = default(CancellationToken))
            {
                // The argument order is version, page, count, searchText, sortBy, which differs
                // from Get, where sortBy comes before the filters and searchText comes last.
                using (var _result = await operations.GetBasicInfoDataByNameSearchWithHttpMessagesAsync(version, page, count, searchText, sortBy, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <summary>
            /// Returns a single CompanyViewModel looked up from an email address by blocking on
            /// GetCompanyForSelfRegisterAsync. email comes before version and is passed through
            /// without validation or trimming.
            /// </summary>
            public static CompanyViewModel GetCompanyForSelfRegister(this ICompany operations, string email, string version)
            {
                return operations.GetCompanyForSelfRegisterAsync(email, version).GetAwaiter().GetResult();
            }

            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<CompanyViewModel> GetCompanyForSelfRegisterAsync(this ICompany operations, string email, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                // Follows the same pattern as the other lookups: null headers, the caller's
                // cancellation token, and the wrapper disposed after Body is read.
                using (var _result = await operations.GetCompanyForSelfRegisterWithHttpMessagesAsync(email, version, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

    }
}
