/*
 * Holds an id and name pair keyed by a nullable Guid, read from and written to the JSON field "id"
 * as a Guid string.
 */
namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;

    /// <summary>
    /// Generic class to represent dictionary type (enumeration) data
    /// </summary>
    public partial class GenericViewModelGuid
    {
        public GenericViewModelGuid()
        {
        }

        public GenericViewModelGuid(System.Guid? id = default(System.Guid?), string name = default(string))
        {
            Id = id;
            Name = name;
        }

        /// <summary>
        /// Nullable, so a response without "id" leaves Id null instead of holding a Guid value.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public System.Guid? Id { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
    }
}
