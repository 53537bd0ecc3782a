namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public partial class CountryViewModel
    {
        /// <summary>
        /// Initializes a new instance of the CountryViewModel class.
        /// </summary>
        public CountryViewModel()
        {
            // Cities holds GenericViewModelInt32 references, not full city models.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the CountryViewModel class.
        /// </summary>
        public CountryViewModel(int? id = default(int?), string name = default(string), IList<GenericViewModelInt32> cities = default(IList<GenericViewModelInt32>))
        {
            Id = id;
            Name = name;
            Cities = cities;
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

        /// <summary>
        /// Cities may be null when the service omits it.
        /// </summary>
        [JsonProperty(PropertyName = "cities")]
        public IList<GenericViewModelInt32> Cities { get; set; }
    }
}
