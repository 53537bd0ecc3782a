namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// Model used to create a new blacklisted email
    /// </summary>
    public partial class BlacklistedEmailDomainInputViewModel
    {
        /// <summary>
        /// Initializes a new instance of the
        /// BlacklistedEmailDomainInputViewModel class.
        /// </summary>
        public BlacklistedEmailDomainInputViewModel()
        {
            // Email stays null here, so Validate fails until it is set.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the
        /// BlacklistedEmailDomainInputViewModel class.
        /// </summary>

        /// <param name="email">Email domain to be blacklisted</param>
        public BlacklistedEmailDomainInputViewModel(string email)
        {
            // Only null is checked later. The value is not checked to look like a domain.
            Email = email;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets email domain to be blacklisted
        /// </summary>
        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // An empty string passes. Only a null Email throws.
            if (Email == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Email");
            }
        }
    }
}
