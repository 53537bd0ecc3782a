/*
 * Wraps calls to a REST client behind one lazily created shared instance. Each public method reads
 * a client property that builds a new client from the configured URL and a token fetched from
 * AuthServer at that moment, so requests use whatever token is current. Feed results are converted
 * to an extended model through AutoMapper's static mapping, which the private constructor
 * registers before the instance is handed out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using WelleLia.CoreApiClient;
using CozalnoZaModels = WelleLia.CoreApiClient.Models;
using CozalnoZa2Models = WelleLia.CoreApiClient.Models;
using Jallalin.ZalnoZa.Properties;
using Jallalin.ZalnoZa.Auth.Business;
using WelleLia.CoreApiClientExtensions.ModelExtensions;
using AutoMapper;

using System.Linq;



namespace Jallalin.ZalnoZa
{
    /// <summary>
    /// Service Consumer that consumes users RestAPIs
    /// </summary>
    public class CoreApiServiceConsumer
    {
        /// <summary>
        /// Lazy&lt;T&gt; defaults to thread-safe initialisation, so the constructor, and with it
        /// the global mapper setup, runs once even under concurrent first access.
        /// </summary>
        private static readonly Lazy<CoreApiServiceConsumer> LazyInstance = new Lazy<CoreApiServiceConsumer>(() =>
        {
            return new CoreApiServiceConsumer();
        });

        private CoreApiServiceConsumer()
        {
            // Initialize replaces AutoMapper's static configuration as a whole, so a later
            // Initialize call anywhere would drop this map.
            Mapper.Initialize(cfg => cfg.CreateMap<CozalnoZaModels.ClientPortalFeedViewModel, ClientPortalFeedViewModelExtended>());
        }

        public static CoreApiServiceConsumer Instance => LazyInstance.Value;

        public async Task<IEnumerable<ClientPortalFeedViewModelExtended>> GetClientPortalFeedDocuments(int numberOfDocuments, bool ignoreDocumentsThatDoNotProduceNotification = true)
        {
            // Passing false sends null rather than false, so no notification filter is applied at
            // all. A null response stays null instead of becoming an empty sequence. Select is
            // deferred, so mapping happens when the caller enumerates.
            return (await UserClient.ClientPortalFeed.GetAsync(
                version: "1",
                count: numberOfDocuments,
                producesNotification: ignoreDocumentsThatDoNotProduceNotification ? true : (bool?)null,
                sortParams: new []{ "desc:date"})
            )?.Select(AutoMapper.Mapper.Map<CozalnoZaModels.ClientPortalFeedViewModel, ClientPortalFeedViewModelExtended>);
        }

        public bool ShowNotificationsForArticlesAndReports()
        {
            // A missing settings object or an unset flag both yield false.
            return UserClient.UserSettings.GetParsed("1")?.ShowNotificationsInCubeBrowserForArticlesAndReports ?? false;
        }

        public IList<CozalnoZa2Models.GenericViewModelInt32> GetUserProducts()
        {
            return UserClientV2.Authorization.GetProducts("2");
        }

        /// <summary>
        /// A new client and token request are made on every access of this property.
        /// </summary>
        private WelleLiaCoreAPI UserClient =>
            new WelleLiaCoreAPI(new Uri(Settings.Default.CoreApiURL), new CoreApiClientCredentials(AuthServer.Instance.GetAuthToken()));

        /// <summary>
        /// Same as UserClient; the products call asks for version 2 of the API.
        /// </summary>
        private WelleLiaCoreAPI UserClientV2 =>
            new WelleLiaCoreAPI(new Uri(Settings.Default.CoreApiURL), new CoreApiClientCredentials(AuthServer.Instance.GetAuthToken()));

        public CozalnoZaModels.ProductViewModel GetProduct(int productId)
        {
            return UserClient.Product.Get1(productId, "1");
        }

        public IList<CozalnoZaModels.OfficeViewModel> GetOffices()
        {
            return UserClient.Office.Get("1");
        }

        public async Task<byte[]> GetMapThumbnail(int id)
        {
            return await UserClient.Map.GetThumbnailAsync(id, "1");
        }

        public CozalnoZaModels.ClientPortalFeedViewModel GetClientPortalFeedDocument(int documentId)
        {
            return UserClient.ClientPortalFeed.Get1(documentId, "1");
        }

        public Stream DownloadFile(int fileId)
        {
            return UserClient.DocumentFile.Download(fileId, "1");
        }
    }

}
