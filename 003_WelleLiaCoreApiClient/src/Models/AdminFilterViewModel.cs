namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// Model used to send admin filters to admin panel.
    /// </summary>
    public partial class AdminFilterViewModel
    {
        /// <summary>
        /// Initializes a new instance of the AdminFilterViewModel class.
        /// </summary>
        public AdminFilterViewModel()
        {
            // Response model. None of its fields are checked on the client.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the AdminFilterViewModel class.
        /// </summary>

        /// <param name="id">Id of the filter</param>
        /// <param name="matcher">The way in which this filter will match</param>
        /// <param name="columnName">Column it will match against</param>
        /// <param name="filterValue">The actual value of the filter</param>
        /// <param name="filterGroupId">Foreign key to the filter group it
        /// belongs to</param>
        public AdminFilterViewModel(int? id = default(int?), string matcher = default(string), string columnName = default(string), string filterValue = default(string), int? filterGroupId = default(int?))
        {
            // Every argument is optional, so partially filled instances are valid here.
            Id = id;
            Matcher = matcher;
            ColumnName = columnName;
            FilterValue = filterValue;
            // Nullable because a filter may come back without a group link.
            FilterGroupId = filterGroupId;
            // The hook runs last so it sees every assigned value.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets id of the filter
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets the way in which this filter will match
        /// </summary>
        [JsonProperty(PropertyName = "matcher")]
        public string Matcher { get; set; }

        /// <summary>
        /// Gets column it will match against
        /// </summary>
        [JsonProperty(PropertyName = "columnName")]
        public string ColumnName { get; set; }

        /// <summary>
        /// Gets the actual value of the filter
        /// </summary>
        [JsonProperty(PropertyName = "filterValue")]
        public string FilterValue { get; set; }

        /// <summary>
        /// Gets foreign key to the filter group it belongs to
        /// </summary>
        [JsonProperty(PropertyName = "filterGroupId")]
        public int? FilterGroupId { get; set; }

    }
}
