namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;

    /// <summary>
    /// Object containing knowledgeApp Document Type
    /// </summary>
    public partial class DocumentTypeGroupDto
    {
        /// <summary>
        /// Initializes a new instance of the DocumentTypeGroupDto class.
        /// </summary>
        public DocumentTypeGroupDto()
        {
            // Parameterless constructor for deserialization; all three fields start null.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the DocumentTypeGroupDto class.
        /// </summary>
        /// <param name="id">Document Type Group Id</param>
        /// <param name="name">Document Type Group Name</param>
        /// <param name="sortOrder">Document Type Group Sort Order</param>
        public DocumentTypeGroupDto(int? id = default(int?), string name = default(string), int? sortOrder = default(int?))
        {
            Id = id;
            Name = name;
            // SortOrder is nullable, so code that orders by it has to handle null entries.
            SortOrder = sortOrder;
            // Runs after assignment so a partial hook sees the values.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting
        /// defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets document Type Group Id
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or sets document Type Group Name
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets document Type Group Sort Order
        /// </summary>
        [JsonProperty(PropertyName = "sortOrder")]
        public int? SortOrder { get; set; }
    }
}
