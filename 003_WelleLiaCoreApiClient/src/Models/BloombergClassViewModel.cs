namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// Bloomberg class name
    /// </summary>
    public partial class BloombergClassViewModel
    {
        /// <summary>
        /// Initializes a new instance of the BloombergClassViewModel class.
        /// </summary>
        public BloombergClassViewModel()
        {
            // Response model with no client-side checks.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the BloombergClassViewModel class.
        /// </summary>

        /// <param name="isReadOnly">Droplist inside portal can be
        /// changed</param>
        /// <param name="id">Id of Analytics class</param>
        /// <param name="name">Analytics class name, e.g. CO2-CCS-Capture
        /// technologies</param>
        public BloombergClassViewModel(bool? isReadOnly = default(bool?), int? id = default(int?), string name = default(string))
        {
            // All three values may be null when the service omits them.
            IsReadOnly = isReadOnly;
            Id = id;
            Name = name;
            // Runs after the assignments.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets droplist inside portal can be changed
        /// </summary>
        [JsonProperty(PropertyName = "isReadOnly")]
        public bool? IsReadOnly { get; set; }

        /// <summary>
        /// Gets id of Analytics class
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets analytics class name, e.g. CO2-CCS-Capture technologies
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

    }
}
