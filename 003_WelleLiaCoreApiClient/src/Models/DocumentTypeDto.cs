namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;

    /// <summary>
    /// Object containing knowledgeApp Document Type
    /// </summary>
    public partial class DocumentTypeDto
    {
        /// <summary>
        /// Initializes a new instance of the DocumentTypeDto class.
        /// </summary>
        public DocumentTypeDto()
        {
            // Parameterless constructor used by JSON deserialization; all fields start null.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the DocumentTypeDto class.
        /// </summary>
        /// <param name="id">Document Type Id</param>
        /// <param name="name">Document Type Name</param>
        /// <param name="sortOrder">Document Type Sort Order</param>
        /// <param name="shortCode">Document Type Short Code</param>
        /// <param name="score">Document Type Score</param>
        /// <param name="documentTypeGroup">Related document type group</param>
        public DocumentTypeDto(int? id = default(int?), string name = default(string), int? sortOrder = default(int?), string shortCode = default(string), int? score = default(int?), DocumentTypeGroupDto documentTypeGroup = default(DocumentTypeGroupDto))
        {
            Id = id;
            Name = name;
            SortOrder = sortOrder;
            ShortCode = shortCode;
            Score = score;
            // The group is stored by reference; a null group means none was supplied.
            DocumentTypeGroup = documentTypeGroup;
            // Runs last so custom defaults can inspect assigned values.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting
        /// defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets document Type Id
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or sets document Type Name
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets document Type Sort Order
        /// </summary>
        [JsonProperty(PropertyName = "sortOrder")]
        public int? SortOrder { get; set; }

        /// <summary>
        /// Gets or sets document Type Short Code
        /// </summary>
        [JsonProperty(PropertyName = "shortCode")]
        public string ShortCode { get; set; }

        /// <summary>
        /// Gets or sets document Type Score
        /// </summary>
        [JsonProperty(PropertyName = "score")]
        public int? Score { get; set; }

        /// <summary>
        /// Gets or sets related document type group
        /// </summary>
        [JsonProperty(PropertyName = "documentTypeGroup")]
        public DocumentTypeGroupDto DocumentTypeGroup { get; set; }
    }
}
