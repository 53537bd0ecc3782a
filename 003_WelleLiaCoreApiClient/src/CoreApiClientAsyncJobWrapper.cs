/*
 * Runs a server-side job to completion and returns its result. The caller passes the
 * already-started request. The response's headers give the job id and the result and cancel
 * endpoint templates. The method then polls the job's queue status at a fixed interval, reporting
 * each status to the optional progress sink, until progress reaches 100 or signals failure.
 * Finally it fetches the result endpoint with the client's credentials and HTTP client and turns
 * the body into the requested type. Cancellation is checked once per polling pass, and a POST to
 * the cancel endpoint goes before the cancellation exception.
 */
using Microsoft.Rest;
using Newtonsoft.Json;
using WelleLia.CoreApiClient.Models;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// ReturnType chooses how the result body is read: Stream, byte[] and string are taken raw, and
    /// any other type is parsed as JSON.
    /// </summary>
    public static class CoreApiClientAsyncJobWrapper<ReturnType>
    {

        /// <summary>
        /// progressCheckFrequency is in seconds between status polls; the default of 30 means a
        /// 30000 ms delay.
        /// </summary>
        public async static Task<ReturnType> StartAsyncJob(WelleLiaCoreAPI baseClient, Task<HttpOperationResponse<ReturnType>> jobStartTask, IProgress<CoreAPIQueue> progress, int progressCheckFrequency = 30, CancellationToken cancellationToken = default(CancellationToken))
        {
            var result = await jobStartTask;

            if (result.Response.StatusCode != HttpStatusCode.OK)
            {
                // Only 200 counts as a started job; 403 gets its own message and every other
                // status is reported by name.
                if (result.Response.StatusCode == HttpStatusCode.Forbidden)
                    throw new Exception("Failed to authorize to the server.");
                else
                    throw new Exception(String.Format("Server error: {0}", result.Response.StatusCode));
            }

            // HttpHeaders.GetValues throws when a header is absent, so a missing header fails
            // here, before the emptiness check below.
            var guid = result.Response.Headers.GetValues("StartedJobGUID").FirstOrDefault();
            var resultEndpoint = result.Response.Headers.GetValues("ResultEndpoint").FirstOrDefault();
            var cancelEndpoint = result.Response.Headers.GetValues("CancelEndpoint").FirstOrDefault();


            string baseUrl = baseClient.BaseUri.AbsoluteUri;

            if (String.IsNullOrEmpty(guid) || String.IsNullOrEmpty(resultEndpoint) || String.IsNullOrEmpty(cancelEndpoint))
            {
                throw new Exception("Failed to start async job.");
            }

            bool finished = false;
            CoreAPIQueue coreAPIQueue = null;
            Queue queueClient = new Queue(baseClient);
            while (!finished)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    // A trailing slash is forced onto the base so a relative endpoint resolves
                    // beneath its path: base path "/api" becomes "/api/", and "jobs/{id}" then
                    // gives "/api/jobs/{id}" rather than "/jobs/{id}".
                    string url = new Uri(new Uri(baseUrl + (baseUrl.EndsWith("/") ? "" : "/")), cancelEndpoint).ToString();
                    url = url.Replace("{id}", guid);
                    HttpRequestMessage cancelhttpRequest = new HttpRequestMessage();
                    cancelhttpRequest.Method = new HttpMethod("POST");

                    cancelhttpRequest.RequestUri = new Uri(url);

                    // The cancel request uses a default token so that the already-cancelled caller
                    // token cannot abort it.
                    await baseClient.Credentials.ProcessHttpRequestAsync(cancelhttpRequest, default(CancellationToken)).ConfigureAwait(false);
                    HttpResponseMessage httpResponse = await baseClient.HttpClient.SendAsync(cancelhttpRequest, HttpCompletionOption.ResponseHeadersRead, default(CancellationToken)).ConfigureAwait(false);

                    // The cancel response is not inspected; the caller always gets
                    // OperationCanceledException after the POST.
                    cancellationToken.ThrowIfCancellationRequested();
                }


                // new Guid throws FormatException if the header value is not a valid GUID string.
                coreAPIQueue = await queueClient.StatusAsync(new Guid(guid), "1");

                progress?.Report(coreAPIQueue);

                // 100 or more ends the loop; exactly -1 is a failure carrying the server's
                // message; any other value keeps polling. A null Progress counts as 0.
                if (coreAPIQueue.Progress.GetValueOrDefault() >= 100)
                {
                    finished = true;
                }
                else if (coreAPIQueue.Progress.GetValueOrDefault() == -1) //Error
                {
                    throw new Exception("Error. Job failed. Message: " + coreAPIQueue.Message);
                }

                if (!finished)
                    await Task.Delay(progressCheckFrequency * 1000);
            }

            string resultUrl = new Uri(new Uri(baseUrl + (baseUrl.EndsWith("/") ? "" : "/")), resultEndpoint).ToString();
            resultUrl = resultUrl.Replace("{id}", guid);
            HttpRequestMessage httpRequest = new HttpRequestMessage();
            httpRequest.Method = new HttpMethod("GET");

            httpRequest.RequestUri = new Uri(resultUrl);

            cancellationToken.ThrowIfCancellationRequested();
            await baseClient.Credentials.ProcessHttpRequestAsync(httpRequest, cancellationToken).ConfigureAwait(false);

            // ResponseHeadersRead returns once headers arrive, so for a Stream result the stream
            // reads from the still-open response.
            HttpResponseMessage response = await baseClient.HttpClient.SendAsync(httpRequest, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);

            if (response.StatusCode != HttpStatusCode.OK)
            {
                throw new Exception("Error getting result of async job.");
            }

            ReturnType returnValue;
            if (typeof(ReturnType) == typeof(Stream))
            {
                returnValue = (ReturnType)(object)await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
            }
            else if (typeof(ReturnType) == typeof(byte[]))
            {
                returnValue = (ReturnType)(object)await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
            }
            else if (typeof(ReturnType) == typeof(string))
            {
                returnValue = (ReturnType)(object)await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            }
            else
            {
                string responseContent = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                try
                {
                    returnValue = Microsoft.Rest.Serialization.SafeJsonConvert.DeserializeObject<ReturnType>(responseContent, baseClient.DeserializationSettings);
                }
                catch (JsonException ex)
                {
                    // On a parse failure the request and response are disposed and the raw body
                    // goes into the SerializationException.
                    httpRequest.Dispose();
                    if (response != null)
                    {
                        response.Dispose();
                    }
                    throw new SerializationException("Unable to deserialize the response.", responseContent, ex);
                }
            }
            return returnValue;
        }
    }
}
