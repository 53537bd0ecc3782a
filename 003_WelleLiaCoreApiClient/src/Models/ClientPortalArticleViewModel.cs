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
    public partial class ClientPortalArticleViewModel
    {
        /// <summary>
        /// Initializes a new instance of the ClientPortalArticleViewModel class.
        /// </summary>
        public ClientPortalArticleViewModel()
        {
            // Parameterless constructor used by the deserializer; Url can still be filled from
            // JSON through its private setter.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the ClientPortalArticleViewModel class.
        /// </summary>
        /// <param name="articleId">Id provided by the View in Model Admin app</param>
        /// <param name="title">Article title</param>
        /// <param name="teaserText">Teaser text</param>
        /// <param name="documentSerie">Document series name</param>
        /// <param name="licensesRequired">List of analytics and the users ability to
        /// view it</param>
        /// <param name="keywords">Keywords</param>
        /// <param name="emailPreviewText">Email preview text</param>
        /// <param name="createdDate">Created date</param>
        /// <param name="webPageContent">Web page content</param>
        public ClientPortalArticleViewModel(int? id = default(int?), int? articleId = default(int?), string title = default(string), string teaserText = default(string), string documentSerie = default(string), IList<AnalitycsViewModel> licensesRequired = default(IList<AnalitycsViewModel>), string keywords = default(string), string emailPreviewText = default(string), MetadataViewModel metadata = default(MetadataViewModel), string url = default(string), System.DateTime? createdDate = default(System.DateTime?), string webPageContent = default(string))
        {
            // Id and ArticleId are separate fields; ArticleId carries the id from the admin app.
            Id = id;
            ArticleId = articleId;
            Title = title;
            TeaserText = teaserText;
            DocumentSerie = documentSerie;
            LicensesRequired = licensesRequired;
            Keywords = keywords;
            EmailPreviewText = emailPreviewText;
            Metadata = metadata;
            // Url has only a private setter, so this constructor is the only way code outside the
            // class can give it a value.
            Url = url;
            CreatedDate = createdDate;
            WebPageContent = webPageContent;
            // Runs last so a partial hook can see all assigned values.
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
        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or sets id provided by the View in Model Admin app
        /// </summary>
        [JsonProperty(PropertyName = "articleId")]
        public int? ArticleId { get; set; }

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
        /// Gets or sets document series name
        /// </summary>
        [JsonProperty(PropertyName = "documentSerie")]
        public string DocumentSerie { get; set; }

        /// <summary>
        /// Gets or sets list of analytics and the users ability to view it
        /// </summary>
        [JsonProperty(PropertyName = "licensesRequired")]
        public IList<AnalitycsViewModel> LicensesRequired { get; set; }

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
        /// Gets or sets metadata
        /// </summary>
        [JsonProperty(PropertyName = "metadata")]
        public MetadataViewModel Metadata { get; set; }

        /// <summary>
        /// Gets url
        /// </summary>
        [JsonProperty(PropertyName = "url")]
        public string Url { get; private set; }

        /// <summary>
        /// Gets or sets created date
        /// </summary>
        [JsonProperty(PropertyName = "createdDate")]
        public System.DateTime? CreatedDate { get; set; }

        /// <summary>
        /// Gets or sets web page content
        /// </summary>
        [JsonProperty(PropertyName = "webPageContent")]
        public string WebPageContent { get; set; }
    }
}
