namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// Input for where to link an additional product.
    /// </summary>
    public partial class AdditionalProductInputViewModel
    {
        /// <summary>
        /// Initializes a new instance of the AdditionalProductInputViewModel class.
        /// </summary>
        public AdditionalProductInputViewModel()
        {
            // CustomInit is a partial hook. With no implementation the compiler removes this call,
            // so it costs nothing.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the AdditionalProductInputViewModel class.
        /// </summary>

        /// <param name="productId">Id of the product that is being
        /// linked</param>
        /// <param name="shareType">Tells what type of exposure the
        /// additional product has</param>
        public AdditionalProductInputViewModel(int productId, int shareType)
        {
            // Both values are non-nullable ints, so 0 is sent when a property is never set.
            ProductId = productId;
            ShareType = shareType;
            // The hook runs after the assignments, so an implementation can override the values
            // just set.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets id of the product that is being linked
        /// </summary>
        [JsonProperty(PropertyName = "productId")]
        public int ProductId { get; set; }

        /// <summary>
        /// Gets or sets tells what type of exposure the additional product
        /// has
        /// </summary>
        [JsonProperty(PropertyName = "shareType")]
        public int ShareType { get; set; }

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
