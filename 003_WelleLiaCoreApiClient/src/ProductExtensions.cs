using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// Extension methods for Product.
    /// </summary>
    public static class ProductExtensions
    {
            /// <summary>
            /// Get list of products.
            /// </summary>
            /// <remarks>
            /// Default output format: application/json
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// API Version
            /// </param>
            /// <param name='page'>
            /// Optional parameter to receive a specific page in a paginated list. If this
            /// is not used, the first page will be returned.
            /// </param>
            /// <param name='count'>
            /// Optional parameter to set the number of items in a paginated list. If this
            /// is not used, page size is default to 20. If -1 is passed, the full list
            /// is returned (no pagination).
            /// </param>
            public static IList<ProductViewModel> Get(this IProduct operations, string version, int? page = default(int?), int? count = default(int?), IList<string> name = default(IList<string>), IList<int?> id = default(IList<int?>), bool? isCommercial = default(bool?), IList<string> productTypes = default(IList<string>), int? parentProduct = default(int?))
            {
                // Blocks the calling thread until the async call completes.
                // GetAwaiter().GetResult() rethrows the original exception (for example an
                // HttpOperationException) instead of wrapping it in an AggregateException, so
                // callers catch the same types as with GetAsync.
                return operations.GetAsync(version, page, count, name, id, isCommercial, productTypes, parentProduct).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Get list of products.
            /// </summary>
            /// <remarks>
            /// Default output format: application/json
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// API Version
            /// </param>
            /// <param name='page'>
            /// Optional parameter to receive a specific page in a paginated list. If this
            /// is not used, the first page will be returned.
            /// </param>
            /// <param name='count'>
            /// Optional parameter to set the number of items in a paginated list. If this
            /// is not used, page size is default to 20. If -1 is passed, the full list
            /// is returned (no pagination).
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<IList<ProductViewModel>> GetAsync(this IProduct operations, string version, int? page = default(int?), int? count = default(int?), IList<string> name = default(IList<string>), IList<int?> id = default(IList<int?>), bool? isCommercial = default(bool?), IList<string> productTypes = default(IList<string>), int? parentProduct = default(int?), CancellationToken cancellationToken = default(CancellationToken))
            {
                // Disposing the HttpOperationResponse releases the underlying request and response
                // messages; the deserialized Body is already a separate object graph, so returning
                // it from inside the using block is fine and no stream is read after disposal.
                using (var _result = await operations.GetWithHttpMessagesAsync(version, page, count, name, id, isCommercial, productTypes, parentProduct, null, cancellationToken).ConfigureAwait(false))
                {
                    // Only the deserialized payload is returned; status code, headers and the raw
                    // response are dropped. Callers that need them must call
                    // GetWithHttpMessagesAsync directly.
                    return _result.Body;
                }
            }

            /// <summary>
            /// Fetch a single product.
            /// </summary>
            /// <remarks>
            /// Default output format: application/json
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// API Version
            /// </param>
            public static ProductViewModel Get1(this IProduct operations, int id, string version)
            {
                // Uses the same blocking pattern as Get and rethrows the original exception type.
                // The "1" suffix only separates this single-item call from the list call named
                // Get.
                return operations.Get1Async(id, version).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Fetch a single product.
            /// </summary>
            /// <remarks>
            /// Default output format: application/json
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// API Version
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<ProductViewModel> Get1Async(this IProduct operations, int id, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                // The product id is passed ahead of version here, while the list calls take
                // version first. Keep the arguments in this order when changing the signature,
                // because both are positional and a swap in the int and string types would fail to
                // compile rather than silently misroute.
                using (var _result = await operations.Get1WithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <summary>
            /// Get all product access options.
            /// </summary>
            /// <remarks>
            /// Default output format: application/json
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// API Version
            /// </param>
            public static IList<GenericViewModelByte> GetProductAccessTypes(this IProduct operations, string version)
            {
                // Thin synchronous wrapper over GetProductAccessTypesAsync; the same deadlock
                // considerations apply as for the other blocking calls.
                return operations.GetProductAccessTypesAsync(version).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Get all product access options.
            /// </summary>
            /// <remarks>
            /// Default output format: application/json
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// API Version
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<IList<GenericViewModelByte>> GetProductAccessTypesAsync(this IProduct operations, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                // Takes no filters or paging, so the whole set of access options comes back in one
                // response.
                using (var _result = await operations.GetProductAccessTypesWithHttpMessagesAsync(version, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <summary>
            /// Get product overviews.
            /// </summary>
            /// <remarks>
            /// Default output format: application/json
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// API Version
            /// </param>
            /// <param name='depth'>
            /// Optional parameter to expand number of child levels to return. Note that
            /// each level of expansion can result in a significant processing time. Use
            /// with caution.
            /// </param>
            /// <param name='isForTree'>
            /// Optional parameter to determine whether to return the flat format or the
            /// nested/tree format
            /// </param>
            public static IList<ProductOverviewViewModel> GetProductOverviews(this IProduct operations, string version, int? depth = default(int?), bool? isForTree = default(bool?), IList<int?> id = default(IList<int?>))
            {
                // A larger depth adds child levels to each returned overview. Per the parameter
                // note, every extra level can add significant server processing time, and the
                // synchronous call blocks for all of it.
                return operations.GetProductOverviewsAsync(version, depth, isForTree, id).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Get product overviews.
            /// </summary>
            /// <remarks>
            /// Default output format: application/json
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// API Version
            /// </param>
            /// <param name='depth'>
            /// Optional parameter to expand number of child levels to return. Note that
            /// each level of expansion can result in a significant processing time. Use
            /// with caution.
            /// </param>
            /// <param name='isForTree'>
            /// Optional parameter to determine whether to return the flat format or the
            /// nested/tree format
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<IList<ProductOverviewViewModel>> GetProductOverviewsAsync(this IProduct operations, string version, int? depth = default(int?), bool? isForTree = default(bool?), IList<int?> id = default(IList<int?>), CancellationToken cancellationToken = default(CancellationToken))
            {
                // The id filter is passed through unchanged. A null list or null entries are
                // handed to the operations layer as they are, and it decides whether they become
                // query values or are left out.
                using (var _result = await operations.GetProductOverviewsWithHttpMessagesAsync(version, depth, isForTree, id, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <summary>
            /// Get list of top level products with all leveled children.
            /// </summary>
            /// <remarks>
            /// Default output format: application/json
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// API Version
            /// </param>
            /// <param name='page'>
            /// Optional parameter to receive a specific page in a paginated list. If this
            /// is not used, the first page will be returned.
            /// </param>
            /// <param name='count'>
            /// Optional parameter to set the number of items in a paginated list. If this
            /// is not used, page size is default to 20. If -1 is passed, the full list
            /// is returned (no pagination).
            /// </param>
            public static IList<ProductViewModel> GetTopLevelProductsWithAllChildren(this IProduct operations, string version, int? page = default(int?), int? count = default(int?), IList<string> name = default(IList<string>), IList<int?> id = default(IList<int?>), bool? isCommercial = default(bool?), IList<string> productTypes = default(IList<string>), int? parentProduct = default(int?))
            {
                // Accepts the same filter and paging set as Get, so a paged request returns at
                // most count top-level items. Their children come back nested inside each item
                // and, by the method summary, are returned in full at every level.
                return operations.GetTopLevelProductsWithAllChildrenAsync(version, page, count, name, id, isCommercial, productTypes, parentProduct).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Get list of top level products with all leveled children.
            /// </summary>
            /// <remarks>
            /// Default output format: application/json
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// API Version
            /// </param>
            /// <param name='page'>
            /// Optional parameter to receive a specific page in a paginated list. If this
            /// is not used, the first page will be returned.
            /// </param>
            /// <param name='count'>
            /// Optional parameter to set the number of items in a paginated list. If this
            /// is not used, page size is default to 20. If -1 is passed, the full list
            /// is returned (no pagination).
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<IList<ProductViewModel>> GetTopLevelProductsWithAllChildrenAsync(this IProduct operations, string version, int? page = default(int?), int? count = default(int?), IList<string> name = default(IList<string>), IList<int?> id = default(IList<int?>), bool? isCommercial = default(bool?), IList<string> productTypes = default(IList<string>), int? parentProduct = default(int?), CancellationToken cancellationToken = default(CancellationToken))
            {
                // ConfigureAwait(false) avoids resuming on the caller's synchronization context.
                // The synchronous wrapper above depends on this: without it, blocking on a UI or
                // classic ASP.NET context while the continuation waits for that same context would
                // deadlock.
                using (var _result = await operations.GetTopLevelProductsWithAllChildrenWithHttpMessagesAsync(version, page, count, name, id, isCommercial, productTypes, parentProduct, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

            /// <summary>
            /// Fetch restrictors for a product
            /// </summary>
            /// <remarks>
            /// Default output format: application/json
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// API Version
            /// </param>
            public static IList<ProductRestrictorViewModel> GetRestrictors(this IProduct operations, int id, string version)
            {
                // Blocking wrapper over GetRestrictorsAsync; any failure surfaces as the exception
                // thrown by the operations layer.
                return operations.GetRestrictorsAsync(id, version).GetAwaiter().GetResult();
            }

            /// <summary>
            /// Fetch restrictors for a product
            /// </summary>
            /// <remarks>
            /// Default output format: application/json
            /// </remarks>
            /// <param name='operations'>
            /// The operations group for this extension method.
            /// </param>
            /// <param name='version'>
            /// API Version
            /// </param>
            /// <param name='cancellationToken'>
            /// The cancellation token.
            /// </param>
            public static async Task<IList<ProductRestrictorViewModel>> GetRestrictorsAsync(this IProduct operations, int id, string version, CancellationToken cancellationToken = default(CancellationToken))
            {
                // Null is passed as the custom headers argument, so no extra headers are added
                // beyond what the operations layer sets itself.
                using (var _result = await operations.GetRestrictorsWithHttpMessagesAsync(id, version, null, cancellationToken).ConfigureAwait(false))
                {
                    return _result.Body;
                }
            }

    }
}
