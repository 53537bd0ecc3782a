/*
 * Describes one product grant sent with a user: the product id, the period it is valid and its
 * access type. All members are nullable and there is no Validate method.
 * UserInputViewModel.Validate does not reach its Products items either, so neither model checks
 * these values. Both constructors end by calling the partial CustomInit hook.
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
    public partial class UserProductInputViewModel
    {
        /// <summary>
        /// Initializes a new instance of the UserProductInputViewModel class.
        /// </summary>
        public UserProductInputViewModel()
        {
          CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the UserProductInputViewModel class.
        /// </summary>
        public UserProductInputViewModel(int? id = default(int?), System.DateTime? validFrom = default(System.DateTime?), System.DateTime? validUntil = default(System.DateTime?), GenericViewModelByte productAccessType = default(GenericViewModelByte))
        {
            // The validity period is stored as given. A ValidUntil earlier than ValidFrom is
            // accepted, and so is leaving either one null.
            Id = id;
            ValidFrom = validFrom;
            ValidUntil = validUntil;
            ProductAccessType = productAccessType;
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

        [JsonProperty(PropertyName = "validUntil")]
        public System.DateTime? ValidUntil { get; set; }

        /// <summary>
        /// ProductAccessType is a GenericViewModelByte object, not a plain number, and a null value
        /// leaves the access type absent.
        /// </summary>
        [JsonProperty(PropertyName = "productAccessType")]
        public GenericViewModelByte ProductAccessType { get; set; }

    }
}
