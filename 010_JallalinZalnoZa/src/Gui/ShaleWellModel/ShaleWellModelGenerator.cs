/*
 * Requests a shale well model document from the core API as an asynchronous job, writes the
 * returned stream to a new .xlsb file under the user's Documents folder, and opens it. Callers
 * follow the work through StatusMessageUpdated and Finished, and through the progress reporter
 * handed to Create.
 */
namespace Jallalin.ZalnoZa.Gui.ShaleWellModel
{
    using Jallalin.ZalnoZa.Auth.Business;
    using WelleLia.CoreApiClient;
    using WelleLia.CoreApiClient.Models;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;

    public class ShaleWellModelGenerator
    {
        public event StatusMessageUpdatedHandler StatusMessageUpdated;
        public event FinishedHandler Finished;
        public event EventHandler Cancelled;

        /// <summary>
        /// Progress and cancellation go to the job wrapper; if the awaited job throws, nothing is
        /// saved and Finished is not raised. Process.Start opens the file with the program the
        /// system associates with .xlsb.
        /// </summary>
        public async Task Create(ShaleWellInputViewModel viewModel, IProgress<CoreAPIQueue> progress, CancellationToken cancellationToken)
        {
            var client = GetCoreApiClient();

            var result = await CoreApiClientAsyncJobWrapper<Stream>.StartAsyncJob(client,
                new ShaleWellModel(client).QueueMethodWithHttpMessagesAsync("1", viewModel, null, cancellationToken), progress,
                10, cancellationToken);

            SetStatus("Saving document...");
            var filename = SaveShaleWellModelFile(result);
            SetStatus("Finished!");
            FireFinished();
            Process.Start(filename);
        }

        /// <summary>
        /// Never overwrites a file. If ShaleWellModel_&lt;date&gt;.xlsb exists it tries ..._1.xlsb,
        /// then ..._2.xlsb, and so on, returning the first free full path.
        /// </summary>
        private static string SaveShaleWellModelFile(Stream content)
        {
            var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Jallalin Energy", "ShaleWellModel");
            Directory.CreateDirectory(dir);
            string extension = ".xlsb";
            var filename = Path.Combine(dir, string.Format("ShaleWellModel_{0:yyyyMMdd}", DateTime.Now));
            var fullFilename = filename;
            var fileNo = 1;

            while (File.Exists(fullFilename + extension))
            {
                fullFilename = filename + '_' + fileNo;
                fileNo++;
            }

            // The using declaration disposes the file at method end, after the copy; the content
            // stream is left open for the caller.
            using var fileStream = File.Create(fullFilename + extension);
            content.CopyTo(fileStream);
            return fullFilename + extension;
        }

        private static WelleLiaCoreAPI GetCoreApiClient()
        {
            // Each call builds a fresh client from the current auth token, with a ten-minute HTTP
            // timeout and the base URI from application settings.
            var credentials = new CoreApiClientCredentials(AuthServer.Instance.GetAuthToken());
            var httpClient = new HttpClient
            {
                Timeout = TimeSpan.FromMinutes(10)
            };

            return new WelleLiaCoreAPI(credentials, httpClient, true)
            {
                BaseUri = new Uri(Properties.Settings.Default.CoreApiURL),
            };
        }

        /// <summary>
        /// The null-conditional invoke lets this run with no subscribers.
        /// </summary>
        protected void SetStatus(string message)
        {
            StatusMessageUpdated?.Invoke(message);
        }

        protected void FireFinished()
        {
            Finished?.Invoke();
        }

        public delegate void StatusMessageUpdatedHandler(string message);
        public delegate void FinishedHandler();
    }
}
