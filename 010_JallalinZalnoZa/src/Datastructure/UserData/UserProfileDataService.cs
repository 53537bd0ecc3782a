using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Jallalin.ZalnoZa.Datastructure.License;
using Newtonsoft.Json;
using WelleLia.CoreApiClientExtensions.ModelExtensions;
using WelleLia.FileControl;

namespace Jallalin.ZalnoZa.Datastructure.UserData
{
    /// <summary>
    /// Keeps the newest documents of the web API feed and the user's profile data (which of them
    /// were read, when the notifications were last looked at). The profile is stored as JSON per
    /// user in the user data folder.
    /// </summary>
    public class UserProfileDataService
    {
        private const int NumberOfDocumentsForDisplay = 10;
        private const int NotificationTimeoutInMinutes = 15;

        /// <summary>
        /// Lazy&lt;T&gt; defaults to thread-safe creation, so only one instance is ever built, on
        /// the first read of Instance.
        /// </summary>
        private static readonly Lazy<UserProfileDataService> LazyInstance = new Lazy<UserProfileDataService>(() => new UserProfileDataService());

        private readonly object _sync = new object();
        private IList<ClientPortalFeedViewModelExtended> _latestDocuments = new List<ClientPortalFeedViewModelExtended>();
        private DateTime? _lastUpdated;
        private UserProfileData _profile;

        public static UserProfileDataService Instance => LazyInstance.Value;

        /// <summary>
        /// Read again on every use, so the file name follows the current username, for example
        /// "anna_profile.json".
        /// </summary>
        private static string ProfilePath => FilePath.CombineUserData(UserLicense.Instance.Username + "_profile.json");

        private UserProfileData Profile
        {
            get
            {
                // Loaded once and kept for the life of the instance. A missing file, or JSON that
                // parses to null, gives an empty profile.
                if (_profile == null)
                {
                    _profile = File.Exists(ProfilePath)
                        ? JsonConvert.DeserializeObject<UserProfileData>(File.ReadAllText(ProfilePath)) ?? new UserProfileData()
                        : new UserProfileData();
                    // JSON without the list leaves it null. It is set here so Contains and Add
                    // never meet null.
                    if (_profile.ReadDocumentIds == null)
                        _profile.ReadDocumentIds = new List<int>();
                }
                return _profile;
            }
        }

        public int GetNumberOfDocumentsForDisplayInTheNotificationTab()
        {
            return NumberOfDocumentsForDisplay;
        }

        public double GetNotificationTimeoutInMilliseconds()
        {
            // 15 minutes gives 900000 ms.
            return TimeSpan.FromMinutes(NotificationTimeoutInMinutes).TotalMilliseconds;
        }

        /// <summary>
        /// Fetches the newest notifying documents and marks those the user has read.
        /// </summary>
        public async Task<IList<ClientPortalFeedViewModelExtended>> GetLatestDocumentsFromServer()
        {
            // A null feed is treated as empty, so callers always get a list.
            var documents = (await CoreApiServiceConsumer.Instance.GetClientPortalFeedDocuments(NumberOfDocumentsForDisplay))?.ToList()
                            ?? new List<ClientPortalFeedViewModelExtended>();
            lock (_sync)
            {
                foreach (var document in documents)
                    document.IsRead = document.Id.HasValue && Profile.ReadDocumentIds.Contains(document.Id.Value);
                _latestDocuments = documents;
                _lastUpdated = DateTime.Now;
            }
            return documents;
        }

        /// <summary>
        /// The documents of the last fetch; fetches them when none were fetched yet.
        /// </summary>
        public async Task<IList<ClientPortalFeedViewModelExtended>> GetLastDocuments()
        {
            if (!_lastUpdated.HasValue)
                return await GetLatestDocumentsFromServer();
            // Returns a copy, so callers cannot change the cached list.
            lock (_sync)
                return _latestDocuments.ToList();
        }

        public bool HasLatestDocuments()
        {
            lock (_sync)
                return _latestDocuments.Count > 0;
        }

        public string GetLastUpdatedDateTimeString()
        {
            // "g" is short date plus short time in the current culture. The string is empty before
            // the first fetch.
            return _lastUpdated.HasValue ? _lastUpdated.Value.ToString("g", CultureInfo.CurrentCulture) : string.Empty;
        }

        /// <summary>
        /// Notes when the user last opened the notifications.
        /// </summary>
        public void SaveNotificationStatus()
        {
            lock (_sync)
            {
                Profile.NotificationTimeStamp = DateTime.UtcNow;
                Save();
            }
        }

        public void MarkAsRead(ClientPortalFeedViewModelExtended document)
        {
            if (document?.Id == null)
                return;
            lock (_sync)
            {
                document.IsRead = true;
                // Keeps each id in the list only once.
                if (!Profile.ReadDocumentIds.Contains(document.Id.Value))
                    Profile.ReadDocumentIds.Add(document.Id.Value);
                Save();
            }
        }

        private void Save()
        {
            // The folder is created first, because WriteAllText fails when the directory does not
            // exist.
            FileManager.EnsurePathExists(Path.GetDirectoryName(ProfilePath));
            File.WriteAllText(ProfilePath, JsonConvert.SerializeObject(Profile));
        }
    }
}
