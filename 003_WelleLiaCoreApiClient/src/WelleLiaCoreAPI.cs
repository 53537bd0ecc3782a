/*
 * Wraps each HTTP call to the service in one helper. The constructors run Initialize first, which
 * builds the operation groups around this client and fixes the JSON settings, and then
 * SetCredentials hands the client to the credentials. Every group call then goes through
 * SendAsync. SendAsync builds the URL from BaseUri, the path and the query, adds headers and a
 * JSON body, and lets the credentials sign the request before sending. It then checks the status
 * and turns the response into the requested body type. BaseUri and Credentials must both be set
 * before the first SendAsync, since it reads both on each call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Rest;
using Microsoft.Rest.Serialization;
using Newtonsoft.Json;

namespace WelleLia.CoreApiClient
{
    /// <summary>
    /// WelleLia Core API client. Every operation is sent to BaseUri + api/v{version}/{Group}/...
    /// with the bearer token of Credentials. Only the operation groups the program calls are set;
    /// the other group properties stay null.
    /// </summary>
    public partial class WelleLiaCoreAPI : ServiceClient<WelleLiaCoreAPI>, IWelleLiaCoreAPI
    {
        /// <summary>
        /// Read again on every SendAsync, so a new value applies to the next call; the HttpClient
        /// constructor leaves it null until the caller sets it.
        /// </summary>
        public Uri BaseUri { get; set; }

        /// <summary>
        /// Indented output applies only to request bodies; responses are read with
        /// DeserializationSettings, which differ only in lacking indentation.
        /// </summary>
        public JsonSerializerSettings SerializationSettings { get; private set; }

        public JsonSerializerSettings DeserializationSettings { get; private set; }

        public ServiceClientCredentials Credentials { get; private set; }

        /// <summary>
        /// A group that Initialize does not assign is null, so calling an operation through it
        /// throws NullReferenceException.
        /// </summary>
        public virtual IAdminFilter AdminFilter { get; private set; }
        public virtual IAnalytics Analytics { get; private set; }
        public virtual IAPIKey APIKey { get; private set; }
        public virtual IAuthor Author { get; private set; }
        public virtual IAuthorization Authorization { get; private set; }
        public virtual IBlacklistedEmailDomain BlacklistedEmailDomain { get; private set; }
        public virtual IBloombergDocument BloombergDocument { get; private set; }
        public virtual IClientPortalFeed ClientPortalFeed { get; private set; }
        public virtual ICompany Company { get; private set; }
        public virtual ICompanyProfile CompanyProfile { get; private set; }
        public virtual ICompanyType CompanyType { get; private set; }
        public virtual IContact Contact { get; private set; }
        public virtual IContentStructure ContentStructure { get; private set; }
        public virtual IContinent Continent { get; private set; }
        public virtual ICountry Country { get; private set; }
        public virtual ICube Cube { get; private set; }
        public virtual ICubeBrowserServer CubeBrowserServer { get; private set; }
        public virtual IDashboard Dashboard { get; private set; }
        public virtual IDashboardBookmark DashboardBookmark { get; private set; }
        public virtual IDashboardFeed DashboardFeed { get; private set; }
        public virtual IDataFeedUser DataFeedUser { get; private set; }
        public virtual IDivision Division { get; private set; }
        public virtual IDocumentFile DocumentFile { get; private set; }
        public virtual IDocumentSerie DocumentSerie { get; private set; }
        public virtual IEditor Editor { get; private set; }
        public virtual IEmail Email { get; private set; }
        public virtual IEsriUser EsriUser { get; private set; }
        public virtual IEventModel EventModel { get; private set; }
        public virtual IFile File { get; private set; }
        public virtual IFreeTrialUser FreeTrialUser { get; private set; }
        public virtual IFreeUser FreeUser { get; private set; }
        public virtual IGlossary Glossary { get; private set; }
        public virtual IHelpCenter HelpCenter { get; private set; }
        public virtual IImage Image { get; private set; }
        public virtual IIndexing Indexing { get; private set; }
        public virtual ILibraryDocument LibraryDocument { get; private set; }
        public virtual ILibraryDocumentNotificationData LibraryDocumentNotificationData { get; private set; }
        public virtual ILocation Location { get; private set; }
        public virtual ILog Log { get; private set; }
        public virtual ILookup Lookup { get; private set; }
        public virtual IMap Map { get; private set; }
        public virtual INotification Notification { get; private set; }
        public virtual IOffice Office { get; private set; }
        public virtual IPermission Permission { get; private set; }
        public virtual IPriceBar PriceBar { get; private set; }
        public virtual IProduct Product { get; private set; }
        public virtual IProductSecurityGroupOperations ProductSecurityGroup { get; private set; }
        public virtual IPushNotification PushNotification { get; private set; }
        public virtual IQueue Queue { get; private set; }
        public virtual IRenewableCubeEM RenewableCubeEM { get; private set; }
        public virtual IRole Role { get; private set; }
        public virtual IShaleWellModel ShaleWellModel { get; private set; }
        public virtual ISolutionCategory SolutionCategory { get; private set; }
        public virtual ISolutionGroup SolutionGroup { get; private set; }
        public virtual IStatistics Statistics { get; private set; }
        public virtual ISubscription Subscription { get; private set; }
        public virtual ITC TC { get; private set; }
        public virtual ITools Tools { get; private set; }
        public virtual IUCubeEM UCubeEM { get; private set; }
        public virtual IUser User { get; private set; }
        public virtual IUserSettings UserSettings { get; private set; }
        public virtual IWebinar Webinar { get; private set; }

        public WelleLiaCoreAPI(Uri baseUri, ServiceClientCredentials credentials, params DelegatingHandler[] handlers) : base(handlers)
        {
            // Initialize runs before the baseUri check, so a null baseUri throws only after the
            // groups are built.
            Initialize();
            BaseUri = baseUri ?? throw new ArgumentNullException(nameof(baseUri));
            // Credentials come last, so InitializeServiceClient receives a client whose groups and
            // settings are already in place.
            SetCredentials(credentials);
        }

        /// <summary>
        /// Sends through the given HttpClient; BaseUri is set by the caller.
        /// </summary>
        public WelleLiaCoreAPI(ServiceClientCredentials credentials, HttpClient httpClient, bool disposeHttpClient) : base(httpClient, disposeHttpClient)
        {
            Initialize();
            SetCredentials(credentials);
        }

        private void SetCredentials(ServiceClientCredentials credentials)
        {
            // A null credentials object throws here, because SendAsync calls
            // ProcessHttpRequestAsync on it for every request.
            Credentials = credentials ?? throw new ArgumentNullException(nameof(credentials));
            Credentials.InitializeServiceClient(this);
        }

        private void Initialize()
        {
            // Each group gets this client, which carries BaseUri, Credentials, HttpClient and the
            // JSON settings it sends with.
            Authorization = new Authorization(this);
            ClientPortalFeed = new ClientPortalFeed(this);
            Glossary = new Glossary(this);
            Map = new Map(this);
            Product = new Product(this);
            Queue = new Queue(this);
            ShaleWellModel = new ShaleWellModel(this);
            UCubeEM = new UCubeEM(this);
            UserSettings = new UserSettings(this);
            // ReadOnlyJsonContractResolver leaves read-only properties out of request bodies, and
            // Iso8601TimeSpanConverter writes TimeSpan values as ISO 8601 durations; null
            // properties are dropped and dates go out as UTC.
            SerializationSettings = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                DateTimeZoneHandling = DateTimeZoneHandling.Utc,
                NullValueHandling = NullValueHandling.Ignore,
                ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
                ContractResolver = new ReadOnlyJsonContractResolver(),
                Converters = new List<JsonConverter> { new Iso8601TimeSpanConverter() }
            };
            DeserializationSettings = new JsonSerializerSettings
            {
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                DateTimeZoneHandling = DateTimeZoneHandling.Utc,
                NullValueHandling = NullValueHandling.Ignore,
                ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
                ContractResolver = new ReadOnlyJsonContractResolver(),
                Converters = new List<JsonConverter> { new Iso8601TimeSpanConverter() }
            };
        }

        /// <summary>
        /// Sends one operation: path is relative to BaseUri (api/v{version}/...), query values that
        /// are null are left out and lists repeat their key, body goes as JSON. A status other than
        /// 200 throws HttpOperationException unless throwOnError is false (then Body stays unset).
        /// Stream and byte[] bodies are the raw content; any other type is read as JSON.
        /// </summary>
        internal async Task<HttpOperationResponse<T>> SendAsync<T>(HttpMethod method, string path, IDictionary<string, object> query, object body,
            Dictionary<string, List<string>> customHeaders, CancellationToken cancellationToken, bool throwOnError = true)
        {
            string baseUrl = BaseUri.AbsoluteUri;
            // A slash is added only when the base lacks one. A base ending in /root plus
            // api/v1/Map gives /root/api/v1/Map, and a base that ends in / takes the path
            // directly.
            var url = new StringBuilder(baseUrl + (baseUrl.EndsWith("/") ? "" : "/") + path);
            var queryParameters = new List<string>();
            // A null query dictionary is treated as empty, so the URL then has no query string.
            foreach (var parameter in query ?? new Dictionary<string, object>())
            {
                // Strings are enumerable but kept whole; any other IEnumerable repeats its key
                // once per element. For example, ids = [1, null, 2] and name = null give
                // ids=1&ids=2, because null values and null elements are both dropped.
                var values = parameter.Value is IEnumerable list && !(parameter.Value is string) ? list.Cast<object>() : new[] { parameter.Value };
                // Only the value is escaped; the key is appended as given.
                queryParameters.AddRange(values.Where(v => v != null).Select(v => parameter.Key + "=" + Uri.EscapeDataString(QueryValue(v))));
            }
            if (queryParameters.Count > 0)
            {
                // The question mark is added only when at least one value survives, so a query
                // whose values are all null leaves the URL bare.
                url.Append("?" + string.Join("&", queryParameters));
            }

            var httpRequest = new HttpRequestMessage(method, new Uri(url.ToString()));
            if (customHeaders != null)
            {
                foreach (var header in customHeaders)
                {
                    // Removing first makes a custom header replace any value of the same name
                    // rather than add to it. TryAddWithoutValidation skips format checks on the
                    // values.
                    httpRequest.Headers.Remove(header.Key);
                    httpRequest.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            // Kept as text so a failing call can still show the body it sent in the exception.
            string requestContent = null;
            if (body != null)
            {
                requestContent = SafeJsonConvert.SerializeObject(body, SerializationSettings);
                httpRequest.Content = new StringContent(requestContent, Encoding.UTF8, "application/json");
            }
            // A cancelled token stops the call before the credentials or the network are touched.
            cancellationToken.ThrowIfCancellationRequested();
            // Runs after the headers and body are set, so the credentials act on the finished
            // request.
            await Credentials.ProcessHttpRequestAsync(httpRequest, cancellationToken).ConfigureAwait(false);

            // The content is read in full (a Stream body too), which frees the connection for the next call.
            var httpResponse = await HttpClient.SendAsync(httpRequest, cancellationToken).ConfigureAwait(false);
            // Only 200 counts as success; any other status, 201 or 204 included, takes the error
            // path.
            if (httpResponse.StatusCode != HttpStatusCode.OK)
            {
                if (!throwOnError)
                {
                    // On this path the response is returned undisposed and unread, so the caller
                    // must dispose it.
                    return new HttpOperationResponse<T> { Request = httpRequest, Response = httpResponse };
                }
                // The error text is read before disposal, because the wrappers keep only the
                // strings they are given.
                string errorContent = httpResponse.Content == null ? null : await httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
                var ex = new HttpOperationException(string.Format("Operation returned an invalid status code '{0}'", httpResponse.StatusCode))
                {
                    Request = new HttpRequestMessageWrapper(httpRequest, requestContent),
                    Response = new HttpResponseMessageWrapper(httpResponse, errorContent)
                };
                // Both messages are disposed before throwing; the exception still carries the
                // request and response bodies as the text captured above.
                httpRequest.Dispose();
                httpResponse.Dispose();
                throw ex;
            }

            var result = new HttpOperationResponse<T> { Request = httpRequest, Response = httpResponse };
            // The Stream and byte[] checks compare the exact type, so a T that only derives from
            // Stream, such as MemoryStream, is read as JSON.
            if (typeof(T) == typeof(Stream))
            {
                // The stream belongs to the response; disposing the result releases it.
                result.Body = (T)(object)await httpResponse.Content.ReadAsStreamAsync().ConfigureAwait(false);
            }
            else if (typeof(T) == typeof(byte[]))
            {
                result.Body = (T)(object)await httpResponse.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
            }
            else
            {
                string responseContent = await httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
                try
                {
                    // Any other T is read as JSON with DeserializationSettings, so dates come back
                    // as UTC.
                    result.Body = SafeJsonConvert.DeserializeObject<T>(responseContent, DeserializationSettings);
                }
                catch (JsonException ex)
                {
                    // On a JSON error both messages are disposed, and the raw response text
                    // travels in the SerializationException for inspection.
                    httpRequest.Dispose();
                    httpResponse.Dispose();
                    throw new SerializationException("Unable to deserialize the response.", responseContent, ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Turns one query value into text with the invariant culture, so 1.5 is written as 1.5
        /// whatever the machine's locale.
        /// </summary>
        private static string QueryValue(object value)
        {
            switch (value)
            {
                case bool b:
                    // Lower case is chosen explicitly, since Convert.ToString would give True or
                    // False.
                    return b ? "true" : "false";
                case DateTime d:
                    // The round-trip "o" format keeps fractional seconds and the time-zone offset
                    // or kind of the DateTime.
                    return d.ToString("o", CultureInfo.InvariantCulture);
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }
}
