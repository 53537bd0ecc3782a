namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;
    using System;

    /// <summary>
    /// Object used for representation form requests and active users nested in them
    /// </summary>
    public partial class FreeUserRequestViewModel
    {
        /// <summary>
        /// Initializes a new instance of the FreeUserRequestViewModel class.
        /// </summary>
        public FreeUserRequestViewModel()
        {
            // Parameterless constructor for deserialization; nested lookup objects stay null until
            // set.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the FreeUserRequestViewModel class.
        /// </summary>
        /// <param name="id">ID unique for a request</param>
        /// <param name="firstName">First name</param>
        /// <param name="lastName">Last name</param>
        /// <param name="company">Company Id nested object</param>
        /// <param name="companyName">Entered company name</param>
        /// <param name="city">City</param>
        /// <param name="country">Country Id nested object</param>
        /// <param name="emailAddress">email</param>
        /// <param name="phone">Phone number</param>
        /// <param name="role">Role</param>
        /// <param name="division">Division</param>
        /// <param name="companyType">Company type</param>
        /// <param name="howHeard">Comment provided by user</param>
        /// <param name="webSyncID">Identificator in Zoho CRM</param>
        /// <param name="status">ID of Status</param>
        /// <param name="requestDate">Request date</param>
        /// <param name="crmEntity">Name of Entity in Zoho CRM</param>
        /// <param name="products">List of products provided by user</param>
        /// <param name="expirationDate">Expiration date</param>
        /// <param name="numberOfExistingUsers">NUmber of users in company</param>
        /// <param name="emailSent">Indicates if request was sent to Zoho or
        /// not</param>
        /// <param name="modifiedDate">Request last modified date</param>
        public FreeUserRequestViewModel(int? id = default(int?), string firstName = default(string), string lastName = default(string), GenericViewModelInt32 company = default(GenericViewModelInt32), string companyName = default(string), string city = default(string), GenericViewModelInt32 country = default(GenericViewModelInt32), string emailAddress = default(string), string phone = default(string), GenericViewModelByte role = default(GenericViewModelByte), GenericViewModelByte division = default(GenericViewModelByte), GenericViewModelByte companyType = default(GenericViewModelByte), string howHeard = default(string), string webSyncID = default(string), int? status = default(int?), System.DateTime? requestDate = default(System.DateTime?), string crmEntity = default(string), string products = default(string), System.DateTime? expirationDate = default(System.DateTime?), int? numberOfExistingUsers = default(int?), bool? emailSent = default(bool?), System.DateTime? modifiedDate = default(System.DateTime?))
        {
            Id = id;
            FirstName = firstName;
            LastName = lastName;
            // Company and Country use GenericViewModelInt32 while Role, Division and CompanyType
            // use GenericViewModelByte; changing which is which changes the JSON shape expected
            // from the server.
            Company = company;
            // CompanyName keeps the text the user typed, separate from the Company lookup object.
            CompanyName = companyName;
            City = city;
            Country = country;
            EmailAddress = emailAddress;
            Phone = phone;
            Role = role;
            Division = division;
            CompanyType = companyType;
            HowHeard = howHeard;
            WebSyncID = webSyncID;
            // Status is a plain int id, not a nested object like the other lookups.
            Status = status;
            RequestDate = requestDate;
            CrmEntity = crmEntity;
            // Products is a single string even though it is described as a list.
            Products = products;
            ExpirationDate = expirationDate;
            NumberOfExistingUsers = numberOfExistingUsers;
            EmailSent = emailSent;
            ModifiedDate = modifiedDate;
            // Runs after all assignments so a partial hook can rely on them.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting
        /// defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets ID unique for a request
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or sets first name
        /// </summary>
        [JsonProperty(PropertyName = "firstName")]
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets last name
        /// </summary>
        [JsonProperty(PropertyName = "lastName")]
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets company Id nested object
        /// </summary>
        [JsonProperty(PropertyName = "company")]
        public GenericViewModelInt32 Company { get; set; }

        /// <summary>
        /// Gets or sets entered company name
        /// </summary>
        [JsonProperty(PropertyName = "companyName")]
        public string CompanyName { get; set; }

        /// <summary>
        /// Gets or sets city
        /// </summary>
        [JsonProperty(PropertyName = "city")]
        public string City { get; set; }

        /// <summary>
        /// Gets or sets country Id nested object
        /// </summary>
        [JsonProperty(PropertyName = "country")]
        public GenericViewModelInt32 Country { get; set; }

        /// <summary>
        /// Gets or sets email
        /// </summary>
        [JsonProperty(PropertyName = "emailAddress")]
        public string EmailAddress { get; set; }

        /// <summary>
        /// Gets or sets phone number
        /// </summary>
        [JsonProperty(PropertyName = "phone")]
        public string Phone { get; set; }

        /// <summary>
        /// Gets or sets role
        /// </summary>
        [JsonProperty(PropertyName = "role")]
        public GenericViewModelByte Role { get; set; }

        /// <summary>
        /// Gets or sets division
        /// </summary>
        [JsonProperty(PropertyName = "division")]
        public GenericViewModelByte Division { get; set; }

        /// <summary>
        /// Gets or sets company type
        /// </summary>
        [JsonProperty(PropertyName = "companyType")]
        public GenericViewModelByte CompanyType { get; set; }

        /// <summary>
        /// Gets or sets comment provided by user
        /// </summary>
        [JsonProperty(PropertyName = "howHeard")]
        public string HowHeard { get; set; }

        /// <summary>
        /// Gets or sets identificator in Zoho CRM
        /// </summary>
        [JsonProperty(PropertyName = "webSyncID")]
        public string WebSyncID { get; set; }

        /// <summary>
        /// Gets or sets ID of Status
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public int? Status { get; set; }

        /// <summary>
        /// Gets or sets request date
        /// </summary>
        [JsonProperty(PropertyName = "requestDate")]
        public System.DateTime? RequestDate { get; set; }

        /// <summary>
        /// Gets or sets name of Entity in Zoho CRM
        /// </summary>
        [JsonProperty(PropertyName = "crmEntity")]
        public string CrmEntity { get; set; }

        /// <summary>
        /// Gets or sets list of products provided by user
        /// </summary>
        [JsonProperty(PropertyName = "products")]
        public string Products { get; set; }

        /// <summary>
        /// Gets or sets expiration date
        /// </summary>
        [JsonProperty(PropertyName = "expirationDate")]
        public System.DateTime? ExpirationDate { get; set; }

        /// <summary>
        /// Gets or sets nUmber of users in company
        /// </summary>
        [JsonProperty(PropertyName = "numberOfExistingUsers")]
        public int? NumberOfExistingUsers { get; set; }

        /// <summary>
        /// Gets or sets indicates if request was sent to Zoho or not
        /// </summary>
        [JsonProperty(PropertyName = "emailSent")]
        public bool? EmailSent { get; set; }

        /// <summary>
        /// Gets or sets request last modified date
        /// </summary>
        [JsonProperty(PropertyName = "modifiedDate")]
        public System.DateTime? ModifiedDate { get; set; }
    }
}
