namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public partial class CustomAssetOwnershipInputViewModel
    {
        /// <summary>
        /// Initializes a new instance of the
        /// CustomAssetOwnershipInputViewModel class.
        /// </summary>
        public CustomAssetOwnershipInputViewModel()
        {
            // Participation is a non-nullable double, so an unset value is sent as 0.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the
        /// CustomAssetOwnershipInputViewModel class.
        /// </summary>
        public CustomAssetOwnershipInputViewModel(string rEID, double participation)
        {
            // The parameter is named rEID while the JSON name is "rE_ID"; changing the attribute
            // changes the wire name.
            REID = rEID;
            Participation = participation;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets jallalin Id of company that is to own custom asset.
        /// </summary>
        [JsonProperty(PropertyName = "rE_ID")]
        public string REID { get; set; }

        /// <summary>
        /// Gets or sets participation of company that is to own custom
        /// asset.
        /// </summary>
        [JsonProperty(PropertyName = "participation")]
        public double Participation { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Only REID is checked. Participation has no range check, so a negative or very large
            // value is sent unchanged.
            if (REID == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "REID");
            }
        }
    }
}
