namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;

    public partial class MapCredentialsViewModel
    {
        /// <summary>
        /// Initializes a new instance of the MapCredentialsViewModel class.
        /// </summary>
        public MapCredentialsViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the MapCredentialsViewModel class.
        /// </summary>
        public MapCredentialsViewModel(string name = default(string), string username = default(string), string password = default(string), string url = default(string))
        {
            // All four values are optional strings that are stored without any check; Password is
            // assigned and serialized under "password" like every other field.
            Name = name;
            Username = username;
            Password = password;
            Url = url;
        }

        /// <summary>
        /// Gets or sets the name value.
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the username value.
        /// </summary>
        [JsonProperty(PropertyName = "username")]
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the password value.
        /// </summary>
        [JsonProperty(PropertyName = "password")]
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the url value.
        /// </summary>
        [JsonProperty(PropertyName = "url")]
        public string Url { get; set; }
    }
}
