/*
 * Holds the webinar data a caller submits, mapped to camelCase JSON keys, and checks its own
 * required fields. Name, Theme, EpiId, IsActive and ProductId are required constructor parameters,
 * while the other fields default to null. The three lists carry plain nullable integer ids rather
 * than nested objects. Neither constructor runs Validate, so a caller must call it explicitly to
 * get the checks.
 */
namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public partial class WebinarInputViewModel
    {
        /// <summary>
        /// Initializes a new instance of the WebinarInputViewModel class.
        /// </summary>
        public WebinarInputViewModel()
        {
            // This leaves EpiId and ProductId at 0, so an instance filled without setting them
            // fails Validate at the EpiId minimum check.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the WebinarInputViewModel class.
        /// </summary>
        public WebinarInputViewModel(int epiId, string name, string theme, bool isActive, int productId, string keywords = default(string), System.DateTime? webinarDate = default(System.DateTime?), IList<int?> files = default(IList<int?>), IList<int?> webinarAdditionalProducts = default(IList<int?>), IList<int?> speakers = default(IList<int?>))
        {
            // Arguments are copied with no checks. A null name or theme is accepted here and
            // rejected only later, by Validate.
            EpiId = epiId;
            Name = name;
            Keywords = keywords;
            Theme = theme;
            WebinarDate = webinarDate;
            IsActive = isActive;
            Files = files;
            ProductId = productId;
            WebinarAdditionalProducts = webinarAdditionalProducts;
            Speakers = speakers;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "epiId")]
        public int EpiId { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "keywords")]
        public string Keywords { get; set; }

        [JsonProperty(PropertyName = "theme")]
        public string Theme { get; set; }

        [JsonProperty(PropertyName = "webinarDate")]
        public System.DateTime? WebinarDate { get; set; }

        [JsonProperty(PropertyName = "isActive")]
        public bool IsActive { get; set; }

        /// <summary>
        /// Files, WebinarAdditionalProducts and Speakers may be null or hold null entries, and
        /// Validate checks none of them.
        /// </summary>
        [JsonProperty(PropertyName = "files")]
        public IList<int?> Files { get; set; }

        [JsonProperty(PropertyName = "productId")]
        public int ProductId { get; set; }

        [JsonProperty(PropertyName = "webinarAdditionalProducts")]
        public IList<int?> WebinarAdditionalProducts { get; set; }

        [JsonProperty(PropertyName = "speakers")]
        public IList<int?> Speakers { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Checks run in a fixed order and the first failure throws, so an object with both
            // Name and Theme null reports only Name.
            if (Name == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Name");
            }
            if (Theme == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Theme");
            }
            if (EpiId > int.MaxValue)
            {
                throw new ValidationException(ValidationRules.InclusiveMaximum, "EpiId", int.MaxValue);
            }
            // EpiId and ProductId must each be at least 1. For example, EpiId = 0 throws
            // InclusiveMinimum naming "EpiId" with limit 1, while EpiId = 1 passes on to the
            // ProductId checks.
            if (EpiId < 1)
            {
                throw new ValidationException(ValidationRules.InclusiveMinimum, "EpiId", 1);
            }
            if (ProductId > int.MaxValue)
            {
                throw new ValidationException(ValidationRules.InclusiveMaximum, "ProductId", int.MaxValue);
            }
            if (ProductId < 1)
            {
                throw new ValidationException(ValidationRules.InclusiveMinimum, "ProductId", 1);
            }
        }
    }
}
