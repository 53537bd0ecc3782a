namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Client portal feed.
    /// </summary>
    public partial class ClientPortalFeedViewModel
    {
        /// <summary>
        /// Initializes a new instance of the ClientPortalFeedViewModel
        /// class.
        /// </summary>
        public ClientPortalFeedViewModel()
        {
            // Response model. All collections stay null until set or deserialized.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the ClientPortalFeedViewModel
        /// class.
        /// </summary>

        /// <param name="id">Called articleid before. Id is the article id if
        /// it is an article</param>
        /// <param name="audioURL">Path to mp3 file if article is an
        /// audio</param>
        public ClientPortalFeedViewModel(int? id = default(int?), int? articleId = default(int?), string title = default(string), System.DateTime? reportDate = default(System.DateTime?), System.DateTime? releaseDate = default(System.DateTime?), DocumentSerieViewModel documentSerie = default(DocumentSerieViewModel), MetadataViewModel metadata = default(MetadataViewModel), string keywords = default(string), int? pageNo = default(int?), byte[] imageBinary = default(byte[]), string webPageContent = default(string), string teaserText = default(string), System.Collections.Generic.IList<GenericViewModelInt32> files = default(System.Collections.Generic.IList<GenericViewModelInt32>), System.Collections.Generic.IList<AuthorViewModel> authors = default(System.Collections.Generic.IList<AuthorViewModel>), System.Collections.Generic.IList<int?> relatedContent = default(System.Collections.Generic.IList<int?>), System.Collections.Generic.IList<int?> relatedFactsheets = default(System.Collections.Generic.IList<int?>), System.Collections.Generic.IList<int?> relatedProducts = default(System.Collections.Generic.IList<int?>), string url = default(string), string audioURL = default(string), int? sourceType = default(int?))
        {
            // Assignments follow parameter order. Every argument is optional.
            Id = id;
            ArticleId = articleId;
            Title = title;
            ReportDate = reportDate;
            ReleaseDate = releaseDate;
            DocumentSerie = documentSerie;
            Metadata = metadata;
            Keywords = keywords;
            PageNo = pageNo;
            // The byte array is stored by reference, not copied. Json.NET reads and writes byte
            // arrays as base64 strings.
            ImageBinary = imageBinary;
            WebPageContent = webPageContent;
            TeaserText = teaserText;
            Files = files;
            Authors = authors;
            // These related-id lists hold nullable ints, so individual entries may be null.
            RelatedContent = relatedContent;
            RelatedFactsheets = relatedFactsheets;
            RelatedProducts = relatedProducts;
            // Url has a private setter, so outside code sets it only through this constructor or
            // deserialization.
            Url = url;
            AudioURL = audioURL;
            SourceType = sourceType;
            // Runs last so it sees all twenty fields.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets called articleid before. Id is the article id if it is an
        /// article
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets old article for reference
        /// </summary>
        [JsonProperty(PropertyName = "articleId")]
        public int? ArticleId { get; set; }

        /// <summary>
        /// Gets becomes meta-data title as well
        /// </summary>
        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        /// <summary>
        /// Gets reportDate
        /// </summary>
        [JsonProperty(PropertyName = "reportDate")]
        public System.DateTime? ReportDate { get; set; }

        /// <summary>
        /// Gets releaseDate
        /// </summary>
        [JsonProperty(PropertyName = "releaseDate")]
        public System.DateTime? ReleaseDate { get; set; }

        /// <summary>
        /// Gets documentSerie
        /// </summary>
        [JsonProperty(PropertyName = "documentSerie")]
        public DocumentSerieViewModel DocumentSerie { get; set; }

        /// <summary>
        /// Gets metadata
        /// </summary>
        [JsonProperty(PropertyName = "metadata")]
        public MetadataViewModel Metadata { get; set; }

        /// <summary>
        /// Gets keywords
        /// </summary>
        [JsonProperty(PropertyName = "keywords")]
        public string Keywords { get; set; }

        /// <summary>
        /// Gets pageNo
        /// </summary>
        [JsonProperty(PropertyName = "pageNo")]
        public int? PageNo { get; set; }

        /// <summary>
        /// Gets article image
        /// </summary>
        [JsonProperty(PropertyName = "imageBinary")]
        public byte[] ImageBinary { get; set; }

        /// <summary>
        /// Gets web page content
        /// </summary>
        [JsonProperty(PropertyName = "webPageContent")]
        public string WebPageContent { get; set; }

        /// <summary>
        /// Gets teaserText
        /// </summary>
        [JsonProperty(PropertyName = "teaserText")]
        public string TeaserText { get; set; }

        /// <summary>
        /// Gets list of references to files on blob storage
        /// </summary>
        [JsonProperty(PropertyName = "files")]
        public System.Collections.Generic.IList<GenericViewModelInt32> Files { get; set; }

        /// <summary>
        /// Gets list of article authors
        /// </summary>
        [JsonProperty(PropertyName = "authors")]
        public System.Collections.Generic.IList<AuthorViewModel> Authors { get; set; }

        /// <summary>
        /// Gets list of ids of related content
        /// </summary>
        [JsonProperty(PropertyName = "relatedContent")]
        public System.Collections.Generic.IList<int?> RelatedContent { get; set; }

        /// <summary>
        /// Gets list of ids of related factsheets
        /// </summary>
        [JsonProperty(PropertyName = "relatedFactsheets")]
        public System.Collections.Generic.IList<int?> RelatedFactsheets { get; set; }

        /// <summary>
        /// Gets list of ids of related products
        /// </summary>
        [JsonProperty(PropertyName = "relatedProducts")]
        public System.Collections.Generic.IList<int?> RelatedProducts { get; set; }

        /// <summary>
        /// Gets or sets path to news
        /// </summary>
        [JsonProperty(PropertyName = "url")]
        public string Url { get; private set; }

        /// <summary>
        /// Gets or sets path to mp3 file if article is an audio
        /// </summary>
        [JsonProperty(PropertyName = "audioURL")]
        public string AudioURL { get; set; }

        /// <summary>
        /// Gets or sets sourcetype
        /// </summary>
        [JsonProperty(PropertyName = "sourceType")]
        public int? SourceType { get; set; }

    }
}
