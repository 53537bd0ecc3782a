namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;
    using System.Collections.Generic;

    public partial class LibraryDocumentViewModel
    {
        /// <summary>
        /// Initializes a new instance of the LibraryDocumentViewModel class.
        /// </summary>
        public LibraryDocumentViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the LibraryDocumentViewModel class.
        /// </summary>
        public LibraryDocumentViewModel(int? documentId = default(int?), DocumentSerieViewModel documentSerie = default(DocumentSerieViewModel), string title = default(string), string teaserText = default(string), string webPageContent = default(string), string keywords = default(string), string automatedKeywords = default(string), int? pageNum = default(int?), MetadataViewModel metadata = default(MetadataViewModel), System.DateTime? reportDate = default(System.DateTime?), System.DateTime? highPriorityEndDate = default(System.DateTime?), System.DateTime? publishEndDate = default(System.DateTime?), string imageName = default(string), byte[] imageBinary = default(byte[]), IList<AuthorViewModel> authors = default(IList<AuthorViewModel>), IList<EditorViewModel> editors = default(IList<EditorViewModel>), IList<int?> relatedProducts = default(IList<int?>), IList<int?> relatedFactsheets = default(IList<int?>), IList<int?> relatedContent = default(IList<int?>), IList<AdditionalProductViewModel> additionalProducts = default(IList<AdditionalProductViewModel>), IList<GenericViewModelInt32> files = default(IList<GenericViewModelInt32>), string url = default(string), IList<int?> usersWithAccess = default(IList<int?>), GenericViewModelInt32 documentLanguage = default(GenericViewModelInt32), IList<int?> bloombergClasses = default(IList<int?>), IList<int?> contentStructureIds = default(IList<int?>), System.DateTime? modifiedDate = default(System.DateTime?))
        {
            // Every argument is optional, so an instance built with no arguments has all
            // references and nullable values null, and lists are not created empty.
            DocumentId = documentId;
            DocumentSerie = documentSerie;
            Title = title;
            TeaserText = teaserText;
            WebPageContent = webPageContent;
            Keywords = keywords;
            AutomatedKeywords = automatedKeywords;
            PageNum = pageNum;
            Metadata = metadata;
            ReportDate = reportDate;
            HighPriorityEndDate = highPriorityEndDate;
            PublishEndDate = publishEndDate;
            ImageName = imageName;
            // The byte array reference is stored as given, so later changes to the caller's array
            // show up in this object.
            ImageBinary = imageBinary;
            // The list arguments are stored by reference, so adding to the caller's list after
            // construction also changes what gets serialized.
            Authors = authors;
            Editors = editors;
            RelatedProducts = relatedProducts;
            RelatedFactsheets = relatedFactsheets;
            RelatedContent = relatedContent;
            AdditionalProducts = additionalProducts;
            Files = files;
            // Url has a private setter, so this constructor and JSON deserialization through the
            // JsonProperty attribute are the only ways to give it a value.
            Url = url;
            UsersWithAccess = usersWithAccess;
            // DocumentLanguage here is a GenericViewModelInt32, while MetadataViewModel carries
            // its own string DocumentLanguage and a DocumentLanguageId; the three are set
            // independently.
            DocumentLanguage = documentLanguage;
            BloombergClasses = bloombergClasses;
            ContentStructureIds = contentStructureIds;
            // ModifiedDate, like the other dates, is nullable; a null value stays null rather than
            // becoming DateTime.MinValue.
            ModifiedDate = modifiedDate;
        }

        /// <summary>
        /// Gets or sets the documentId value.
        /// </summary>
        [JsonProperty(PropertyName = "documentId")]
        public int? DocumentId { get; set; }

        /// <summary>
        /// Gets or sets the documentSerie value.
        /// </summary>
        [JsonProperty(PropertyName = "documentSerie")]
        public DocumentSerieViewModel DocumentSerie { get; set; }

        /// <summary>
        /// Gets or sets the title value.
        /// </summary>
        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the teaserText value.
        /// </summary>
        [JsonProperty(PropertyName = "teaserText")]
        public string TeaserText { get; set; }

        /// <summary>
        /// Gets or sets the webPageContent value.
        /// </summary>
        [JsonProperty(PropertyName = "webPageContent")]
        public string WebPageContent { get; set; }

        /// <summary>
        /// Gets or sets the keywords value.
        /// </summary>
        [JsonProperty(PropertyName = "keywords")]
        public string Keywords { get; set; }

        /// <summary>
        /// Gets or sets the automatedKeywords value.
        /// </summary>
        [JsonProperty(PropertyName = "automatedKeywords")]
        public string AutomatedKeywords { get; set; }

        /// <summary>
        /// Gets or sets the pageNum value.
        /// </summary>
        [JsonProperty(PropertyName = "pageNum")]
        public int? PageNum { get; set; }

        /// <summary>
        /// Gets or sets the metadata value.
        /// </summary>
        [JsonProperty(PropertyName = "metadata")]
        public MetadataViewModel Metadata { get; set; }

        /// <summary>
        /// Gets or sets the reportDate value.
        /// </summary>
        [JsonProperty(PropertyName = "reportDate")]
        public System.DateTime? ReportDate { get; set; }

        /// <summary>
        /// Gets or sets the highPriorityEndDate value.
        /// </summary>
        [JsonProperty(PropertyName = "highPriorityEndDate")]
        public System.DateTime? HighPriorityEndDate { get; set; }

        /// <summary>
        /// Gets or sets the publishEndDate value.
        /// </summary>
        [JsonProperty(PropertyName = "publishEndDate")]
        public System.DateTime? PublishEndDate { get; set; }

        /// <summary>
        /// Gets or sets the imageName value.
        /// </summary>
        [JsonProperty(PropertyName = "imageName")]
        public string ImageName { get; set; }

        /// <summary>
        /// Gets or sets the imageBinary value.
        /// </summary>
        [JsonProperty(PropertyName = "imageBinary")]
        public byte[] ImageBinary { get; set; }

        /// <summary>
        /// Gets or sets the authors value.
        /// </summary>
        [JsonProperty(PropertyName = "authors")]
        public IList<AuthorViewModel> Authors { get; set; }

        /// <summary>
        /// Gets or sets the editors value.
        /// </summary>
        [JsonProperty(PropertyName = "editors")]
        public IList<EditorViewModel> Editors { get; set; }

        /// <summary>
        /// Gets or sets the relatedProducts value.
        /// </summary>
        [JsonProperty(PropertyName = "relatedProducts")]
        public IList<int?> RelatedProducts { get; set; }

        /// <summary>
        /// Gets or sets the relatedFactsheets value.
        /// </summary>
        [JsonProperty(PropertyName = "relatedFactsheets")]
        public IList<int?> RelatedFactsheets { get; set; }

        /// <summary>
        /// Gets or sets the relatedContent value.
        /// </summary>
        [JsonProperty(PropertyName = "relatedContent")]
        public IList<int?> RelatedContent { get; set; }

        /// <summary>
        /// Gets or sets the additionalProducts value.
        /// </summary>
        [JsonProperty(PropertyName = "additionalProducts")]
        public IList<AdditionalProductViewModel> AdditionalProducts { get; set; }

        /// <summary>
        /// Gets or sets the files value.
        /// </summary>
        [JsonProperty(PropertyName = "files")]
        public IList<GenericViewModelInt32> Files { get; set; }

        /// <summary>
        /// Gets or sets the url value.
        /// </summary>
        [JsonProperty(PropertyName = "url")]
        public string Url { get; private set; }

        /// <summary>
        /// Gets or sets the usersWithAccess value.
        /// </summary>
        [JsonProperty(PropertyName = "usersWithAccess")]
        public IList<int?> UsersWithAccess { get; set; }

        /// <summary>
        /// Gets or sets the documentLanguage value.
        /// </summary>
        [JsonProperty(PropertyName = "documentLanguage")]
        public GenericViewModelInt32 DocumentLanguage { get; set; }

        /// <summary>
        /// Gets or sets the bloombergClasses value.
        /// </summary>
        [JsonProperty(PropertyName = "bloombergClasses")]
        public IList<int?> BloombergClasses { get; set; }

        /// <summary>
        /// Gets or sets the contentStructureIds value.
        /// </summary>
        [JsonProperty(PropertyName = "contentStructureIds")]
        public IList<int?> ContentStructureIds { get; set; }

        /// <summary>
        /// Gets or sets the modifiedDate value.
        /// </summary>
        [JsonProperty(PropertyName = "modifiedDate")]
        public System.DateTime? ModifiedDate { get; set; }
    }
}
