namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;
    using System;

    public partial class CoreAPIQueue
    {
        /// <summary>
        /// Initializes a new instance of the CoreAPIQueue class.
        /// </summary>
        public CoreAPIQueue()
        {
            // A queued job record; Id is a Guid, unlike the int ids of the other models.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the CoreAPIQueue class.
        /// </summary>
        public CoreAPIQueue(System.Guid? id = default(System.Guid?), int? progress = default(int?), string message = default(string), System.DateTime? creationDate = default(System.DateTime?), string name = default(string))
        {
            Id = id;
            // Progress is a nullable int with no range check, so a missing value reads as null,
            // not 0.
            Progress = progress;
            Message = message;
            CreationDate = creationDate;
            Name = name;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        [JsonProperty(PropertyName = "id")]
        public System.Guid? Id { get; set; }

        [JsonProperty(PropertyName = "progress")]
        public int? Progress { get; set; }

        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }

        /// <summary>
        /// CreationDate is a DateTime with no time zone handling here; its Kind depends on how
        /// Json.NET parses the string.
        /// </summary>
        [JsonProperty(PropertyName = "creationDate")]
        public System.DateTime? CreationDate { get; set; }

        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
    }
}
