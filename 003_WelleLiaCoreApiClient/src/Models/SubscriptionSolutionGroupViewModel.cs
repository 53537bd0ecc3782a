/*
 * Models a solution group as the top layer of the subscription tree: a group lists its categories,
 * each category lists its products, and each product may list add-ons. Properties map to
 * camel-case JSON names and all of them are nullable. Both constructors end by calling the partial
 * CustomInit hook. No validation is defined, so any field may be absent.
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
    public partial class SubscriptionSolutionGroupViewModel
    {
        /// <summary>
        /// Initializes a new instance of the SubscriptionSolutionGroupViewModel
        /// class.
        /// </summary>
        public SubscriptionSolutionGroupViewModel()
        {
          CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the SubscriptionSolutionGroupViewModel
        /// class.
        /// </summary>
        public SubscriptionSolutionGroupViewModel(IList<SubscriptionSolutionCategoryViewModel> subscriptionSolutionCategories = default(IList<SubscriptionSolutionCategoryViewModel>), int? id = default(int?), string name = default(string), int? sortOrder = default(int?), string productColor = default(string))
        {
            // The category list is kept by reference. A null argument leaves it null, which
            // callers must tell apart from an empty list.
            SubscriptionSolutionCategories = subscriptionSolutionCategories;
            Id = id;
            Name = name;
            SortOrder = sortOrder;
            ProductColor = productColor;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "subscriptionSolutionCategories")]
        public IList<SubscriptionSolutionCategoryViewModel> SubscriptionSolutionCategories { get; set; }

        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "sortOrder")]
        public int? SortOrder { get; set; }

        /// <summary>
        /// ProductColor also appears on SubscriptionProductViewModel. This class stores its own
        /// string, and nothing here copies it down to the products or up from them.
        /// </summary>
        [JsonProperty(PropertyName = "productColor")]
        public string ProductColor { get; set; }

    }
}
