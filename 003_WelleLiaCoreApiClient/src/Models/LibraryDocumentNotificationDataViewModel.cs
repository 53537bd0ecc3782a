namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;

    public partial class LibraryDocumentNotificationDataViewModel
    {
        /// <summary>
        /// Initializes a new instance of the LibraryDocumentNotificationDataViewModel class.
        /// </summary>
        public LibraryDocumentNotificationDataViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the LibraryDocumentNotificationDataViewModel class.
        /// </summary>
        public LibraryDocumentNotificationDataViewModel(int? id = default(int?), string emailPreviewText = default(string), string emailTitle = default(string), string notificationTag = default(string))
        {
            // This shape has no Validate method, so any field, including EmailPreviewText, may
            // stay null here.
            Id = id;
            EmailPreviewText = emailPreviewText;
            EmailTitle = emailTitle;
            NotificationTag = notificationTag;
        }

        /// <summary>
        /// Gets or sets the id value.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or sets the emailPreviewText value.
        /// </summary>
        [JsonProperty(PropertyName = "emailPreviewText")]
        public string EmailPreviewText { get; set; }

        /// <summary>
        /// Gets or sets the emailTitle value.
        /// </summary>
        [JsonProperty(PropertyName = "emailTitle")]
        public string EmailTitle { get; set; }

        /// <summary>
        /// Gets or sets the notificationTag value.
        /// </summary>
        [JsonProperty(PropertyName = "notificationTag")]
        public string NotificationTag { get; set; }
    }
}
