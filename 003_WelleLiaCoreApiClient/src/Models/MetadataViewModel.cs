namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;

    public partial class MetadataViewModel
    {
        /// <summary>
        /// Initializes a new instance of the MetadataViewModel class.
        /// </summary>
        public MetadataViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the MetadataViewModel class.
        /// </summary>
        public MetadataViewModel(string continent = default(string), string country = default(string), string region = default(string), string documentLanguage = default(string), int? continentId = default(int?), int? countryId = default(int?), int? regionId = default(int?), int? documentLanguageId = default(int?))
        {
            // The names and their ids are separate fields, and nothing here keeps Country in step
            // with CountryId or Region in step with RegionId.
            Continent = continent;
            Country = country;
            Region = region;
            DocumentLanguage = documentLanguage;
            // The id values are nullable, so a null id is distinct from 0 and serializes as null
            // unless serializer settings omit it.
            ContinentId = continentId;
            CountryId = countryId;
            RegionId = regionId;
            // DocumentLanguageId is set independently of the DocumentLanguage string above.
            DocumentLanguageId = documentLanguageId;
        }

        /// <summary>
        /// Gets or sets the continent value.
        /// </summary>
        [JsonProperty(PropertyName = "continent")]
        public string Continent { get; set; }

        /// <summary>
        /// Gets or sets the country value.
        /// </summary>
        [JsonProperty(PropertyName = "country")]
        public string Country { get; set; }

        /// <summary>
        /// Gets or sets the region value.
        /// </summary>
        [JsonProperty(PropertyName = "region")]
        public string Region { get; set; }

        /// <summary>
        /// Gets or sets the documentLanguage value.
        /// </summary>
        [JsonProperty(PropertyName = "documentLanguage")]
        public string DocumentLanguage { get; set; }

        /// <summary>
        /// Gets or sets the continentId value.
        /// </summary>
        [JsonProperty(PropertyName = "continentId")]
        public int? ContinentId { get; set; }

        /// <summary>
        /// Gets or sets the countryId value.
        /// </summary>
        [JsonProperty(PropertyName = "countryId")]
        public int? CountryId { get; set; }

        /// <summary>
        /// Gets or sets the regionId value.
        /// </summary>
        [JsonProperty(PropertyName = "regionId")]
        public int? RegionId { get; set; }

        /// <summary>
        /// Gets or sets the documentLanguageId value.
        /// </summary>
        [JsonProperty(PropertyName = "documentLanguageId")]
        public int? DocumentLanguageId { get; set; }
    }
}
