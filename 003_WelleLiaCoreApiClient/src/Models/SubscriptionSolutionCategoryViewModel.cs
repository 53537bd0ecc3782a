/*
 * Describes a solution category together with the products it contains, serialized with camel-case
 * JSON names, and every member is nullable. It sits between a group and its products. The product
 * list holds SubscriptionProductViewModel items, whose own SolutionCategory property can point
 * back to a category of this type. The parameterless constructor and the full constructor both
 * finish by calling the partial CustomInit hook.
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
    public partial class SubscriptionSolutionCategoryViewModel
    {
        /// <summary>
        /// Initializes a new instance of the SubscriptionSolutionCategoryViewModel
        /// class.
        /// </summary>
        public SubscriptionSolutionCategoryViewModel()
        {
          CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the SubscriptionSolutionCategoryViewModel
        /// class.
        /// </summary>
        public SubscriptionSolutionCategoryViewModel(IList<SubscriptionProductViewModel> subscriptionProducts = default(IList<SubscriptionProductViewModel>), int? id = default(int?), string name = default(string), int? sortOrder = default(int?), SolutionGroupViewModel solutionGroup = default(SolutionGroupViewModel))
        {
            // The product list is stored by reference as passed. A null argument leaves
            // SubscriptionProducts null rather than empty, so readers should check it before
            // iterating.
            SubscriptionProducts = subscriptionProducts;
            Id = id;
            Name = name;
            SortOrder = sortOrder;
            SolutionGroup = solutionGroup;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "subscriptionProducts")]
        public IList<SubscriptionProductViewModel> SubscriptionProducts { get; set; }

        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "sortOrder")]
        public int? SortOrder { get; set; }

        /// <summary>
        /// SolutionGroup is typed as SolutionGroupViewModel, not as the
        /// SubscriptionSolutionGroupViewModel that holds lists of these categories, so this link
        /// does not recurse back into the subscription group shape.
        /// </summary>
        [JsonProperty(PropertyName = "solutionGroup")]
        public SolutionGroupViewModel SolutionGroup { get; set; }

    }
}
