namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    /// <summary>
    /// Return analityc class for an analitics
    /// </summary>
    public partial class AnalitycsViewModel
    {
        /// <summary>
        /// Initializes a new instance of the AnalitycsViewModel class.
        /// </summary>
        public AnalitycsViewModel()
        {
            // Response model with no Validate method. The 20-character ShortName limit is not
            // enforced on the client.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the AnalitycsViewModel class.
        /// </summary>

        /// <param name="id">Id of the analytic class</param>
        /// <param name="name">Name of the analytic class</param>
        /// <param name="sortIndex">Priority; lower value means it is placed
        /// higher in lists, and viceversa</param>
        /// <param name="shortName">Max 20 characters short name of the
        /// analitycs</param>
        /// <param name="aboutText">About text of the analytics class</param>
        public AnalitycsViewModel(int? id = default(int?), string name = default(string), int? sortIndex = default(int?), string shortName = default(string), string aboutText = default(string))
        {
            // Assigns fields in parameter order. All of them may be null.
            Id = id;
            Name = name;
            // Lower values sort first. A null SortIndex carries no ordering.
            SortIndex = sortIndex;
            ShortName = shortName;
            AboutText = aboutText;
            // Runs after all assignments.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets id of the analytic class
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets name of the analytic class
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets priority; lower value means it is placed higher in lists,
        /// and viceversa
        /// </summary>
        [JsonProperty(PropertyName = "sortIndex")]
        public int? SortIndex { get; set; }

        /// <summary>
        /// Gets max 20 characters short name of the analitycs
        /// </summary>
        [JsonProperty(PropertyName = "shortName")]
        public string ShortName { get; set; }

        /// <summary>
        /// Gets about text of the analytics class
        /// </summary>
        [JsonProperty(PropertyName = "aboutText")]
        public string AboutText { get; set; }

    }
}
