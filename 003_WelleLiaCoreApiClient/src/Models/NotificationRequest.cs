namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;
    using System.Collections.Generic;

    public partial class NotificationRequest
    {
        /// <summary>
        /// Initializes a new instance of the NotificationRequest class.
        /// </summary>
        public NotificationRequest()
        {
        }

        /// <summary>
        /// Initializes a new instance of the NotificationRequest class.
        /// </summary>
        public NotificationRequest(string title = default(string), string body = default(string), string documentId = default(string), IList<string> tags = default(IList<string>), bool? silent = default(bool?))
        {
            // DocumentId is a string here, while the document models use a nullable int for
            // documentId, so the caller must convert it.
            Title = title;
            Body = body;
            DocumentId = documentId;
            Tags = tags;
            // Silent is a nullable bool, so three states are possible: true, false, or null when
            // unset.
            Silent = silent;
        }

        /// <summary>
        /// Gets or sets the title value.
        /// </summary>
        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the body value.
        /// </summary>
        [JsonProperty(PropertyName = "body")]
        public string Body { get; set; }

        /// <summary>
        /// Gets or sets the documentId value.
        /// </summary>
        [JsonProperty(PropertyName = "documentId")]
        public string DocumentId { get; set; }

        /// <summary>
        /// Gets or sets the tags value.
        /// </summary>
        [JsonProperty(PropertyName = "tags")]
        public IList<string> Tags { get; set; }

        /// <summary>
        /// Gets or sets the silent value.
        /// </summary>
        [JsonProperty(PropertyName = "silent")]
        public bool? Silent { get; set; }
    }
}
