/*
 * Describes one document a user can access, with its id, title and validity window, using
 * camel-case JSON names. All members are nullable and there is no Validate method. Both
 * constructors end by calling the partial CustomInit hook.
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
    public partial class UserDocumentAccessViewModel
    {
        /// <summary>
        /// Initializes a new instance of the UserDocumentAccessViewModel class.
        /// </summary>
        public UserDocumentAccessViewModel()
        {
          CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the UserDocumentAccessViewModel class.
        /// </summary>
        public UserDocumentAccessViewModel(int? id = default(int?), string title = default(string), System.DateTime? validFrom = default(System.DateTime?), System.DateTime? validTo = default(System.DateTime?))
        {
            // The four values are assigned as given. Nothing checks that ValidFrom comes before
            // ValidTo, so a ValidTo earlier than ValidFrom is kept as is.
            Id = id;
            Title = title;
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

        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        [JsonProperty(PropertyName = "validFrom")]
        public System.DateTime? ValidFrom { get; set; }

        /// <summary>
        /// A null ValidTo only means the value was absent; this class gives it no meaning of its
        /// own.
        /// </summary>
        [JsonProperty(PropertyName = "validTo")]
        public System.DateTime? ValidTo { get; set; }

    }
}
