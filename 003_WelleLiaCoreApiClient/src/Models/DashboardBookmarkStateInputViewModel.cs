namespace WelleLia.CoreApiClient.Models
{
    using Microsoft.Rest;
    using Newtonsoft.Json;

    public partial class DashboardBookmarkStateInputViewModel
    {
        /// <summary>
        /// Initializes a new instance of the
        /// DashboardBookmarkStateInputViewModel class.
        /// </summary>
        public DashboardBookmarkStateInputViewModel()
        {
            // Only ReportSectionName and BookmarkState are required; the display name is optional.
            CustomInit();
        }

        /// <summary>
        /// Initializes a new instance of the
        /// DashboardBookmarkStateInputViewModel class.
        /// </summary>
        /// <param name="reportSectionName">Section Name. This cannot be
        /// null. The report section name is the name after 'ReportSection'.
        /// For example, if you have
        /// 'ReportSectionOverview/visual.YourVisual' the name is
        /// 'Overview'.</param>
        /// <param name="reportSectionDisplayName">Optional pretty name for
        /// your report section. Matches the name 'ReportSection' or the
        /// displayName property in the report.json. For example a report
        /// section containing the name 'ReportSection4a7a24446f63c89f5a62'
        /// could be prettified with 'Flipping Sales'</param>
        /// <param name="bookmarkState">The current state of the page
        /// including all visual and report filters. This must be Base64URL
        /// <see href="https://tools.ietf.org/html/rfc4648#page-7"/> encoded.
        /// This value is created by the Power BI Embedded client side
        /// framework (http://microsoft.github.io/PowerBI-JavaScript/) by
        /// calling the getBookmarkState function, and then making it
        /// Base64URL encoded. Or it can be achieved by logging into Power BI,
        /// setting up a bookmark through the Power BI UI, and then call the
        /// following API
        /// [https://api.powerbi.com/v1.0/myorg/reports/{reportId}/bookmarks](https://learn.microsoft.com/en-us/rest/api/power-bi/reports/get-bookmarks-as-admin)</param>
        public DashboardBookmarkStateInputViewModel(string reportSectionName, string bookmarkState, string reportSectionDisplayName = default(string))
        {
            // ReportSectionName takes the part after the 'ReportSection' prefix: for
            // 'ReportSectionOverview/visual.YourVisual' the value is 'Overview'.
            ReportSectionName = reportSectionName;
            ReportSectionDisplayName = reportSectionDisplayName;
            // BookmarkState must already be Base64URL encoded when set; nothing here encodes it or
            // checks the encoding.
            BookmarkState = bookmarkState;
            CustomInit();
        }

        /// <summary>
        /// An initialization method that performs custom operations like setting defaults
        /// </summary>
        partial void CustomInit();

        /// <summary>
        /// Gets or sets section Name. This cannot be null. The report section
        /// name is the name after 'ReportSection'. For example, if you have
        /// 'ReportSectionOverview/visual.YourVisual' the name is 'Overview'.
        /// </summary>
        [JsonProperty(PropertyName = "reportSectionName")]
        public string ReportSectionName { get; set; }

        /// <summary>
        /// Gets or sets optional pretty name for your report section.
        /// Matches the name 'ReportSection' or the displayName property in
        /// the report.json. For example a report section containing the name
        /// 'ReportSection4a7a24446f63c89f5a62' could be prettified with
        /// 'Flipping Sales'
        /// </summary>
        [JsonProperty(PropertyName = "reportSectionDisplayName")]
        public string ReportSectionDisplayName { get; set; }

        /// <summary>
        /// Gets or sets the current state of the page including all visual
        /// and report filters. This must be Base64URL 'https://tools.ietf.org/html/rfc4648#page-7'
        ///  encoded. This value is created by the Power BI Embedded client
        /// side framework
        /// (http://microsoft.github.io/PowerBI-JavaScript/) by calling the
        /// getBookmarkState function, and then making it Base64URL encoded.
        /// Or it can be achieved by logging into Power BI, setting up a
        /// bookmark through the Power BI UI, and then call the following API
        /// [https://api.powerbi.com/v1.0/myorg/reports/{reportId}/bookmarks](https://learn.microsoft.com/en-us/rest/api/power-bi/reports/get-bookmarks)
        /// </summary>
        [JsonProperty(PropertyName = "bookmarkState")]
        public string BookmarkState { get; set; }

        /// <summary>
        /// Validate the object.
        /// </summary>
        /// <exception cref="ValidationException">
        /// Thrown if validation fails
        /// </exception>
        public virtual void Validate()
        {
            // ReportSectionName is checked before BookmarkState, so when both are null only the
            // section name is reported.
            if (ReportSectionName == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "ReportSectionName");
            }
            // Only null fails; an empty or non-Base64URL string passes validation.
            if (BookmarkState == null)
            {
                throw new ValidationException(ValidationRules.CannotBeNull, "BookmarkState");
            }
        }
    }
}
