namespace WelleLia.CoreApiClient.Models
{
    using Newtonsoft.Json;
    using System.Collections.Generic;

    public partial class ParsedUserSettings
    {
        /// <summary>
        /// Initializes a new instance of the ParsedUserSettings class.
        /// </summary>
        public ParsedUserSettings()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ParsedUserSettings class.
        /// </summary>
        public ParsedUserSettings(bool? sendEmailAlertsForNewArticlesOrReports = default(bool?), string frequency = default(string), bool? showNotificationsInCubeBrowserForArticlesAndReports = default(bool?), IList<int?> filteredSolutionGroupForNotification = default(IList<int?>), IList<int?> filteredDocumentTypeGroupForNotification = default(IList<int?>), IList<int?> filteredSolutionGroupForHomePage = default(IList<int?>), IList<int?> filteredDocumentTypeGroupForHomePage = default(IList<int?>), IList<int?> filteredLanguages = default(IList<int?>), bool? enablePushNotifications = default(bool?))
        {
            // The three boolean settings are nullable, so null is a separate state from false for
            // each of them.
            SendEmailAlertsForNewArticlesOrReports = sendEmailAlertsForNewArticlesOrReports;
            // Frequency is an unchecked string, and nothing in this class limits which values are
            // allowed.
            Frequency = frequency;
            ShowNotificationsInCubeBrowserForArticlesAndReports = showNotificationsInCubeBrowserForArticlesAndReports;
            // The filter lists are stored by reference and may contain null entries, because their
            // element type is int?.
            FilteredSolutionGroupForNotification = filteredSolutionGroupForNotification;
            FilteredDocumentTypeGroupForNotification = filteredDocumentTypeGroupForNotification;
            FilteredSolutionGroupForHomePage = filteredSolutionGroupForHomePage;
            FilteredDocumentTypeGroupForHomePage = filteredDocumentTypeGroupForHomePage;
            // A null list and an empty list are different values and serialize differently, as
            // null and as [].
            FilteredLanguages = filteredLanguages;
            // EnablePushNotifications is independent of SendEmailAlertsForNewArticlesOrReports;
            // setting one does not change the other.
            EnablePushNotifications = enablePushNotifications;
        }

        /// <summary>
        /// Gets or sets the sendEmailAlertsForNewArticlesOrReports value.
        /// </summary>
        [JsonProperty(PropertyName = "sendEmailAlertsForNewArticlesOrReports")]
        public bool? SendEmailAlertsForNewArticlesOrReports { get; set; }

        /// <summary>
        /// Gets or sets the frequency value.
        /// </summary>
        [JsonProperty(PropertyName = "frequency")]
        public string Frequency { get; set; }

        /// <summary>
        /// Gets or sets the showNotificationsInCubeBrowserForArticlesAndReports value.
        /// </summary>
        [JsonProperty(PropertyName = "showNotificationsInCubeBrowserForArticlesAndReports")]
        public bool? ShowNotificationsInCubeBrowserForArticlesAndReports { get; set; }

        /// <summary>
        /// Gets or sets the filteredSolutionGroupForNotification value.
        /// </summary>
        [JsonProperty(PropertyName = "filteredSolutionGroupForNotification")]
        public IList<int?> FilteredSolutionGroupForNotification { get; set; }

        /// <summary>
        /// Gets or sets the filteredDocumentTypeGroupForNotification value.
        /// </summary>
        [JsonProperty(PropertyName = "filteredDocumentTypeGroupForNotification")]
        public IList<int?> FilteredDocumentTypeGroupForNotification { get; set; }

        /// <summary>
        /// Gets or sets the filteredSolutionGroupForHomePage value.
        /// </summary>
        [JsonProperty(PropertyName = "filteredSolutionGroupForHomePage")]
        public IList<int?> FilteredSolutionGroupForHomePage { get; set; }

        /// <summary>
        /// Gets or sets the filteredDocumentTypeGroupForHomePage value.
        /// </summary>
        [JsonProperty(PropertyName = "filteredDocumentTypeGroupForHomePage")]
        public IList<int?> FilteredDocumentTypeGroupForHomePage { get; set; }

        /// <summary>
        /// Gets or sets the filteredLanguages value.
        /// </summary>
        [JsonProperty(PropertyName = "filteredLanguages")]
        public IList<int?> FilteredLanguages { get; set; }

        /// <summary>
        /// Gets or sets the enablePushNotifications value.
        /// </summary>
        [JsonProperty(PropertyName = "enablePushNotifications")]
        public bool? EnablePushNotifications { get; set; }
    }
}
