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
    public partial class UpdateEsriRequestViewModel
    {
        /// <summary>
        /// Initializes a new instance of the UpdateEsriRequestViewModel class.
        /// </summary>
        public UpdateEsriRequestViewModel()
        {
          // All three values stay null until set.
          CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the UpdateEsriRequestViewModel class.
        /// </summary>
        public UpdateEsriRequestViewModel(int? requestId = default(int?), bool? isApproved = default(bool?), string groupIds = default(string))
        {
            // GroupIds is a single string, not a list; any separator format is up to the caller
            // and service.
            RequestId = requestId;
            IsApproved = isApproved;
            GroupIds = groupIds;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "requestId")]
        public int? RequestId { get; set; }

        /// <summary>
        /// Nullable, so approval state can be left unset.
        /// </summary>
        [JsonProperty(PropertyName = "isApproved")]
        public bool? IsApproved { get; set; }

        [JsonProperty(PropertyName = "groupIds")]
        public string GroupIds { get; set; }

    }
}
