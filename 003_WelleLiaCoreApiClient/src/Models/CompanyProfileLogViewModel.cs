namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;
    using System;
    using System.Linq;

    public partial class CompanyProfileLogViewModel
    {
        /// <summary>
        /// Initializes a new instance of the CompanyProfileLogViewModel
        /// class.
        /// </summary>
        public CompanyProfileLogViewModel()
        {
            // Every property here is nullable and there is no Validate, so a log entry read from
            // the service may leave any field unset.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the CompanyProfileLogViewModel
        /// class.
        /// </summary>
        /// <param name="companyProfileId">The id of the company profile the
        /// log belongs to.</param>
        /// <param name="nameNew">The updated name of the company profile.
        /// Set to null if it has not been updated</param>
        /// <param name="nameOld">The old name of the company profile. Set to
        /// null if it has not been updated</param>
        /// <param name="companyIdNew">The id of the new company. Used when
        /// merging companies together. Set to null if there is no new
        /// company</param>
        /// <param name="companyIdOld">The id of the old company. Used when
        /// merging companies together. Set to null if there is no old
        /// company</param>
        /// <param name="contractIdNew">The updated contract id number.
        /// Should always be null</param>
        /// <param name="contractIdOld">The old contract id number. Should
        /// always be null</param>
        /// <param name="externalContactUserIdNew">Deprecated. Will always be
        /// null</param>
        /// <param name="externalContactUserIdOld">Deprecated. Will always be
        /// null</param>
        /// <param name="isDeletedNew">Deprecated. Will always be
        /// null</param>
        /// <param name="isDeletedOld">Deprecated. Will always be
        /// null</param>
        /// <param name="notesNew">The updated notes for theh company
        /// profile. Set to null if it has not been updated</param>
        /// <param name="notesOld">The old notes for theh company profile.
        /// Set to null if it has not been updated</param>
        /// <param name="allowsSelfRegistrationNew">Flag indicating wether
        /// self registration should be enabled or not. Set to null if
        /// settings has not been updated</param>
        /// <param name="allowsSelfRegistrationOld">Flag indicating wether
        /// self registration should be enabled or not. Set to null if
        /// settings has not been updated</param>
        /// <param name="maxNumberOfUsersNew">The number of max licensed users
        /// in a company profile. Set to null if setting has not been
        /// updated</param>
        /// <param name="maxNumberOfUsersOld">The number of max licensed users
        /// in a company profile. Set to null if setting has not been
        /// updated</param>
        /// <param name="isCompanySpecificNew">Deprecated. Will always be
        /// null</param>
        /// <param name="isCompanySpecificOld">Deprecated. Will always be
        /// null</param>
        /// <param name="updateProgressNew">Deprecated. Will always be
        /// null</param>
        /// <param name="updateProgressOld">Deprecated. Will always be
        /// null</param>
        /// <param name="assignedCaIdNew">The updated assigned customer
        /// advisor for the company profile. Set to null if it has not been
        /// updated</param>
        /// <param name="assignedCaIdOld">The old assigned customer advisor
        /// for the company profile. Set to null if it has not been
        /// updated</param>
        /// <param name="assignedBdIdNew">The updated assigned business
        /// developer for the company profile. Set to null if it has not been
        /// updated</param>
        /// <param name="assignedBdIdOld">The old assigned business developer
        /// for the company profile. Set to null if it has not been
        /// updated</param>
        /// <param name="automaticRenewalNew">Flag indicating wether automatic
        /// renewal should be enabled or not. Set to null if setting has not
        /// been updated</param>
        /// <param name="automaticRenewalOld">Flag indicating wether automatic
        /// renewal should be enabled or not. Set to null if setting has not
        /// been updated</param>
        /// <param name="opportunityLinkNew">The updated sales link from
        /// Dynamics company record in the company profile. Set to null if it
        /// has not been updated</param>
        /// <param name="opportunityLinkOld">The old sales link from Dynamics
        /// company record in the company profile. Set to null if it has not
        /// been updated</param>
        /// <param name="lastModifiedBy">User name for the user who last
        /// modified the company profile</param>
        /// <param name="lastModifiedDate">Last modified date for the company
        /// profile</param>
        public CompanyProfileLogViewModel(int? companyProfileId = default(int?), string nameNew = default(string), string nameOld = default(string), int? companyIdNew = default(int?), int? companyIdOld = default(int?), string contractIdNew = default(string), string contractIdOld = default(string), int? externalContactUserIdNew = default(int?), int? externalContactUserIdOld = default(int?), bool? isDeletedNew = default(bool?), bool? isDeletedOld = default(bool?), string notesNew = default(string), string notesOld = default(string), bool? allowsSelfRegistrationNew = default(bool?), bool? allowsSelfRegistrationOld = default(bool?), int? maxNumberOfUsersNew = default(int?), int? maxNumberOfUsersOld = default(int?), bool? isCompanySpecificNew = default(bool?), bool? isCompanySpecificOld = default(bool?), int? updateProgressNew = default(int?), int? updateProgressOld = default(int?), int? assignedCaIdNew = default(int?), int? assignedCaIdOld = default(int?), int? assignedBdIdNew = default(int?), int? assignedBdIdOld = default(int?), bool? automaticRenewalNew = default(bool?), bool? automaticRenewalOld = default(bool?), string opportunityLinkNew = default(string), string opportunityLinkOld = default(string), string lastModifiedBy = default(string), System.DateTime? lastModifiedDate = default(System.DateTime?))
        {
            // Fields come in New and Old pairs for one change; per the parameter docs a pair left
            // null means that setting did not change in this entry.
            CompanyProfileId = companyProfileId;
            NameNew = nameNew;
            NameOld = nameOld;
            // The company pair is only filled when companies are merged; otherwise both stay null.
            CompanyIdNew = companyIdNew;
            CompanyIdOld = companyIdOld;
            ContractIdNew = contractIdNew;
            ContractIdOld = contractIdOld;
            ExternalContactUserIdNew = externalContactUserIdNew;
            ExternalContactUserIdOld = externalContactUserIdOld;
            // The deprecated pairs are still assigned and serialized, so their JSON names must
            // stay as they are even though the service leaves them null.
            IsDeletedNew = isDeletedNew;
            IsDeletedOld = isDeletedOld;
            NotesNew = notesNew;
            NotesOld = notesOld;
            AllowsSelfRegistrationNew = allowsSelfRegistrationNew;
            AllowsSelfRegistrationOld = allowsSelfRegistrationOld;
            MaxNumberOfUsersNew = maxNumberOfUsersNew;
            MaxNumberOfUsersOld = maxNumberOfUsersOld;
            IsCompanySpecificNew = isCompanySpecificNew;
            IsCompanySpecificOld = isCompanySpecificOld;
            UpdateProgressNew = updateProgressNew;
            UpdateProgressOld = updateProgressOld;
            AssignedCaIdNew = assignedCaIdNew;
            AssignedCaIdOld = assignedCaIdOld;
            AssignedBdIdNew = assignedBdIdNew;
            AssignedBdIdOld = assignedBdIdOld;
            AutomaticRenewalNew = automaticRenewalNew;
            AutomaticRenewalOld = automaticRenewalOld;
            OpportunityLinkNew = opportunityLinkNew;
            OpportunityLinkOld = opportunityLinkOld;
            // LastModifiedBy is a user name string, not an id, unlike the assigned advisor and
            // developer fields, which are ints.
            LastModifiedBy = lastModifiedBy;
            LastModifiedDate = lastModifiedDate;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets the id of the company profile the log belongs to.
        /// </summary>
        [JsonProperty(PropertyName = "companyProfileId")]
        public int? CompanyProfileId { get; set; }

        /// <summary>
        /// Gets or sets the updated name of the company profile. Set to null
        /// if it has not been updated
        /// </summary>
        [JsonProperty(PropertyName = "nameNew")]
        public string NameNew { get; set; }

        /// <summary>
        /// Gets or sets the old name of the company profile. Set to null if
        /// it has not been updated
        /// </summary>
        [JsonProperty(PropertyName = "nameOld")]
        public string NameOld { get; set; }

        /// <summary>
        /// Gets or sets the id of the new company. Used when merging
        /// companies together. Set to null if there is no new company
        /// </summary>
        [JsonProperty(PropertyName = "companyIdNew")]
        public int? CompanyIdNew { get; set; }

        /// <summary>
        /// Gets or sets the id of the old company. Used when merging
        /// companies together. Set to null if there is no old company
        /// </summary>
        [JsonProperty(PropertyName = "companyIdOld")]
        public int? CompanyIdOld { get; set; }

        /// <summary>
        /// Gets or sets the updated contract id number. Should always be
        /// null
        /// </summary>
        [JsonProperty(PropertyName = "contractIdNew")]
        public string ContractIdNew { get; set; }

        /// <summary>
        /// Gets or sets the old contract id number. Should always be null
        /// </summary>
        [JsonProperty(PropertyName = "contractIdOld")]
        public string ContractIdOld { get; set; }

        /// <summary>
        /// Gets or sets deprecated. Will always be null
        /// </summary>
        [JsonProperty(PropertyName = "externalContactUserIdNew")]
        public int? ExternalContactUserIdNew { get; set; }

        /// <summary>
        /// Gets or sets deprecated. Will always be null
        /// </summary>
        [JsonProperty(PropertyName = "externalContactUserIdOld")]
        public int? ExternalContactUserIdOld { get; set; }

        /// <summary>
        /// Gets or sets deprecated. Will always be null
        /// </summary>
        [JsonProperty(PropertyName = "isDeletedNew")]
        public bool? IsDeletedNew { get; set; }

        /// <summary>
        /// Gets or sets deprecated. Will always be null
        /// </summary>
        [JsonProperty(PropertyName = "isDeletedOld")]
        public bool? IsDeletedOld { get; set; }

        /// <summary>
        /// Gets or sets the updated notes for theh company profile. Set to
        /// null if it has not been updated
        /// </summary>
        [JsonProperty(PropertyName = "notesNew")]
        public string NotesNew { get; set; }

        /// <summary>
        /// Gets or sets the old notes for theh company profile. Set to null
        /// if it has not been updated
        /// </summary>
        [JsonProperty(PropertyName = "notesOld")]
        public string NotesOld { get; set; }

        /// <summary>
        /// Gets or sets flag indicating wether self registration should be
        /// enabled or not. Set to null if settings has not been updated
        /// </summary>
        [JsonProperty(PropertyName = "allowsSelfRegistrationNew")]
        public bool? AllowsSelfRegistrationNew { get; set; }

        /// <summary>
        /// Gets or sets flag indicating wether self registration should be
        /// enabled or not. Set to null if settings has not been updated
        /// </summary>
        [JsonProperty(PropertyName = "allowsSelfRegistrationOld")]
        public bool? AllowsSelfRegistrationOld { get; set; }

        /// <summary>
        /// Gets or sets the number of max licensed users in a company
        /// profile. Set to null if setting has not been updated
        /// </summary>
        [JsonProperty(PropertyName = "maxNumberOfUsersNew")]
        public int? MaxNumberOfUsersNew { get; set; }

        /// <summary>
        /// Gets or sets the number of max licensed users in a company
        /// profile. Set to null if setting has not been updated
        /// </summary>
        [JsonProperty(PropertyName = "maxNumberOfUsersOld")]
        public int? MaxNumberOfUsersOld { get; set; }

        /// <summary>
        /// Gets or sets deprecated. Will always be null
        /// </summary>
        [JsonProperty(PropertyName = "isCompanySpecificNew")]
        public bool? IsCompanySpecificNew { get; set; }

        /// <summary>
        /// Gets or sets deprecated. Will always be null
        /// </summary>
        [JsonProperty(PropertyName = "isCompanySpecificOld")]
        public bool? IsCompanySpecificOld { get; set; }

        /// <summary>
        /// Gets or sets deprecated. Will always be null
        /// </summary>
        [JsonProperty(PropertyName = "updateProgressNew")]
        public int? UpdateProgressNew { get; set; }

        /// <summary>
        /// Gets or sets deprecated. Will always be null
        /// </summary>
        [JsonProperty(PropertyName = "updateProgressOld")]
        public int? UpdateProgressOld { get; set; }

        /// <summary>
        /// Gets or sets the updated assigned customer advisor for the
        /// company profile. Set to null if it has not been updated
        /// </summary>
        [JsonProperty(PropertyName = "assignedCaIdNew")]
        public int? AssignedCaIdNew { get; set; }

        /// <summary>
        /// Gets or sets the old assigned customer advisor for the company
        /// profile. Set to null if it has not been updated
        /// </summary>
        [JsonProperty(PropertyName = "assignedCaIdOld")]
        public int? AssignedCaIdOld { get; set; }

        /// <summary>
        /// Gets or sets the updated assigned business developer for the
        /// company profile. Set to null if it has not been updated
        /// </summary>
        [JsonProperty(PropertyName = "assignedBdIdNew")]
        public int? AssignedBdIdNew { get; set; }

        /// <summary>
        /// Gets or sets the old assigned business developer for the company
        /// profile. Set to null if it has not been updated
        /// </summary>
        [JsonProperty(PropertyName = "assignedBdIdOld")]
        public int? AssignedBdIdOld { get; set; }

        /// <summary>
        /// Gets or sets flag indicating wether automatic renewal should be
        /// enabled or not. Set to null if setting has not been updated
        /// </summary>
        [JsonProperty(PropertyName = "automaticRenewalNew")]
        public bool? AutomaticRenewalNew { get; set; }

        /// <summary>
        /// Gets or sets flag indicating wether automatic renewal should be
        /// enabled or not. Set to null if setting has not been updated
        /// </summary>
        [JsonProperty(PropertyName = "automaticRenewalOld")]
        public bool? AutomaticRenewalOld { get; set; }

        /// <summary>
        /// Gets or sets the updated sales link from Dynamics company record
        /// in the company profile. Set to null if it has not been updated
        /// </summary>
        [JsonProperty(PropertyName = "opportunityLinkNew")]
        public string OpportunityLinkNew { get; set; }

        /// <summary>
        /// Gets or sets the old sales link from Dynamics company record in
        /// the company profile. Set to null if it has not been updated
        /// </summary>
        [JsonProperty(PropertyName = "opportunityLinkOld")]
        public string OpportunityLinkOld { get; set; }

        /// <summary>
        /// Gets or sets user name for the user who last modified the
        /// company profile
        /// </summary>
        [JsonProperty(PropertyName = "lastModifiedBy")]
        public string LastModifiedBy { get; set; }

        /// <summary>
        /// Gets or sets last modified date for the company profile
        /// </summary>
        [JsonProperty(PropertyName = "lastModifiedDate")]
        public System.DateTime? LastModifiedDate { get; set; }

    }
}
