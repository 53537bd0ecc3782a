/*
 * Wraps the whole subscription tree in two lists of solution groups, one named for the user and
 * one for non-user groups. Each list holds SubscriptionSolutionGroupViewModel items, which in turn
 * nest categories and products. The type has no validation, and both constructors end by calling
 * the partial CustomInit hook.
 */
using System.Collections;
using System.Collections.Generic;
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
    using System.Collections;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Runtime;
    using WelleLia.CoreApiClient;
    using WelleLia.CoreApiClient.Models;
    using Microsoft.Rest.Serialization;
    public partial class SubscriptionsViewModel
    {
        /// <summary>
        /// Initializes a new instance of the SubscriptionsViewModel class.
        /// </summary>
        public SubscriptionsViewModel()
        {
          CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the SubscriptionsViewModel class.
        /// </summary>
        public SubscriptionsViewModel(IList<SubscriptionSolutionGroupViewModel> userSolutionGroups = default(IList<SubscriptionSolutionGroupViewModel>), IList<SubscriptionSolutionGroupViewModel> nonUserSolutionGroups = default(IList<SubscriptionSolutionGroupViewModel>))
        {
            // Both lists are stored as passed and may be null. Nothing here checks that a group
            // appears in only one of them.
            UserSolutionGroups = userSolutionGroups;
            NonUserSolutionGroups = nonUserSolutionGroups;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "userSolutionGroups")]
        public IList<SubscriptionSolutionGroupViewModel> UserSolutionGroups { get; set; }

        /// <summary>
        /// Deserializing JSON with no nonUserSolutionGroups key leaves this property null.
        /// </summary>
        [JsonProperty(PropertyName = "nonUserSolutionGroups")]
        public IList<SubscriptionSolutionGroupViewModel> NonUserSolutionGroups { get; set; }

    }
}
