using System;
using System.Net.Http;
using Microsoft.Rest;
using Microsoft.Rest.TransientFaultHandling;
using Newtonsoft.Json;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// WelleLia Core API
    ///
    /// This API tutorial is written by developers for other developers. Please
    /// refer to the Office API tutorial to better
    /// understand the ideas shown through this tutorial. Description of each API
    /// endpoint is provided below, presenting what is the idea behind each
    /// controller, it’s methods, what they are target to achieve, sample requests
    /// and sample responses. Please, make sure they’re reading those endpoints in
    /// order as accepted by this API tutorial as one may dependent from another,
    /// i.e. you have more information at hand explaining the current step in the
    /// latest endpoint marked Previous Step. All API endpoints are versioned to
    /// guarantee compatibility of certain endpoint in later and/or previous
    /// versions of Core API.
    ///
    /// ## Authentication
    ///
    /// Some endpoints are allowed to be accessed anonymously, i.e. without any
    /// privileges, but some endpoints needs client to be allowed to access them.
    /// Therefore, in order to gain access for the endpoints client must be
    /// authenticated. Endpoints are explicitly marked with authorization
    /// permissions, if there are such requirements.
    ///
    /// ## Serialization
    ///
    /// Client does send and receive information with [JSON format](http://json.org/).
    /// </summary>
    public interface IWelleLiaCoreAPI : System.IDisposable
    {
        /// <summary>
        /// The base URI of the service.
        /// </summary>
        System.Uri BaseUri { get; set; }

        /// <summary>
        /// Gets or sets json serialization settings.
        /// </summary>
        JsonSerializerSettings SerializationSettings { get; }

        /// <summary>
        /// Gets or sets json deserialization settings.
        /// </summary>
        JsonSerializerSettings DeserializationSettings { get; }

        /// <summary>
        /// Subscription credentials which uniquely identify client subscription.
        /// </summary>
        ServiceClientCredentials Credentials { get; }

        /// <summary>
        /// Gets the IAdminFilter.
        /// </summary>
        IAdminFilter AdminFilter { get; }

        /// <summary>
        /// Gets the IAnalytics.
        /// </summary>
        IAnalytics Analytics { get; }

        /// <summary>
        /// Gets the IAPIKey.
        /// </summary>
        IAPIKey APIKey { get; }

        /// <summary>
        /// Gets the IAuthor.
        /// </summary>
        IAuthor Author { get; }

        /// <summary>
        /// Gets the IAuthorization.
        /// </summary>
        IAuthorization Authorization { get; }

        /// <summary>
        /// Gets the IBlacklistedEmailDomain.
        /// </summary>
        IBlacklistedEmailDomain BlacklistedEmailDomain { get; }

        /// <summary>
        /// Gets the IBloombergDocument.
        /// </summary>
        IBloombergDocument BloombergDocument { get; }

        /// <summary>
        /// Gets the IClientPortalFeed.
        /// </summary>
        IClientPortalFeed ClientPortalFeed { get; }

        /// <summary>
        /// Gets the ICompany.
        /// </summary>
        ICompany Company { get; }

        /// <summary>
        /// Gets the ICompanyProfile.
        /// </summary>
        ICompanyProfile CompanyProfile { get; }

        /// <summary>
        /// Gets the ICompanyType.
        /// </summary>
        ICompanyType CompanyType { get; }

        /// <summary>
        /// Gets the IContact.
        /// </summary>
        IContact Contact { get; }

        /// <summary>
        /// Gets the IContentStructure.
        /// </summary>
        IContentStructure ContentStructure { get; }

        /// <summary>
        /// Gets the IContinent.
        /// </summary>
        IContinent Continent { get; }

        /// <summary>
        /// Gets the ICountry.
        /// </summary>
        ICountry Country { get; }

        /// <summary>
        /// Gets the ICube.
        /// </summary>
        ICube Cube { get; }

        /// <summary>
        /// Gets the ICubeBrowserServer.
        /// </summary>
        ICubeBrowserServer CubeBrowserServer { get; }

        /// <summary>
        /// Gets the IDashboard.
        /// </summary>
        IDashboard Dashboard { get; }

        /// <summary>
        /// Gets the IDashboardBookmark.
        /// </summary>
        IDashboardBookmark DashboardBookmark { get; }

        /// <summary>
        /// Gets the IDashboardFeed.
        /// </summary>
        IDashboardFeed DashboardFeed { get; }

        /// <summary>
        /// Gets the IDataFeedUser.
        /// </summary>
        IDataFeedUser DataFeedUser { get; }

        /// <summary>
        /// Gets the IDivision.
        /// </summary>
        IDivision Division { get; }

        /// <summary>
        /// Gets the IDocumentFile.
        /// </summary>
        IDocumentFile DocumentFile { get; }

        /// <summary>
        /// Gets the IDocumentSerie.
        /// </summary>
        IDocumentSerie DocumentSerie { get; }

        /// <summary>
        /// Gets the IEditor.
        /// </summary>
        IEditor Editor { get; }

        /// <summary>
        /// Gets the IEmail.
        /// </summary>
        IEmail Email { get; }

        /// <summary>
        /// Gets the IEsriUser.
        /// </summary>
        IEsriUser EsriUser { get; }

        /// <summary>
        /// Gets the IEventModel.
        /// </summary>
        IEventModel EventModel { get; }

        /// <summary>
        /// Gets the IFile.
        /// </summary>
        IFile File { get; }

        /// <summary>
        /// Gets the IFreeTrialUser.
        /// </summary>
        IFreeTrialUser FreeTrialUser { get; }

        /// <summary>
        /// Gets the IFreeUser.
        /// </summary>
        IFreeUser FreeUser { get; }

        /// <summary>
        /// Gets the IGlossary.
        /// </summary>
        IGlossary Glossary { get; }

        /// <summary>
        /// Gets the IHelpCenter.
        /// </summary>
        IHelpCenter HelpCenter { get; }

        /// <summary>
        /// Gets the IImage.
        /// </summary>
        IImage Image { get; }

        /// <summary>
        /// Gets the IIndexing.
        /// </summary>
        IIndexing Indexing { get; }

        /// <summary>
        /// Gets the ILibraryDocument.
        /// </summary>
        ILibraryDocument LibraryDocument { get; }

        /// <summary>
        /// Gets the ILibraryDocumentNotificationData.
        /// </summary>
        ILibraryDocumentNotificationData LibraryDocumentNotificationData { get; }

        /// <summary>
        /// Gets the ILocation.
        /// </summary>
        ILocation Location { get; }

        /// <summary>
        /// Gets the ILog.
        /// </summary>
        ILog Log { get; }

        /// <summary>
        /// Gets the ILookup.
        /// </summary>
        ILookup Lookup { get; }

        /// <summary>
        /// Gets the IMap.
        /// </summary>
        IMap Map { get; }

        /// <summary>
        /// Gets the INotification.
        /// </summary>
        INotification Notification { get; }

        /// <summary>
        /// Gets the IOffice.
        /// </summary>
        IOffice Office { get; }

        /// <summary>
        /// Gets the IPermission.
        /// </summary>
        IPermission Permission { get; }

        /// <summary>
        /// Gets the IPriceBar.
        /// </summary>
        IPriceBar PriceBar { get; }

        /// <summary>
        /// Gets the IProduct.
        /// </summary>
        IProduct Product { get; }

        /// <summary>
        /// Gets the IProductSecurityGroupOperations.
        /// </summary>
        IProductSecurityGroupOperations ProductSecurityGroup { get; }

        /// <summary>
        /// Gets the IPushNotification.
        /// </summary>
        IPushNotification PushNotification { get; }

        /// <summary>
        /// Gets the IQueue.
        /// </summary>
        IQueue Queue { get; }

        /// <summary>
        /// Gets the IRenewableCubeEM.
        /// </summary>
        IRenewableCubeEM RenewableCubeEM { get; }

        /// <summary>
        /// Gets the IRole.
        /// </summary>
        IRole Role { get; }

        /// <summary>
        /// Gets the IShaleWellModel.
        /// </summary>
        IShaleWellModel ShaleWellModel { get; }

        /// <summary>
        /// Gets the ISolutionCategory.
        /// </summary>
        ISolutionCategory SolutionCategory { get; }

        /// <summary>
        /// Gets the ISolutionGroup.
        /// </summary>
        ISolutionGroup SolutionGroup { get; }

        /// <summary>
        /// Gets the IStatistics.
        /// </summary>
        IStatistics Statistics { get; }

        /// <summary>
        /// Gets the ISubscription.
        /// </summary>
        ISubscription Subscription { get; }

        /// <summary>
        /// Gets the ITC.
        /// </summary>
        ITC TC { get; }

        /// <summary>
        /// Gets the ITools.
        /// </summary>
        ITools Tools { get; }

        /// <summary>
        /// Gets the IUCubeEM.
        /// </summary>
        IUCubeEM UCubeEM { get; }

        /// <summary>
        /// Gets the IUser.
        /// </summary>
        IUser User { get; }

        /// <summary>
        /// Gets the IUserSettings.
        /// </summary>
        IUserSettings UserSettings { get; }

        /// <summary>
        /// Gets the IWebinar.
        /// </summary>
        IWebinar Webinar { get; }
    }
}
