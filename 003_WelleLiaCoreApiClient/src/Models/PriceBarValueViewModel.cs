namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;

    public partial class PriceBarValueViewModel
    {
        /// <summary>
        /// Initializes a new instance of the PriceBarValueViewModel class.
        /// </summary>
        public PriceBarValueViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the PriceBarValueViewModel class.
        /// </summary>
        public PriceBarValueViewModel(int? id = default(int?), string name = default(string), string description = default(string), string group = default(string), double? value = default(double?), string unit = default(string), int? sortOrder = default(int?))
        {
            // Value is a nullable double, so a missing value stays null rather than 0.
            Id = id;
            Name = name;
            Description = description;
            Group = group;
            Value = value;
            // Unit and Group are free strings, and nothing here ties Unit to Value.
            Unit = unit;
            // SortOrder is nullable, so entries without it need their own rule when they are
            // sorted.
            SortOrder = sortOrder;
        }

        /// <summary>
        /// Gets or sets the id value.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or sets the name value.
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description value.
        /// </summary>
        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the group value.
        /// </summary>
        [JsonProperty(PropertyName = "group")]
        public string Group { get; set; }

        /// <summary>
        /// Gets or sets the value value.
        /// </summary>
        [JsonProperty(PropertyName = "value")]
        public double? Value { get; set; }

        /// <summary>
        /// Gets or sets the unit value.
        /// </summary>
        [JsonProperty(PropertyName = "unit")]
        public string Unit { get; set; }

        /// <summary>
        /// Gets or sets the sortOrder value.
        /// </summary>
        [JsonProperty(PropertyName = "sortOrder")]
        public int? SortOrder { get; set; }
    }
}
