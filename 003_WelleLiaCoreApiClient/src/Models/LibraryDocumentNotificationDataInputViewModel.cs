namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public partial class LibraryDocumentNotificationDataInputViewModel
    {
        /// <summary>
        /// Initializes a new instance of the LibraryDocumentNotificationDataInputViewModel class.
        /// </summary>
        public LibraryDocumentNotificationDataInputViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the LibraryDocumentNotificationDataInputViewModel class.
        /// </summary>
        public LibraryDocumentNotificationDataInputViewModel(string emailPreviewText, int? id = default(int?), string emailTitle = default(string), string notificationTag = default(string))
        {
            // Only EmailPreviewText is a required constructor argument, but the constructor
            // accepts null and does not check it; Validate is what enforces it.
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

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // This null check runs before the Id range checks, so a missing preview text is
            // reported first even when Id is also out of range.
            if (EmailPreviewText == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "EmailPreviewText");
            }
            // Id is a nullable int, so a null Id compares false against both bounds and passes
            // validation; only a present value is range-checked.
            if (Id > 2147483647)
            {
                throw new ValidationException(ValidationRules.InclusiveMaximum, "Id", 2147483647);
            }
            // Negative ids are rejected, so 0 is the smallest accepted Id; for example, -1 throws
            // with the minimum 0.
            if (Id < 0)
            {
                throw new ValidationException(ValidationRules.InclusiveMinimum, "Id", 0);
            }
        }
    }
}
