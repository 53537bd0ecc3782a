namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public partial class CustomAssetInputViewModel
    {
        /// <summary>
        /// Initializes a new instance of the CustomAssetInputViewModel class.
        /// </summary>
        public CustomAssetInputViewModel()
        {
            // Name, Country and LifecycleCategory must be set before sending; TaxUnit is the only
            // optional field.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the CustomAssetInputViewModel class.
        /// </summary>
        public CustomAssetInputViewModel(string name, string country, string lifecycleCategory, string taxUnit = default(string))
        {
            Name = name;
            Country = country;
            LifecycleCategory = lifecycleCategory;
            TaxUnit = taxUnit;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "country")]
        public string Country { get; set; }

        [JsonProperty(PropertyName = "lifecycleCategory")]
        public string LifecycleCategory { get; set; }

        [JsonProperty(PropertyName = "taxUnit")]
        public string TaxUnit { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // The checks run in order Name, Country, LifecycleCategory, so only the first missing
            // field is reported.
            if (Name == null)
            {
                // Only null is rejected; an empty string passes all three checks.
                throw new ValidationException(ValidationRules.CannotBeNull, "Name");
            }
            if (Country == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Country");
            }
            if (LifecycleCategory == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "LifecycleCategory");
            }
        }
    }
}
