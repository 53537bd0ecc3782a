namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;

    /// <summary>
    /// Object containing info about analytic
    /// </summary>
    public partial class AnalyticDto
    {
        /// <summary>
        /// Initializes a new instance of the AnalyticDto class.
        /// </summary>
        public AnalyticDto()
        {
            // CustomInit runs last in both constructors so a partial implementation can set
            // defaults; it is a no-op when no implementation exists.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the AnalyticDto class.
        /// </summary>
        /// <param name="id">Analytic Id</param>
        /// <param name="name">Name of analytic</param>
        /// <param name="shortName">Short name of analytic</param>
        /// <param name="aboutText">Text about analytic</param>
        /// <param name="sortIndex">Sorting index of the analyitc (13 is Merged
        /// analytic)</param>
        public AnalyticDto(int? id = default(int?), string name = default(string), string shortName = default(string), string aboutText = default(string), int? sortIndex = default(int?))
        {
            Id = id;
            Name = name;
            ShortName = shortName;
            AboutText = aboutText;
            // All fields are nullable, so a missing sortIndex in JSON leaves SortIndex null rather
            // than 0.
            SortIndex = sortIndex;
            // Called after assignments so custom defaults can see or override the supplied values.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets analytic Id
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or sets name of analytic
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets short name of analytic
        /// </summary>
        [JsonProperty(PropertyName = "shortName")]
        public string ShortName { get; set; }

        /// <summary>
        /// Gets or sets text about analytic
        /// </summary>
        [JsonProperty(PropertyName = "aboutText")]
        public string AboutText { get; set; }

        /// <summary>
        /// Gets or sets sorting index of the analyitc (13 is Merged analytic)
        /// </summary>
        [JsonProperty(PropertyName = "sortIndex")]
        public int? SortIndex { get; set; }
    }
}
