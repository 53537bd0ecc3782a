using Microsoft.Rest;
using WelleLia.CoreApiClient.Models;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// Extension methods for BlacklistedEmailDomain.
    /// </summary>
    public static class BlacklistedEmailDomainExtensions
    {
            /// <summary>
            /// Returns a list of blacklisted domains.
            /// </summary>
            /// <remarks>
            /// This method returns a list of blacklisted domains.
            ///  GET /api/WelleLiaCoreApi/{version}/BlacklistedEmailDomain
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Version of the endpoint.
            /// </param>
            public static IList<GenericViewModelInt32> GetList(this IBlacklistedEmailDomain operations, string version)
            {
                // GetAwaiter().GetResult() blocks the calling thread until the request finishes
                // and rethrows the original exception rather than wrapping it in an
                // AggregateException. The synchronous form passes no cancellation token, so the
                // call cannot be cancelled.
                return operations.GetListAsync(version).GetAwaiter().GetResult();
            }
            /// <summary>
            /// Returns a list of blacklisted domains.
            /// </summary>
            /// <remarks>
            /// This method returns a list of blacklisted domains.
            ///  GET /api/WelleLiaCoreApi/{version}/BlacklistedEmailDomain
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Version of the endpoint.
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<IList<GenericViewModelInt32>> GetListAsync(this IBlacklistedEmailDomain operations, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                // Body has already been deserialized when the await completes, so it can still be
                // returned after the using block disposes the response and its HTTP messages.
                // Disposing here releases those messages as soon as the caller has the list.
                using (var _result = await operations.GetListWithHttpMessagesAsync(version, null, cancellationToken).ConfigureAwait(false))
                {
                    // This returns whatever the operation deserialized. The list shape depends on
                    // the server reply.
                    return _result.Body;
                }
            }

            /// <summary>
            /// Creates a new blacklist domain
            /// </summary>
            /// <remarks>
            /// This method creates a new blacklist domain in the database.
            ///  POST /api/WelleLiaCoreApi/{version}/BlacklistedEmailDomain
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// The version
            /// </param>
            /// <param name='value'>
            /// handles a BlacklistedEmailDomainInputViewModel in a message
            /// </param>
            public static object Insert(this IBlacklistedEmailDomain operations, string version, BlacklistedEmailDomainInputViewModel value = default(BlacklistedEmailDomainInputViewModel))
            {
                // This blocks like GetList does and cannot be cancelled. When value is omitted,
                // null is forwarded to InsertAsync.
                return operations.InsertAsync(version, value).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Creates a new blacklist domain
            /// </summary>
            /// <remarks>
            /// This method creates a new blacklist domain in the database.
            ///  POST /api/WelleLiaCoreApi/{version}/BlacklistedEmailDomain
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// The version
            /// </param>
            /// <param name='value'>
            /// handles a BlacklistedEmailDomainInputViewModel in a message
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<object> InsertAsync(this IBlacklistedEmailDomain operations, string version, BlacklistedEmailDomainInputViewModel value = default(BlacklistedEmailDomainInputViewModel), CancellationToken cancellationToken = default(CancellationToken))
            {
                // Null is passed for the custom headers, so no extra headers are added to the
                // POST. ConfigureAwait(false) stops the continuation from resuming on the caller's
                // synchronization context, which the blocking Insert wrapper relies on.
                using (var _result = await operations.InsertWithHttpMessagesAsync(version, value, null, cancellationToken).ConfigureAwait(false))
                {
                    // The result is typed as object because the response body has no fixed model
                    // here. Callers must inspect or cast it themselves.
                    return _result.Body;
                }
            }

            /// <summary>
            /// Deletes a blacklist domain.
            /// </summary>
            /// <remarks>
            /// This method Deletes a blacklist domain from the database.
            ///  DELETE /api/WelleLiaCoreApi/{version}/BlacklistedEmailDomain
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// The version
            /// </param>
            /// <param name='ids'>
            /// Blacklisted domain IDs.
            /// </param>
            public static void Delete(this IBlacklistedEmailDomain operations, string version, IList<int?> ids = default(IList<int?>))
            {
                // Delete returns nothing, so the blocking call only surfaces an exception if the
                // request fails. With the default, ids is null, and the list is handed through
                // unchanged.
                operations.DeleteAsync(version, ids).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Deletes a blacklist domain.
            /// </summary>
            /// <remarks>
            /// This method Deletes a blacklist domain from the database.
            ///  DELETE /api/WelleLiaCoreApi/{version}/BlacklistedEmailDomain
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// The version
            /// </param>
            /// <param name='ids'>
            /// Blacklisted domain IDs.
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task DeleteAsync(this IBlacklistedEmailDomain operations, string version, IList<int?> ids = default(IList<int?>), CancellationToken cancellationToken = default(CancellationToken))
            {
                (await operations.DeleteWithHttpMessagesAsync(version, ids, null, cancellationToken).ConfigureAwait(false)).Dispose();
            }

            /// <summary>
            /// Gets a blacklisted domain based on id.
            /// </summary>
            /// <remarks>
            /// This method gets a blacklisted domain from the database.
            ///  GET /api/WelleLiaCoreApi/{version}/BlacklistedEmailDomain/{id}
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// Blacklisted domain ID.
            /// </param>
            /// <param name='version'>
            /// Version of the endpoint.
            /// </param>
            public static GenericViewModelInt32 Get(this IBlacklistedEmailDomain operations, int id, string version)
            {
                // The argument order is id first and then version, which differs from GetList.
                // Keep it aligned with GetAsync when editing.
                return operations.GetAsync(id, version).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Gets a blacklisted domain based on id.
            /// </summary>
            /// <remarks>
            /// This method gets a blacklisted domain from the database.
            ///  GET /api/WelleLiaCoreApi/{version}/BlacklistedEmailDomain/{id}
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// Blacklisted domain ID.
            /// </param>
            /// <param name='version'>
            /// Version of the endpoint.
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<GenericViewModelInt32> GetAsync(this IBlacklistedEmailDomain operations, int id, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                // The id is passed as a non-nullable int, so a value is always sent for the route
                // segment.
                using (var _result = await operations.GetWithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false))
                {
                    // Reading Body inside the using block keeps the deserialized model after the
                    // response is released.
                    return _result.Body;
                }
            }

            /// <summary>
            /// Updates a blacklisted domain based on id.
            /// </summary>
            /// <remarks>
            /// This method updates a blacklisted domain in the database.
            ///  PUT /api/WelleLiaCoreApi/{version}/BlacklistedEmailDomain/{id}
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// Blacklisted domain ID.
            /// </param>
            /// <param name='version'>
            /// Version of the endpoint.
            /// </param>
            /// <param name='value'>
            /// handles a BlacklistedEmailDomainInputViewModel in a message
            /// </param>
            public static object Update(this IBlacklistedEmailDomain operations, int id, string version, BlacklistedEmailDomainInputViewModel value = default(BlacklistedEmailDomainInputViewModel))
            {
                // This blocks on UpdateAsync without a cancellation token. The id and version are
                // forwarded in the same order the async method expects.
                return operations.UpdateAsync(id, version, value).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Updates a blacklisted domain based on id.
            /// </summary>
            /// <remarks>
            /// This method updates a blacklisted domain in the database.
            ///  PUT /api/WelleLiaCoreApi/{version}/BlacklistedEmailDomain/{id}
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// Blacklisted domain ID.
            /// </param>
            /// <param name='version'>
            /// Version of the endpoint.
            /// </param>
            /// <param name='value'>
            /// handles a BlacklistedEmailDomainInputViewModel in a message
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async System.Threading.Tasks.Task<object> UpdateAsync(this IBlacklistedEmailDomain operations, int id, string version, BlacklistedEmailDomainInputViewModel value = default(BlacklistedEmailDomainInputViewModel), CancellationToken cancellationToken = default(CancellationToken))
            {
                // The id goes in the route and value in the PUT body. Null headers and
                // ConfigureAwait(false) follow the same pattern as the other operations.
                using (var _result = await operations.UpdateWithHttpMessagesAsync(id, version, value, null, cancellationToken).ConfigureAwait(false))
                {
                    // As with Insert, the body is an untyped object. It is read before the
                    // response is disposed.
                    return _result.Body;
                }
            }
    }
}
