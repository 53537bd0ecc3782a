namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;

    public partial class ProductLicenseInputViewModel
    {
        /// <summary>
        /// Initializes a new instance of the ProductLicenseInputViewModel class.
        /// </summary>
        public ProductLicenseInputViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ProductLicenseInputViewModel class.
        /// </summary>
        public ProductLicenseInputViewModel(int id, System.DateTime validFrom, System.DateTime validUntil, GenericViewModelByte productAccessType = default(GenericViewModelByte))
        {
            // Id, ValidFrom and ValidUntil are non-nullable, so they always serialize; a value
            // that is not set becomes 0 or DateTime.MinValue instead of null.
            Id = id;
            ValidFrom = validFrom;
            // Nothing here requires ValidUntil to come after ValidFrom, and the Validate method in
            // this class is empty.
            ValidUntil = validUntil;
            // ProductAccessType is the only optional field, and it may be null.
            ProductAccessType = productAccessType;
        }

        /// <summary>
        /// Gets or sets the id value.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the validFrom value.
        /// </summary>
        [JsonProperty(PropertyName = "validFrom")]
        public System.DateTime ValidFrom { get; set; }

        /// <summary>
        /// Gets or sets the validUntil value.
        /// </summary>
        [JsonProperty(PropertyName = "validUntil")]
        public System.DateTime ValidUntil { get; set; }

        /// <summary>
        /// Gets or sets the productAccessType value.
        /// </summary>
        [JsonProperty(PropertyName = "productAccessType")]
        public GenericViewModelByte ProductAccessType { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
        }
    }
}
