namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public partial class CityViewModel
    {
        /// <summary>
        /// Initializes a new instance of the CityViewModel class.
        /// </summary>
        public CityViewModel()
        {
            // Response model. The state or country objects may be null.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the CityViewModel class.
        /// </summary>

        public CityViewModel(int? id = default(int?), string name = default(string), GenericViewModelInt32 state = default(GenericViewModelInt32), GenericViewModelInt32 country = default(GenericViewModelInt32))
        {
            // All arguments are optional.
            Id = id;
            Name = name;
            State = state;
            Country = country;
            // Runs after the assignments.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "state")]
        public GenericViewModelInt32 State { get; set; }

        /// <summary>
        /// Gets or sets the Country id.
        /// </summary>
        [JsonProperty(PropertyName = "country")]
        public GenericViewModelInt32 Country { get; set; }

    }
}
