using System.Net.Http;
using Microsoft.Rest;
using Newtonsoft.Json;
using System;

namespace WelleLia.CoreApiClient.Models
{
    public partial class UserProductViewModel
    {
        /// <summary>
        /// Initializes a new instance of the UserProductViewModel class.
        /// </summary>
        public UserProductViewModel()
        {
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the UserProductViewModel class.
        /// </summary>
        public UserProductViewModel(int? id = default(int?), string name = default(string), System.DateTime? validUntil = default(System.DateTime?))
        {
            Id = id;
            Name = name;
            ValidUntil = validUntil;
            // CustomInit runs last, after Id, Name and ValidUntil are set, so a partial
            // implementation can read or adjust them.
            CustomInit();
        }

        /// <summary>
        /// Optional hook for custom initialization.
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        /// <summary>
        /// Serialized as "name"; null when the constructor is called without a name.
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Nullable, so a product without an expiry date round-trips as JSON null.
        /// </summary>
        [JsonProperty(PropertyName = "validUntil")]
        public System.DateTime? ValidUntil { get; set; }

    }
}
