namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;

    public partial class ProductLicenseViewModel
    {
        /// <summary>
        /// Initializes a new instance of the ProductLicenseViewModel class.
        /// </summary>
        public ProductLicenseViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ProductLicenseViewModel class.
        /// </summary>
        public ProductLicenseViewModel(int? id = default(int?), string name = default(string), System.DateTime? validFrom = default(System.DateTime?), System.DateTime? validUntil = default(System.DateTime?), string lastModifiedBy = default(string), System.DateTime? lastModifiedDate = default(System.DateTime?), GenericViewModelByte productAccessType = default(GenericViewModelByte))
        {
            // Unlike the input model, every field here is nullable, so a licence read back may
            // lack dates or an Id.
            Id = id;
            Name = name;
            ValidFrom = validFrom;
            // ValidFrom and ValidUntil are stored as given, with no check on their order or on
            // which DateTimeKind they carry.
            ValidUntil = validUntil;
            LastModifiedBy = lastModifiedBy;
            // LastModifiedBy and LastModifiedDate are set independently of each other, and either
            // may be null.
            LastModifiedDate = lastModifiedDate;
            ProductAccessType = productAccessType;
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
        /// Gets or sets the validFrom value.
        /// </summary>
        [JsonProperty(PropertyName = "validFrom")]
        public System.DateTime? ValidFrom { get; set; }

        /// <summary>
        /// Gets or sets the validUntil value.
        /// </summary>
        [JsonProperty(PropertyName = "validUntil")]
        public System.DateTime? ValidUntil { get; set; }

        /// <summary>
        /// Gets or sets the lastModifiedBy value.
        /// </summary>
        [JsonProperty(PropertyName = "lastModifiedBy")]
        public string LastModifiedBy { get; set; }

        /// <summary>
        /// Gets or sets the lastModifiedDate value.
        /// </summary>
        [JsonProperty(PropertyName = "lastModifiedDate")]
        public System.DateTime? LastModifiedDate { get; set; }

        /// <summary>
        /// Gets or sets the productAccessType value.
        /// </summary>
        [JsonProperty(PropertyName = "productAccessType")]
        public GenericViewModelByte ProductAccessType { get; set; }
    }
}
