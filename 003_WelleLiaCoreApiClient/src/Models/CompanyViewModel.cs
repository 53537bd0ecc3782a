namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public partial class CompanyViewModel
    {
        /// <summary>
        /// Initializes a new instance of the CompanyViewModel class.
        /// </summary>
        public CompanyViewModel()
        {
            // No field is required and there is no Validate, so any of these may come back null.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the CompanyViewModel class.
        /// </summary>
        /// <param name="id">Id of company. May be set to null by IRS
        /// always.</param>
        /// <param name="name">Name of company.</param>
        /// <param name="emailDomains">List of email domains, must be set to
        /// create company profiles.</param>
        /// <param name="isBlacklisted">True if company is blacklisted.</param>
        /// <param name="isConfirmed">False if company is self registered.</param>
        /// <param name="companyProfiles">List containing company profiles
        /// related to this company.</param>
        /// <param name="allowsSelfRegistration">True if registrered users
        /// may join company using email authentication.</param>
        public CompanyViewModel(IList<string> emailDomains = default(IList<string>), IList<CompanyProfileViewModel> companyProfiles = default(IList<CompanyProfileViewModel>), int? id = default(int?), string name = default(string), bool? isBlacklisted = default(bool?), bool? isConfirmed = default(bool?), bool? allowsSelfRegistration = default(bool?), string emailDomainsString = default(string), GenericViewModelByte companyType = default(GenericViewModelByte))
        {
            // The parameter order differs from the property order: the two lists come first, so
            // positional calls must follow the constructor, not the property layout.
            EmailDomains = emailDomains;
            CompanyProfiles = companyProfiles;
            Id = id;
            Name = name;
            IsBlacklisted = isBlacklisted;
            IsConfirmed = isConfirmed;
            AllowsSelfRegistration = allowsSelfRegistration;
            // EmailDomainsString is separate from EmailDomains, and nothing here keeps the two in
            // step; setting one leaves the other as it was.
            EmailDomainsString = emailDomainsString;
            // CompanyType uses GenericViewModelByte, not the Int32 variant used for other
            // references.
            CompanyType = companyType;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets list of email domains, must be set to create
        /// company profiles.
        /// </summary>
        [JsonProperty(PropertyName = "emailDomains")]
        public IList<string> EmailDomains { get; set; }

        /// <summary>
        /// Gets or sets list containing company profiles related to this
        /// company.
        /// </summary>
        [JsonProperty(PropertyName = "companyProfiles")]
        public IList<CompanyProfileViewModel> CompanyProfiles { get; set; }

        /// <summary>
        /// Gets or sets id of company. May be set to null by IRS always.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or sets name of company.
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets true if company is blacklisted.
        /// </summary>
        [JsonProperty(PropertyName = "isBlacklisted")]
        public bool? IsBlacklisted { get; set; }

        /// <summary>
        /// Gets or sets false if company is self registered.
        /// </summary>
        [JsonProperty(PropertyName = "isConfirmed")]
        public bool? IsConfirmed { get; set; }

        /// <summary>
        /// Gets or sets true if registrered users may join company using
        /// email authentication.
        /// </summary>
        [JsonProperty(PropertyName = "allowsSelfRegistration")]
        public bool? AllowsSelfRegistration { get; set; }

        /// <summary>
        /// Serialized under its own JSON name next to emailDomains, so both are sent when both are
        /// set.
        /// </summary>
        [JsonProperty(PropertyName = "emailDomainsString")]
        public string EmailDomainsString { get; set; }

        [JsonProperty(PropertyName = "companyType")]
        public GenericViewModelByte CompanyType { get; set; }
    }
}
