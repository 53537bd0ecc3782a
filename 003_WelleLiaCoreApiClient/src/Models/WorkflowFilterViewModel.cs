namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public partial class WorkflowFilterViewModel
    {
        /// <summary>
        /// Initializes a new instance of the WorkflowFilterViewModel class.
        /// </summary>
        public WorkflowFilterViewModel()
        {
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the WorkflowFilterViewModel class.
        /// </summary>
        public WorkflowFilterViewModel(int? id = default(int?), string name = default(string), int? sortOrder = default(int?), SolutionGroupViewModel solutionGroup = default(SolutionGroupViewModel))
        {
            // Every argument is optional and nothing is checked, so any of the four members may be
            // null.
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

        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// SortOrder is nullable, so any code that orders filters by it must decide where filters
        /// without a value go.
        /// </summary>
        [JsonProperty(PropertyName = "sortOrder")]
        public int? SortOrder { get; set; }

        /// <summary>
        /// SolutionGroup is the grouping key for filters; when it is null, the filter belongs to no
        /// group.
        /// </summary>
        [JsonProperty(PropertyName = "solutionGroup")]
        public SolutionGroupViewModel SolutionGroup { get; set; }

    }
}
