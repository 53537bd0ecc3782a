/*
 * Holds one node of a content tree for JSON exchange: each node carries an id, name, level, sort
 * order and active flag, and DimensionChild nests more nodes of the same type, so a whole
 * hierarchy serializes as one nested object. Every member is nullable and there is no Validate
 * method, so fields absent from the JSON stay null.
 */
namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    public partial class ContentStructureViewModel
    {
        /// <summary>
        /// Initializes a new instance of the ContentStructureViewModel class.
        /// </summary>
        public ContentStructureViewModel()
        {
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the ContentStructureViewModel class.
        /// </summary>
        public ContentStructureViewModel(int? id = default(int?), string name = default(string), int? level = default(int?), int? sortOrder = default(int?), bool? isActive = default(bool?), IList<ContentStructureViewModel> dimensionChild = default(IList<ContentStructureViewModel>))
        {
            Id = id;
            Name = name;
            Level = level;
            SortOrder = sortOrder;
            IsActive = isActive;
            DimensionChild = dimensionChild;
            // CustomInit runs after every assignment, so a partial implementation sees the passed
            // values and can override them.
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

        [JsonProperty(PropertyName = "level")]
        public int? Level { get; set; }

        [JsonProperty(PropertyName = "sortOrder")]
        public int? SortOrder { get; set; }

        [JsonProperty(PropertyName = "isActive")]
        public bool? IsActive { get; set; }

        /// <summary>
        /// Children are the same type as their parent, so the tree can nest to any depth; the list
        /// stays null when the JSON has no dimensionChild field.
        /// </summary>
        [JsonProperty(PropertyName = "dimensionChild")]
        public IList<ContentStructureViewModel> DimensionChild { get; set; }
    }
}
