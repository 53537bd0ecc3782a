using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using Microsoft.Rest.TransientFaultHandling;
using Newtonsoft.Json;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// Product operations.
    /// </summary>
    public interface IProduct
    {
        /// <summary>
        /// Get Top Level Products without children<br /> What does request expect in the Request
        /// Body?<br /><br /> Parameters<br /><ul><li>page - a 1 based page index we want to fetch
        /// (integer, optional)</li><li>count - a number of entities we want to fetch (integer,
        /// optional)</li><li>name - a searching criteria of product name (string[][], optional)</li><li>
        /// id - a list of product IDs we further want to filter the products by (integer[][],
        /// optional)</li><li>isCommercial - defines a product commercial flag (boolean, optional)</li><li>
        /// productTypes - a product's type (string[][], optional)</li><li>parentProduct - a product's
        /// parent product (integer, optional)</li></ul>
        /// </summary>
        /// <remarks>
        /// ## RetrieveMany <br />Method: GET <br />Groups: Product <br />UrlTemplate:
        /// /api/v{version}/product <br />Version: 1 <br /><br /><br />## PatchMany <br />Method: PATCH
        /// <br />Groups: Product <br />UrlTemplate: /api/v{version}/product <br />Version: 1
        /// 
        /// </remarks>
        /// <param name='version'>
        /// Yes, explicitly defined<br />Region:
        /// Path<br />Description:<br />Uq9odAs9KYcSiwNJeg2YZ2SGGRWyBYcIhNsJ3.djxU2AP4AB1ZWKAA--<br />
        /// 
        /// </param>
        /// <param name='page'>
        /// Yes, explicitly defined<br />Region:
        /// Query<br />Description:<br />1 based index of page we want to fetch<br />
        /// </param>
        /// <param name='count'>
        /// Yes, explicitly defined<br />Region:
        /// Query<br />Description:<br />Number of entities we want to fetch<br />
        /// </param>
        /// <param name='name'>
        /// Yes, explicitly defined<br />Region:
        /// Query<br />Description:<br />Product name. Searches in the beginning name of the
        /// product<br />
        /// </param>
        /// <param name='id'>
        /// Yes, explicitly defined<br />Region:
        /// Query<br />Description:<br />ProductViewModel ID<br />
        /// </param>
        /// <param name='isCommercial'>
        /// Yes, explicitly defined<br />Region:
        /// Query<br />Description:<br />Defines a product commercial flag<br />
        /// </param>
        /// <param name='productTypes'>
        /// Yes, explicitly defined<br />Region:
        /// Query<br />Description:<br />All product types to be allowed to
        /// retrieve<br />
        /// </param>
        /// <param name='parentProduct'>
        /// Yes, explicitly defined<br />Region:
        /// Query<br />Description:<br />Parent product ID<br />
        /// </param>
        /// <param name='customHeaders'>
        /// Headers that will be added to request.
        /// </param>
        /// <returns>
        /// A response object containing the response body and response headers.
        /// </returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IList<WelleLia.CoreApiClient.Models.ProductViewModel>>> GetWithHttpMessagesAsync(string version, int? page = default(int?), int? count = default(int?), System.Collections.Generic.IList<string> name = default(System.Collections.Generic.IList<string>), System.Collections.Generic.IList<int?> id = default(System.Collections.Generic.IList<int?>), bool? isCommercial = default(bool?), System.Collections.Generic.IList<string> productTypes = default(System.Collections.Generic.IList<string>), int? parentProduct = default(int?), System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Get Top Level Products with all children<br /><br /> Parameters<br /><ul><li>page - a 1
        /// based page index we want to fetch (integer, optional)</li><li>count - a number of entities
        /// we want to fetch (integer, optional)</li><li>name - a searching criteria of product name
        /// (string[][], optional)</li><li>id - a list of product IDs we further want to filter the
        /// products by (integer[][], optional)</li><li>isCommercial - defines a product commercial
        /// flag (boolean, optional)</li><li>productTypes - a product's type (string[][],
        /// optional)</li><li>parentProduct - a product's parent product (integer, optional)</li></ul>
        /// </summary>
        /// <param name='version'>
        /// Yes, explicitly defined<br />Region:
        /// Path<br />Description:<br />Uq9odAs9KYcSiwNJeg2YZ2SGGRWyBYcIhNsJ3.djxU2AP4AB1ZWKAA--<br />
        /// 
        /// </param>
        /// <param name='page'>
        /// Yes, explicitly defined<br />Region:
        /// Query<br />Description:<br />1 based index of page we want to fetch<br />
        /// </param>
        /// <param name='count'>
        /// Yes, explicitly defined<br />Region:
        /// Query<br />Description:<br />Number of entities we want to fetch<br />
        /// </param>
        /// <param name='name'>
        /// Yes, explicitly defined<br />Region:
        /// Query<br />Description:<br />Product name. Searches in the beginning name of the
        /// product<br />
        /// </param>
        /// <param name='id'>
        /// Yes, explicitly defined<br />Region:
        /// Query<br />Description:<br />ProductViewModel ID<br />
        /// </param>
        /// <param name='isCommercial'>
        /// Yes, explicitly defined<br />Region:
        /// Query<br />Description:<br />Defines a product commercial flag<br />
        /// </param>
        /// <param name='productTypes'>
        /// Yes, explicitly defined<br />Region:
        /// Query<br />Description:<br />All product types to be allowed to
        /// retrieve<br />
        /// </param>
        /// <param name='parentProduct'>
        /// Yes, explicitly defined<br />Region:
        /// Query<br />Description:<br />Parent product ID<br />
        /// </param>
        /// <param name='customHeaders'>
        /// Headers that will be added to request.
        /// </param>
        /// <returns>
        /// A response object containing the response body and response headers.
        /// </returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IList<WelleLia.CoreApiClient.Models.ProductViewModel>>> GetTopLevelProductsWithAllChildrenWithHttpMessagesAsync(string version, int? page = default(int?), int? count = default(int?), System.Collections.Generic.IList<string> name = default(System.Collections.Generic.IList<string>), System.Collections.Generic.IList<int?> id = default(System.Collections.Generic.IList<int?>), bool? isCommercial = default(bool?), System.Collections.Generic.IList<string> productTypes = default(System.Collections.Generic.IList<string>), int? parentProduct = default(int?), System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Get Product<br />
        /// </summary>
        /// <remarks>
        /// ## RetrieveOne <br />Method: GET <br />Groups: Product <br />UrlTemplate:
        /// /api/v{version}/product/{id} <br />Version: 1
        /// </remarks>
        /// <param name='id'>
        /// Yes, explicitly defined<br />Region:
        /// Path<br />Description:<br />object 'id' property<br />
        /// </param>
        /// <param name='version'>
        /// Yes, explicitly defined<br />Region:
        /// Path<br />Description:<br />Uq9odAs9KYcSiwNJeg2YZ2SGGRWyBYcIhNsJ3.djxU2AP4AB1ZWKAA--<br />
        /// 
        /// </param>
        /// <param name='customHeaders'>
        /// Headers that will be added to request.
        /// </param>
        /// <returns>
        /// A response object containing the response body and response headers.
        /// </returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<WelleLia.CoreApiClient.Models.ProductViewModel>> Get1WithHttpMessagesAsync(int id, string version, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Get the list of access types for a Product<br /> <br /> What does request expect in the
        /// Request Body?<br />
        /// </summary>
        /// <remarks>
        /// ## RetrieveMany <br />Method: GET <br />Groups: Product <br />UrlTemplate:
        /// /api/v{version}/product/productAccessTypes <br />Version: 1
        /// </remarks>
        /// <param name='version'>
        /// Yes, explicitly defined<br />Region:
        /// Path<br />Description:<br />Uq9odAs9KYcSiwNJeg2YZ2SGGRWyBYcIhNsJ3.djxU2AP4AB1ZWKAA--<br />
        /// 
        /// </param>
        /// <param name='customHeaders'>
        /// Headers that will be added to request.
        /// </param>
        /// <returns>
        /// A response object containing the response body and response headers.
        /// </returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IList<WelleLia.CoreApiClient.Models.GenericViewModelByte>>> GetProductAccessTypesWithHttpMessagesAsync(string version, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Get Products till given depth<br /><br /> Parameters<br /><ul><li>id - a list of product
        /// IDs we further want to filter the products by (int[][], optional). If value is not
        /// provided, all products are returned.</li><li>depth - specifies how deep we want to go with
        /// the tree. If value is not provided, max depth is returned.</li><li>isForTree - flag that
        /// defines, should we pick children after the end of depth or not.</li></ul>
        /// </summary>
        /// <remarks>
        /// ## RetrieveMany <br />Method: GET <br />Groups: Product <br />UrlTemplate:
        /// /api/v{version}/product/ProductOverviews <br />Version: 1 <br /><br /><br />## PatchMany
        /// <br />Method: PATCH <br />Groups: Product <br />UrlTemplate:
        /// /api/v{version}/product/ProductOverviews <br />Version: 1
        /// 
        /// </remarks>
        /// <param name='version'>
        /// Yes, explicitly defined<br />Region:
        /// Path<br />Description:<br />Uq9odAs9KYcSiwNJeg2YZ2SGGRWyBYcIhNsJ3.djxU2AP4AB1ZWKAA--<br />
        /// 
        /// </param>
        /// <param name='depth'>
        /// Yes, explicitly defined<br />Region:
        /// Query<br />Description:<br />1 based index of depth we want to
        /// fetch<br />
        /// </param>
        /// <param name='isForTree'>
        /// Yes, explicitly defined<br />Region:
        /// Query<br />Description:<br />Define, should we pick children after end of depth or
        /// not<br />
        /// </param>
        /// <param name='id'>
        /// Yes, explicitly defined<br />Region:
        /// Query<br />Description:<br />ProductViewModel ID<br />
        /// </param>
        /// <param name='customHeaders'>
        /// Headers that will be added to request.
        /// </param>
        /// <returns>
        /// A response object containing the response body and response headers.
        /// </returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IList<WelleLia.CoreApiClient.Models.ProductOverviewViewModel>>> GetProductOverviewsWithHttpMessagesAsync(string version, int? depth = default(int?), bool? isForTree = default(bool?), System.Collections.Generic.IList<int?> id = default(System.Collections.Generic.IList<int?>), System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Get substituting products by product id<br />
        /// </summary>
        /// <remarks>
        /// ## RetrieveOne <br />Method: GET <br />Groups: Product <br />UrlTemplate:
        /// /api/Product/restrictors <br />Version: 1
        /// </remarks>
        /// <param name='id'>
        /// Yes, explicitly defined<br />Region:
        /// Path<br />Description:<br />Target restrictee Product ID<br />
        /// </param>
        /// <param name='version'>
        /// Yes, explicitly defined<br />Region:
        /// Path<br />Description:<br />Uq9odAs9KYcSiwNJeg2YZ2SGGRWyBYcIhNsJ3.djxU2AP4AB1ZWKAA--<br />
        /// 
        /// </param>
        /// <param name='customHeaders'>
        /// Headers that will be added to request.
        /// </param>
        /// <returns>
        /// A response object containing the response body and response headers.
        /// </returns>
        System.Threading.Tasks.Task<Microsoft.Rest.HttpOperationResponse<System.Collections.Generic.IList<WelleLia.CoreApiClient.Models.ProductRestrictorViewModel>>> GetRestrictorsWithHttpMessagesAsync(int id, string version, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
