namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Model representing an author.
    /// </summary>
    public partial class AuthorViewModel
    {
        /// <summary>
        /// Initializes a new instance of the AuthorViewModel class.
        /// </summary>
        public AuthorViewModel()
        {
            // Response model. MediaQuotations stays null unless the service sends it.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the AuthorViewModel class.
        /// </summary>

        /// <param name="id">Id of the author, which is the same as the
        /// reporter Id</param>
        /// <param name="mediaQuotations">A list of all quotations linked to
        /// this author</param>
        public AuthorViewModel(int? id = default(int?), string name = default(string), string title = default(string), string location = default(string), string bio = default(string), string email = default(string), string phone = default(string), bool? isActive = default(bool?), System.Collections.Generic.IList<MediaQuotationViewModel> mediaQuotations = default(System.Collections.Generic.IList<MediaQuotationViewModel>))
        {
            // Id doubles as the reporter id, according to the parameter doc.
            Id = id;
            Name = name;
            Title = title;
            Location = location;
            Bio = bio;
            Email = email;
            Phone = phone;
            IsActive = isActive;
            // The caller's list is stored by reference.
            MediaQuotations = mediaQuotations;
            // Runs last so it sees every assigned field.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets id of the author, which is the same as the reporter Id
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets the name of the author
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets title of the author
        /// </summary>
        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        /// <summary>
        /// Gets author office location
        /// </summary>
        [JsonProperty(PropertyName = "location")]
        public string Location { get; set; }

        /// <summary>
        /// Gets author bio
        /// </summary>
        [JsonProperty(PropertyName = "bio")]
        public string Bio { get; set; }

        /// <summary>
        /// Gets author email
        /// </summary>
        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        /// <summary>
        /// Gets author phone nr
        /// </summary>
        [JsonProperty(PropertyName = "phone")]
        public string Phone { get; set; }

        /// <summary>
        /// Gets flag to indicate is author is active or not
        /// </summary>
        [JsonProperty(PropertyName = "isActive")]
        public bool? IsActive { get; set; }

        /// <summary>
        /// Gets a list of all quotations linked to this author
        /// </summary>
        [JsonProperty(PropertyName = "mediaQuotations")]
        public System.Collections.Generic.IList<MediaQuotationViewModel> MediaQuotations { get; set; }

    }
}
