namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;

    public partial class PermissionViewModel
    {
        /// <summary>
        /// Initializes a new instance of the PermissionViewModel class.
        /// </summary>
        public PermissionViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the PermissionViewModel class.
        /// </summary>
        public PermissionViewModel(int? id = default(int?), string name = default(string))
        {
            // Id and Name have private setters, so they are fixed once this constructor has run or
            // JSON deserialization has filled them.
            Id = id;
            Name = name;
        }

        /// <summary>
        /// Gets or sets the id value.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int? Id { get; private set; }

        /// <summary>
        /// Gets or sets the name value.
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; private set; }
    }
}
