namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Model used to send admin filter groups to admin panel.
    /// </summary>
    public partial class AdminFilterGroupViewModel
    {
        /// <summary>
        /// Initializes a new instance of the AdminFilterGroupViewModel class.
        /// </summary>
        public AdminFilterGroupViewModel()
        {
            // Output model with no Validate method. Every field may be null.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the AdminFilterGroupViewModel class.
        /// </summary>

        /// <param name="id">Id of the filter group</param>
        /// <param name="name">Name of the filter group</param>
        /// <param name="filters">List of filters belonging to this
        /// filter group</param>
        public AdminFilterGroupViewModel(int? id = default(int?), string name = default(string), string pageId = default(string), System.Collections.Generic.IList<AdminFilterViewModel> filters = default(System.Collections.Generic.IList<AdminFilterViewModel>))
        {
            // All parameters are optional and default to null.
            Id = id;
            Name = name;
            PageId = pageId;
            // Stores the caller's list reference without copying it.
            Filters = filters;
            // Runs after the assignments so the hook sees final values.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets id of the filter group
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets name of the filter group
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets page Id for the filter group
        /// </summary>
        [JsonProperty(PropertyName = "pageId")]
        public string PageId { get; set; }

        /// <summary>
        /// Gets list of filters belonging to this filter group
        /// </summary>
        [JsonProperty(PropertyName = "filters")]
        public System.Collections.Generic.IList<AdminFilterViewModel> Filters { get; set; }

    }
}
