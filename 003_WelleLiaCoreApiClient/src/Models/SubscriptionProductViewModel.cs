/*
 * Carries one subscription product as exchanged in JSON with the core API. Each property's
 * JsonProperty attribute maps it to a camel-case JSON name. Every member is a reference or
 * nullable type, so a field missing from a response stays null instead of taking a default. The
 * type nests: a product points to its solution category, which holds a list of products, and
 * Addons holds more products of this same type, so one response can form a tree of any depth. Both
 * constructors end by calling the partial CustomInit hook, and the class defines no validation.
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
    public partial class SubscriptionProductViewModel
    {
        /// <summary>
        /// Initializes a new instance of the SubscriptionProductViewModel class.
        /// </summary>
        public SubscriptionProductViewModel()
        {
          CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the SubscriptionProductViewModel class.
        /// </summary>
        public SubscriptionProductViewModel(int? id = default(int?), string name = default(string), string description = default(string), string helpCenterLink = default(string), string externalLink = default(string), int? sortOrder = default(int?), SubscriptionSolutionCategoryViewModel solutionCategory = default(SubscriptionSolutionCategoryViewModel), GenericDtoInt32 productType = default(GenericDtoInt32), IList<GenericDtoInt32> documentSeries = default(IList<GenericDtoInt32>), IList<SubscriptionProductViewModel> addons = default(IList<SubscriptionProductViewModel>), bool? isVisible = default(bool?), bool? hasAccess = default(bool?), bool? userIsTrial = default(bool?), bool? hasProductAccessTrial = default(bool?), string productColor = default(string), IList<int?> contentStructureIds = default(IList<int?>))
        {
            // Each argument is stored as given, with no copying or null checks. Lists passed in
            // are shared with the caller, so later changes to them show through these properties.
            Id = id;
            Name = name;
            Description = description;
            HelpCenterLink = helpCenterLink;
            ExternalLink = externalLink;
            SortOrder = sortOrder;
            SolutionCategory = solutionCategory;
            ProductType = productType;
            DocumentSeries = documentSeries;
            Addons = addons;
            IsVisible = isVisible;
            HasAccess = hasAccess;
            UserIsTrial = userIsTrial;
            HasProductAccessTrial = hasProductAccessTrial;
            ProductColor = productColor;
            ContentStructureIds = contentStructureIds;
            // CustomInit runs last so that a partial implementation elsewhere sees every property
            // already assigned. If no part of the class gives it a body, the compiler drops the
            // call.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "helpCenterLink")]
        public string HelpCenterLink { get; set; }

        [JsonProperty(PropertyName = "externalLink")]
        public string ExternalLink { get; set; }

        [JsonProperty(PropertyName = "sortOrder")]
        public int? SortOrder { get; set; }

        [JsonProperty(PropertyName = "solutionCategory")]
        public SubscriptionSolutionCategoryViewModel SolutionCategory { get; set; }

        [JsonProperty(PropertyName = "productType")]
        public GenericDtoInt32 ProductType { get; set; }

        [JsonProperty(PropertyName = "documentSeries")]
        public IList<GenericDtoInt32> DocumentSeries { get; set; }

        /// <summary>
        /// Addons are full product objects of this same type, so each one may carry its own Addons,
        /// category and access flags; code that walks them should expect nesting.
        /// </summary>
        [JsonProperty(PropertyName = "addons")]
        public IList<SubscriptionProductViewModel> Addons { get; set; }

        [JsonProperty(PropertyName = "isVisible")]
        public bool? IsVisible { get; set; }

        /// <summary>
        /// The access flags have three states: null means the value was absent from the JSON, which
        /// is not the same as false.
        /// </summary>
        [JsonProperty(PropertyName = "hasAccess")]
        public bool? HasAccess { get; set; }

        [JsonProperty(PropertyName = "userIsTrial")]
        public bool? UserIsTrial { get; set; }

        [JsonProperty(PropertyName = "hasProductAccessTrial")]
        public bool? HasProductAccessTrial { get; set; }

        [JsonProperty(PropertyName = "productColor")]
        public string ProductColor { get; set; }

        [JsonProperty(PropertyName = "contentStructureIds")]
        public IList<int?> ContentStructureIds { get; set; }

    }
}
