namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Model used for filter group input
    /// </summary>
    public partial class AdminFilterGroupInputViewModel
    {
        /// <summary>
        /// Initializes a new instance of the AdminFilterGroupInputViewModel
        /// class.
        /// </summary>
        public AdminFilterGroupInputViewModel()
        {
            // Leaves Name, PageId and Filters null, so Validate would fail until they are set.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the AdminFilterGroupInputViewModel
        /// class.
        /// </summary>

        /// <param name="name">Name of the filter group</param>
        /// <param name="filters">List of filters belonging to this
        /// filter group</param>
        public AdminFilterGroupInputViewModel(string name, string pageId, System.Collections.Generic.IList<AdminFilterInputViewModel> filters)
        {
            // The list reference is stored as given. Later changes made through it show up in this
            // object.
            Name = name;
            PageId = pageId;
            Filters = filters;
            // Custom initialization runs after every field has been assigned.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets name of the filter group
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets page Id for the filter group
        /// </summary>
        [JsonProperty(PropertyName = "pageId")]
        public string PageId { get; set; }

        /// <summary>
        /// Gets or sets list of filters belonging to this filter group
        /// </summary>
        [JsonProperty(PropertyName = "filters")]
        public System.Collections.Generic.IList<AdminFilterInputViewModel> Filters { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // Null checks run in this order, so only the first missing field is reported.
            if (Name == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Name");
            }
            if (PageId == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "PageId");
            }
            // An empty list passes. Only null is rejected.
            if (Filters == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "Filters");
            }
            if (Filters != null)
            {
                foreach (var element in Filters)
                {
                    // Null entries inside the list are skipped, not rejected.
                    if (element != null)
                    {
                        // Each filter's own Validate may throw, which stops validation at the
                        // first bad filter.
                        element.Validate();
                    }
                }
            }
        }
    }
}
