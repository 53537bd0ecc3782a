namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;

    /// <summary>
    /// Generic class to represent dictionary type (enumeration) data
    /// </summary>
    public partial class GenericDtoNullableInt32
    {
        /// <summary>
        /// Initializes a new instance of the GenericDtoNullableInt32 class.
        /// </summary>
        public GenericDtoNullableInt32()
        {
            // Parameterless constructor for deserialization; Id and Name start null.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the GenericDtoNullableInt32 class.
        /// </summary>
        /// <param name="id">Id of the object (can be integer/byte number or
        /// string)</param>
        /// <param name="name">Name of the object provided by Id</param>
        public GenericDtoNullableInt32(int? id = default(int?), string name = default(string))
        {
            // Id is typed int? here, so only integer or null ids fit despite the wider
            // description.
            Id = id;
            Name = name;
            // Runs last so a partial hook sees both values.
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting
        /// defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets id of the object (can be integer/byte number or string)
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or sets name of the object provided by Id
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
    }
}
