namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;
    using System;

    /// <summary>
    /// Object used in updating of FreeUserRequestViewModel object
    /// </summary>
    public partial class FreeUserRequestInputViewModel
    {
        /// <summary>
        /// Initializes a new instance of the FreeUserRequestInputViewModel class.
        /// </summary>
        public FreeUserRequestInputViewModel()
        {
            // Parameterless constructor for deserialization; every field starts null.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the FreeUserRequestInputViewModel class.
        /// </summary>
        /// <param name="company">Company Id instead of link to Company object due to
        /// original EF model</param>
        /// <param name="companyType">Company type</param>
        /// <param name="country">Country Id instead of link to Country object due to
        /// original EF model</param>
        /// <param name="state">State Id instead of link to State object anymore due
        /// to original EF model</param>
        /// <param name="city">City</param>
        /// <param name="role">Role</param>
        /// <param name="division">Division</param>
        /// <param name="status">Status</param>
        /// <param name="expirationDate">Expiration date</param>
        public FreeUserRequestInputViewModel(int? company = default(int?), int? companyType = default(int?), int? country = default(int?), int? state = default(int?), string city = default(string), int? role = default(int?), int? division = default(int?), int? status = default(int?), System.DateTime? expirationDate = default(System.DateTime?))
        {
            // Company, Country and State are plain ids here, while FreeUserRequestViewModel nests
            // them as id/name objects.
            Company = company;
            CompanyType = companyType;
            Country = country;
            State = state;
            City = city;
            Role = role;
            Division = division;
            // Status is an int id, matching the int status values the list call filters on.
            Status = status;
            ExpirationDate = expirationDate;
            // Runs last so custom defaults can see the supplied values.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting
        /// defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets company Id instead of link to Company object due to original
        /// EF model
        /// </summary>
        [JsonProperty(PropertyName = "company")]
        public int? Company { get; set; }

        /// <summary>
        /// Gets or sets company type
        /// </summary>
        [JsonProperty(PropertyName = "companyType")]
        public int? CompanyType { get; set; }

        /// <summary>
        /// Gets or sets country Id instead of link to Country object due to
        /// original EF model
        /// </summary>
        [JsonProperty(PropertyName = "country")]
        public int? Country { get; set; }

        /// <summary>
        /// Gets or sets state Id instead of link to State object anymore due to
        /// original EF model
        /// </summary>
        [JsonProperty(PropertyName = "state")]
        public int? State { get; set; }

        /// <summary>
        /// Gets or sets city
        /// </summary>
        [JsonProperty(PropertyName = "city")]
        public string City { get; set; }

        /// <summary>
        /// Gets or sets role
        /// </summary>
        [JsonProperty(PropertyName = "role")]
        public int? Role { get; set; }

        /// <summary>
        /// Gets or sets division
        /// </summary>
        [JsonProperty(PropertyName = "division")]
        public int? Division { get; set; }

        /// <summary>
        /// Gets or sets status
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public int? Status { get; set; }

        /// <summary>
        /// Gets or sets expiration date
        /// </summary>
        [JsonProperty(PropertyName = "expirationDate")]
        public System.DateTime? ExpirationDate { get; set; }
    }
}
