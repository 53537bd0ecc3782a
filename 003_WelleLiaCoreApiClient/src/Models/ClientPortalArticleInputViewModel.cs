namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Object containing info about article
    /// </summary>
    public partial class ClientPortalArticleInputViewModel
    {
        /// <summary>
        /// Initializes a new instance of the ClientPortalArticleInputViewModel class.
        /// </summary>
        public ClientPortalArticleInputViewModel()
        {
            // Parameterless constructor used by JSON deserialization; required value-type fields
            // stay at 0 until set.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the ClientPortalArticleInputViewModel class.
        /// </summary>
        /// <param name="articleID">Id</param>
        /// <param name="title">Article title</param>
        /// <param name="teaserText">Teaser text</param>
        /// <param name="documentSerie">Document series</param>
        /// <param name="mainIndustrySegment">Main industry segment</param>
        /// <param name="industrySubsegment">Industry subsegment</param>
        /// <param name="supplySegment">Supply segment</param>
        /// <param name="energyType">Energy type</param>
        /// <param name="epLifeCycle">E&amp;P life cycle</param>
        /// <param name="country">Country</param>
        /// <param name="region">Region</param>
        /// <param name="continent">Continent</param>
        /// <param name="documentLanguage">Document language</param>
        /// <param name="keywords">Keywords</param>
        /// <param name="emailPreviewText">Email preview text</param>
        /// <param name="createdDate">Created date</param>
        /// <param name="modifiedDate">Modified date</param>
        /// <param name="publishEndDate">End date for publishing article</param>
        /// <param name="highPriorityEndDate">End date for highlighting article on
        /// Featured articles site</param>
        /// <param name="createdBy">Created by</param>
        /// <param name="modifiedBy">Modified by</param>
        /// <param name="analyticLicenseList">List of Analytic ID's used to associate
        /// analytic to this article</param>
        /// <param name="authorsList">List of Author ID's used to associate authors to
        /// this article</param>
        /// <param name="webPageContent">Web page content</param>
        public ClientPortalArticleInputViewModel(int articleID, string title, string teaserText, int documentSerie, string keywords, int? mainIndustrySegment = default(int?), int? industrySubsegment = default(int?), int? supplySegment = default(int?), int? energyType = default(int?), int? epLifeCycle = default(int?), int? country = default(int?), int? region = default(int?), int? continent = default(int?), int? documentLanguage = default(int?), string emailPreviewText = default(string), System.DateTime? createdDate = default(System.DateTime?), System.DateTime? modifiedDate = default(System.DateTime?), System.DateTime? publishEndDate = default(System.DateTime?), System.DateTime? highPriorityEndDate = default(System.DateTime?), string createdBy = default(string), string modifiedBy = default(string), IList<int?> analyticLicenseList = default(IList<int?>), IList<int?> authorsList = default(IList<int?>), string webPageContent = default(string))
        {
            // ArticleID and DocumentSerie are non-nullable ints, so an unset value serializes as 0
            // rather than being omitted.
            ArticleID = articleID;
            Title = title;
            TeaserText = teaserText;
            DocumentSerie = documentSerie;
            MainIndustrySegment = mainIndustrySegment;
            IndustrySubsegment = industrySubsegment;
            SupplySegment = supplySegment;
            EnergyType = energyType;
            EpLifeCycle = epLifeCycle;
            Country = country;
            Region = region;
            Continent = continent;
            DocumentLanguage = documentLanguage;
            // Keywords is a required constructor argument and is checked by Validate along with
            // Title and TeaserText.
            Keywords = keywords;
            EmailPreviewText = emailPreviewText;
            CreatedDate = createdDate;
            ModifiedDate = modifiedDate;
            PublishEndDate = publishEndDate;
            HighPriorityEndDate = highPriorityEndDate;
            CreatedBy = createdBy;
            ModifiedBy = modifiedBy;
            // Lists are stored as given, not copied; later changes by the caller show up in this
            // object.
            AnalyticLicenseList = analyticLicenseList;
            AuthorsList = authorsList;
            WebPageContent = webPageContent;
            // Called last so a partial hook sees every assigned value.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting
        /// defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets id
        /// </summary>
        [JsonProperty(PropertyName = "articleID")]
        public int ArticleID { get; set; }

        /// <summary>
        /// Gets or sets article title
        /// </summary>
        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets teaser text
        /// </summary>
        [JsonProperty(PropertyName = "teaserText")]
        public string TeaserText { get; set; }

        /// <summary>
        /// Gets or sets document series
        /// </summary>
        [JsonProperty(PropertyName = "documentSerie")]
        public int DocumentSerie { get; set; }

        /// <summary>
        /// Gets or sets main industry segment
        /// </summary>
        [JsonProperty(PropertyName = "mainIndustrySegment")]
        public int? MainIndustrySegment { get; set; }

        /// <summary>
        /// Gets or sets industry subsegment
        /// </summary>
        [JsonProperty(PropertyName = "industrySubsegment")]
        public int? IndustrySubsegment { get; set; }

        /// <summary>
        /// Gets or sets supply segment
        /// </summary>
        [JsonProperty(PropertyName = "supplySegment")]
        public int? SupplySegment { get; set; }

        /// <summary>
        /// Gets or sets energy type
        /// </summary>
        [JsonProperty(PropertyName = "energyType")]
        public int? EnergyType { get; set; }

        /// <summary>
        /// Gets or sets E&amp;P life cycle
        /// </summary>
        [JsonProperty(PropertyName = "epLifeCycle")]
        public int? EpLifeCycle { get; set; }

        /// <summary>
        /// Gets or sets country
        /// </summary>
        [JsonProperty(PropertyName = "country")]
        public int? Country { get; set; }

        /// <summary>
        /// Gets or sets region
        /// </summary>
        [JsonProperty(PropertyName = "region")]
        public int? Region { get; set; }

        /// <summary>
        /// Gets or sets continent
        /// </summary>
        [JsonProperty(PropertyName = "continent")]
        public int? Continent { get; set; }

        /// <summary>
        /// Gets or sets document language
        /// </summary>
        [JsonProperty(PropertyName = "documentLanguage")]
        public int? DocumentLanguage { get; set; }

        /// <summary>
        /// Gets or sets keywords
        /// </summary>
        [JsonProperty(PropertyName = "keywords")]
        public string Keywords { get; set; }

        /// <summary>
        /// Gets or sets email preview text
        /// </summary>
        [JsonProperty(PropertyName = "emailPreviewText")]
        public string EmailPreviewText { get; set; }

        /// <summary>
        /// Gets or sets created date
        /// </summary>
        [JsonProperty(PropertyName = "createdDate")]
        public System.DateTime? CreatedDate { get; set; }

        /// <summary>
        /// Gets or sets modified date
        /// </summary>
        [JsonProperty(PropertyName = "modifiedDate")]
        public System.DateTime? ModifiedDate { get; set; }

        /// <summary>
        /// Gets or sets end date for publishing article
        /// </summary>
        [JsonProperty(PropertyName = "publishEndDate")]
        public System.DateTime? PublishEndDate { get; set; }

        /// <summary>
        /// Gets or sets end date for highlighting article on Featured articles site
        /// </summary>
        [JsonProperty(PropertyName = "highPriorityEndDate")]
        public System.DateTime? HighPriorityEndDate { get; set; }

        /// <summary>
        /// Gets or sets created by
        /// </summary>
        [JsonProperty(PropertyName = "createdBy")]
        public string CreatedBy { get; set; }

        /// <summary>
        /// Gets or sets modified by
        /// </summary>
        [JsonProperty(PropertyName = "modifiedBy")]
        public string ModifiedBy { get; set; }

        /// <summary>
        /// Gets or sets list of Analytic ID's used to associate analytic to this
        /// article
        /// </summary>
        [JsonProperty(PropertyName = "analyticLicenseList")]
        public IList<int?> AnalyticLicenseList { get; set; }

        /// <summary>
        /// Gets or sets list of Author ID's used to associate authors to this
        /// article
        /// </summary>
        [JsonProperty(PropertyName = "authorsList")]
        public IList<int?> AuthorsList { get; set; }

        /// <summary>
        /// Gets or sets web page content
        /// </summary>
        [JsonProperty(PropertyName = "webPageContent")]
        public string WebPageContent { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Validate checks only null on the three required strings; empty strings pass, and the
            // integer fields are not checked at all.
            if (Title == null)
            {
                // The first missing field found is thrown and the later checks do not run, so only
                // one missing field is reported per call.
                throw new ValidationException(ValidationRules.CannotBeNull, "Title");
            }
            if (TeaserText == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "TeaserText");
            }
            if (Keywords == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Keywords");
            }
        }
    }
}
