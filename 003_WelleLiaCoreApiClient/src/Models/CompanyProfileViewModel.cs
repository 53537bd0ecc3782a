namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    public partial class CompanyProfileViewModel
    {
        /// <summary>
        /// Initializes a new instance of the CompanyProfileViewModel class.
        /// </summary>
        public CompanyProfileViewModel()
        {
            // This is the read-side counterpart of CompanyProfileInputViewModel: references are
            // GenericViewModelInt32 objects instead of plain int ids, and there is no Validate.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the CompanyProfileViewModel class.
        /// </summary>
        /// <param name="id">Id of company profile. May be set to null by IRS
        /// always.</param>
        /// <param name="name">Name of company profile.</param>
        /// <param name="contractId">Contract Id of company profile.</param>
        /// <param name="companyProfileProducts">List containing product
        /// license information about the product licenses related to this
        /// company profile.</param>
        /// <param name="notes">Notes of the company profile.</param>
        /// <param name="allowsSelfRegistration">Flag to check if self
        /// registration is enabled.</param>
        /// <param name="numberOfUsers">Number of registrered users.</param>
        /// <param name="maxNumberOfUsers">Maximum number of users allowed
        /// in company.</param>
        /// <param name="expirationDate">Company profile's expiration
        /// date.</param>
        /// <param name="isDeleted">Flag for if the company profile is
        /// deleted.</param>
        /// <param name="isCompanySpecific">Flag to check if the company is
        /// a company profile.</param>
        /// <param name="automaticRenewal">Specific to company profile.
        /// Decides wether the company profile should be automatically
        /// renewed.</param>
        /// <param name="lastModifiedBy">Last modifier name.</param>
        /// <param name="opportunityLink">Specific to company profile. Sales
        /// link from Dynamics company record.</param>
        /// <param name="emailTemplateId">Email template to be used for
        /// renewals of company profiles.</param>
        public CompanyProfileViewModel(int? id = default(int?), string name = default(string), GenericViewModelInt32 company = default(GenericViewModelInt32), string contractId = default(string), GenericViewModelInt32 externalContactUser = default(GenericViewModelInt32), GenericViewModelInt32 assignedCA = default(GenericViewModelInt32), GenericViewModelInt32 assignedBD = default(GenericViewModelInt32), IList<ProductLicenseViewModel> companyProfileProducts = default(IList<ProductLicenseViewModel>), string notes = default(string), bool? allowsSelfRegistration = default(bool?), int? numberOfUsers = default(int?), int? maxNumberOfUsers = default(int?), System.DateTime? expirationDate = default(System.DateTime?), bool? isDeleted = default(bool?), bool? isCompanySpecific = default(bool?), bool? automaticRenewal = default(bool?), string lastModifiedBy = default(string), string opportunityLink = default(string), int? emailTemplateId = default(int?))
        {
            // Id is nullable because the service may send it as null.
            Id = id;
            Name = name;
            Company = company;
            ContractId = contractId;
            ExternalContactUser = externalContactUser;
            AssignedCA = assignedCA;
            AssignedBD = assignedBD;
            // Products here are ProductLicenseViewModel, not the input type, so a profile read
            // back cannot be resent without mapping each product.
            CompanyProfileProducts = companyProfileProducts;
            Notes = notes;
            AllowsSelfRegistration = allowsSelfRegistration;
            // NumberOfUsers comes only from the service; the input model has no such field, so
            // this count cannot be set through it.
            NumberOfUsers = numberOfUsers;
            MaxNumberOfUsers = maxNumberOfUsers;
            // ExpirationDate and IsDeleted appear only on read; the input model cannot set them.
            ExpirationDate = expirationDate;
            IsDeleted = isDeleted;
            IsCompanySpecific = isCompanySpecific;
            AutomaticRenewal = automaticRenewal;
            LastModifiedBy = lastModifiedBy;
            OpportunityLink = opportunityLink;
            EmailTemplateId = emailTemplateId;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets id of company profile. May be set to null by IRS
        /// always.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or sets name of company profile.
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Company is a nested object on read while the input model sends a plain int under the
        /// same "company" JSON name, so the two shapes are not interchangeable.
        /// </summary>
        [JsonProperty(PropertyName = "company")]
        public GenericViewModelInt32 Company { get; set; }

        /// <summary>
        /// Gets or sets contract Id of company profile.
        /// </summary>
        [JsonProperty(PropertyName = "contractId")]
        public string ContractId { get; set; }

        /// <summary>
        /// ExternalContactUser is nullable on input and a nested object here; either form may be
        /// null.
        /// </summary>
        [JsonProperty(PropertyName = "externalContactUser")]
        public GenericViewModelInt32 ExternalContactUser { get; set; }

        /// <summary>
        /// AssignedCA and AssignedBD are required ints on input but nullable objects here, so a
        /// read value can be missing.
        /// </summary>
        [JsonProperty(PropertyName = "assignedCA")]
        public GenericViewModelInt32 AssignedCA { get; set; }

        [JsonProperty(PropertyName = "assignedBD")]
        public GenericViewModelInt32 AssignedBD { get; set; }

        /// <summary>
        /// Gets or sets list containing product license information about
        /// the product licenses related to this company profile.
        /// </summary>
        [JsonProperty(PropertyName = "companyProfileProducts")]
        public IList<ProductLicenseViewModel> CompanyProfileProducts { get; set; }

        /// <summary>
        /// Gets or sets notes of the company profile.
        /// </summary>
        [JsonProperty(PropertyName = "notes")]
        public string Notes { get; set; }

        /// <summary>
        /// Gets or sets flag to check if self registration is enabled.
        /// </summary>
        [JsonProperty(PropertyName = "allowsSelfRegistration")]
        public bool? AllowsSelfRegistration { get; set; }

        /// <summary>
        /// Gets or sets number of registrered users.
        /// </summary>
        [JsonProperty(PropertyName = "numberOfUsers")]
        public int? NumberOfUsers { get; set; }

        /// <summary>
        /// Gets or sets maximum number of users allowed in company.
        /// </summary>
        [JsonProperty(PropertyName = "maxNumberOfUsers")]
        public int? MaxNumberOfUsers { get; set; }

        /// <summary>
        /// Gets or sets company profile's expiration date.
        /// </summary>
        [JsonProperty(PropertyName = "expirationDate")]
        public System.DateTime? ExpirationDate { get; set; }

        /// <summary>
        /// Gets or sets flag for if the company profile is deleted.
        /// </summary>
        [JsonProperty(PropertyName = "isDeleted")]
        public bool? IsDeleted { get; set; }

        /// <summary>
        /// Gets or sets flag to check if the company is a company profile.
        /// </summary>
        [JsonProperty(PropertyName = "isCompanySpecific")]
        public bool? IsCompanySpecific { get; set; }

        /// <summary>
        /// Gets or sets specific to company profile. Decides wether the
        /// company profile should be automatically renewed.
        /// </summary>
        [JsonProperty(PropertyName = "automaticRenewal")]
        public bool? AutomaticRenewal { get; set; }

        /// <summary>
        /// Gets or sets last modifier name.
        /// </summary>
        [JsonProperty(PropertyName = "lastModifiedBy")]
        public string LastModifiedBy { get; set; }

        /// <summary>
        /// Gets or sets specific to company profile. Sales link from
        /// Dynamics company record.
        /// </summary>
        [JsonProperty(PropertyName = "opportunityLink")]
        public string OpportunityLink { get; set; }

        /// <summary>
        /// Gets or sets email template to be used for renewals of company
        /// profiles.
        /// </summary>
        [JsonProperty(PropertyName = "emailTemplateId")]
        public int? EmailTemplateId { get; set; }
    }
}
