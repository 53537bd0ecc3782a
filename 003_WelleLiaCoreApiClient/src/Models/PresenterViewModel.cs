namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;

    public partial class PresenterViewModel
    {
        /// <summary>
        /// Initializes a new instance of the PresenterViewModel class.
        /// </summary>
        public PresenterViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the PresenterViewModel class.
        /// </summary>
        public PresenterViewModel(int? id = default(int?), string name = default(string), string title = default(string), string emailAddress = default(string), ImageFileViewModel imageFile = default(ImageFileViewModel))
        {
            // None of the fields is required; ImageFile is a nested object that may be null.
            Id = id;
            Name = name;
            Title = title;
            // EmailAddress is stored as a plain string with no format check.
            EmailAddress = emailAddress;
            ImageFile = imageFile;
        }

        /// <summary>
        /// Gets or sets the id value.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or sets the name value.
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the title value.
        /// </summary>
        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the emailAddress value.
        /// </summary>
        [JsonProperty(PropertyName = "emailAddress")]
        public string EmailAddress { get; set; }

        /// <summary>
        /// Gets or sets the imageFile value.
        /// </summary>
        [JsonProperty(PropertyName = "imageFile")]
        public ImageFileViewModel ImageFile { get; set; }
    }
}
