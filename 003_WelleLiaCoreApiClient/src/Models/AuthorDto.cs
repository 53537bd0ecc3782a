namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;

    /// <summary>
    /// Object containing Author
    /// </summary>
    public partial class AuthorDto
    {
        /// <summary>
        /// Initializes a new instance of the AuthorDto class.
        /// </summary>
        public AuthorDto()
        {
            // Runs the optional partial hook; with no implementation the object keeps all
            // properties null.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the AuthorDto class.
        /// </summary>
        /// <param name="id">Author Id</param>
        /// <param name="name">Author's name</param>
        /// <param name="bio">Author's bio</param>
        /// <param name="title">Author's title</param>
        /// <param name="location">Author's location</param>
        /// <param name="email">Author's email address</param>
        /// <param name="phone">Author's phone</param>
        /// <param name="isActive">Indicates whether author is active or
        /// not</param>
        public AuthorDto(int? id = default(int?), string name = default(string), string bio = default(string), string title = default(string), string location = default(string), string email = default(string), string phone = default(string), bool? isActive = default(bool?))
        {
            Id = id;
            Name = name;
            Bio = bio;
            Title = title;
            Location = location;
            Email = email;
            Phone = phone;
            // IsActive is a nullable bool, so null means the value was not supplied, distinct from
            // false.
            IsActive = isActive;
            // Runs after every property is assigned so a partial hook can rely on them.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting
        /// defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets author Id
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or sets author's name
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets author's bio
        /// </summary>
        [JsonProperty(PropertyName = "bio")]
        public string Bio { get; set; }

        /// <summary>
        /// Gets or sets author's title
        /// </summary>
        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets author's location
        /// </summary>
        [JsonProperty(PropertyName = "location")]
        public string Location { get; set; }

        /// <summary>
        /// Gets or sets author's email address
        /// </summary>
        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets author's phone
        /// </summary>
        [JsonProperty(PropertyName = "phone")]
        public string Phone { get; set; }

        /// <summary>
        /// Gets or sets indicates whether author is active or not
        /// </summary>
        [JsonProperty(PropertyName = "isActive")]
        public bool? IsActive { get; set; }
    }
}
