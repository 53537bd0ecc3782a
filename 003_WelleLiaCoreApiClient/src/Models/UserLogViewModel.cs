/*
 * Records one change to a user's data: the table and column that changed, the old and new values,
 * who made the change and when. Values are kept as strings whatever the column type. All members
 * are nullable and no validation is defined. Both constructors end by calling the partial
 * CustomInit hook.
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
    public partial class UserLogViewModel
    {
        /// <summary>
        /// Initializes a new instance of the UserLogViewModel class.
        /// </summary>
        public UserLogViewModel()
        {
          CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the UserLogViewModel class.
        /// </summary>
        public UserLogViewModel(int? userId = default(int?), string table = default(string), string column = default(string), string oldValue = default(string), string newValue = default(string), string changedBy = default(string), System.DateTime? changedDate = default(System.DateTime?))
        {
            // The seven values are stored as given. OldValue and NewValue are not compared, so a
            // record where both are equal is kept unchanged.
            UserId = userId;
            Table = table;
            Column = column;
            OldValue = oldValue;
            NewValue = newValue;
            ChangedBy = changedBy;
            ChangedDate = changedDate;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "userId")]
        public int? UserId { get; set; }

        [JsonProperty(PropertyName = "table")]
        public string Table { get; set; }

        [JsonProperty(PropertyName = "column")]
        public string Column { get; set; }

        [JsonProperty(PropertyName = "oldValue")]
        public string OldValue { get; set; }

        [JsonProperty(PropertyName = "newValue")]
        public string NewValue { get; set; }

        /// <summary>
        /// ChangedBy is a string while UserId is a number, and this class does not link the two.
        /// </summary>
        [JsonProperty(PropertyName = "changedBy")]
        public string ChangedBy { get; set; }

        /// <summary>
        /// ChangedDate stays null when the JSON omits it.
        /// </summary>
        [JsonProperty(PropertyName = "changedDate")]
        public System.DateTime? ChangedDate { get; set; }

    }
}
