using System;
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
    /// IImage operations.
    /// </summary>
    public interface IImage
    {
        /// <summary>
        /// [Deprecated] method. Get existent images.
        /// </summary>
        /// <param name='version'>
        /// </param>
        /// <param name='lastImageId'>
        /// Id of the last image you got in previous request with this Id. You can
        /// specify not existent identifier, but in this case you will get all images
        /// in next request.
        /// For example, if you pass 4 and image ids of imageCatalog are 1, 2, 3, 4,
        /// 5, 6 and 7, then 5, 6 and 7 will be returned, because 3 and 4 was returned
        /// in the previous request with lastImage = 2.
        /// </param>
        /// <param name='count'>
        /// Count of the returned images. If the count of existent ones is less than
        /// count, you will get else existent images.
        /// </param>
        /// <param name='name'>
        /// Name of the image.
        /// </param>
        /// <param name='customHeaders'>
        /// Headers that will be added to request.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        [System.Obsolete("This operation is deprecated. Please do not use it any longer.")]
        Task<Microsoft.Rest.HttpOperationResponse<IList<ImageViewModel>>> GetWithHttpMessagesAsync(string version, int? lastImageId = default, int? count = default, string name = default, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// [Deprecated] method. Upload images to Image service.
        /// </summary>
        /// <param name='version'>
        /// </param>
        /// <param name='files'>
        /// File to upload.
        /// </param>
        /// <param name='customHeaders'>
        /// Headers that will be added to request.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        [System.Obsolete("This operation is deprecated. Please do not use it any longer.")]
        Task<Microsoft.Rest.HttpOperationResponse<int?>> PostWithHttpMessagesAsync(string version, IList<object> files = default, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// [Deprecated] method. Get existent images.
        /// </summary>
        /// <param name='id'>
        /// Id of existent image.
        /// </param>
        /// <param name='version'>
        /// </param>
        /// <param name='customHeaders'>
        /// Headers that will be added to request.
        /// </param>
        /// <param name='cancellationToken'>
        /// The cancellation token.
        /// </param>
        [System.Obsolete("This operation is deprecated. Please do not use it any longer.")]
        Task<Microsoft.Rest.HttpOperationResponse<ImageViewModel>> Get1WithHttpMessagesAsync(int id, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
