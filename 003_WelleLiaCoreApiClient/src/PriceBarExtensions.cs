namespace WelleLia.CoreApiClient
{
    using Microsoft.Rest;
    using Models;
    using System.Collections;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Extension methods for PriceBar.
    /// </summary>
    public static class PriceBarExtensions
    {
            /// <summary>
            /// Returns a list of all price bar elements
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Version of the api endpoint calling.
            /// </param>
            /// <param name='page'>
            /// Page number. First page starts at index one.
            /// </param>
            /// <param name='count'>
            /// Items per page. If left blank maximum allowed Page Size can be
            /// re-turned.
            /// </param>
            /// <param name='sortBy'>
            /// Name of the column of price bar elements list that result should
            /// be sorted by
            /// </param>
            /// <param name='asc'>
            /// Sorting order (Ascending or Descending)
            /// </param>
            /// <param name='groups'>
            /// Price bar group to return. Usually there is only one group, but
            /// there are cases where could be more than one group supported,
            /// like Colum1,Column2,Column3
            /// </param>
            public static IList<PriceBarValueViewModel> Get(this IPriceBar operations, string version, int? page = default(int?), int? count = default(int?), string sortBy = default(string), bool? asc = default(bool?), IList<string> groups = default(IList<string>))
            {
                // This blocks the calling thread until the request finishes.
                // GetAwaiter().GetResult() rethrows the original exception, not an
                // AggregateException, so callers catch the same types as with GetAsync. No
                // cancellation token can be passed from here, so the call runs until the service
                // answers or the HTTP client times out.
                return operations.GetAsync(version, page, count, sortBy, asc, groups).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Returns a list of all price bar elements
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Version of the api endpoint calling.
            /// </param>
            /// <param name='page'>
            /// Page number. First page starts at index one.
            /// </param>
            /// <param name='count'>
            /// Items per page. If left blank maximum allowed Page Size can be
            /// re-turned.
            /// </param>
            /// <param name='sortBy'>
            /// Name of the column of price bar elements list that result should
            /// be sorted by
            /// </param>
            /// <param name='asc'>
            /// Sorting order (Ascending or Descending)
            /// </param>
            /// <param name='groups'>
            /// Price bar group to return. Usually there is only one group, but
            /// there are cases where could be more than one group supported,
            /// like Colum1,Column2,Column3
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<IList<PriceBarValueViewModel>> GetAsync(this IPriceBar operations, string version, int? page = default(int?), int? count = default(int?), string sortBy = default(string), bool? asc = default(bool?), IList<string> groups = default(IList<string>), CancellationToken cancellationToken = default(CancellationToken))
            {
                // ConfigureAwait(false) lets the continuation run without the caller's
                // synchronization context. Get blocks on this task, so resuming on a captured UI
                // or request context would deadlock. Keep it on every await here.
                using (var _result = await operations.GetWithHttpMessagesAsync(version, page, count, sortBy, asc, groups, null, cancellationToken).ConfigureAwait(false))
                {
                    // The using block disposes the whole response wrapper, including its HTTP
                    // request and response messages. Body is already deserialized at this point,
                    // so it is still usable after disposal. Read any headers or status you need
                    // before the block ends. Null is passed for custom headers, so only the
                    // client's defaults are sent.
                    return _result.Body;
                }
            }

            /// <summary>
            /// Creates a new price bar element and returns that element
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Version of the api endpoint calling.
            /// </param>
            /// <param name='name'>
            /// Name of the price bar element
            /// </param>
            /// <param name='group'>
            /// Group of the price bar element. Allowed something text like Column1
            /// .... Column N. Depends on the number of columns
            /// </param>
            /// <param name='value'>
            /// Value of the price bar element
            /// </param>
            /// <param name='unit'>
            /// Value or price unit
            /// </param>
            /// <param name='sortOrder'>
            /// Order of sorting
            /// </param>
            /// <param name='description'>
            /// Price bar element description
            /// </param>
            public static PriceBarValueViewModel Insert(this IPriceBar operations, string version, string name, string group, double value, string unit, int sortOrder, string description = default(string))
            {
                // This is a blocking wrapper over InsertAsync with the same deadlock and exception
                // rules as Get. value and sortOrder are non-nullable, so they are always supplied.
                // description is the only optional field.
                return operations.InsertAsync(version, name, group, value, unit, sortOrder, description).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Creates a new price bar element and returns that element
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// Version of the api endpoint calling.
            /// </param>
            /// <param name='name'>
            /// Name of the price bar element
            /// </param>
            /// <param name='group'>
            /// Group of the price bar element. Allowed something text like Column1
            /// .... Column N. Depends on the number of columns
            /// </param>
            /// <param name='value'>
            /// Value of the price bar element
            /// </param>
            /// <param name='unit'>
            /// Value or price unit
            /// </param>
            /// <param name='sortOrder'>
            /// Order of sorting
            /// </param>
            /// <param name='description'>
            /// Price bar element description
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<PriceBarValueViewModel> InsertAsync(this IPriceBar operations, string version, string name, string group, double value, string unit, int sortOrder, string description = default(string), CancellationToken cancellationToken = default(CancellationToken))
            {
                // As in GetAsync, the awaited call avoids the caller's context so the blocking
                // Insert wrapper cannot deadlock. Null means no extra request headers are sent.
                using (var _result = await operations.InsertWithHttpMessagesAsync(version, name, group, value, unit, sortOrder, description, null, cancellationToken).ConfigureAwait(false))
                {
                    // The returned element is whatever the service sent back, not the arguments
                    // passed in. Read its values from this object.
                    return _result.Body;
                }
            }

            /// <summary>
            /// Return price bar element by Id
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// Price bar element Id
            /// </param>
            /// <param name='version'>
            /// Version of the api endpoint calling.
            /// </param>
            public static PriceBarValueViewModel Get1(this IPriceBar operations, int id, string version)
            {
                // This is a blocking form of Get1Async. The token is always the default, so the
                // call cannot be cancelled from this overload.
                return operations.Get1Async(id, version).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Return price bar element by Id
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// Price bar element Id
            /// </param>
            /// <param name='version'>
            /// Version of the api endpoint calling.
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<PriceBarValueViewModel> Get1Async(this IPriceBar operations, int id, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                // The id and version are forwarded unchanged. Any check on them happens in
                // Get1WithHttpMessagesAsync, not here.
                using (var _result = await operations.Get1WithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false))
                {
                    // The body is returned as deserialized. This wrapper adds no check for a
                    // missing element, so how an unknown id surfaces depends on the operations
                    // implementation.
                    return _result.Body;
                }
            }

            /// <summary>
            /// Updates existing price bar element
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// Price bar element Id
            /// </param>
            /// <param name='version'>
            /// Version of the api endpoint calling.
            /// </param>
            /// <param name='name'>
            /// Name of the price bar element
            /// </param>
            /// <param name='group'>
            /// Group of the price bar element. Allowed something text like Column1
            /// .... Column N. Depends on the number of columns
            /// </param>
            /// <param name='value'>
            /// Value of the price bar element
            /// </param>
            /// <param name='unit'>
            /// Value or price unit
            /// </param>
            /// <param name='sortOrder'>
            /// Order of sorting
            /// </param>
            /// <param name='description'>
            /// Price bar element description
            /// </param>
            public static PriceBarValueViewModel Update(this IPriceBar operations, int id, string version, string name, string group, double value, string unit, int sortOrder, string description = default(string))
            {
                // This is a blocking wrapper. The argument order here must stay in step with
                // UpdateAsync. Swapping same-typed strings such as name, group or unit would
                // compile but send wrong fields.
                return operations.UpdateAsync(id, version, name, group, value, unit, sortOrder, description).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Updates existing price bar element
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// Price bar element Id
            /// </param>
            /// <param name='version'>
            /// Version of the api endpoint calling.
            /// </param>
            /// <param name='name'>
            /// Name of the price bar element
            /// </param>
            /// <param name='group'>
            /// Group of the price bar element. Allowed something text like Column1
            /// .... Column N. Depends on the number of columns
            /// </param>
            /// <param name='value'>
            /// Value of the price bar element
            /// </param>
            /// <param name='unit'>
            /// Value or price unit
            /// </param>
            /// <param name='sortOrder'>
            /// Order of sorting
            /// </param>
            /// <param name='description'>
            /// Price bar element description
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<PriceBarValueViewModel> UpdateAsync(this IPriceBar operations, int id, string version, string name, string group, double value, string unit, int sortOrder, string description = default(string), CancellationToken cancellationToken = default(CancellationToken))
            {
                // ConfigureAwait(false) is kept for the same reason as in GetAsync: Update blocks
                // on this task.
                using (var _result = await operations.UpdateWithHttpMessagesAsync(id, version, name, group, value, unit, sortOrder, description, null, cancellationToken).ConfigureAwait(false))
                {
                    // The body is read before the response wrapper is disposed at the end of the
                    // using block.
                    return _result.Body;
                }
            }

            /// <summary>
            /// Deletes existing price bar element
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// Price bar element Id
            /// </param>
            /// <param name='version'>
            /// Version of the api endpoint calling.
            /// </param>
            public static int? Delete(this IPriceBar operations, int id, string version)
            {
                // This is a blocking wrapper. It returns the same nullable result as DeleteAsync
                // and rethrows its exceptions unwrapped.
                return operations.DeleteAsync(id, version).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Deletes existing price bar element
            /// </summary>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='id'>
            /// Price bar element Id
            /// </param>
            /// <param name='version'>
            /// Version of the api endpoint calling.
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<int?> DeleteAsync(this IPriceBar operations, int id, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                // ConfigureAwait(false) is required because Delete blocks on this task. Null is
                // passed for custom headers.
                using (var _result = await operations.DeleteWithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false))
                {
                    // The result is nullable. A null body passes straight through to the caller,
                    // so callers must handle null as well as a number.
                    return _result.Body;
                }
            }

    }
}
