namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;

    /// <summary>
    /// Object containing knowledgeApp document serie
    /// </summary>
    public partial class DocumentSerieDto
    {
        /// <summary>
        /// Initializes a new instance of the DocumentSerieDto class.
        /// </summary>
        public DocumentSerieDto()
        {
            // Parameterless constructor for deserialization; nested objects stay null until JSON
            // fills them.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the DocumentSerieDto class.
        /// </summary>
        /// <param name="id">Document serie Id</param>
        /// <param name="name">Static document serie name used in article
        /// URL</param>
        /// <param name="documentTypeId">Document serie Type Id</param>
        /// <param name="documentTypeName">Document serie Type Name</param>
        /// <param name="documentTypeScore">Document serie Type Score</param>
        /// <param name="analytic">Related analytic</param>
        /// <param name="producesNotification">Document serie producing notifications
        /// or not</param>
        /// <param name="product">Related product</param>
        /// <param name="documentType">Related document type</param>
        public DocumentSerieDto(int? id = default(int?), string name = default(string), int? documentTypeId = default(int?), string documentTypeName = default(string), int? documentTypeScore = default(int?), AnalyticDto analytic = default(AnalyticDto), bool? producesNotification = default(bool?), ProductDto product = default(ProductDto), DocumentTypeDto documentType = default(DocumentTypeDto))
        {
            Id = id;
            Name = name;
            // DocumentTypeId, DocumentTypeName and DocumentTypeScore sit alongside the nested
            // DocumentType; nothing here keeps the two in agreement.
            DocumentTypeId = documentTypeId;
            DocumentTypeName = documentTypeName;
            DocumentTypeScore = documentTypeScore;
            Analytic = analytic;
            ProducesNotification = producesNotification;
            Product = product;
            // Nested objects are stored by reference, not copied.
            DocumentType = documentType;
            // Runs after assignment so a partial hook can fill in defaults.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting
        /// defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets document serie Id
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or sets static document serie name used in article URL
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets document serie Type Id
        /// </summary>
        [JsonProperty(PropertyName = "documentTypeId")]
        public int? DocumentTypeId { get; set; }

        /// <summary>
        /// Gets or sets document serie Type Name
        /// </summary>
        [JsonProperty(PropertyName = "documentTypeName")]
        public string DocumentTypeName { get; set; }

        /// <summary>
        /// Gets or sets document serie Type Score
        /// </summary>
        [JsonProperty(PropertyName = "documentTypeScore")]
        public int? DocumentTypeScore { get; set; }

        /// <summary>
        /// Gets or sets related analytic
        /// </summary>
        [JsonProperty(PropertyName = "analytic")]
        public AnalyticDto Analytic { get; set; }

        /// <summary>
        /// Gets or sets document serie producing notifications or not
        /// </summary>
        [JsonProperty(PropertyName = "producesNotification")]
        public bool? ProducesNotification { get; set; }

        /// <summary>
        /// Gets or sets related product
        /// </summary>
        [JsonProperty(PropertyName = "product")]
        public ProductDto Product { get; set; }

        /// <summary>
        /// Gets or sets related document type
        /// </summary>
        [JsonProperty(PropertyName = "documentType")]
        public DocumentTypeDto DocumentType { get; set; }
    }
}
