namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;

    public partial class CubeViewModel
    {
        /// <summary>
        /// Initializes a new instance of the CubeViewModel class.
        /// </summary>
        public CubeViewModel()
        {
            // All setters are private, so a caller can only fill this object through the
            // constructor; Json.NET fills it because a JsonProperty attribute lets it use a
            // private setter.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the CubeViewModel class.
        /// </summary>
        public CubeViewModel(int? id = default(int?), string name = default(string), int? sortIndex = default(int?), string shortName = default(string), string aboutText = default(string))
        {
            Id = id;
            Name = name;
            SortIndex = sortIndex;
            ShortName = shortName;
            AboutText = aboutText;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Making a setter public changes how callers can alter a cube after construction;
        /// serialization works either way.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int? Id { get; private set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; private set; }

        [JsonProperty(PropertyName = "sortIndex")]
        public int? SortIndex { get; private set; }

        [JsonProperty(PropertyName = "shortName")]
        public string ShortName { get; private set; }

        [JsonProperty(PropertyName = "aboutText")]
        public string AboutText { get; private set; }
    }
}
