/*
 * Serves product reads through the WelleLiaCoreAPI client given to the constructor.
 * Get1WithHttpMessagesAsync builds its route from the version and the product id and returns
 * SendAsync's task as is. The other five members throw NotSupportedException at the call without
 * touching their arguments, so product lists, overviews, access types and restrictors cannot be
 * reached through this class.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// Product operations, sent through WelleLiaCoreAPI.SendAsync.
    /// Members the program does not call throw NotSupportedException.
    /// </summary>
    public partial class Product : IServiceOperations<WelleLiaCoreAPI>, IProduct
    {
        public Product(WelleLiaCoreAPI client)
        {
            // Rejecting null here lets every member use Client without checking it first.
            Client = client ?? throw new System.ArgumentNullException(nameof(client));
        }

        public WelleLiaCoreAPI Client { get; private set; }

        public System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<WelleLia.CoreApiClient.Models.ProductViewModel>> Get1WithHttpMessagesAsync(int id, string version, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // With id 42 and version "1", this sends GET api/v1/product/42, with the segment
            // spelled in lowercase, and the body is typed as a single ProductViewModel.
            return Client.SendAsync<ProductViewModel>(HttpMethod.Get, $"api/v{version}/product/{id}", null, null, customHeaders, cancellationToken);
        }

        public System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IList<WelleLia.CoreApiClient.Models.ProductViewModel>>> GetWithHttpMessagesAsync(string version, int? page = default(int?), int? count = default(int?), System.Collections.Generic.IList<string> name = default(System.Collections.Generic.IList<string>), System.Collections.Generic.IList<int?> id = default(System.Collections.Generic.IList<int?>), bool? isCommercial = default(bool?), System.Collections.Generic.IList<string> productTypes = default(System.Collections.Generic.IList<string>), int? parentProduct = default(int?), System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The throw runs before any Task exists, since the method is not async, so the
            // exception reaches the caller at the call itself. Code that keeps the Task to await
            // later never gets a faulted Task. The arguments page, count, name, id, isCommercial,
            // productTypes and parentProduct are all ignored.
            throw new System.NotSupportedException("The program does not call Product.Get.");
        }

        public System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IList<WelleLia.CoreApiClient.Models.ProductViewModel>>> GetTopLevelProductsWithAllChildrenWithHttpMessagesAsync(string version, int? page = default(int?), int? count = default(int?), System.Collections.Generic.IList<string> name = default(System.Collections.Generic.IList<string>), System.Collections.Generic.IList<int?> id = default(System.Collections.Generic.IList<int?>), bool? isCommercial = default(bool?), System.Collections.Generic.IList<string> productTypes = default(System.Collections.Generic.IList<string>), int? parentProduct = default(int?), System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Takes the same filter parameters as GetWithHttpMessagesAsync and likewise throws at
            // the call without reading them.
            throw new System.NotSupportedException("The program does not call Product.GetTopLevelProductsWithAllChildren.");
        }

        public System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IList<WelleLia.CoreApiClient.Models.GenericViewModelByte>>> GetProductAccessTypesWithHttpMessagesAsync(string version, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Throws at the call; besides the version, only headers and a token are passed, and
            // none of them is used.
            throw new System.NotSupportedException("The program does not call Product.GetProductAccessTypes.");
        }

        public System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IList<WelleLia.CoreApiClient.Models.ProductOverviewViewModel>>> GetProductOverviewsWithHttpMessagesAsync(string version, int? depth = default(int?), bool? isForTree = default(bool?), System.Collections.Generic.IList<int?> id = default(System.Collections.Generic.IList<int?>), System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // depth, isForTree and id are accepted and ignored, and the exception is raised
            // synchronously.
            throw new System.NotSupportedException("The program does not call Product.GetProductOverviews.");
        }

        public System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IList<WelleLia.CoreApiClient.Models.ProductRestrictorViewModel>>> GetRestrictorsWithHttpMessagesAsync(int id, string version, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Unlike Get1WithHttpMessagesAsync, which sends its int id, this member throws before
            // id is used.
            throw new System.NotSupportedException("The program does not call Product.GetRestrictors.");
        }
    }
}
