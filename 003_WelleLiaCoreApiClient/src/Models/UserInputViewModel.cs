/*
 * Holds the data for a user record: names, contact details, organizational ids, a session limit,
 * product grants and document accesses. The full constructor requires eight arguments. Validate
 * checks seven of them and leaves UserType unchecked. Neither constructor calls Validate, and
 * Validate stops at the first failure. The nested Products and DocumentAccesses items are not
 * validated here.
 */
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime;
using WelleLia.CoreApiClient;
using WelleLia.CoreApiClient.Models;
using Microsoft.Rest;
using Newtonsoft.Json;
using Microsoft.Rest.Serialization;


namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;
    using Microsoft.Rest;
    using System.Collections;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Runtime;
    using WelleLia.CoreApiClient;
    using WelleLia.CoreApiClient.Models;
    using Microsoft.Rest.Serialization;
    public partial class UserInputViewModel
    {
        /// <summary>
        /// Initializes a new instance of the UserInputViewModel class.
        /// </summary>
        public UserInputViewModel()
        {
          CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the UserInputViewModel class.
        /// </summary>
        public UserInputViewModel(string firstName, string lastName, int cityNew, int company, string emailAddress, int userType, int division, int role, string assignedBD = default(string), string assignedCA = default(string), string title = default(string), string mobilePhone = default(string), string username = default(string), string notes = default(string), bool? isActive = default(bool?), int? numberOfAllowedSessions = default(int?), IList<UserProductInputViewModel> products = default(IList<UserProductInputViewModel>), IList<UserDocumentAccessInputViewModel> documentAccesses = default(IList<UserDocumentAccessInputViewModel>), int? companyProfile = default(int?), bool? productsUpdated = default(bool?))
        {
            // Assignments follow the property order, not the parameter order. Required arguments
            // are stored without any check.
            AssignedBD = assignedBD;
            AssignedCA = assignedCA;
            FirstName = firstName;
            LastName = lastName;
            Title = title;
            CityNew = cityNew;
            Company = company;
            EmailAddress = emailAddress;
            MobilePhone = mobilePhone;
            Username = username;
            Notes = notes;
            // IsActive, NumberOfAllowedSessions, CompanyProfile and ProductsUpdated are nullable,
            // so leaving them out of the JSON is distinct from sending false or 0.
            IsActive = isActive;
            NumberOfAllowedSessions = numberOfAllowedSessions;
            UserType = userType;
            Division = division;
            Role = role;
            Products = products;
            DocumentAccesses = documentAccesses;
            CompanyProfile = companyProfile;
            ProductsUpdated = productsUpdated;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "assignedBD")]
        public string AssignedBD { get; set; }

        [JsonProperty(PropertyName = "assignedCA")]
        public string AssignedCA { get; set; }

        [JsonProperty(PropertyName = "firstName")]
        public string FirstName { get; set; }

        [JsonProperty(PropertyName = "lastName")]
        public string LastName { get; set; }

        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        [JsonProperty(PropertyName = "cityNew")]
        public int CityNew { get; set; }

        [JsonProperty(PropertyName = "company")]
        public int Company { get; set; }

        [JsonProperty(PropertyName = "emailAddress")]
        public string EmailAddress { get; set; }

        [JsonProperty(PropertyName = "mobilePhone")]
        public string MobilePhone { get; set; }

        [JsonProperty(PropertyName = "username")]
        public string Username { get; set; }

        [JsonProperty(PropertyName = "notes")]
        public string Notes { get; set; }

        [JsonProperty(PropertyName = "isActive")]
        public bool? IsActive { get; set; }

        [JsonProperty(PropertyName = "numberOfAllowedSessions")]
        public int? NumberOfAllowedSessions { get; set; }

        /// <summary>
        /// UserType, Division and Role are plain ints. If the parameterless constructor is used and
        /// they are never set, they stay at 0; for Division and Role that fails Validate's lower
        /// bound of 1.
        /// </summary>
        [JsonProperty(PropertyName = "userType")]
        public int UserType { get; set; }

        [JsonProperty(PropertyName = "division")]
        public int Division { get; set; }

        [JsonProperty(PropertyName = "role")]
        public int Role { get; set; }

        [JsonProperty(PropertyName = "products")]
        public IList<UserProductInputViewModel> Products { get; set; }

        [JsonProperty(PropertyName = "documentAccesses")]
        public IList<UserDocumentAccessInputViewModel> DocumentAccesses { get; set; }

        [JsonProperty(PropertyName = "companyProfile")]
        public int? CompanyProfile { get; set; }

        /// <summary>
        /// ProductsUpdated is only carried; nothing in this class sets it when Products changes.
        /// </summary>
        [JsonProperty(PropertyName = "productsUpdated")]
        public bool? ProductsUpdated { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="Microsoft.Rest.ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // The string checks reject only null. An empty FirstName, LastName or EmailAddress
            // passes, and no email format is tested.
            if (FirstName == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "FirstName");
            }
            if (LastName == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "LastName");
            }
            if (EmailAddress == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "EmailAddress");
            }
            if (CityNew > int.MaxValue)
            {
                throw new ValidationException(ValidationRules.InclusiveMaximum, "CityNew", int.MaxValue);
            }
            // CityNew and Company must be at least 1. For example, with the names and email set
            // but CityNew left at 0, Validate throws InclusiveMinimum for CityNew and reports the
            // limit 1.
            if (CityNew < 1)
            {
                throw new ValidationException(ValidationRules.InclusiveMinimum, "CityNew", 1);
            }
            if (Company > int.MaxValue)
            {
                throw new ValidationException(ValidationRules.InclusiveMaximum, "Company", int.MaxValue);
            }
            if (Company < 1)
            {
                throw new ValidationException(ValidationRules.InclusiveMinimum, "Company", 1);
            }
            // Division and Role are held to 1 through 255 inclusive: 255 passes, 256 throws
            // InclusiveMaximum and 0 throws InclusiveMinimum.
            if (Division > (int)255)
            {
                throw new ValidationException(ValidationRules.InclusiveMaximum, "Division", (int)255);
            }
            if (Division < 1)
            {
                throw new ValidationException(ValidationRules.InclusiveMinimum, "Division", 1);
            }
            if (Role > (int)255)
            {
                throw new ValidationException(ValidationRules.InclusiveMaximum, "Role", (int)255);
            }
            // Role is the last check, so it is reached only when every earlier field passes. A
            // user with a null FirstName and Role 0 reports only the FirstName error.
            if (Role < 1)
            {
                throw new ValidationException(ValidationRules.InclusiveMinimum, "Role", 1);
            }
        }
    }
}
