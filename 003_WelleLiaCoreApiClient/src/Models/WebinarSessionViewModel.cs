namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public partial class WebinarSessionViewModel
    {
        /// <summary>
        /// Initializes a new instance of the WebinarSessionViewModel class.
        /// </summary>
        public WebinarSessionViewModel()
        {
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the WebinarSessionViewModel class.
        /// </summary>
        public WebinarSessionViewModel(long? id = default(long?), string registrationLink = default(string))
        {
            // Both arguments are optional, so a session can exist with no id and no link.
            Id = id;
            RegistrationLink = registrationLink;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// The session id is a long, unlike the int ids used by the webinar models.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public long? Id { get; set; }

        /// <summary>
        /// RegistrationLink is kept as an unchecked string and may be null.
        /// </summary>
        [JsonProperty(PropertyName = "registrationLink")]
        public string RegistrationLink { get; set; }

    }
}
