namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;
    using System.Collections.Generic;

    public partial class MassFreeUserUpdateData
    {
        /// <summary>
        /// Initializes a new instance of the MassFreeUserUpdateData class.
        /// </summary>
        public MassFreeUserUpdateData()
        {
        }

        /// <summary>
        /// Initializes a new instance of the MassFreeUserUpdateData class.
        /// </summary>
        public MassFreeUserUpdateData(int? freeUserStatus = default(int?), IList<int?> userIds = default(IList<int?>), IDictionary<string, FreeUserInputUpdateViewModel> acceptedUsers = default(IDictionary<string, FreeUserInputUpdateViewModel>))
        {
            // FreeUserStatus is a nullable int with no range check, and UserIds may hold null
            // entries because its element type is int?.
            FreeUserStatus = freeUserStatus;
            UserIds = userIds;
            // AcceptedUsers is keyed by string; the dictionary reference is stored as given, with
            // no copy and no check for null values.
            AcceptedUsers = acceptedUsers;
        }

        /// <summary>
        /// Gets or sets the freeUserStatus value.
        /// </summary>
        [JsonProperty(PropertyName = "freeUserStatus")]
        public int? FreeUserStatus { get; set; }

        /// <summary>
        /// Gets or sets the userIds value.
        /// </summary>
        [JsonProperty(PropertyName = "userIds")]
        public IList<int?> UserIds { get; set; }

        /// <summary>
        /// Gets or sets the acceptedUsers value.
        /// </summary>
        [JsonProperty(PropertyName = "acceptedUsers")]
        public IDictionary<string, FreeUserInputUpdateViewModel> AcceptedUsers { get; set; }
    }
}
