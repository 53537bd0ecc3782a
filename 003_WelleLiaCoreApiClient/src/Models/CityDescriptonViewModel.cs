namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public partial class CityDescriptonViewModel
    {
        /// <summary>
        /// Initializes a new instance of the CityDescriptonViewModel class.
        /// </summary>
        public CityDescriptonViewModel()
        {
            // Description has a private setter, so outside code sets it only through this
            // constructor or deserialization.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the CityDescriptonViewModel class.
        /// </summary>

        public CityDescriptonViewModel(string description = default(string), int? id = default(int?), string name = default(string), GenericViewModelInt32 state = default(GenericViewModelInt32), GenericViewModelInt32 country = default(GenericViewModelInt32))
        {
            // This is the only place outside the class where Description can be assigned.
            Description = description;
            Id = id;
            Name = name;
            State = state;
            Country = country;
            // Runs last so it sees all fields.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Filled by the constructor or by Json.NET, which can write a private setter on a property
        /// marked JsonProperty.
        /// </summary>
        [JsonProperty(PropertyName = "description")]
        public string Description { get; private set; }

        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Holds state and country as nested objects, not raw ids.
        /// </summary>
        [JsonProperty(PropertyName = "state")]
        public GenericViewModelInt32 State { get; set; }

        /// <summary>
        /// Gets or sets the Country id.
        /// </summary>
        [JsonProperty(PropertyName = "country")]
        public GenericViewModelInt32 Country { get; set; }

    }
}
