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
    public partial class SupportContactInputViewModel
    {
        /// <summary>
        /// Initializes a new instance of the SupportContactInputViewModel class.
        /// </summary>
        public SupportContactInputViewModel()
        {
          // No validation exists, so null subject or message is sent as given.
          CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the SupportContactInputViewModel class.
        /// </summary>
        public SupportContactInputViewModel(string subject = default(string), string message = default(string))
        {
            // Both values are stored unchanged, with no trimming or length limit.
            Subject = subject;
            Message = message;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "subject")]
        public string Subject { get; set; }

        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

    }
}
