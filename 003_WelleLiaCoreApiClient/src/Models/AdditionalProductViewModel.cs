namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// Additional product.
    /// </summary>
    public partial class AdditionalProductViewModel
    {
        /// <summary>
        /// Initializes a new instance of the AdditionalProductViewModel class.
        /// </summary>
        public AdditionalProductViewModel()
        {
            // Response model. Both properties may come back null when the service omits them.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the AdditionalProductViewModel class.
        /// </summary>

        /// <param name="productId">Id of the product that is being
        /// linked</param>
        /// <param name="shareType">Tells what type of exposure the
        /// additional product has</param>
        public AdditionalProductViewModel(int? productId = default(int?), int? shareType = default(int?))
        {
            // The parameters default to null, unlike the input model where both are required ints.
            ProductId = productId;
            ShareType = shareType;
            // Runs last so any custom defaults take priority over constructor arguments.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets id of the product that is being linked
        /// </summary>
        [JsonProperty(PropertyName = "productId")]
        public int? ProductId { get; set; }

        /// <summary>
        /// Gets tells what type of exposure the additional product has
        /// </summary>
        [JsonProperty(PropertyName = "shareType")]
        public int? ShareType { get; set; }

    }
}
