namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;
    using System;

    public partial class DashboardBookmarkStateViewModel
    {
        /// <summary>
        /// Initializes a new instance of the
        /// DashboardBookmarkStateViewModel class.
        /// </summary>
        public DashboardBookmarkStateViewModel()
        {
            // Read-side form of a bookmark state; it adds the BookmarkId Guid and has no Validate,
            // so every field may be null.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the
        /// DashboardBookmarkStateViewModel class.
        /// </summary>
        public DashboardBookmarkStateViewModel(System.Guid? bookmarkId = default(System.Guid?), string reportSectionName = default(string), string reportSectionDisplayName = default(string), string bookmarkState = default(string))
        {
            BookmarkId = bookmarkId;
            ReportSectionName = reportSectionName;
            ReportSectionDisplayName = reportSectionDisplayName;
            BookmarkState = bookmarkState;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// BookmarkId comes from the service; the input model has no such field.
        /// </summary>
        [JsonProperty(PropertyName = "bookmarkId")]
        public System.Guid? BookmarkId { get; set; }

        [JsonProperty(PropertyName = "reportSectionName")]
        public string ReportSectionName { get; set; }

        [JsonProperty(PropertyName = "reportSectionDisplayName")]
        public string ReportSectionDisplayName { get; set; }

        /// <summary>
        /// Holds the same Base64URL-encoded state string that was sent on input.
        /// </summary>
        [JsonProperty(PropertyName = "bookmarkState")]
        public string BookmarkState { get; set; }
    }
}
