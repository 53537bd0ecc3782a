namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// Input model for creating a new Given Author
    /// </summary>
    public partial class AuthorInputViewModel
    {
        /// <summary>
        /// Initializes a new instance of the AuthorInputViewModel class.
        /// </summary>
        public AuthorInputViewModel()
        {
            // Leaves the four required strings null, so Validate fails until they are set.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the AuthorInputViewModel class.
        /// </summary>

        /// <param name="name">Author name</param>
        /// <param name="title">Author title</param>
        /// <param name="location">Author location</param>
        /// <param name="bio">Author bio</param>
        /// <param name="email">Author email</param>
        /// <param name="phone">Author phone nr</param>
        /// <param name="isActive">Flag to indicate is author is active or
        /// not</param>
        public AuthorInputViewModel(string name, string title, string location, string bio, string email = default(string), string phone = default(string), bool? isActive = default(bool?))
        {
            // Name, Title, Location and Bio are required. Email, Phone and IsActive are optional
            // and may stay null.
            Name = name;
            Title = title;
            Location = location;
            Bio = bio;
            Email = email;
            Phone = phone;
            IsActive = isActive;
            // Runs after assignment so custom defaults, for example for IsActive, take priority.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets author name
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets author title
        /// </summary>
        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets author location
        /// </summary>
        [JsonProperty(PropertyName = "location")]
        public string Location { get; set; }

        /// <summary>
        /// Gets or sets author bio
        /// </summary>
        [JsonProperty(PropertyName = "bio")]
        public string Bio { get; set; }

        /// <summary>
        /// Gets or sets author email
        /// </summary>
        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets author phone nr
        /// </summary>
        [JsonProperty(PropertyName = "phone")]
        public string Phone { get; set; }

        /// <summary>
        /// Gets or sets flag to indicate is author is active or not
        /// </summary>
        [JsonProperty(PropertyName = "isActive")]
        public bool? IsActive { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Only the four required fields are checked. Email and Phone are never validated for
            // format.
            if (Name == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Name");
            }
            if (Title == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Title");
            }
            if (Location == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Location");
            }
            // Bio is checked last, so it is reported only when the first three are present.
            if (Bio == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Bio");
            }
        }
    }
}
