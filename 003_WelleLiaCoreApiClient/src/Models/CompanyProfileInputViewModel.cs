namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    public partial class CompanyProfileInputViewModel
    {
        /// <summary>
        /// Initializes a new instance of the CompanyProfileInputViewModel
        /// class.
        /// </summary>
        public CompanyProfileInputViewModel()
        {
            // The parameterless constructor exists for the JSON deserializer, so every property
            // keeps its type default until set: the non-nullable ints start at 0 and every
            // reference is null.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the CompanyProfileInputViewModel
        /// class.
        /// </summary>
        /// <param name="name">Name of company profile.</param>
        /// <param name="company">Id of company.</param>
        /// <param name="contractId">Contract Id of company profile.</param>
        /// <param name="externalContactUser">Id of external contact
        /// user.</param>
        /// <param name="assignedCA">Assigned customer advisor.</param>
        /// <param name="assignedBD">Assigned business developer. Assigned
        /// neither in IRS nor in ADS. Might not be used.</param>
        /// <param name="allowsSelfRegistration">Allow self regitration for
        /// new users.</param>
        /// <param name="companyProfileProducts">List over products in
        /// company profile.</param>
        /// <param name="notes">Notes to add to the company
        /// profile.</param>
        /// <param name="maxNumberOfUsers">Maximum number of users allowed
        /// in company.</param>
        /// <param name="productsUpdated">Flag to check if the company
        /// profile products were updated.</param>
        /// <param name="isCompanySpecific">Flag to check if the company is
        /// a company profile.</param>
        /// <param name="automaticRenewal">Specific to company profile.
        /// Boolean value for automatically renewing a
        /// license.</param>
        /// <param name="opportunityLink">Specific to company profile. Sales
        /// link from Dynamics company record.</param>
        /// <param name="emailTemplateId">Email template to be used for
        /// renewals of company profiles.</param>
        public CompanyProfileInputViewModel(string name, int company, int assignedCA, int assignedBD, string contractId = default(string), int? externalContactUser = default(int?), bool? allowsSelfRegistration = default(bool?), IList<ProductLicenseInputViewModel> companyProfileProducts = default(IList<ProductLicenseInputViewModel>), string notes = default(string), int? maxNumberOfUsers = default(int?), bool? productsUpdated = default(bool?), bool? isCompanySpecific = default(bool?), bool? automaticRenewal = default(bool?), string opportunityLink = default(string), int? emailTemplateId = default(int?))
        {
            // Name, Company, AssignedCA and AssignedBD are the only parameters with no default,
            // but only Name is checked in Validate; the three ints cannot be null and a 0 passes
            // unchecked.
            Name = name;
            Company = company;
            ContractId = contractId;
            ExternalContactUser = externalContactUser;
            AssignedCA = assignedCA;
            AssignedBD = assignedBD;
            AllowsSelfRegistration = allowsSelfRegistration;
            // The caller's list is stored as given, so later changes to it by the caller show up
            // in this object and in what gets serialized.
            CompanyProfileProducts = companyProfileProducts;
            Notes = notes;
            MaxNumberOfUsers = maxNumberOfUsers;
            ProductsUpdated = productsUpdated;
            IsCompanySpecific = isCompanySpecific;
            AutomaticRenewal = automaticRenewal;
            OpportunityLink = opportunityLink;
            EmailTemplateId = emailTemplateId;
            // CustomInit runs last so that any partial implementation sees the values already
            // assigned and can override them.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets name of company profile.
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets id of company.
        /// </summary>
        [JsonProperty(PropertyName = "company")]
        public int Company { get; set; }

        /// <summary>
        /// Gets or sets contract Id of company profile.
        /// </summary>
        [JsonProperty(PropertyName = "contractId")]
        public string ContractId { get; set; }

        /// <summary>
        /// Gets or sets id of external contact user.
        /// </summary>
        [JsonProperty(PropertyName = "externalContactUser")]
        public int? ExternalContactUser { get; set; }

        /// <summary>
        /// Gets or sets assigned customer advisor.
        /// </summary>
        [JsonProperty(PropertyName = "assignedCA")]
        public int AssignedCA { get; set; }

        /// <summary>
        /// Gets or sets assigned business developer. Assigned neither in IRS
        /// nor in ADS. Might not be used.
        /// </summary>
        [JsonProperty(PropertyName = "assignedBD")]
        public int AssignedBD { get; set; }

        /// <summary>
        /// Gets or sets allow self regitration for new users.
        /// </summary>
        [JsonProperty(PropertyName = "allowsSelfRegistration")]
        public bool? AllowsSelfRegistration { get; set; }

        /// <summary>
        /// Gets or sets list over products in company profile.
        /// </summary>
        [JsonProperty(PropertyName = "companyProfileProducts")]
        public IList<ProductLicenseInputViewModel> CompanyProfileProducts { get; set; }

        /// <summary>
        /// Gets or sets notes to add to the company profile.
        /// </summary>
        [JsonProperty(PropertyName = "notes")]
        public string Notes { get; set; }

        /// <summary>
        /// Gets or sets maximum number of users allowed in company.
        /// </summary>
        [JsonProperty(PropertyName = "maxNumberOfUsers")]
        public int? MaxNumberOfUsers { get; set; }

        /// <summary>
        /// Gets or sets flag to check if the company profile products were
        /// updated.
        /// </summary>
        [JsonProperty(PropertyName = "productsUpdated")]
        public bool? ProductsUpdated { get; set; }

        /// <summary>
        /// Gets or sets flag to check if the company is a company profile.
        /// </summary>
        [JsonProperty(PropertyName = "isCompanySpecific")]
        public bool? IsCompanySpecific { get; set; }

        /// <summary>
        /// Gets or sets specific to company profile. Boolean value for
        /// automatically renewing a license.
        /// </summary>
        [JsonProperty(PropertyName = "automaticRenewal")]
        public bool? AutomaticRenewal { get; set; }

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

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Name is the only required field checked here; an empty string passes, only null is
            // rejected.
            if (Name == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Name");
            }
            // A null product list is allowed and skips the loop, and so is an empty one.
            if (CompanyProfileProducts != null)
            {
                foreach (var element in CompanyProfileProducts)
                {
                    // Null entries inside the list are skipped rather than rejected, so a list
                    // such as [null] passes validation and is sent as is.
                    if (element != null)
                    {
                        // Each product runs its own Validate, so the first failing product throws
                        // and stops the loop; products after it are not checked.
                        element.Validate();
                    }
                }
            }
        }
    }
}
