using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using Microsoft.Rest;
using Newtonsoft.Json;

namespace WelleLia.CoreApiClient.Models
{
    public partial class UserActivityToggleViewModel
    {
        /// <summary>
        /// Initializes a new instance of the UserActivityToggleViewModel class.
        /// </summary>
        public UserActivityToggleViewModel()
        {
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the UserActivityToggleViewModel class.
        /// </summary>
        public UserActivityToggleViewModel(IList<int?> userIds = default(IList<int?>), bool? everyRecord = default(bool?))
        {
            UserIds = userIds;
            EveryRecord = everyRecord;
            // CustomInit runs after the properties are assigned, so a partial implementation sees
            // the caller's values rather than nulls.
            CustomInit();
        }

        /// <summary>
        /// Optional hook for custom initialization.
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Serialized as "userIds"; the elements are nullable, so a null entry is sent as JSON
        /// null.
        /// </summary>
        [JsonProperty(PropertyName = "userIds")]
        public IList<int?> UserIds { get; set; }

        /// <summary>
        /// Nullable, so leaving it unset sends null rather than false.
        /// </summary>
        [JsonProperty(PropertyName = "everyRecord")]
        public bool? EveryRecord { get; set; }

    }
}
