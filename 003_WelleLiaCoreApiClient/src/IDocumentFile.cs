/*
 * Declares document file transfer: download, either raw or decompressed; upload and replace from a
 * Stream with a file name; and delete by id.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using WelleLia.CoreApiClient.Models;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// DocumentFile operations.
    /// </summary>
    public interface IDocumentFile
    {
        Task<HttpOperationResponse<System.IO.Stream>> DownloadWithHttpMessagesAsync(int id, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// file and fileName are required and come after version. Update returns a string body,
        /// while Upload returns a nullable int.
        /// </summary>
        Task<HttpOperationResponse<string>> UpdateWithHttpMessagesAsync(int id, string version, System.IO.Stream file, string fileName, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Returns a response with no body.
        /// </summary>
        Task<HttpOperationResponse> DeleteWithHttpMessagesAsync(int id, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Upload takes no id, and the nullable int in the body is the only value it returns.
        /// </summary>
        Task<HttpOperationResponse<System.Nullable<int>>> UploadWithHttpMessagesAsync(string version, System.IO.Stream file, string fileName, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Has the same signature as Download and also returns a Stream body.
        /// </summary>
        Task<HttpOperationResponse<System.IO.Stream>> DecompressedWithHttpMessagesAsync(int id, string version, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
