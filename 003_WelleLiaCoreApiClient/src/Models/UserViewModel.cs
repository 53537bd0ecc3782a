/*
 * Carries one user record between this client and the service as a data object whose properties
 * map to camelCase JSON keys through Newtonsoft attributes. Two constructors fill it. The empty
 * one leaves every property at its default for a deserializer or caller to set, and the full one
 * copies each argument onto its matching property. Both end by calling the CustomInit hook. Every
 * value-type property is nullable, so an instance built from partial JSON, or from a call that
 * passes only a few arguments, holds null rather than zero or false for the rest. No member checks
 * or transforms a value.
 */
namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public partial class UserViewModel
    {
        /// <summary>
        /// Initializes a new instance of the UserViewModel class.
        /// </summary>
        public UserViewModel()
        {
            // Only the hook runs here, so every property starts as null. Newtonsoft uses this
            // public parameterless constructor when building an instance from JSON, then sets each
            // property whose key appears in the payload.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the UserViewModel class.
        /// </summary>
        public UserViewModel(int? id = default(int?), string firstName = default(string), string lastName = default(string), string emailAddress = default(string), string mobilePhone = default(string), string city = default(string), GenericViewModelInt32 cityNew = default(GenericViewModelInt32), GenericViewModelInt32 company = default(GenericViewModelInt32), GenericViewModelInt32 country = default(GenericViewModelInt32), GenericViewModelInt32 continent = default(GenericViewModelInt32), GenericViewModelInt32 state = default(GenericViewModelInt32), GenericViewModelByte division = default(GenericViewModelByte), GenericViewModelByte role = default(GenericViewModelByte), GenericViewModelByte companyType = default(GenericViewModelByte), GenericViewModelByte userType = default(GenericViewModelByte), string userStatus = default(string), string crmStatus = default(string), string notes = default(string), bool? isDeleted = default(bool?), bool? isActive = default(bool?), string assignedTo = default(string), string sugarCrmId = default(string), string licenseKey = default(string), string username = default(string), int? numberOfAllowedSessions = default(int?), System.DateTime? welcomeEmailSentDate = default(System.DateTime?), System.DateTime? lastPasswordChange = default(System.DateTime?), System.DateTime? registeredDate = default(System.DateTime?), System.DateTime? createdDate = default(System.DateTime?), System.DateTime? modifiedDate = default(System.DateTime?), string createdBy = default(string), string modifiedBy = default(string), IList<ProductLicenseViewModel> products = default(IList<ProductLicenseViewModel>), GenericViewModelInt32 companyProfile = default(GenericViewModelInt32), string profileId = default(string), System.DateTime? lastSession = default(System.DateTime?), System.DateTime? expiration = default(System.DateTime?), string latestCubeBrowserVersionUsed = default(string), string assignedBD = default(string), string assignedCA = default(string), System.DateTime? lastCPSession = default(System.DateTime?), ParsedUserSettings settings = default(ParsedUserSettings), IList<UserDocumentAccessViewModel> documentAccesses = default(IList<UserDocumentAccessViewModel>), bool? hasSpecificDocumentAccess = default(bool?), System.DateTime? reminderEmailSentDate = default(System.DateTime?), string title = default(string))
        {
            // Every parameter defaults to null, so callers can name just the arguments they need.
            // For example, new UserViewModel(id: 5, isActive: true) leaves the other forty-four
            // properties null. Assignments are plain copies with no checks.
            Id = id;
            FirstName = firstName;
            LastName = lastName;
            EmailAddress = emailAddress;
            MobilePhone = mobilePhone;
            City = city;
            CityNew = cityNew;
            Company = company;
            Country = country;
            Continent = continent;
            State = state;
            Division = division;
            Role = role;
            CompanyType = companyType;
            UserType = userType;
            UserStatus = userStatus;
            CrmStatus = crmStatus;
            Notes = notes;
            // IsDeleted and IsActive are separate three-state flags. Null means no value was
            // supplied, not false, and nothing in this class ties the two flags to each other.
            IsDeleted = isDeleted;
            IsActive = isActive;
            AssignedTo = assignedTo;
            SugarCrmId = sugarCrmId;
            LicenseKey = licenseKey;
            Username = username;
            NumberOfAllowedSessions = numberOfAllowedSessions;
            WelcomeEmailSentDate = welcomeEmailSentDate;
            LastPasswordChange = lastPasswordChange;
            RegisteredDate = registeredDate;
            CreatedDate = createdDate;
            ModifiedDate = modifiedDate;
            CreatedBy = createdBy;
            ModifiedBy = modifiedBy;
            // The lists are stored by reference as passed. A caller that keeps the same list and
            // later changes it also changes what this object holds.
            Products = products;
            CompanyProfile = companyProfile;
            ProfileId = profileId;
            LastSession = lastSession;
            Expiration = expiration;
            LatestCubeBrowserVersionUsed = latestCubeBrowserVersionUsed;
            AssignedBD = assignedBD;
            AssignedCA = assignedCA;
            LastCPSession = lastCPSession;
            Settings = settings;
            DocumentAccesses = documentAccesses;
            HasSpecificDocumentAccess = hasSpecificDocumentAccess;
            ReminderEmailSentDate = reminderEmailSentDate;
            Title = title;
            // CustomInit runs after every assignment, so any defaults it sets overwrite the
            // arguments just copied instead of being overwritten by them.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Each JsonProperty name fixes the key used in the JSON. Renaming the C# property leaves
        /// the key unchanged as long as this attribute stays, while editing the attribute text
        /// changes the key the service receives and reads.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        [JsonProperty(PropertyName = "firstName")]
        public string FirstName { get; set; }

        [JsonProperty(PropertyName = "lastName")]
        public string LastName { get; set; }

        [JsonProperty(PropertyName = "emailAddress")]
        public string EmailAddress { get; set; }

        [JsonProperty(PropertyName = "mobilePhone")]
        public string MobilePhone { get; set; }

        [JsonProperty(PropertyName = "city")]
        public string City { get; set; }

        /// <summary>
        /// CityNew is a GenericViewModelInt32 object kept alongside the plain City string above.
        /// The class stores both independently and never derives one from the other.
        /// </summary>
        [JsonProperty(PropertyName = "cityNew")]
        public GenericViewModelInt32 CityNew { get; set; }

        [JsonProperty(PropertyName = "company")]
        public GenericViewModelInt32 Company { get; set; }

        [JsonProperty(PropertyName = "country")]
        public GenericViewModelInt32 Country { get; set; }

        [JsonProperty(PropertyName = "continent")]
        public GenericViewModelInt32 Continent { get; set; }

        [JsonProperty(PropertyName = "state")]
        public GenericViewModelInt32 State { get; set; }

        /// <summary>
        /// Division, Role, CompanyType and UserType use the GenericViewModelByte variant, while
        /// Company, Country, Continent, State and CityNew use GenericViewModelInt32. A new field of
        /// either kind should use the matching variant.
        /// </summary>
        [JsonProperty(PropertyName = "division")]
        public GenericViewModelByte Division { get; set; }

        [JsonProperty(PropertyName = "role")]
        public GenericViewModelByte Role { get; set; }

        [JsonProperty(PropertyName = "companyType")]
        public GenericViewModelByte CompanyType { get; set; }

        [JsonProperty(PropertyName = "userType")]
        public GenericViewModelByte UserType { get; set; }

        [JsonProperty(PropertyName = "userStatus")]
        public string UserStatus { get; set; }

        [JsonProperty(PropertyName = "crmStatus")]
        public string CrmStatus { get; set; }

        [JsonProperty(PropertyName = "notes")]
        public string Notes { get; set; }

        /// <summary>
        /// Both flags are nullable bools. An absent or null JSON value leaves them null, which
        /// callers must handle separately from false.
        /// </summary>
        [JsonProperty(PropertyName = "isDeleted")]
        public bool? IsDeleted { get; set; }

        [JsonProperty(PropertyName = "isActive")]
        public bool? IsActive { get; set; }

        [JsonProperty(PropertyName = "assignedTo")]
        public string AssignedTo { get; set; }

        [JsonProperty(PropertyName = "sugarCrmId")]
        public string SugarCrmId { get; set; }

        [JsonProperty(PropertyName = "licenseKey")]
        public string LicenseKey { get; set; }

        [JsonProperty(PropertyName = "username")]
        public string Username { get; set; }

        /// <summary>
        /// The count is a nullable int, so null means no value was given and stays distinct from an
        /// explicit 0.
        /// </summary>
        [JsonProperty(PropertyName = "numberOfAllowedSessions")]
        public int? NumberOfAllowedSessions { get; set; }

        /// <summary>
        /// All date properties are nullable DateTime. Newtonsoft parses the JSON date strings into
        /// them, and a missing or null key leaves them null.
        /// </summary>
        [JsonProperty(PropertyName = "welcomeEmailSentDate")]
        public System.DateTime? WelcomeEmailSentDate { get; set; }

        [JsonProperty(PropertyName = "lastPasswordChange")]
        public System.DateTime? LastPasswordChange { get; set; }

        [JsonProperty(PropertyName = "registeredDate")]
        public System.DateTime? RegisteredDate { get; set; }

        [JsonProperty(PropertyName = "createdDate")]
        public System.DateTime? CreatedDate { get; set; }

        [JsonProperty(PropertyName = "modifiedDate")]
        public System.DateTime? ModifiedDate { get; set; }

        [JsonProperty(PropertyName = "createdBy")]
        public string CreatedBy { get; set; }

        [JsonProperty(PropertyName = "modifiedBy")]
        public string ModifiedBy { get; set; }

        /// <summary>
        /// Products is typed as an interface list. When reading JSON, Newtonsoft creates a List of
        /// ProductLicenseViewModel for it, and a missing key leaves it null rather than empty.
        /// </summary>
        [JsonProperty(PropertyName = "products")]
        public IList<ProductLicenseViewModel> Products { get; set; }

        [JsonProperty(PropertyName = "companyProfile")]
        public GenericViewModelInt32 CompanyProfile { get; set; }

        [JsonProperty(PropertyName = "profileId")]
        public string ProfileId { get; set; }

        [JsonProperty(PropertyName = "lastSession")]
        public System.DateTime? LastSession { get; set; }

        [JsonProperty(PropertyName = "expiration")]
        public System.DateTime? Expiration { get; set; }

        [JsonProperty(PropertyName = "latestCubeBrowserVersionUsed")]
        public string LatestCubeBrowserVersionUsed { get; set; }

        [JsonProperty(PropertyName = "assignedBD")]
        public string AssignedBD { get; set; }

        [JsonProperty(PropertyName = "assignedCA")]
        public string AssignedCA { get; set; }

        [JsonProperty(PropertyName = "lastCPSession")]
        public System.DateTime? LastCPSession { get; set; }

        /// <summary>
        /// Settings is a single nested ParsedUserSettings object, read and written as a nested JSON
        /// object under the "settings" key.
        /// </summary>
        [JsonProperty(PropertyName = "settings")]
        public ParsedUserSettings Settings { get; set; }

        /// <summary>
        /// DocumentAccesses and HasSpecificDocumentAccess are set independently. Nothing here
        /// derives the flag from whether the list is empty or null.
        /// </summary>
        [JsonProperty(PropertyName = "documentAccesses")]
        public IList<UserDocumentAccessViewModel> DocumentAccesses { get; set; }

        [JsonProperty(PropertyName = "hasSpecificDocumentAccess")]
        public bool? HasSpecificDocumentAccess { get; set; }

        [JsonProperty(PropertyName = "reminderEmailSentDate")]
        public System.DateTime? ReminderEmailSentDate { get; set; }

        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

    }
}
