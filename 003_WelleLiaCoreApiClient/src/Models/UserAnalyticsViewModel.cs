/*
 * Carries one analytics item for a user, with an id, category, title, creation date and teaser
 * text, mapped to camel-case JSON names. All members are nullable and no validation is defined, so
 * any of them may be missing. Both constructors end by calling the partial CustomInit hook.
 */
using System;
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
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Runtime;
    using WelleLia.CoreApiClient;
    using WelleLia.CoreApiClient.Models;
    using Microsoft.Rest.Serialization;
    public partial class UserAnalyticsViewModel
    {
        /// <summary>
        /// Initializes a new instance of the UserAnalyticsViewModel class.
        /// </summary>
        public UserAnalyticsViewModel()
        {
          CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the UserAnalyticsViewModel class.
        /// </summary>
        public UserAnalyticsViewModel(int? id = default(int?), string category = default(string), string title = default(string), System.DateTime? createdDate = default(System.DateTime?), string teaserText = default(string))
        {
            // Values are stored unchanged; the constructor does no trimming, date conversion or
            // range checking.
            Id = id;
            Category = category;
            Title = title;
            CreatedDate = createdDate;
            TeaserText = teaserText;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        [JsonProperty(PropertyName = "category")]
        public string Category { get; set; }

        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        /// <summary>
        /// CreatedDate is a nullable DateTime, so an absent date stays null. How its Kind and
        /// offset are read from the JSON text depends on the serializer settings.
        /// </summary>
        [JsonProperty(PropertyName = "createdDate")]
        public System.DateTime? CreatedDate { get; set; }

        [JsonProperty(PropertyName = "teaserText")]
        public string TeaserText { get; set; }

    }
}
