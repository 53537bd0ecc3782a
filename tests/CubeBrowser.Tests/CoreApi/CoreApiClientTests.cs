/*
 * Exercises the generated core API client against a local WebApiServer that serves files from the
 * CoreApiData folder. The server is started once for the class, and one password-grant access
 * token is fetched at that point. Both are kept in static fields that every test reads through
 * Client, so no client can be built before StartServer has run. The tests cover plain reads and
 * query parameters, error statuses that become exceptions, and CoreApiClientAsyncJobWrapper
 * polling a queued job either to its result or to cancellation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using CoreApiServer;
using IdentityModel.Client;
using Microsoft.Rest;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using WelleLia.CoreApiClient;
using WelleLia.CoreApiClient.Models;

namespace CubeBrowser.Tests.CoreApi
{
    /// <summary>
    /// The web API client (part 003) against the stand-in web API, signed in as the program does.
    /// </summary>
    [TestClass]
    public class CoreApiClientTests
    {
        /// <summary>
        /// Shared by every test of the class; created in StartServer and disposed in StopServer.
        /// </summary>
        private static WebApiServer server;
        /// <summary>
        /// Access token from the password grant in StartServer; Client uses it whenever no other
        /// bearer is given.
        /// </summary>
        private static string token;

        [ClassInitialize]
        public static void StartServer(TestContext context)
        {
            // Each queued job step takes 400 ms, which leaves the async job tests time to see
            // progress below 100 and to cancel before the job ends.
            server = new WebApiServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CoreApiData")) { JobStepMilliseconds = 400 };
            server.Start(0);
            using (var http = new HttpClient())
            {
                // The token request is awaited by blocking because this ClassInitialize method is
                // synchronous; it sends the demo account to the server's connect/token address.
                var response = http.RequestPasswordTokenAsync(new PasswordTokenRequest
                {
                    Address = new Uri(server.BaseUri, "connect/token").AbsoluteUri,
                    ClientId = "cubebrowser",
                    UserName = "demo",
                    Password = "demo"
                }).GetAwaiter().GetResult();
                // A refused sign-in fails the class setup with the server's error text, since
                // every test needs the token.
                Assert.IsFalse(response.IsError, response.Error);
                token = response.AccessToken;
            }
        }

        // A WinForms test run earlier on this thread leaves its synchronization context behind; the
        // blocked async test would then wait for continuations posted to a loop nobody pumps.
        [TestInitialize]
        public void NoUiContext() => SynchronizationContext.SetSynchronizationContext(null);

        [ClassCleanup]
        public static void StopServer()
        {
            // The null check covers a server constructor that threw before the field was assigned.
            server?.Dispose();
        }

        /// <summary>
        /// Builds a fresh client on each call; a given bearer replaces the shared token, as
        /// ErrorStatuses_Throw does with an invalid string to get 401.
        /// </summary>
        private static WelleLiaCoreAPI Client(string bearer = null)
        {
            return new WelleLiaCoreAPI(server.BaseUri, new CoreApiClientCredentials(bearer ?? token));
        }

        [TestMethod]
        public async Task CalledOperations_ReadTheServedData()
        {
            // Calls synchronous and asynchronous operations of several client groups and checks
            // values taken from the served data.
            var client = Client();

            // Licence answer: the stand-in grants no product.
            Assert.AreEqual(0, client.Authorization.GetProducts("2").Count);
            Assert.AreEqual(true, client.UserSettings.GetParsed("1").ShowNotificationsInCubeBrowserForArticlesAndReports);
            Assert.AreEqual("https://helpcenter.example/products/58", client.Product.Get1(58, "1").HelpCenterLink);
            Assert.AreEqual(0, (await client.Map.GetAllSharedCredentialsAsync("1")).Count);

            // Glossary wraps the client; split items here have no id of their own, while their
            // sub-items do.
            var glossary = await new Glossary(client).GetDataAsync("1", 1);
            Assert.AreEqual(100, glossary.SplitItems[0].SubItems[0].Id);
            Assert.IsNull(glossary.SplitItems[0].Id);
            Assert.AreEqual(104, glossary.ValueItems[0].SubItems[0].Id);

            // Query values: a bool, a count and a list, as the notification feed asks.
            var feed = await client.ClientPortalFeed.GetAsync(version: "1", count: 2, producesNotification: true, sortParams: new[] { "desc:date" });
            // With count 2 and a descending date sort the feed gives ids 2 then 1; AreEqual on the
            // arrays also checks that order.
            CollectionAssert.AreEqual(new int?[] { 2, 1 }, feed.Select(f => f.Id).ToArray());
            Assert.AreEqual("Article", feed[0].GetDocumentType());
        }

        [TestMethod]
        public async Task ErrorStatuses_Throw()
        {
            // Non-success statuses are raised as HttpOperationException with the response
            // attached, so the status code can be read from it.
            var missing = await Assert.ThrowsExceptionAsync<HttpOperationException>(() => Client().Product.Get1Async(999, "1"));
            Assert.AreEqual(HttpStatusCode.NotFound, missing.Response.StatusCode);

            var unsigned = await Assert.ThrowsExceptionAsync<HttpOperationException>(() => Client("not-a-token").UserSettings.GetParsedAsync("1"));
            Assert.AreEqual(HttpStatusCode.Unauthorized, unsigned.Response.StatusCode);

            // A refused job start reaches the async job wrapper, which reports the status.
            var client = Client();
            // Queueing with a null input is answered with BadRequest.
            // ThrowsExceptionAsync<Exception> matches the exact type only, so the wrapper must
            // throw a plain Exception whose message names the status.
            var refused = await Assert.ThrowsExceptionAsync<Exception>(() => CoreApiClientAsyncJobWrapper<Stream>.StartAsyncJob(client,
                new ShaleWellModel(client).QueueMethodWithHttpMessagesAsync("1", null), null, 1));
            Assert.AreEqual("Server error: BadRequest", refused.Message);
        }

        [TestMethod]
        public async Task AsyncJob_PollsToTheResult()
        {
            // Uses the constructor that takes credentials, an HttpClient and a flag, with BaseUri
            // set afterwards, so this way of building a client is covered as well.
            var client = new WelleLiaCoreAPI(new CoreApiClientCredentials(token), new HttpClient(), true) { BaseUri = server.BaseUri };
            var input = new ShaleWellInputViewModel { PdpLastForecastYear = 2030, Filters = new Dictionary<string, object> { { "Country", "Norway" } } };
            var reports = new List<int?>();

            // StartAsyncJob takes the task of the queue call, a progress sink and the value 1,
            // polls the job and resolves to the result stream.
            var result = await CoreApiClientAsyncJobWrapper<Stream>.StartAsyncJob(client,
                new ShaleWellModel(client).QueueMethodWithHttpMessagesAsync("1", input, null, CancellationToken.None),
                new SyncProgress(q => reports.Add(q.Progress)), 1);

            using (var reader = new StreamReader(result))
            {
                var text = reader.ReadToEnd();
                // The result stream echoes the input model, so both the forecast year and the
                // filter value must appear in it.
                StringAssert.Contains(text, "\"pdpLastForecastYear\": 2030");
                StringAssert.Contains(text, "Norway");
            }
            // At least two reports, the first below 100 and the last equal to 100, show that the
            // job was polled while it ran; the joined reports become the failure message.
            Assert.IsTrue(reports.Count >= 2 && reports.Last() == 100 && reports.First() < 100, string.Join(",", reports));
        }

        [TestMethod]
        public async Task AsyncJob_CancelStopsTheServerJob()
        {
            var client = Client();
            var cancel = new CancellationTokenSource();
            CoreAPIQueue first = null;

            // The first progress report records the queued job and cancels the token, so the
            // wrapper stops polling with OperationCanceledException.
            await Assert.ThrowsExceptionAsync<OperationCanceledException>(() => CoreApiClientAsyncJobWrapper<Stream>.StartAsyncJob(client,
                new UCubeEM(client).QueueMethodWithHttpMessagesAsync("1", new UCubeEMInputViewModel { Scenario = 1, Assets = new[] { "Alpha" } }),
                new SyncProgress(q => { first = first ?? q; cancel.Cancel(); }), 1, cancel.Token));

            // The server is then asked about that job directly: the cancel must have reached it,
            // which shows as progress -1 and the message Cancelled.
            var status = await client.Queue.StatusAsync(first.Id.Value, "1");
            Assert.AreEqual(-1, status.Progress);
            Assert.AreEqual("Cancelled", status.Message);
        }

        /// <summary>Reports on the polling thread, so the test sees each report before the next poll.</summary>
        private class SyncProgress : IProgress<CoreAPIQueue>
        {
            private readonly Action<CoreAPIQueue> _report;
            public SyncProgress(Action<CoreAPIQueue> report) { _report = report; }
            /// <summary>
            /// The action runs inline, so an exception thrown in it surfaces in the caller of
            /// Report.
            /// </summary>
            public void Report(CoreAPIQueue value) => _report(value);
        }
    }
}
