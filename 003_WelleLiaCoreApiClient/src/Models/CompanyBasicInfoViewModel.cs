namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// Model providing basic company information
    /// </summary>
    public partial class CompanyBasicInfoViewModel
    {
        /// <summary>
        /// Initializes a new instance of the CompanyBasicInfoViewModel
        /// class.
        /// </summary>
        public CompanyBasicInfoViewModel()
        {
            // Response model with no client-side checks.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the CompanyBasicInfoViewModel
        /// class.
        /// </summary>

        /// <param name="id">Id of company</param>
        /// <param name="name">Name of company</param>
        /// <param name="isBlacklisted">Tells if company is blacklisted or
        /// not</param>
        /// <param name="isConfirmed">Tells if company is confirmed</param>
        /// <param name="allowsSelfRegistration">If company will be
        /// automatically associated with registering user</param>
        /// <param name="emailDomainsString">CSV string of email domains this
        /// company has access to</param>
        /// <param name="companyType">Model representing an enum</param>
        public CompanyBasicInfoViewModel(int? id = default(int?), string name = default(string), bool? isBlacklisted = default(bool?), bool? isConfirmed = default(bool?), bool? allowsSelfRegistration = default(bool?), string emailDomainsString = default(string), GenericViewModelByte companyType = default(GenericViewModelByte))
        {
            // All fields are optional and may be null.
            Id = id;
            Name = name;
            IsBlacklisted = isBlacklisted;
            IsConfirmed = isConfirmed;
            AllowsSelfRegistration = allowsSelfRegistration;
            // The domains arrive as a single comma-separated string, not a list.
            EmailDomainsString = emailDomainsString;
            CompanyType = companyType;
            // Runs after the assignments.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets id of company
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets name of company
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets tells if company is blacklisted or not
        /// </summary>
        [JsonProperty(PropertyName = "isBlacklisted")]
        public bool? IsBlacklisted { get; set; }

        /// <summary>
        /// Gets tells if company is confirmed
        /// </summary>
        [JsonProperty(PropertyName = "isConfirmed")]
        public bool? IsConfirmed { get; set; }

        /// <summary>
        /// Gets if company will be automatically associated with registering
        /// user
        /// </summary>
        [JsonProperty(PropertyName = "allowsSelfRegistration")]
        public bool? AllowsSelfRegistration { get; set; }

        /// <summary>
        /// Gets csv string of email domains this company has access to
        /// </summary>
        [JsonProperty(PropertyName = "emailDomainsString")]
        public string EmailDomainsString { get; set; }

        /// <summary>
        /// Gets model representing an enum
        /// </summary>
        [JsonProperty(PropertyName = "companyType")]
        public GenericViewModelByte CompanyType { get; set; }

    }
}
