using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// IFreeUser operations.
    /// </summary>
    public interface IFreeUser
    {
        /// <summary>
        /// Get a collection of free user
        /// </summary>
        /// <param name='version'>
        /// </param>
        /// <param name='page'>
        /// </param>
        /// <param name='count'>
        /// </param>
        /// <param name='firstName'>
        /// Filter for free user first name. Could be several values -
        /// ?FirstName=a&amp;FirstName=b
        /// </param>
        /// <param name='lastName'>
        /// Filter for free user last name. Could be several values -
        /// ?LastName=a&amp;LastName=b
        /// </param>
        /// <param name='company'>
        /// Filter for free user company. Could be several values -
        /// ?Company=a&amp;Company=b
        /// </param>
        /// <param name='companyType'>
        /// Filter for free user company type. 0-Unselected, 1-Major oil
        /// company, 2-Independent oil company, 3-Non integrated oil and gas
        /// company, 4-Service oil and gas company, 5-Government Agency,
        /// 6-Investment Company, Could be several values -
        /// ?CompanyType=1&amp;CompanyType=2
        /// </param>
        /// <param name='status'>
        /// Filter for free user status. 1-None, 2-Pending, 3-Approved, 4-Denied
        /// Could be several values - ?Status=1&amp;Status=2
        /// </param>
        /// <param name='cityNew'>
        /// Identifiers of cities which are used for free user filtering
        /// </param>
        /// <param name='country'>
        /// Identifiers of countries which are used for free user filtering
        /// </param>
        /// <param name='emailAddress'>
        /// Filter for free user email. Could be several values -
        /// ?EmailAddress=a&amp;EmailAddress=b
        /// </param>
        /// <param name='phone'>
        /// Filter for free user phone. Could be several values -
        /// ?Phone=a&amp;Phone=b
        /// </param>
        /// <param name='createdDate'>
        /// Filter for free user created date. Could be several values -
        /// ?CreatedDate=a&amp;CreatedDate=b
        /// </param>
        /// <param name='role'>
        /// Identifiers of roles which are used for free user filtering
        /// </param>
        /// <param name='division'>
        /// Identifiers of divisions which are used for free user filtering
        /// </param>
        /// <param name='freeUserStatus'>
        /// Identifiers of free user statuses which are used for free user
        /// filtering
        /// </param>
        /// <param name='campaignName'>
        /// Identifiers of campaingn names which are used for free user
        /// filtering
        /// </param>
        /// <param name='customHeaders'>
        /// Headers that will be added to request.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        Task<Microsoft.Rest.HttpOperationResponse<IList<FreeUserViewModel>>> GetFreeUsersWithHttpMessagesAsync(string version, int? page = default, int? count = default, IList<string> firstName = default, IList<string> lastName = default, IList<string> company = default, IList<int?> companyType = default, IList<int?> status = default, IList<int?> cityNew = default, IList<string> country = default, IList<string> emailAddress = default, IList<string> phone = default, IList<string> createdDate = default, IList<int?> role = default, IList<int?> division = default, IList<int?> freeUserStatus = default, IList<string> campaignName = default, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Add new free user
        /// </summary>
        /// <param name='version'>
        /// </param>
        /// <param name='viewModel'>
        /// </param>
        /// <param name='customHeaders'>
        /// Headers that will be added to request.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        Task<Microsoft.Rest.HttpOperationResponse<object>> PostWithHttpMessagesAsync(string version, FreeUserInputViewModel viewModel = default, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Update a free user
        /// </summary>
        /// <param name='id'>
        /// Free user identifier
        /// </param>
        /// <param name='version'>
        /// </param>
        /// <param name='freeUser'>
        /// </param>
        /// <param name='customHeaders'>
        /// Headers that will be added to request.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        Task<Microsoft.Rest.HttpOperationResponse<FreeUserViewModel>> UpdateFreeUserWithHttpMessagesAsync(int id, string version, FreeUserInputUpdateViewModel freeUser = default, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Update marketing fields in free user
        /// </summary>
        /// <param name='version'>
        /// </param>
        /// <param name='data'>
        /// Mass update data
        /// </param>
        /// <param name='customHeaders'>
        /// Headers that will be added to request.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        Task<Microsoft.Rest.HttpOperationResponse<bool?>> MassFreeUserUpdateWithHttpMessagesAsync(string version, MassFreeUserUpdateData data = default, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Register free solution user
        /// </summary>
        /// <param name='version'>
        /// </param>
        /// <param name='viewModel'>
        /// </param>
        /// <param name='customHeaders'>
        /// Headers that will be added to request.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        Task<Microsoft.Rest.HttpOperationResponse<object>> PostRegisterFreeSolutionUserWithHttpMessagesAsync(string version, FreeUserInputViewModel viewModel = default, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Update free user status
        /// </summary>
        /// <param name='id'>
        /// Free user identifier
        /// </param>
        /// <param name='freeUserStatus'>
        /// Free user status identifier
        /// </param>
        /// <param name='version'>
        /// </param>
        /// <param name='customHeaders'>
        /// Headers that will be added to request.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        Task<Microsoft.Rest.HttpOperationResponse<FreeUserViewModel>> UpdateFreeUserStatusWithHttpMessagesAsync(int id, int freeUserStatus, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
