/*
 * Holds one id and name pair of an enumeration-like list, mapped to the JSON fields "id" and
 * "name".
 */
namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;

    /// <summary>
    /// Generic class to represent dictionary type (enumeration) data
    /// </summary>
    public partial class GenericDtoInt32
    {
        public GenericDtoInt32()
        {
        }

        public GenericDtoInt32(int id = default(int), string name = default(string))
        {
            Id = id;
            Name = name;
        }

        /// <summary>
        /// Id is a non-nullable int, so a missing "id" reads as 0, unlike GenericViewModelInt32.Id.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
    }
}
