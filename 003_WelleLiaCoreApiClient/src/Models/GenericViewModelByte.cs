/*
 * Holds an id and name pair whose id is a nullable byte, so ids run from 0 to 255 and a missing
 * "id" stays null.
 */
namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;

    /// <summary>
    /// Generic class to represent dictionary type (enumeration) data
    /// </summary>
    public partial class GenericViewModelByte
    {
        /// <summary>
        /// The empty constructor leaves both properties null for the JSON reader to fill.
        /// </summary>
        public GenericViewModelByte()
        {
        }

        public GenericViewModelByte(byte? id = default(byte?), string name = default(string))
        {
            Id = id;
            Name = name;
        }

        [JsonProperty(PropertyName = "id")]
        public byte? Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
    }
}
