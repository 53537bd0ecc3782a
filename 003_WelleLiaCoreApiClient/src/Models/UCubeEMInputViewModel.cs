/*
 * Holds the input for a UCubeEM call: a type and a scenario, the asset and company lists, and
 * optional custom assets with their ownership entries. Unlike most models here, Type and Scenario
 * are non-nullable ints, and the full constructor requires type, assets and scenario. Validate
 * checks that Assets is present and then hands each non-null custom asset and ownership entry to
 * that entry's own Validate. Neither constructor calls Validate, so these checks happen only when
 * a caller runs it.
 */
using System;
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
    public partial class UCubeEMInputViewModel
    {
        /// <summary>
        /// Initializes a new instance of the UCubeEMInputViewModel class.
        /// </summary>
        public UCubeEMInputViewModel()
        {
          CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the UCubeEMInputViewModel class.
        /// </summary>
        public UCubeEMInputViewModel(int type, IList<string> assets, int scenario, IList<string> companies = default(IList<string>), int? volumesType = default(int?), int? priceForCustomScenario = default(int?), IList<CustomAssetInputViewModel> customAssets = default(IList<CustomAssetInputViewModel>), IList<CustomAssetOwnershipInputViewModel> customAssetsOwnership = default(IList<CustomAssetOwnershipInputViewModel>))
        {
            // Type and Scenario are plain ints. If the parameterless constructor is used, or the
            // JSON lacks these keys, they stay at 0, and Validate does not reject that.
            Type = type;
            Assets = assets;
            Companies = companies;
            Scenario = scenario;
            VolumesType = volumesType;
            PriceForCustomScenario = priceForCustomScenario;
            CustomAssets = customAssets;
            CustomAssetsOwnership = customAssetsOwnership;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "type")]
        public int Type { get; set; }

        [JsonProperty(PropertyName = "assets")]
        public IList<string> Assets { get; set; }

        [JsonProperty(PropertyName = "companies")]
        public IList<string> Companies { get; set; }

        [JsonProperty(PropertyName = "scenario")]
        public int Scenario { get; set; }

        [JsonProperty(PropertyName = "volumesType")]
        public int? VolumesType { get; set; }

        [JsonProperty(PropertyName = "priceForCustomScenario")]
        public int? PriceForCustomScenario { get; set; }

        [JsonProperty(PropertyName = "customAssets")]
        public IList<CustomAssetInputViewModel> CustomAssets { get; set; }

        [JsonProperty(PropertyName = "customAssetsOwnership")]
        public IList<CustomAssetOwnershipInputViewModel> CustomAssetsOwnership { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="Microsoft.Rest.ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Assets is the only field checked for null. Companies, CustomAssets and
            // CustomAssetsOwnership may be null and still pass, and an empty Assets list also
            // passes.
            if (Assets == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Assets");
            }
            if (CustomAssets != null)
            {
                foreach (var element in CustomAssets)
                {
                    // Null entries in the list are skipped rather than rejected. The first entry
                    // whose Validate throws stops the loop, so later entries and the ownership
                    // list are not checked.
                    if (element != null)
                    {
                        element.Validate();
                    }
                }
            }
            // Ownership entries are checked only after all custom assets pass. If both lists hold
            // a faulty entry, only the custom-asset error is reported.
            if (CustomAssetsOwnership != null)
            {
                foreach (var element1 in CustomAssetsOwnership)
                {
                    if (element1 != null)
                    {
                        element1.Validate();
                    }
                }
            }
        }
    }
}
