namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System.Linq;

    /// <summary>
    /// Url response from audio service.
    /// </summary>
    public partial class AudioResponseViewModel
    {
        /// <summary>
        /// Initializes a new instance of the AudioResponseViewModel class.
        /// </summary>
        public AudioResponseViewModel()
        {
            // Leaves Id null until it is set or deserialized.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the AudioResponseViewModel class.
        /// </summary>

        /// <param name="id">Id of the file</param>
        public AudioResponseViewModel(int? id = default(int?))
        {
            // The single optional id parameter may be null.
            Id = id;
            // Runs after Id is assigned so the hook can see it.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets id of the file
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

    }
}
