namespace WelleLia.CoreApiClient
{
    using Microsoft.Rest;
    using Models;
    using System.Collections;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Extension methods for FreeUserRequests.
    /// </summary>
    public static partial class FreeUserRequestsExtensions
    {
            /// <summary>
            /// Get filtered paginated free user requests
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// API version
            /// </param>
            /// <param name='page'>
            /// Default value is 1
            /// </param>
            /// <param name='count'>
            /// Default value is 5000
            /// </param>
            /// <param name='firstName'>
            /// List of firstname to filter against
            /// </param>
            /// <param name='lastName'>
            /// List of lastnames to filter against
            /// </param>
            /// <param name='company'>
            /// List of companies names to filter against
            /// </param>
            /// <param name='companyType'>
            /// List of company types to filter against
            /// </param>
            /// <param name='status'>
            /// List of request statuses to filter against
            /// </param>
            /// <param name='country'>
            /// List of countries to filter against
            /// </param>
            /// <param name='emailAddress'>
            /// List of email addresses to filter against
            /// </param>
            /// <param name='phone'>
            /// List of phones to filter against
            /// </param>
            /// <param name='requestDate'>
            /// List of request dates to filter against
            /// </param>
            /// <param name='role'>
            /// List of roles to filter against
            /// </param>
            /// <param name='division'>
            /// List of divisions to filter against
            /// </param>
        public static IList<FreeUserRequestViewModel> GetFreeUserRequests(this IFreeUserRequests operations, string version, int? page = default(int?), int? count = default(int?), IList<string> firstName = default(IList<string>), IList<string> lastName = default(IList<string>), IList<string> company = default(IList<string>), IList<string> companyType = default(IList<string>), IList<int?> status = default(IList<int?>), IList<string> country = default(IList<string>), IList<string> emailAddress = default(IList<string>), IList<string> phone = default(IList<string>), IList<string> requestDate = default(IList<string>), IList<string> role = default(IList<string>), IList<string> division = default(IList<string>))
        {
            // Blocks the calling thread until the request completes; GetAwaiter().GetResult()
            // rethrows the original exception rather than wrapping it in an AggregateException.
            // Avoid calling this on a thread with a single-threaded synchronization context, which
            // the async path does not capture.
            return operations.GetFreeUserRequestsAsync(version, page, count, firstName, lastName, company, companyType, status, country, emailAddress, phone, requestDate, role, division).GetAwaiter().GetResult();
        }

            /// <summary>
            /// Get filtered paginated free user requests
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// API version
            /// </param>
            /// <param name='page'>
            /// Default value is 1
            /// </param>
            /// <param name='count'>
            /// Default value is 5000
            /// </param>
            /// <param name='firstName'>
            /// List of firstname to filter against
            /// </param>
            /// <param name='lastName'>
            /// List of lastnames to filter against
            /// </param>
            /// <param name='company'>
            /// List of companies names to filter against
            /// </param>
            /// <param name='companyType'>
            /// List of company types to filter against
            /// </param>
            /// <param name='status'>
            /// List of request statuses to filter against
            /// </param>
            /// <param name='country'>
            /// List of countries to filter against
            /// </param>
            /// <param name='emailAddress'>
            /// List of email addresses to filter against
            /// </param>
            /// <param name='phone'>
            /// List of phones to filter against
            /// </param>
            /// <param name='requestDate'>
            /// List of request dates to filter against
            /// </param>
            /// <param name='role'>
            /// List of roles to filter against
            /// </param>
            /// <param name='division'>
            /// List of divisions to filter against
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async Task<IList<FreeUserRequestViewModel>> GetFreeUserRequestsAsync(this IFreeUserRequests operations, string version, int? page = default(int?), int? count = default(int?), IList<string> firstName = default(IList<string>), IList<string> lastName = default(IList<string>), IList<string> company = default(IList<string>), IList<string> companyType = default(IList<string>), IList<int?> status = default(IList<int?>), IList<string> country = default(IList<string>), IList<string> emailAddress = default(IList<string>), IList<string> phone = default(IList<string>), IList<string> requestDate = default(IList<string>), IList<string> role = default(IList<string>), IList<string> division = default(IList<string>), CancellationToken cancellationToken = default(CancellationToken))
        {
            // Passes null for custom headers, so only the client's default headers are sent.
            // ConfigureAwait(false) keeps the continuation off the caller's context, which is what
            // lets the blocking wrapper above avoid deadlocking.
            using (var _result = await operations.GetFreeUserRequestsWithHttpMessagesAsync(version, page, count, firstName, lastName, company, companyType, status, country, emailAddress, phone, requestDate, role, division, null, cancellationToken).ConfigureAwait(false))
            {
                // Only the deserialized body is returned; status code and response headers are
                // dropped when the using block disposes the response.
                return _result.Body;
            }
        }

            /// <summary>
            /// Update a free user request by ID
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// ID
            /// </param>
            /// <param name='version'>
            /// API version
            /// </param>
            /// <param name='freeUserRequest'>
            /// json
            /// </param>
        public static AdminFilterGroupViewModel UpdateFreeUserRequest(this IFreeUserRequests operations, int id, string version, FreeUserRequestInputViewModel freeUserRequest = default(FreeUserRequestInputViewModel))
        {
            // Blocking wrapper over the async update; same thread and exception behaviour as the
            // synchronous list call.
            return operations.UpdateFreeUserRequestAsync(id, version, freeUserRequest).GetAwaiter().GetResult();
        }

            /// <summary>
            /// Update a free user request by ID
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// ID
            /// </param>
            /// <param name='version'>
            /// API version
            /// </param>
            /// <param name='freeUserRequest'>
            /// json
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
        public static async Task<AdminFilterGroupViewModel> UpdateFreeUserRequestAsync(this IFreeUserRequests operations, int id, string version, FreeUserRequestInputViewModel freeUserRequest = default(FreeUserRequestInputViewModel), CancellationToken cancellationToken = default(CancellationToken))
        {
            // The update result is typed as AdminFilterGroupViewModel, not as a request model, so
            // callers must read the body under that shape. A null freeUserRequest is passed
            // through as given.
            using (var _result = await operations.UpdateFreeUserRequestWithHttpMessagesAsync(id, version, freeUserRequest, null, cancellationToken).ConfigureAwait(false))
            {
                // Disposing the operation response releases the HTTP message once the body has
                // been taken out.
                return _result.Body;
            }
        }

    }
}
