namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;

    public partial class OfficeViewModel
    {
        /// <summary>
        /// Initializes a new instance of the OfficeViewModel class.
        /// </summary>
        public OfficeViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the OfficeViewModel class.
        /// </summary>
        public OfficeViewModel(int? id = default(int?), string name = default(string), GenericViewModelInt32 officeType = default(GenericViewModelInt32), GenericViewModelInt32 officeRegion = default(GenericViewModelInt32), string mainContactPerson = default(string), string address = default(string), string officePhone = default(string), string supportPhone = default(string), string tollFreePhone = default(string), string officeEmail = default(string), string supportEmail = default(string), string position = default(string), bool? isHQ = default(bool?))
        {
            // Every field is optional and nothing is validated, so an office may be sent with only
            // an Id, or with no fields set at all.
            Id = id;
            Name = name;
            // OfficeType and OfficeRegion are nested GenericViewModelInt32 objects rather than
            // plain ids, and either may be null.
            OfficeType = officeType;
            OfficeRegion = officeRegion;
            MainContactPerson = mainContactPerson;
            Address = address;
            // The phone numbers and email addresses are kept as free strings, with no format check
            // in this class.
            OfficePhone = officePhone;
            SupportPhone = supportPhone;
            TollFreePhone = tollFreePhone;
            OfficeEmail = officeEmail;
            SupportEmail = supportEmail;
            // Position is a string, not a number, so any ordering based on it depends on how the
            // text is read.
            Position = position;
            // IsHQ is a nullable bool, so null means not set, which is different from false.
            IsHQ = isHQ;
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
        /// Gets or sets the officeType value.
        /// </summary>
        [JsonProperty(PropertyName = "officeType")]
        public GenericViewModelInt32 OfficeType { get; set; }

        /// <summary>
        /// Gets or sets the officeRegion value.
        /// </summary>
        [JsonProperty(PropertyName = "officeRegion")]
        public GenericViewModelInt32 OfficeRegion { get; set; }

        /// <summary>
        /// Gets or sets the mainContactPerson value.
        /// </summary>
        [JsonProperty(PropertyName = "mainContactPerson")]
        public string MainContactPerson { get; set; }

        /// <summary>
        /// Gets or sets the address value.
        /// </summary>
        [JsonProperty(PropertyName = "address")]
        public string Address { get; set; }

        /// <summary>
        /// Gets or sets the officePhone value.
        /// </summary>
        [JsonProperty(PropertyName = "officePhone")]
        public string OfficePhone { get; set; }

        /// <summary>
        /// Gets or sets the supportPhone value.
        /// </summary>
        [JsonProperty(PropertyName = "supportPhone")]
        public string SupportPhone { get; set; }

        /// <summary>
        /// Gets or sets the tollFreePhone value.
        /// </summary>
        [JsonProperty(PropertyName = "tollFreePhone")]
        public string TollFreePhone { get; set; }

        /// <summary>
        /// Gets or sets the officeEmail value.
        /// </summary>
        [JsonProperty(PropertyName = "officeEmail")]
        public string OfficeEmail { get; set; }

        /// <summary>
        /// Gets or sets the supportEmail value.
        /// </summary>
        [JsonProperty(PropertyName = "supportEmail")]
        public string SupportEmail { get; set; }

        /// <summary>
        /// Gets or sets the position value.
        /// </summary>
        [JsonProperty(PropertyName = "position")]
        public string Position { get; set; }

        /// <summary>
        /// Gets or sets the isHQ value.
        /// </summary>
        [JsonProperty(PropertyName = "isHQ")]
        public bool? IsHQ { get; set; }
    }
}
