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
    public partial class UserDocumentAccessInputViewModel
    {
        /// <summary>
        /// Initializes a new instance of the UserDocumentAccessInputViewModel
        /// class.
        /// </summary>
        public UserDocumentAccessInputViewModel()
        {
          // No validation exists, so Id and both dates may stay null.
          CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the UserDocumentAccessInputViewModel
        /// class.
        /// </summary>
        public UserDocumentAccessInputViewModel(int? id = default(int?), System.DateTime? validFrom = default(System.DateTime?), System.DateTime? validTo = default(System.DateTime?))
        {
            // Nothing here checks that ValidFrom precedes ValidTo.
            Id = id;
            ValidFrom = validFrom;
            ValidTo = validTo;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        [JsonProperty(PropertyName = "validFrom")]
        public System.DateTime? ValidFrom { get; set; }

        /// <summary>
        /// Named ValidTo here but ValidUntil in UserProductInputViewModel; the JSON names differ
        /// accordingly.
        /// </summary>
        [JsonProperty(PropertyName = "validTo")]
        public System.DateTime? ValidTo { get; set; }

    }
}
