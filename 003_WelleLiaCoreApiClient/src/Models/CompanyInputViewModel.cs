namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Model for updating or creating a new company.
    /// </summary>
    public partial class CompanyInputViewModel
    {
        /// <summary>
        /// Initializes a new instance of the CompanyInputViewModel class.
        /// </summary>
        public CompanyInputViewModel()
        {
            // Name stays null and CompanyType is 0 until they are set. Only Name is checked by
            // Validate.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the CompanyInputViewModel class.
        /// </summary>

        /// <param name="name">Name of company. Mandatory. Max 255
        /// chars</param>
        /// <param name="companyType">Type of company. Mandatory.</param>
        /// <param name="isBlacklisted">True of False</param>
        /// <param name="allowsSelfRegistration">True of False. True will
        /// allow new users with accepted email domains to be automatically
        /// associated with company</param>
        /// <param name="isConfirmed">True of False. Tells if company has been
        /// confirmed</param>
        /// <param name="emailDomains">
        /// REMOVED: Use CompanyService endpoints instead!
        ///
        /// List of email domains to be added to list of company email
        /// domains</param>
        public CompanyInputViewModel(string name, int companyType, bool? isBlacklisted = default(bool?), bool? allowsSelfRegistration = default(bool?), bool? isConfirmed = default(bool?), System.Collections.Generic.IList<string> emailDomains = default(System.Collections.Generic.IList<string>))
        {
            // Name is documented as at most 255 characters, but Validate only checks for null, so
            // longer names reach the service.
            Name = name;
            CompanyType = companyType;
            IsBlacklisted = isBlacklisted;
            AllowsSelfRegistration = allowsSelfRegistration;
            IsConfirmed = isConfirmed;
            // Stored by reference. The doc marks this field as removed in favour of other
            // endpoints, yet it is still sent when set.
            EmailDomains = emailDomains;
            // Runs after all assignments.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets name of company. Mandatory. Max 255 chars
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets type of company. Mandatory.
        /// </summary>
        [JsonProperty(PropertyName = "companyType")]
        public int CompanyType { get; set; }

        /// <summary>
        /// Gets or sets true of False
        /// </summary>
        [JsonProperty(PropertyName = "isBlacklisted")]
        public bool? IsBlacklisted { get; set; }

        /// <summary>
        /// Gets or sets true of False. True will allow new users with
        /// accepted email domains to be automatically associated with
        /// company
        /// </summary>
        [JsonProperty(PropertyName = "allowsSelfRegistration")]
        public bool? AllowsSelfRegistration { get; set; }

        /// <summary>
        /// Gets or sets true of False. Tells if company has been confirmed
        /// </summary>
        [JsonProperty(PropertyName = "isConfirmed")]
        public bool? IsConfirmed { get; set; }

        /// <summary>
        /// Gets or sets REMOVED: Use CompanyService endpoints instead!
        ///
        /// List of email domains to be added to list of company email
        /// domains
        /// </summary>
        [JsonProperty(PropertyName = "emailDomains")]
        public System.Collections.Generic.IList<string> EmailDomains { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Only null Name is rejected. CompanyType 0 and a name over 255 characters both pass
            // on the client.
            if (Name == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Name");
            }
        }
    }
}
