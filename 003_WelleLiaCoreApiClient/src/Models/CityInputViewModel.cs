namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public partial class CityInputViewModel
    {
        /// <summary>
        /// Initializes a new instance of the CityInputViewModel class.
        /// </summary>
        public CityInputViewModel()
        {
            // CountryId starts at 0, which fails the minimum-of-1 check in Validate.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the CityInputViewModel class.
        /// </summary>

        public CityInputViewModel(string name, int countryId, int? stateId = default(int?))
        {
            // StateId is optional. Name and countryId are required.
            Name = name;
            CountryId = countryId;
            StateId = stateId;
            // Runs after assignment.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets name of the City
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets ID of Country city is in
        /// </summary>
        [JsonProperty(PropertyName = "countryId")]
        public int CountryId { get; set; }

        /// <summary>
        /// Gets or sets optional. ID of State/Provide city is in.
        /// </summary>
        [JsonProperty(PropertyName = "stateId")]
        public int? StateId { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Name is checked before CountryId.
            if (Name == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Name");
            }
            // An int can never exceed int.MaxValue, so this branch never throws.
            if (CountryId > int.MaxValue)
            {
                throw new ValidationException(ValidationRules.InclusiveMaximum, "CountryId", int.MaxValue);
            }
            // Zero or any negative country id is rejected, which includes the default value 0.
            if (CountryId < 1)
            {
                throw new ValidationException(ValidationRules.InclusiveMinimum, "CountryId", 1);
            }
        }
    }
}
