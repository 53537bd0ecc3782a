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
    public partial class TupleFreeTrialUserEnumString
    {
        /// <summary>
        /// Initializes a new instance of the TupleFreeTrialUserEnumString class.
        /// </summary>
        public TupleFreeTrialUserEnumString()
        {
          // The properties have private setters, so this constructor leaves them null for good
          // outside the class.
          CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the TupleFreeTrialUserEnumString class.
        /// </summary>
        public TupleFreeTrialUserEnumString(int? item1 = default(int?), string item2 = default(string))
        {
            // Only this constructor or the deserializer can set the items.
            Item1 = item1;
            Item2 = item2;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Private setter; Json.NET still fills it on deserialization because the property carries
        /// JsonProperty.
        /// </summary>
        [JsonProperty(PropertyName = "item1")]
        public int? Item1 { get; private set; }

        [JsonProperty(PropertyName = "item2")]
        public string Item2 { get; private set; }

    }
}
