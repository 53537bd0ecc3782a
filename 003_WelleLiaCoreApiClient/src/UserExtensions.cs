using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// Extension methods for IUser.
    /// </summary>
    public static class UserExtensions
    {
            /// <summary>
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='page'>
            /// </param>
            /// <param name='count'>
            /// </param>
            /// <param name='sortBy'>
            /// </param>
            /// <param name='asc'>
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='firstName'>
            /// </param>
            /// <param name='lastName'>
            /// </param>
            /// <param name='city'>
            /// </param>
            /// <param name='cityNew'>
            /// </param>
            /// <param name='country'>
            /// </param>
            /// <param name='company'>
            /// </param>
            /// <param name='userStatus'>
            /// </param>
            /// <param name='state'>
            /// </param>
            /// <param name='division'>
            /// </param>
            /// <param name='role'>
            /// </param>
            /// <param name='companyType'>
            /// </param>
            /// <param name='cRMStatus'>
            /// </param>
            /// <param name='assignedTo'>
            /// </param>
            /// <param name='userType'>
            /// </param>
            /// <param name='welcomeEmailSentDate'>
            /// </param>
            /// <param name='username'>
            /// </param>
            /// <param name='emailAddress'>
            /// </param>
            /// <param name='mobilePhone'>
            /// </param>
            /// <param name='notes'>
            /// </param>
            /// <param name='numberOfAllowedSessions'>
            /// </param>
            /// <param name='lastPasswordChange'>
            /// </param>
            /// <param name='registeredDate'>
            /// </param>
            /// <param name='createdDate'>
            /// </param>
            /// <param name='modifiedDate'>
            /// </param>
            /// <param name='createdBy'>
            /// </param>
            /// <param name='modifiedBy'>
            /// </param>
            /// <param name='isDeleted'>
            /// </param>
            /// <param name='isActive'>
            /// </param>
            /// <param name='profileId'>
            /// </param>
            /// <param name='productRelationshipType'>
            /// </param>
            /// <param name='product'>
            /// </param>
            /// <param name='continent'>
            /// </param>
            /// <param name='companyProfile'>
            /// </param>
            /// <param name='lastSession'>
            /// </param>
            /// <param name='expiration'>
            /// </param>
            /// <param name='latestCubeBrowserVersionUsed'>
            /// </param>
            /// <param name='assignedBD'>
            /// </param>
            /// <param name='assignedCA'>
            /// </param>
            /// <param name='productType'>
            /// </param>
            /// <param name='productTypeSubscriptionType'>
            /// </param>
            /// <param name='lastCPSession'>
            /// </param>
            /// <param name='hasSpecificDocumentAccess'>
            /// </param>
            /// <param name='reminderEmailSentDate'>
            /// </param>
            /// <param name='title'>
            /// </param>
            public static IList<UserViewModel> Get(this IUser operations, string version, int? page = default(int?), int? count = default(int?), string sortBy = default(string), bool? asc = default(bool?), IList<int?> id = default(IList<int?>), IList<string> firstName = default(IList<string>), IList<string> lastName = default(IList<string>), IList<string> city = default(IList<string>), IList<int?> cityNew = default(IList<int?>), IList<int?> country = default(IList<int?>), IList<int?> company = default(IList<int?>), IList<string> userStatus = default(IList<string>), IList<int?> state = default(IList<int?>), IList<int?> division = default(IList<int?>), IList<int?> role = default(IList<int?>), IList<int?> companyType = default(IList<int?>), IList<string> cRMStatus = default(IList<string>), IList<string> assignedTo = default(IList<string>), IList<int?> userType = default(IList<int?>), IList<string> welcomeEmailSentDate = default(IList<string>), IList<string> username = default(IList<string>), IList<string> emailAddress = default(IList<string>), IList<string> mobilePhone = default(IList<string>), IList<string> notes = default(IList<string>), IList<string> numberOfAllowedSessions = default(IList<string>), IList<string> lastPasswordChange = default(IList<string>), IList<string> registeredDate = default(IList<string>), IList<string> createdDate = default(IList<string>), IList<string> modifiedDate = default(IList<string>), IList<string> createdBy = default(IList<string>), IList<string> modifiedBy = default(IList<string>), bool? isDeleted = default(bool?), bool? isActive = default(bool?), IList<string> profileId = default(IList<string>), int? productRelationshipType = default(int?), IList<int?> product = default(IList<int?>), IList<int?> continent = default(IList<int?>), IList<int?> companyProfile = default(IList<int?>), IList<string> lastSession = default(IList<string>), IList<string> expiration = default(IList<string>), IList<string> latestCubeBrowserVersionUsed = default(IList<string>), IList<string> assignedBD = default(IList<string>), IList<string> assignedCA = default(IList<string>), IList<int?> productType = default(IList<int?>), bool? productTypeSubscriptionType = default(bool?), IList<string> lastCPSession = default(IList<string>), bool? hasSpecificDocumentAccess = default(bool?), IList<string> reminderEmailSentDate = default(IList<string>), IList<string> title = default(IList<string>))
            {
                // Blocks the calling thread until the request finishes. GetAwaiter().GetResult()
                // rethrows the original exception instead of wrapping it in an AggregateException.
                return operations.GetAsync(version, page, count, sortBy, asc, id, firstName, lastName, city, cityNew, country, company, userStatus, state, division, role, companyType, cRMStatus, assignedTo, userType, welcomeEmailSentDate, username, emailAddress, mobilePhone, notes, numberOfAllowedSessions, lastPasswordChange, registeredDate, createdDate, modifiedDate, createdBy, modifiedBy, isDeleted, isActive, profileId, productRelationshipType, product, continent, companyProfile, lastSession, expiration, latestCubeBrowserVersionUsed, assignedBD, assignedCA, productType, productTypeSubscriptionType, lastCPSession, hasSpecificDocumentAccess, reminderEmailSentDate, title).GetAwaiter().GetResult();
            }
    
            /// <summary>
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='page'>
            /// </param>
            /// <param name='count'>
            /// </param>
            /// <param name='sortBy'>
            /// </param>
            /// <param name='asc'>
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='firstName'>
            /// </param>
            /// <param name='lastName'>
            /// </param>
            /// <param name='city'>
            /// </param>
            /// <param name='cityNew'>
            /// </param>
            /// <param name='country'>
            /// </param>
            /// <param name='company'>
            /// </param>
            /// <param name='userStatus'>
            /// </param>
            /// <param name='state'>
            /// </param>
            /// <param name='division'>
            /// </param>
            /// <param name='role'>
            /// </param>
            /// <param name='companyType'>
            /// </param>
            /// <param name='cRMStatus'>
            /// </param>
            /// <param name='assignedTo'>
            /// </param>
            /// <param name='userType'>
            /// </param>
            /// <param name='welcomeEmailSentDate'>
            /// </param>
            /// <param name='username'>
            /// </param>
            /// <param name='emailAddress'>
            /// </param>
            /// <param name='mobilePhone'>
            /// </param>
            /// <param name='notes'>
            /// </param>
            /// <param name='numberOfAllowedSessions'>
            /// </param>
            /// <param name='lastPasswordChange'>
            /// </param>
            /// <param name='registeredDate'>
            /// </param>
            /// <param name='createdDate'>
            /// </param>
            /// <param name='modifiedDate'>
            /// </param>
            /// <param name='createdBy'>
            /// </param>
            /// <param name='modifiedBy'>
            /// </param>
            /// <param name='isDeleted'>
            /// </param>
            /// <param name='isActive'>
            /// </param>
            /// <param name='profileId'>
            /// </param>
            /// <param name='productRelationshipType'>
            /// </param>
            /// <param name='product'>
            /// </param>
            /// <param name='continent'>
            /// </param>
            /// <param name='companyProfile'>
            /// </param>
            /// <param name='lastSession'>
            /// </param>
            /// <param name='expiration'>
            /// </param>
            /// <param name='latestCubeBrowserVersionUsed'>
            /// </param>
            /// <param name='assignedBD'>
            /// </param>
            /// <param name='assignedCA'>
            /// </param>
            /// <param name='productType'>
            /// </param>
            /// <param name='productTypeSubscriptionType'>
            /// </param>
            /// <param name='lastCPSession'>
            /// </param>
            /// <param name='hasSpecificDocumentAccess'>
            /// </param>
            /// <param name='reminderEmailSentDate'>
            /// </param>
            /// <param name='title'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<IList<UserViewModel>> GetAsync(this IUser operations, string version, int? page = default(int?), int? count = default(int?), string sortBy = default(string), bool? asc = default(bool?), IList<int?> id = default(IList<int?>), IList<string> firstName = default(IList<string>), IList<string> lastName = default(IList<string>), IList<string> city = default(IList<string>), IList<int?> cityNew = default(IList<int?>), IList<int?> country = default(IList<int?>), IList<int?> company = default(IList<int?>), IList<string> userStatus = default(IList<string>), IList<int?> state = default(IList<int?>), IList<int?> division = default(IList<int?>), IList<int?> role = default(IList<int?>), IList<int?> companyType = default(IList<int?>), IList<string> cRMStatus = default(IList<string>), IList<string> assignedTo = default(IList<string>), IList<int?> userType = default(IList<int?>), IList<string> welcomeEmailSentDate = default(IList<string>), IList<string> username = default(IList<string>), IList<string> emailAddress = default(IList<string>), IList<string> mobilePhone = default(IList<string>), IList<string> notes = default(IList<string>), IList<string> numberOfAllowedSessions = default(IList<string>), IList<string> lastPasswordChange = default(IList<string>), IList<string> registeredDate = default(IList<string>), IList<string> createdDate = default(IList<string>), IList<string> modifiedDate = default(IList<string>), IList<string> createdBy = default(IList<string>), IList<string> modifiedBy = default(IList<string>), bool? isDeleted = default(bool?), bool? isActive = default(bool?), IList<string> profileId = default(IList<string>), int? productRelationshipType = default(int?), IList<int?> product = default(IList<int?>), IList<int?> continent = default(IList<int?>), IList<int?> companyProfile = default(IList<int?>), IList<string> lastSession = default(IList<string>), IList<string> expiration = default(IList<string>), IList<string> latestCubeBrowserVersionUsed = default(IList<string>), IList<string> assignedBD = default(IList<string>), IList<string> assignedCA = default(IList<string>), IList<int?> productType = default(IList<int?>), bool? productTypeSubscriptionType = default(bool?), IList<string> lastCPSession = default(IList<string>), bool? hasSpecificDocumentAccess = default(bool?), IList<string> reminderEmailSentDate = default(IList<string>), IList<string> title = default(IList<string>), CancellationToken cancellationToken = default(CancellationToken))
            {
                // Arguments are passed by position, so their order must match the order of the
                // parameters of GetWithHttpMessagesAsync exactly. Many neighbouring parameters
                // share a type (IList<string> or IList<int?>), so a swap still compiles and
                // silently sends a value under the wrong filter. The null is the custom headers
                // argument.
                using (var _result = await operations.GetWithHttpMessagesAsync(version, page, count, sortBy, asc, id, firstName, lastName, city, cityNew, country, company, userStatus, state, division, role, companyType, cRMStatus, assignedTo, userType, welcomeEmailSentDate, username, emailAddress, mobilePhone, notes, numberOfAllowedSessions, lastPasswordChange, registeredDate, createdDate, modifiedDate, createdBy, modifiedBy, isDeleted, isActive, profileId, productRelationshipType, product, continent, companyProfile, lastSession, expiration, latestCubeBrowserVersionUsed, assignedBD, assignedCA, productType, productTypeSubscriptionType, lastCPSession, hasSpecificDocumentAccess, reminderEmailSentDate, title, null, cancellationToken).ConfigureAwait(false))
                {
                    // The body is already read into Body before the response is disposed, so
                    // returning it from inside the using block is fine. The using releases the
                    // HTTP request and response objects when the method returns, on success or on
                    // an exception.
                    return _result.Body;
                }
            }
    
            /// <summary>
            /// </summary>
            /// <remarks>
            /// Model parameters must be decorated with HttpPostAttribute or
            /// HttpPutAttribute.
            /// To update a user's information, you will need to be part of Jallalin
            /// organization account and hold the role of account manager. If you don't,
            /// just fetch a instance of the user by providing the user ID and change
            /// the properties you want to update and pass viewModel back to the web api.
            /// NOTE: the email address of the user is really important. This can not be
            /// duplicated or have the same format as another user email address. If
            /// you update the email address and it happens to match another user email
            /// - you will get an error message and the request will fail. The request
            /// will also fail if the user currently is logged in.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='viewModel'>
            /// </param>
            public static object Post(this IUser operations, string version, UserInputViewModel viewModel = default(UserInputViewModel))
            {
                // Blocks until the request finishes. Errors from the server come back as
                // exceptions, not as a return value, and the untyped body is returned as it was
                // received.
                return operations.PostAsync(version, viewModel).GetAwaiter().GetResult();
            }
    
            /// <summary>
            /// Model parameters must be decorated with HttpPostAttribute or
            /// HttpPutAttribute.
            /// To update a user's information, you will need to be part of Jallalin
            /// organization account and hold the role of account manager. If you don't,
            /// just fetch a instance of the user by providing the user ID and change
            /// the properties you want to update and pass viewModel back to the web api.
            /// NOTE: the email address of the user is really important. This can not be
            /// duplicated or have the same format as another user email address. If
            /// you update the email address and it happens to match another user email
            /// - you will get an error message and the request will fail. The request
            /// will also fail if the user currently is logged in.
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='viewModel'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<object> PostAsync(this IUser operations, string version, UserInputViewModel viewModel = default(UserInputViewModel), CancellationToken cancellationToken = default(CancellationToken))
            {
                // The null is the custom headers argument. The response wrapper is disposed once
                // Body has been taken.
                using (var _result = await operations.PostWithHttpMessagesAsync(version, viewModel, null, cancellationToken).ConfigureAwait(false))
                {
                    // The result is typed as object, so callers must cast or inspect whatever the
                    // service returns.
                    return _result.Body;
                }
            }
    
            /// <summary>
            /// </summary>
            /// <remarks>
            /// Fetch a user by providing the users Jallalin ID.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='version'>
            /// </param>
            public static UserViewModel Get1(this IUser operations, int id, string version)
            {
                // Blocks the caller. Note that id comes before version here, while most other
                // calls take version first.
                return operations.Get1Async(id, version).GetAwaiter().GetResult();
            }
    
            /// <summary>
            /// Fetch a user by providing the users Jallalin ID.
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<UserViewModel> Get1Async(this IUser operations, int id, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                // The argument order id, version follows the signature of
                // Get1WithHttpMessagesAsync. Swapping them will not compile, because one is an int
                // and the other a string.
                using (var _result = await operations.Get1WithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false))
                {
                    // The wrapper is disposed after the body is taken. Callers keep only the
                    // deserialized UserViewModel.
                    return _result.Body;
                }
            }
    
            /// <summary>
            /// </summary>
            /// <remarks>
            /// Model parameters must be decorated with HttpPostAttribute or
            /// HttpPutAttribute.
            /// To update a user's information, you will need to be part of Jallalin
            /// organization account and hold the role of account manager. If you don't,
            /// just fetch a instance of the user by providing the user ID and change
            /// the properties you want to update and pass viewModel back to the web api.
            /// NOTE: the email address of the user is really important. This can not be
            /// duplicated or have the same format as another user email address. If
            /// you update the email address and it happens to match another user email
            /// - you will get an error message and the request will fail. The request
            /// will also fail if the user currently is logged in.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='viewModel'>
            /// </param>
            public static object Update(this IUser operations, int id, string version, UserInputViewModel viewModel = default(UserInputViewModel))
            {
                // Blocks until the update finishes. Per the remarks above, a duplicate e-mail
                // address or a user who is currently logged in makes the request fail, and that
                // failure surfaces here as an exception.
                return operations.UpdateAsync(id, version, viewModel).GetAwaiter().GetResult();
            }
    
            /// <summary>
            /// Model parameters must be decorated with HttpPostAttribute or
            /// HttpPutAttribute.
            /// To update a user's information, you will need to be part of Jallalin
            /// organization account and hold the role of account manager. If you don't,
            /// just fetch a instance of the user by providing the user ID and change
            /// the properties you want to update and pass viewModel back to the web api.
            /// NOTE: the email address of the user is really important. This can not be
            /// duplicated or have the same format as another user email address. If
            /// you update the email address and it happens to match another user email
            /// - you will get an error message and the request will fail. The request
            /// will also fail if the user currently is logged in.
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='viewModel'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<object> UpdateAsync(this IUser operations, int id, string version, UserInputViewModel viewModel = default(UserInputViewModel), CancellationToken cancellationToken = default(CancellationToken))
            {
                // The id in the path and the viewModel in the body are sent separately. Nothing in
                // this method checks that they refer to the same user.
                using (var _result = await operations.UpdateWithHttpMessagesAsync(id, version, viewModel, null, cancellationToken).ConfigureAwait(false))
                {
                    // The untyped body is returned once the wrapper has been disposed.
                    return _result.Body;
                }
            }
    
            /// <summary>
            /// </summary>
            /// <remarks>
            /// Fetch the currently logged in user.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            public static UserViewModel GetCurrentUser(this IUser operations, string version)
            {
                // Blocks the caller. The result depends on the credentials the client was built
                // with, not on any argument.
                return operations.GetCurrentUserAsync(version).GetAwaiter().GetResult();
            }
    
            /// <summary>
            /// Fetch the currently logged in user.
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<UserViewModel> GetCurrentUserAsync(this IUser operations, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                // Takes no user id. The service decides which user counts as current.
                using (var _result = await operations.GetCurrentUserWithHttpMessagesAsync(version, null, cancellationToken).ConfigureAwait(false))
                {
                    // The wrapper is disposed once Body has been read.
                    return _result.Body;
                }
            }
    
            /// <summary>
            /// </summary>
            /// <remarks>
            /// Delete users!
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='userIds'>
            /// </param>
            public static IList<UserViewModel> DeleteUsers(this IUser operations, string version, IList<int?> userIds = default(IList<int?>))
            {
                // Blocks until the deletion finishes. A null userIds is passed through unchanged,
                // and this method does not check it.
                return operations.DeleteUsersAsync(version, userIds).GetAwaiter().GetResult();
            }
    
            /// <summary>
            /// Delete users!
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='userIds'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<IList<UserViewModel>> DeleteUsersAsync(this IUser operations, string version, IList<int?> userIds = default(IList<int?>), CancellationToken cancellationToken = default(CancellationToken))
            {
                // The list of ids goes to the service as given. Duplicate or null entries are not
                // filtered out here.
                using (var _result = await operations.DeleteUsersWithHttpMessagesAsync(version, userIds, null, cancellationToken).ConfigureAwait(false))
                {
                    // The returned list comes from the service body. This method never builds or
                    // trims it.
                    return _result.Body;
                }
            }
    
            /// <summary>
            /// </summary>
            /// <remarks>
            /// Disable or enable users.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='userIds'>
            /// </param>
            public static IList<UserViewModel> DisableUsers(this IUser operations, string version, IList<int?> userIds = default(IList<int?>))
            {
                // Blocks the caller. The remarks text is shared with EnableUsers; this method
                // calls the disable operation.
                return operations.DisableUsersAsync(version, userIds).GetAwaiter().GetResult();
            }
    
            /// <summary>
            /// Disable or enable users.
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='userIds'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<IList<UserViewModel>> DisableUsersAsync(this IUser operations, string version, IList<int?> userIds = default(IList<int?>), CancellationToken cancellationToken = default(CancellationToken))
            {
                // Calls DisableUsersWithHttpMessagesAsync. Keep this separate from
                // EnableUsersAsync, because the two have identical signatures and mixing them up
                // would still compile.
                using (var _result = await operations.DisableUsersWithHttpMessagesAsync(version, userIds, null, cancellationToken).ConfigureAwait(false))
                {
                    // The wrapper is disposed after the body is returned.
                    return _result.Body;
                }
            }
    
            /// <summary>
            /// </summary>
            /// <remarks>
            /// Get a list of email-addresses that are already in our system.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='emailList'>
            /// </param>
            public static IList<string> GetDuplicateEmails(this IUser operations, string version, IList<string> emailList = default(IList<string>))
            {
                // Blocks the caller. The result lists which of the given addresses are already in
                // the system, as reported by the service.
                return operations.GetDuplicateEmailsAsync(version, emailList).GetAwaiter().GetResult();
            }
    
            /// <summary>
            /// Get a list of email-addresses that are already in our system.
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='emailList'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<IList<string>> GetDuplicateEmailsAsync(this IUser operations, string version, IList<string> emailList = default(IList<string>), CancellationToken cancellationToken = default(CancellationToken))
            {
                // The addresses are sent as given. Any case or whitespace matching is done by the
                // service, not here.
                using (var _result = await operations.GetDuplicateEmailsWithHttpMessagesAsync(version, emailList, null, cancellationToken).ConfigureAwait(false))
                {
                    // The wrapper is disposed after the body is taken.
                    return _result.Body;
                }
            }
    
            /// <summary>
            /// </summary>
            /// <remarks>
            /// Disable or enable users.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='userIds'>
            /// </param>
            public static IList<UserViewModel> EnableUsers(this IUser operations, string version, IList<int?> userIds = default(IList<int?>))
            {
                // Blocks the caller. The remarks text is shared with DisableUsers; this method
                // calls the enable operation.
                return operations.EnableUsersAsync(version, userIds).GetAwaiter().GetResult();
            }
    
            /// <summary>
            /// Disable or enable users.
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='userIds'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<IList<UserViewModel>> EnableUsersAsync(this IUser operations, string version, IList<int?> userIds = default(IList<int?>), CancellationToken cancellationToken = default(CancellationToken))
            {
                // Calls EnableUsersWithHttpMessagesAsync. Its signature is identical to the
                // disable call, so the compiler will not catch a mix-up.
                using (var _result = await operations.EnableUsersWithHttpMessagesAsync(version, userIds, null, cancellationToken).ConfigureAwait(false))
                {
                    // The wrapper is disposed after the body is taken.
                    return _result.Body;
                }
            }
    
            /// <summary>
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='page'>
            /// </param>
            /// <param name='count'>
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='firstName'>
            /// </param>
            /// <param name='lastName'>
            /// </param>
            /// <param name='city'>
            /// </param>
            /// <param name='cityNew'>
            /// </param>
            /// <param name='country'>
            /// </param>
            /// <param name='company'>
            /// </param>
            /// <param name='userStatus'>
            /// </param>
            /// <param name='state'>
            /// </param>
            /// <param name='division'>
            /// </param>
            /// <param name='role'>
            /// </param>
            /// <param name='companyType'>
            /// </param>
            /// <param name='cRMStatus'>
            /// </param>
            /// <param name='assignedTo'>
            /// </param>
            /// <param name='userType'>
            /// </param>
            /// <param name='welcomeEmailSentDate'>
            /// </param>
            /// <param name='username'>
            /// </param>
            /// <param name='emailAddress'>
            /// </param>
            /// <param name='mobilePhone'>
            /// </param>
            /// <param name='notes'>
            /// </param>
            /// <param name='numberOfAllowedSessions'>
            /// </param>
            /// <param name='lastPasswordChange'>
            /// </param>
            /// <param name='registeredDate'>
            /// </param>
            /// <param name='createdDate'>
            /// </param>
            /// <param name='modifiedDate'>
            /// </param>
            /// <param name='createdBy'>
            /// </param>
            /// <param name='modifiedBy'>
            /// </param>
            /// <param name='isDeleted'>
            /// </param>
            /// <param name='isActive'>
            /// </param>
            /// <param name='profileId'>
            /// </param>
            /// <param name='productRelationshipType'>
            /// </param>
            /// <param name='product'>
            /// </param>
            /// <param name='continent'>
            /// </param>
            /// <param name='companyProfile'>
            /// </param>
            /// <param name='lastSession'>
            /// </param>
            /// <param name='expiration'>
            /// </param>
            /// <param name='latestCubeBrowserVersionUsed'>
            /// </param>
            /// <param name='assignedBD'>
            /// </param>
            /// <param name='assignedCA'>
            /// </param>
            /// <param name='productType'>
            /// </param>
            /// <param name='productTypeSubscriptionType'>
            /// </param>
            /// <param name='lastCPSession'>
            /// </param>
            /// <param name='hasSpecificDocumentAccess'>
            /// </param>
            /// <param name='reminderEmailSentDate'>
            /// </param>
            /// <param name='title'>
            /// </param>
            public static IList<GenericViewModelInt32> GetGeneric(this IUser operations, string version, int? page = default(int?), int? count = default(int?), IList<int?> id = default(IList<int?>), IList<string> firstName = default(IList<string>), IList<string> lastName = default(IList<string>), IList<string> city = default(IList<string>), IList<int?> cityNew = default(IList<int?>), IList<int?> country = default(IList<int?>), IList<int?> company = default(IList<int?>), IList<string> userStatus = default(IList<string>), IList<int?> state = default(IList<int?>), IList<int?> division = default(IList<int?>), IList<int?> role = default(IList<int?>), IList<int?> companyType = default(IList<int?>), IList<string> cRMStatus = default(IList<string>), IList<string> assignedTo = default(IList<string>), IList<int?> userType = default(IList<int?>), IList<string> welcomeEmailSentDate = default(IList<string>), IList<string> username = default(IList<string>), IList<string> emailAddress = default(IList<string>), IList<string> mobilePhone = default(IList<string>), IList<string> notes = default(IList<string>), IList<string> numberOfAllowedSessions = default(IList<string>), IList<string> lastPasswordChange = default(IList<string>), IList<string> registeredDate = default(IList<string>), IList<string> createdDate = default(IList<string>), IList<string> modifiedDate = default(IList<string>), IList<string> createdBy = default(IList<string>), IList<string> modifiedBy = default(IList<string>), bool? isDeleted = default(bool?), bool? isActive = default(bool?), IList<string> profileId = default(IList<string>), int? productRelationshipType = default(int?), IList<int?> product = default(IList<int?>), IList<int?> continent = default(IList<int?>), IList<int?> companyProfile = default(IList<int?>), IList<string> lastSession = default(IList<string>), IList<string> expiration = default(IList<string>), IList<string> latestCubeBrowserVersionUsed = default(IList<string>), IList<string> assignedBD = default(IList<string>), IList<string> assignedCA = default(IList<string>), IList<int?> productType = default(IList<int?>), bool? productTypeSubscriptionType = default(bool?), IList<string> lastCPSession = default(IList<string>), bool? hasSpecificDocumentAccess = default(bool?), IList<string> reminderEmailSentDate = default(IList<string>), IList<string> title = default(IList<string>))
            {
                // Unlike Get, this method has no sortBy or asc parameters, so the positional list
                // starts filters straight after count. Copying the argument list from Get would
                // shift every value by two places.
                return operations.GetGenericAsync(version, page, count, id, firstName, lastName, city, cityNew, country, company, userStatus, state, division, role, companyType, cRMStatus, assignedTo, userType, welcomeEmailSentDate, username, emailAddress, mobilePhone, notes, numberOfAllowedSessions, lastPasswordChange, registeredDate, createdDate, modifiedDate, createdBy, modifiedBy, isDeleted, isActive, profileId, productRelationshipType, product, continent, companyProfile, lastSession, expiration, latestCubeBrowserVersionUsed, assignedBD, assignedCA, productType, productTypeSubscriptionType, lastCPSession, hasSpecificDocumentAccess, reminderEmailSentDate, title).GetAwaiter().GetResult();
            }
    
            /// <summary>
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='page'>
            /// </param>
            /// <param name='count'>
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='firstName'>
            /// </param>
            /// <param name='lastName'>
            /// </param>
            /// <param name='city'>
            /// </param>
            /// <param name='cityNew'>
            /// </param>
            /// <param name='country'>
            /// </param>
            /// <param name='company'>
            /// </param>
            /// <param name='userStatus'>
            /// </param>
            /// <param name='state'>
            /// </param>
            /// <param name='division'>
            /// </param>
            /// <param name='role'>
            /// </param>
            /// <param name='companyType'>
            /// </param>
            /// <param name='cRMStatus'>
            /// </param>
            /// <param name='assignedTo'>
            /// </param>
            /// <param name='userType'>
            /// </param>
            /// <param name='welcomeEmailSentDate'>
            /// </param>
            /// <param name='username'>
            /// </param>
            /// <param name='emailAddress'>
            /// </param>
            /// <param name='mobilePhone'>
            /// </param>
            /// <param name='notes'>
            /// </param>
            /// <param name='numberOfAllowedSessions'>
            /// </param>
            /// <param name='lastPasswordChange'>
            /// </param>
            /// <param name='registeredDate'>
            /// </param>
            /// <param name='createdDate'>
            /// </param>
            /// <param name='modifiedDate'>
            /// </param>
            /// <param name='createdBy'>
            /// </param>
            /// <param name='modifiedBy'>
            /// </param>
            /// <param name='isDeleted'>
            /// </param>
            /// <param name='isActive'>
            /// </param>
            /// <param name='profileId'>
            /// </param>
            /// <param name='productRelationshipType'>
            /// </param>
            /// <param name='product'>
            /// </param>
            /// <param name='continent'>
            /// </param>
            /// <param name='companyProfile'>
            /// </param>
            /// <param name='lastSession'>
            /// </param>
            /// <param name='expiration'>
            /// </param>
            /// <param name='latestCubeBrowserVersionUsed'>
            /// </param>
            /// <param name='assignedBD'>
            /// </param>
            /// <param name='assignedCA'>
            /// </param>
            /// <param name='productType'>
            /// </param>
            /// <param name='productTypeSubscriptionType'>
            /// </param>
            /// <param name='lastCPSession'>
            /// </param>
            /// <param name='hasSpecificDocumentAccess'>
            /// </param>
            /// <param name='reminderEmailSentDate'>
            /// </param>
            /// <param name='title'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<IList<GenericViewModelInt32>> GetGenericAsync(this IUser operations, string version, int? page = default(int?), int? count = default(int?), IList<int?> id = default(IList<int?>), IList<string> firstName = default(IList<string>), IList<string> lastName = default(IList<string>), IList<string> city = default(IList<string>), IList<int?> cityNew = default(IList<int?>), IList<int?> country = default(IList<int?>), IList<int?> company = default(IList<int?>), IList<string> userStatus = default(IList<string>), IList<int?> state = default(IList<int?>), IList<int?> division = default(IList<int?>), IList<int?> role = default(IList<int?>), IList<int?> companyType = default(IList<int?>), IList<string> cRMStatus = default(IList<string>), IList<string> assignedTo = default(IList<string>), IList<int?> userType = default(IList<int?>), IList<string> welcomeEmailSentDate = default(IList<string>), IList<string> username = default(IList<string>), IList<string> emailAddress = default(IList<string>), IList<string> mobilePhone = default(IList<string>), IList<string> notes = default(IList<string>), IList<string> numberOfAllowedSessions = default(IList<string>), IList<string> lastPasswordChange = default(IList<string>), IList<string> registeredDate = default(IList<string>), IList<string> createdDate = default(IList<string>), IList<string> modifiedDate = default(IList<string>), IList<string> createdBy = default(IList<string>), IList<string> modifiedBy = default(IList<string>), bool? isDeleted = default(bool?), bool? isActive = default(bool?), IList<string> profileId = default(IList<string>), int? productRelationshipType = default(int?), IList<int?> product = default(IList<int?>), IList<int?> continent = default(IList<int?>), IList<int?> companyProfile = default(IList<int?>), IList<string> lastSession = default(IList<string>), IList<string> expiration = default(IList<string>), IList<string> latestCubeBrowserVersionUsed = default(IList<string>), IList<string> assignedBD = default(IList<string>), IList<string> assignedCA = default(IList<string>), IList<int?> productType = default(IList<int?>), bool? productTypeSubscriptionType = default(bool?), IList<string> lastCPSession = default(IList<string>), bool? hasSpecificDocumentAccess = default(bool?), IList<string> reminderEmailSentDate = default(IList<string>), IList<string> title = default(IList<string>), CancellationToken cancellationToken = default(CancellationToken))
            {
                // Positional arguments must match the order of GetGenericWithHttpMessagesAsync.
                // The trailing null is the custom headers argument.
                using (var _result = await operations.GetGenericWithHttpMessagesAsync(version, page, count, id, firstName, lastName, city, cityNew, country, company, userStatus, state, division, role, companyType, cRMStatus, assignedTo, userType, welcomeEmailSentDate, username, emailAddress, mobilePhone, notes, numberOfAllowedSessions, lastPasswordChange, registeredDate, createdDate, modifiedDate, createdBy, modifiedBy, isDeleted, isActive, profileId, productRelationshipType, product, continent, companyProfile, lastSession, expiration, latestCubeBrowserVersionUsed, assignedBD, assignedCA, productType, productTypeSubscriptionType, lastCPSession, hasSpecificDocumentAccess, reminderEmailSentDate, title, null, cancellationToken).ConfigureAwait(false))
                {
                    // The wrapper is disposed once Body has been read.
                    return _result.Body;
                }
            }
    
            /// <summary>
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='page'>
            /// </param>
            /// <param name='count'>
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='firstName'>
            /// </param>
            /// <param name='lastName'>
            /// </param>
            /// <param name='city'>
            /// </param>
            /// <param name='cityNew'>
            /// </param>
            /// <param name='country'>
            /// </param>
            /// <param name='company'>
            /// </param>
            /// <param name='userStatus'>
            /// </param>
            /// <param name='state'>
            /// </param>
            /// <param name='division'>
            /// </param>
            /// <param name='role'>
            /// </param>
            /// <param name='companyType'>
            /// </param>
            /// <param name='cRMStatus'>
            /// </param>
            /// <param name='assignedTo'>
            /// </param>
            /// <param name='userType'>
            /// </param>
            /// <param name='welcomeEmailSentDate'>
            /// </param>
            /// <param name='username'>
            /// </param>
            /// <param name='emailAddress'>
            /// </param>
            /// <param name='mobilePhone'>
            /// </param>
            /// <param name='notes'>
            /// </param>
            /// <param name='numberOfAllowedSessions'>
            /// </param>
            /// <param name='lastPasswordChange'>
            /// </param>
            /// <param name='registeredDate'>
            /// </param>
            /// <param name='createdDate'>
            /// </param>
            /// <param name='modifiedDate'>
            /// </param>
            /// <param name='createdBy'>
            /// </param>
            /// <param name='modifiedBy'>
            /// </param>
            /// <param name='isDeleted'>
            /// </param>
            /// <param name='isActive'>
            /// </param>
            /// <param name='profileId'>
            /// </param>
            /// <param name='productRelationshipType'>
            /// </param>
            /// <param name='product'>
            /// </param>
            /// <param name='continent'>
            /// </param>
            /// <param name='companyProfile'>
            /// </param>
            /// <param name='lastSession'>
            /// </param>
            /// <param name='expiration'>
            /// </param>
            /// <param name='latestCubeBrowserVersionUsed'>
            /// </param>
            /// <param name='assignedBD'>
            /// </param>
            /// <param name='assignedCA'>
            /// </param>
            /// <param name='productType'>
            /// </param>
            /// <param name='productTypeSubscriptionType'>
            /// </param>
            /// <param name='lastCPSession'>
            /// </param>
            /// <param name='hasSpecificDocumentAccess'>
            /// </param>
            /// <param name='reminderEmailSentDate'>
            /// </param>
            /// <param name='title'>
            /// </param>
            public static IList<int?> GetIds(this IUser operations, string version, int? page = default(int?), int? count = default(int?), IList<int?> id = default(IList<int?>), IList<string> firstName = default(IList<string>), IList<string> lastName = default(IList<string>), IList<string> city = default(IList<string>), IList<int?> cityNew = default(IList<int?>), IList<int?> country = default(IList<int?>), IList<int?> company = default(IList<int?>), IList<string> userStatus = default(IList<string>), IList<int?> state = default(IList<int?>), IList<int?> division = default(IList<int?>), IList<int?> role = default(IList<int?>), IList<int?> companyType = default(IList<int?>), IList<string> cRMStatus = default(IList<string>), IList<string> assignedTo = default(IList<string>), IList<int?> userType = default(IList<int?>), IList<string> welcomeEmailSentDate = default(IList<string>), IList<string> username = default(IList<string>), IList<string> emailAddress = default(IList<string>), IList<string> mobilePhone = default(IList<string>), IList<string> notes = default(IList<string>), IList<string> numberOfAllowedSessions = default(IList<string>), IList<string> lastPasswordChange = default(IList<string>), IList<string> registeredDate = default(IList<string>), IList<string> createdDate = default(IList<string>), IList<string> modifiedDate = default(IList<string>), IList<string> createdBy = default(IList<string>), IList<string> modifiedBy = default(IList<string>), bool? isDeleted = default(bool?), bool? isActive = default(bool?), IList<string> profileId = default(IList<string>), int? productRelationshipType = default(int?), IList<int?> product = default(IList<int?>), IList<int?> continent = default(IList<int?>), IList<int?> companyProfile = default(IList<int?>), IList<string> lastSession = default(IList<string>), IList<string> expiration = default(IList<string>), IList<string> latestCubeBrowserVersionUsed = default(IList<string>), IList<string> assignedBD = default(IList<string>), IList<string> assignedCA = default(IList<string>), IList<int?> productType = default(IList<int?>), bool? productTypeSubscriptionType = default(bool?), IList<string> lastCPSession = default(IList<string>), bool? hasSpecificDocumentAccess = default(bool?), IList<string> reminderEmailSentDate = default(IList<string>), IList<string> title = default(IList<string>))
            {
                // Takes the same filters as GetGeneric, without sortBy or asc, and returns only
                // ids. Blocks the caller.
                return operations.GetIdsAsync(version, page, count, id, firstName, lastName, city, cityNew, country, company, userStatus, state, division, role, companyType, cRMStatus, assignedTo, userType, welcomeEmailSentDate, username, emailAddress, mobilePhone, notes, numberOfAllowedSessions, lastPasswordChange, registeredDate, createdDate, modifiedDate, createdBy, modifiedBy, isDeleted, isActive, profileId, productRelationshipType, product, continent, companyProfile, lastSession, expiration, latestCubeBrowserVersionUsed, assignedBD, assignedCA, productType, productTypeSubscriptionType, lastCPSession, hasSpecificDocumentAccess, reminderEmailSentDate, title).GetAwaiter().GetResult();
            }
    
            /// <summary>
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='page'>
            /// </param>
            /// <param name='count'>
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='firstName'>
            /// </param>
            /// <param name='lastName'>
            /// </param>
            /// <param name='city'>
            /// </param>
            /// <param name='cityNew'>
            /// </param>
            /// <param name='country'>
            /// </param>
            /// <param name='company'>
            /// </param>
            /// <param name='userStatus'>
            /// </param>
            /// <param name='state'>
            /// </param>
            /// <param name='division'>
            /// </param>
            /// <param name='role'>
            /// </param>
            /// <param name='companyType'>
            /// </param>
            /// <param name='cRMStatus'>
            /// </param>
            /// <param name='assignedTo'>
            /// </param>
            /// <param name='userType'>
            /// </param>
            /// <param name='welcomeEmailSentDate'>
            /// </param>
            /// <param name='username'>
            /// </param>
            /// <param name='emailAddress'>
            /// </param>
            /// <param name='mobilePhone'>
            /// </param>
            /// <param name='notes'>
            /// </param>
            /// <param name='numberOfAllowedSessions'>
            /// </param>
            /// <param name='lastPasswordChange'>
            /// </param>
            /// <param name='registeredDate'>
            /// </param>
            /// <param name='createdDate'>
            /// </param>
            /// <param name='modifiedDate'>
            /// </param>
            /// <param name='createdBy'>
            /// </param>
            /// <param name='modifiedBy'>
            /// </param>
            /// <param name='isDeleted'>
            /// </param>
            /// <param name='isActive'>
            /// </param>
            /// <param name='profileId'>
            /// </param>
            /// <param name='productRelationshipType'>
            /// </param>
            /// <param name='product'>
            /// </param>
            /// <param name='continent'>
            /// </param>
            /// <param name='companyProfile'>
            /// </param>
            /// <param name='lastSession'>
            /// </param>
            /// <param name='expiration'>
            /// </param>
            /// <param name='latestCubeBrowserVersionUsed'>
            /// </param>
            /// <param name='assignedBD'>
            /// </param>
            /// <param name='assignedCA'>
            /// </param>
            /// <param name='productType'>
            /// </param>
            /// <param name='productTypeSubscriptionType'>
            /// </param>
            /// <param name='lastCPSession'>
            /// </param>
            /// <param name='hasSpecificDocumentAccess'>
            /// </param>
            /// <param name='reminderEmailSentDate'>
            /// </param>
            /// <param name='title'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<IList<int?>> GetIdsAsync(this IUser operations, string version, int? page = default(int?), int? count = default(int?), IList<int?> id = default(IList<int?>), IList<string> firstName = default(IList<string>), IList<string> lastName = default(IList<string>), IList<string> city = default(IList<string>), IList<int?> cityNew = default(IList<int?>), IList<int?> country = default(IList<int?>), IList<int?> company = default(IList<int?>), IList<string> userStatus = default(IList<string>), IList<int?> state = default(IList<int?>), IList<int?> division = default(IList<int?>), IList<int?> role = default(IList<int?>), IList<int?> companyType = default(IList<int?>), IList<string> cRMStatus = default(IList<string>), IList<string> assignedTo = default(IList<string>), IList<int?> userType = default(IList<int?>), IList<string> welcomeEmailSentDate = default(IList<string>), IList<string> username = default(IList<string>), IList<string> emailAddress = default(IList<string>), IList<string> mobilePhone = default(IList<string>), IList<string> notes = default(IList<string>), IList<string> numberOfAllowedSessions = default(IList<string>), IList<string> lastPasswordChange = default(IList<string>), IList<string> registeredDate = default(IList<string>), IList<string> createdDate = default(IList<string>), IList<string> modifiedDate = default(IList<string>), IList<string> createdBy = default(IList<string>), IList<string> modifiedBy = default(IList<string>), bool? isDeleted = default(bool?), bool? isActive = default(bool?), IList<string> profileId = default(IList<string>), int? productRelationshipType = default(int?), IList<int?> product = default(IList<int?>), IList<int?> continent = default(IList<int?>), IList<int?> companyProfile = default(IList<int?>), IList<string> lastSession = default(IList<string>), IList<string> expiration = default(IList<string>), IList<string> latestCubeBrowserVersionUsed = default(IList<string>), IList<string> assignedBD = default(IList<string>), IList<string> assignedCA = default(IList<string>), IList<int?> productType = default(IList<int?>), bool? productTypeSubscriptionType = default(bool?), IList<string> lastCPSession = default(IList<string>), bool? hasSpecificDocumentAccess = default(bool?), IList<string> reminderEmailSentDate = default(IList<string>), IList<string> title = default(IList<string>), CancellationToken cancellationToken = default(CancellationToken))
            {
                // The argument order must match GetIdsWithHttpMessagesAsync exactly. The final
                // null is the custom headers argument.
                using (var _result = await operations.GetIdsWithHttpMessagesAsync(version, page, count, id, firstName, lastName, city, cityNew, country, company, userStatus, state, division, role, companyType, cRMStatus, assignedTo, userType, welcomeEmailSentDate, username, emailAddress, mobilePhone, notes, numberOfAllowedSessions, lastPasswordChange, registeredDate, createdDate, modifiedDate, createdBy, modifiedBy, isDeleted, isActive, profileId, productRelationshipType, product, continent, companyProfile, lastSession, expiration, latestCubeBrowserVersionUsed, assignedBD, assignedCA, productType, productTypeSubscriptionType, lastCPSession, hasSpecificDocumentAccess, reminderEmailSentDate, title, null, cancellationToken).ConfigureAwait(false))
                {
                    // The wrapper is disposed once Body has been read.
                    return _result.Body;
                }
            }
    
            /// <summary>
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='value'>
            /// </param>
            public static ResultViewModel Register(this IUser operations, string version, RegisterUserInputViewModel value = default(RegisterUserInputViewModel))
            {
                // Blocks the caller. A null value is passed through, and this method does not
                // validate it.
                return operations.RegisterAsync(version, value).GetAwaiter().GetResult();
            }
    
            /// <summary>
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='value'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<ResultViewModel> RegisterAsync(this IUser operations, string version, RegisterUserInputViewModel value = default(RegisterUserInputViewModel), CancellationToken cancellationToken = default(CancellationToken))
            {
                // The null is the custom headers argument. The outcome comes back as a
                // ResultViewModel, so failure may arrive either in the body or as an exception.
                using (var _result = await operations.RegisterWithHttpMessagesAsync(version, value, null, cancellationToken).ConfigureAwait(false))
                {
                    // The wrapper is disposed after the body is returned.
                    return _result.Body;
                }
            }
    
            /// <summary>
            /// </summary>
            /// <remarks>
            /// Save user information. This request is unauthorized and requires a valid
            /// token, which you pass in the URI.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='viewModel'>
            /// </param>
            /// <param name='token'>
            /// </param>
            public static object Save(this IUser operations, string version, PublicUserInputViewModel viewModel = default(PublicUserInputViewModel), System.Guid? token = default(System.Guid?))
            {
                // Blocks the caller. A null token is passed through, and this method does not
                // check it.
                return operations.SaveAsync(version, viewModel, token).GetAwaiter().GetResult();
            }
    
            /// <summary>
            /// Save user information. This request is unauthorized and requires a valid
            /// token, which you pass in the URI.
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='viewModel'>
            /// </param>
            /// <param name='token'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<object> SaveAsync(this IUser operations, string version, PublicUserInputViewModel viewModel = default(PublicUserInputViewModel), System.Guid? token = default(System.Guid?), CancellationToken cancellationToken = default(CancellationToken))
            {
                // The token goes to the service separately from viewModel. Both arguments are
                // optional here.
                using (var _result = await operations.SaveWithHttpMessagesAsync(version, viewModel, token, null, cancellationToken).ConfigureAwait(false))
                {
                    // The untyped body is returned once the wrapper has been disposed.
                    return _result.Body;
                }
            }
    
            /// <summary>
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='userId'>
            /// </param>
            /// <param name='version'>
            /// </param>
            public static IList<UserDocumentAccessViewModel> GetExplicitDocumentAccesses(this IUser operations, int userId, string version)
            {
                // Blocks the caller. Here the user id comes before version.
                return operations.GetExplicitDocumentAccessesAsync(userId, version).GetAwaiter().GetResult();
            }
    
            /// <summary>
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='userId'>
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<IList<UserDocumentAccessViewModel>> GetExplicitDocumentAccessesAsync(this IUser operations, int userId, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                // The wrapper is disposed once Body has been read.
                using (var _result = await operations.GetExplicitDocumentAccessesWithHttpMessagesAsync(userId, version, null, cancellationToken).ConfigureAwait(false))
                {
                    // Returns the deserialized list as produced by the service.
                    return _result.Body;
                }
            }
    
            /// <summary>
            /// </summary>
            /// <remarks>
            /// Check to see if a username already exists in the system. This request has
            /// no authorization. The username is the email address of the user.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='username'>
            /// </param>
            /// <param name='version'>
            /// </param>
            public static ResultViewModel Exists(this IUser operations, string username, string version)
            {
                // Blocks the caller. username comes before version, and both are strings, so
                // swapping them would still compile.
                return operations.ExistsAsync(username, version).GetAwaiter().GetResult();
            }
    
            /// <summary>
            /// Check to see if a username already exists in the system. This request has
            /// no authorization. The username is the email address of the user.
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='username'>
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<ResultViewModel> ExistsAsync(this IUser operations, string username, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                // Both leading arguments are strings. Keep the order username, version to match
                // ExistsWithHttpMessagesAsync.
                using (var _result = await operations.ExistsWithHttpMessagesAsync(username, version, null, cancellationToken).ConfigureAwait(false))
                {
                    // The wrapper is disposed after the body is taken.
                    return _result.Body;
                }
            }
    
            /// <summary>
            /// </summary>
            /// <remarks>
            /// This method extends the lifetime of the user token and also updates the
            /// LatestPasswordChange timestamp. This request is anonymous, and must
            /// provide the correct username and corresponding old token (not
            /// expired) in the request header.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='userName'>
            /// </param>
            /// <param name='version'>
            /// </param>
            public static System.Guid? ExtendUserTokenLifetime(this IUser operations, string userName, string version)
            {
                // Blocks the caller. The old token is not an argument here, so it must already be
                // present in the request header.
                return operations.ExtendUserTokenLifetimeAsync(userName, version).GetAwaiter().GetResult();
            }
    
            /// <summary>
            /// This method extends the lifetime of the user token and also updates the
            /// LatestPasswordChange timestamp. This request is anonymous, and must
            /// provide the correct username and corresponding old token (not
            /// expired) in the request header.
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='userName'>
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<System.Guid?> ExtendUserTokenLifetimeAsync(this IUser operations, string userName, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                // userName comes before version, and both are strings, so the order must be kept
                // by hand.
                using (var _result = await operations.ExtendUserTokenLifetimeWithHttpMessagesAsync(userName, version, null, cancellationToken).ConfigureAwait(false))
                {
                    // A nullable Guid is returned exactly as the service body was deserialized.
                    return _result.Body;
                }
            }
    
            /// <summary>
            /// </summary>
            /// <remarks>
            /// Updates the organization/company of the Users
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='companyProfileId'>
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='userIds'>
            /// </param>
            public static IList<UserViewModel> UpdateUsersCompanyProfile(this IUser operations, int companyProfileId, string version, IList<int?> userIds = default(IList<int?>))
            {
                // Blocks the caller. The target profile id comes first, then version, then the
                // users.
                return operations.UpdateUsersCompanyProfileAsync(companyProfileId, version, userIds).GetAwaiter().GetResult();
            }
    
            /// <summary>
            /// Updates the organization/company of the Users
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='companyProfileId'>
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='userIds'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<IList<UserViewModel>> UpdateUsersCompanyProfileAsync(this IUser operations, int companyProfileId, string version, IList<int?> userIds = default(IList<int?>), CancellationToken cancellationToken = default(CancellationToken))
            {
                // Every listed user is moved to the single companyProfileId. The ids are sent as
                // given.
                using (var _result = await operations.UpdateUsersCompanyProfileWithHttpMessagesAsync(companyProfileId, version, userIds, null, cancellationToken).ConfigureAwait(false))
                {
                    // The wrapper is disposed after the body is taken.
                    return _result.Body;
                }
            }
    
            /// <summary>
            /// </summary>
            /// <remarks>
            /// Updates the licence-days for given users
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='numberOfDays'>
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='userIds'>
            /// </param>
            public static IList<UserViewModel> ExtendUsersLicenses(this IUser operations, int numberOfDays, string version, IList<int?> userIds = default(IList<int?>))
            {
                // Blocks the caller. numberOfDays is passed unchecked, so zero or negative values
                // reach the service as they are.
                return operations.ExtendUsersLicensesAsync(numberOfDays, version, userIds).GetAwaiter().GetResult();
            }
    
            /// <summary>
            /// Updates the licence-days for given users
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='numberOfDays'>
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='userIds'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<IList<UserViewModel>> ExtendUsersLicensesAsync(this IUser operations, int numberOfDays, string version, IList<int?> userIds = default(IList<int?>), CancellationToken cancellationToken = default(CancellationToken))
            {
                // Argument order is numberOfDays, version, userIds, matching the interface.
                using (var _result = await operations.ExtendUsersLicensesWithHttpMessagesAsync(numberOfDays, version, userIds, null, cancellationToken).ConfigureAwait(false))
                {
                    // The wrapper is disposed after the body is taken.
                    return _result.Body;
                }
            }
    
            /// <summary>
            /// </summary>
            /// <remarks>
            /// Updates the number of allowed sessions for the given users
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='numOfAllowedSessions'>
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='userIds'>
            /// </param>
            public static IList<UserViewModel> UpdateUsersNumOfAllowedSessions(this IUser operations, int numOfAllowedSessions, string version, IList<int?> userIds = default(IList<int?>))
            {
                // Blocks the caller. numOfAllowedSessions is not range-checked here.
                return operations.UpdateUsersNumOfAllowedSessionsAsync(numOfAllowedSessions, version, userIds).GetAwaiter().GetResult();
            }
    
            /// <summary>
            /// Updates the number of allowed sessions for the given users
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='numOfAllowedSessions'>
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='userIds'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<IList<UserViewModel>> UpdateUsersNumOfAllowedSessionsAsync(this IUser operations, int numOfAllowedSessions, string version, IList<int?> userIds = default(IList<int?>), CancellationToken cancellationToken = default(CancellationToken))
            {
                // The same session limit is applied to every listed user.
                using (var _result = await operations.UpdateUsersNumOfAllowedSessionsWithHttpMessagesAsync(numOfAllowedSessions, version, userIds, null, cancellationToken).ConfigureAwait(false))
                {
                    // The wrapper is disposed after the body is taken.
                    return _result.Body;
                }
            }
    
            /// <summary>
            /// </summary>
            /// <remarks>
            /// Updates the User Type of given users
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='userTypeId'>
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='userIds'>
            /// </param>
            public static IList<UserViewModel> UpdateUsersUserType(this IUser operations, int userTypeId, string version, IList<int?> userIds = default(IList<int?>))
            {
                // Blocks the caller. userTypeId is sent unchecked.
                return operations.UpdateUsersUserTypeAsync(userTypeId, version, userIds).GetAwaiter().GetResult();
            }
    
            /// <summary>
            /// Updates the User Type of given users
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='userTypeId'>
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='userIds'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<IList<UserViewModel>> UpdateUsersUserTypeAsync(this IUser operations, int userTypeId, string version, IList<int?> userIds = default(IList<int?>), CancellationToken cancellationToken = default(CancellationToken))
            {
                // The wrapper is disposed once the call completes.
                using (var _result = await operations.UpdateUsersUserTypeWithHttpMessagesAsync(userTypeId, version, userIds, null, cancellationToken).ConfigureAwait(false))
                {
                    // Returns the list of users as the service reports them.
                    return _result.Body;
                }
            }
    
            /// <summary>
            /// </summary>
            /// <remarks>
            /// TemplateIds: 4=ForgottenPassword, 5=ExistingTrial,6=ExistingDemandCenter
            /// trial,7=LicenseExtendedTrial,8=LicenseExtendedDemandcenter trial, 3 =
            /// Welcome
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='templateId'>
            /// </param>
            /// <param name='version'>
            /// </param>
            public static void SendEmail(this IUser operations, int id, int templateId, string version)
            {
                // Blocks the caller. The call returns nothing, so success means only that no
                // exception was thrown. An unknown templateId is not rejected by this method.
                operations.SendEmailAsync(id, templateId, version).GetAwaiter().GetResult();
            }
    
            /// <summary>
            /// TemplateIds: 4=ForgottenPassword, 5=ExistingTrial,6=ExistingDemandCenter
            /// trial,7=LicenseExtendedTrial,8=LicenseExtendedDemandcenter trial, 3 =
            /// Welcome
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='templateId'>
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task SendEmailAsync(this IUser operations, int id, int templateId, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                (await operations.SendEmailWithHttpMessagesAsync(id, templateId, version, null, cancellationToken).ConfigureAwait(false)).Dispose();
            }
    
            /// <summary>
            /// </summary>
            /// <remarks>
            /// Returns the past user session history, order by most current.
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='page'>
            /// </param>
            /// <param name='count'>
            /// </param>
            /// <param name='version'>
            /// </param>
            public static IList<UserLogViewModel> History(this IUser operations, int id, int page, int count, string version)
            {
                // Blocks the caller. page and count are plain ints here, unlike the nullable
                // paging in Get, so they are always sent.
                return operations.HistoryAsync(id, page, count, version).GetAwaiter().GetResult();
            }
    
            /// <summary>
            /// Returns the past user session history, order by most current.
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// </param>
            /// <param name='page'>
            /// </param>
            /// <param name='count'>
            /// </param>
            /// <param name='version'>
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<IList<UserLogViewModel>> HistoryAsync(this IUser operations, int id, int page, int count, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                // The argument order is id, page, count, version. All of the first three are ints,
                // so a swap compiles and silently changes the query.
                using (var _result = await operations.HistoryWithHttpMessagesAsync(id, page, count, version, null, cancellationToken).ConfigureAwait(false))
                {
                    // The wrapper is disposed after the body is taken. The order of the returned
                    // entries is set by the service.
                    return _result.Body;
                }
            }
    }
}
